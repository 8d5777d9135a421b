/*
 * Destroys its own object on contact with an object named "Cube".
 */
using UnityEngine;

public class poliCar : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	void OnCollisionEnter(Collision collision){
			if (collision.gameObject.name =="Cube"){
				Destroy(this.gameObject);
			}
	}
}
