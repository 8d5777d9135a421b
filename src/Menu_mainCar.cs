/*
 * Sways the object's x between -1 and 1 on a sine of time, with a period of about 6.3 seconds.
 */
using UnityEngine;

public class Menu_mainCar : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		var positionX = 0+Mathf.Sin(Time.time*1)*1;
		var posi=transform.position;
		posi.x=positionX;
		transform.position=posi;
	}
}
