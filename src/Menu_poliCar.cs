/*
 * Sways x between -4.2 and -0.2, with a period of about 3.1 seconds.
 */
using UnityEngine;

public class Menu_poliCar : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		var positionX = -2.2f+Mathf.Sin(Time.time*2)*2;
		var posi=transform.position;
		posi.x=positionX;
		transform.position=posi;
	}
}
