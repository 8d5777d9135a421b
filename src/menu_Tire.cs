/*
 * Spins the object about its local x axis at 700 degrees per second.
 */
using UnityEngine;

public class menu_Tire : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		transform.Rotate(700*Time.deltaTime,0,0);
	}
}
