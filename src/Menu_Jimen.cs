/*
 * Scrolls the object toward negative z at 25 units per second and snaps z back to 0 once it passes
 * -70, looping the menu ground.
 */
using UnityEngine;

public class Menu_Jimen : MonoBehaviour {
	
	void Start () {
	
	}

	void Update () {
		transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z-25*Time.deltaTime);

		if(transform.position.z<-70){
			transform.position = new Vector3 (transform.position.x, transform.position.y,0);
		}
	}
}
