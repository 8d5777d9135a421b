/*
 * Rotates the object about its y axis at 200 degrees per second.
 */
using UnityEngine;

public class sirenLight : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		transform.Rotate(0,200*Time.deltaTime,0);
	}
}
