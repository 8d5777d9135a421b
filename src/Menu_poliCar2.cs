/*
 * Sways x between -4.5 and 1.5, with a period of about 2.1 seconds.
 */
using UnityEngine;

public class Menu_poliCar2 : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		var positionX = -1.5f+Mathf.Sin(Time.time*3)*3;
		var posi=transform.position;
		posi.x=positionX;
		transform.position=posi;
	}
}
