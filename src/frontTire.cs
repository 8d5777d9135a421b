/*
 * Turns a front wheel by setting its local rotation quaternion's y component to 0.2 for right
 * steering, -0.2 for left or 0 otherwise, but only while gameMode is 0. Touch zones and arrow keys
 * are read exactly as in bodyKatamuki.
 */
using UnityEngine;

public class frontTire : MonoBehaviour {

	int Rp, Lp;

	int sw,sh;
	
	void Start () {
		sw=Screen.width;
		sh=Screen.height;
	}
	
	void Update () {
		
		
		// Flags are cleared before the touches are scanned, so a released touch stops steering on
		// the next frame.
		if (SystemInfo.operatingSystem.Contains("Android")){
			Lp=0;
			Rp=0;
			for(var a=0;a<Input.touchCount;++a){
				if(Input.touchCount > 0){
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
			// Right wins when both are pressed; outside gameMode 0 the wheel keeps its last turn.
			if(Rp==1){
				float roY = 0.20f;
				var rota = transform.localRotation;
				rota.y = roY;
				transform.localRotation = rota;
			}else if(Lp==1){
				float roY = -0.20f;
				var rota = transform.localRotation;
				rota.y = roY;
				transform.localRotation = rota;
			}else{
				int roY = 0;
				var rota = transform.localRotation;
				rota.y = roY;
				transform.localRotation = rota;
			}
		}
	}
}
