/*
 * Rolls the car body left or right from steering input and bobs it vertically, but only while
 * GameController.gameMode is 0. On Android, touches in the bottom quarter of the screen steer: the
 * left sixth steers left and the next sixth steers right. On other systems the arrow keys steer.
 * The roll writes the local rotation quaternion's z component directly, as ±0.02 or 0.
 */
using UnityEngine;

public class bodyKatamuki : MonoBehaviour {
	
	int Rp, Lp;

	int sw,sh;
	
	void Start () {
		// Screen size is read once, so later resolution changes are not seen.
		sw=Screen.width;
		sh=Screen.height;
	}
	
	void Update () {
		if (SystemInfo.operatingSystem.Contains("Android")){
			Lp=0;
			Rp=0;
			for(var a=0;a<Input.touchCount;++a){
				if(Input.touchCount > 0){
					// Example, 1200x800 screen: left zone x<200 and y<200, right zone 200<x<400
					// and y<200; a touch at exactly x=200 sets neither flag.
					if(Input.GetTouch(a).position.x < sw/6){
						if(Input.GetTouch(a).position.y < sh/4){
							Lp=1;
						}
					}
				}
				if (Input.touchCount > 0){
					if (Input.GetTouch(a).position.x > sw/6){
						if(Input.GetTouch(a).position.x < sw*2/6){
							if(Input.GetTouch(a).position.y < sh/4){
								Rp=1;
							}
						}
					}
				}
			}
			
		}else{
				if(Input.GetKey("right")){
					Rp=1;
				}else{
					Rp=0;
				}

				if(Input.GetKey("left")){
					Lp=1;
				}else{
					Lp=0;
				}
		}

		if (GameController.gameMode==0){
			// When both flags are set, the right tilt wins.
			if(Rp==1){
				float roZ = 0.020f;
				var rota = transform.localRotation;
				rota.z = roZ;
				transform.localRotation = rota;
			}else if(Lp==1){
				float roZ = -0.020f;
				var rota = transform.localRotation;
				rota.z = roZ;
				transform.localRotation = rota;
			}else{
				int roZ = 0;
				var rota = transform.localRotation;
				rota.z = roZ;
				transform.localRotation = rota;
			}

			
			// y is fixed to 1.85 plus a ±0.02 bob each frame, overwriting any other vertical
			// motion of this object.
			float posiY = 1.85f+Mathf.Sin(Time.time*30)*0.02f;
			var posi1=transform.position;
			posi1.y=posiY;
			transform.position=posi1;
		}
	}
}
