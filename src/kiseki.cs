/*
 * Shows the trail renderer whenever mainCar.kisekiOn is 1 and hides it only while gameMode is 0;
 * otherwise visibility is left as it was.
 */
using UnityEngine;

public class kiseki : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		if (mainCar.kisekiOn == 1){
			gameObject.renderer.enabled = true;
		}else if(GameController.gameMode == 0){
			gameObject.renderer.enabled = false;
		}
	}
}
