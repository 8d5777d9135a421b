/*
 * Drives the player car. It reads steer and accelerate input, turns the car, builds a sideways
 * slide value RM at high speed and moves the transform directly. It publishes speed, kisekiOn,
 * crashOn and myKyori as statics for other scripts. Rigidbody velocity is cleared every physics
 * step, so motion comes from the transform alone. Touching an object named "Cube" drops speed to
 * 10 and raises crashOn.
 */
using UnityEngine;

public class mainCar : MonoBehaviour {
	int sw,sh;

	/// <summary>
	/// Right, left and accelerate flags, each 0 or 1.
	/// </summary>
	int Rp, Lp, Sp;
	[System.NonSerialized]
	public static float speedUP;

	[System.NonSerialized]
	public static float speed=10;
	/// <summary>
	/// Slide amount, positive when steering right; growth stops once it passes ±50.
	/// </summary>
	float RM;

	[System.NonSerialized]
	public static int kisekiOn;

	[System.NonSerialized]
	public static int crashOn;

	[System.NonSerialized]
	public static float myKyori;

	int CarLv;
	
	void Start () {
		sw=Screen.width;
		sh=Screen.height;

		// The statics outlive a scene load, so they are reset on each start.
		speed=10;

		kisekiOn=0;

		crashOn=0;

		myKyori=0;

		// GetInt returns 0 for a missing key, so a fresh install has speedUP 0 and a top speed of
		// 40.
		CarLv=PlayerPrefs.GetInt("CityDriftRacing_CarLv");
		speedUP=CarLv;
	}

	void Update () {
		if (SystemInfo.operatingSystem.Contains("Android")){
			Lp=0;
			Rp=0;
			Sp=0;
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
				// Accelerate zone: right third and lower half, e.g. x>800 and y<400 on a 1200x800
				// screen.
				if (Input.touchCount > 0){
					if (Input.GetTouch(a).position.x > sw*2/3){
						if(Input.GetTouch(a).position.y < sh/2){
							Sp=1;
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

				if(Input.GetKey("z")){
					Sp=1;
				}else{
					Sp=0;
				}
		}

			if (GameController.gameMode==0){

			if(Rp==1){
				// Turn rate scales with speed: with speedUP 0 it is 27.5 degrees per second at
				// speed 10 and 110 at speed 40.
				transform.Rotate(0,110*speed/(40+speedUP/2)*Time.deltaTime,0);
				// Slide builds only above speed 30; at speed 40 with speedUP 0 it grows 50 per
				// second.
				if((speed > 30)&&(RM < 50)){
					RM += 50 * (speed-30)/(10+speedUP) * Time.deltaTime;
				}
			}

			if(Lp==1){
				transform.Rotate(0,-110*speed/(40+speedUP/2)*Time.deltaTime,0);
				if((speed > 30)&&(RM > -50 )){
					RM -= 50 * (speed-30)/(10+speedUP) * Time.deltaTime;
				}
			}

			// With no steering, RM decays toward 0 at 40 per second.
			if((Rp==0)&&(Lp==0)){
				if(RM > 0 ){
					RM -= 40 * Time.deltaTime;
				}
				if(RM < 0 ){
					RM += 40 * Time.deltaTime;
				}
			}

			// Speed rises or falls at 10 per second, bounded by 10 and 40+speedUP.
			if(Sp==1){
				if(speed < 40 + speedUP){
					speed+=10*Time.deltaTime;
				}
			}
			else if(speed > 10){
				speed-=10*Time.deltaTime;
			}
			


			float roSPD=0;

			// roSPD = 1 - |RM|/100; e.g. RM 40 keeps 60% of forward motion.
			if(RM<0){
				roSPD=(50+(RM/2))/50;
			}
			if(RM>=0){
				roSPD=(50-(RM/2))/50;
			}

				transform.position = transform.position + transform.forward * roSPD * speed * Time.deltaTime;
				// Drift moves along -right in proportion to RM and speed-10, so there is none at
				// speed 10. Example: RM 40, speed 40, speedUP 0 gives 40 units per second.
				transform.position = transform.position - transform.right * RM * (speed-10)/(30+speedUP) *Time.deltaTime;


			// The trail appears above speed 30 when |RM| exceeds 20.
			if((speed>30)&&((RM < -20)||(RM > 20))){
				kisekiOn=1;
			}else{
				kisekiOn=0;
			}

			// Distance grows by speed/2.5 per second, and only in gameMode 0.
			myKyori+= speed/2.5f * Time.deltaTime;
		}

		if (GameController.gameMode==1){
			transform.position = transform.position + transform.forward * speed * Time.deltaTime;

			kisekiOn=1;
		}

		if (GameController.gameMode==2){

			kisekiOn=0;
		}
	}

	void FixedUpdate(){
		// Zeroing velocity keeps collisions from pushing the car, so the transform code alone
		// moves it.
		rigidbody.velocity = Vector3.zero;
	}

	void OnCollisionStay(Collision collision){
			// speed is held at 10 for every frame of contact.
			if (collision.gameObject.name =="Cube"){
				speed=10;
				crashOn=1;
			}

	}

	void OnCollisionExit(Collision collision){
		if (collision.gameObject.name =="Cube"){
			crashOn=0;
		}
		
	}
}
