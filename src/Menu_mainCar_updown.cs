/*
 * Bobs y around 1.7745 by ±0.02, with a period of about 0.21 seconds.
 */
using UnityEngine;

public class Menu_mainCar_updown : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		var positionY = 1.7745f+Mathf.Sin(Time.time*30)*0.02f;
		var posi=transform.position;
		posi.y=positionY;
		transform.position=posi;
	}
}
