/*
 * Spins about x at 30 degrees per second per unit of mainCar.speed, e.g. 300 at base speed 10.
 */
using UnityEngine;

public class rotaTire : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		transform.Rotate(mainCar.speed*30*Time.deltaTime,0,0);
	}
}
