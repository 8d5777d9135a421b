/*
 * Tracks the car across this ground piece through carOn stages. Stage 0 waits until the car is
 * within 31 units of the piece centre in both x and z. Stage 1 lasts until the car is more than 39
 * away on either axis. Stage 2 passes the piece position to BackCubeOnController once and sets its
 * cubeOn flag. Stage 3 waits until the car is beyond 55, and stage 4 decrements
 * JimenOnController.jimenNum and destroys the piece, letting the spawner add another.
 */
using UnityEngine;

public class jimen : MonoBehaviour {
	
	GameObject MainCarOj;
	
	int carOn;

	void Start () {
		// The car is found by the name "mainCar"; the lookup happens once at start.
		MainCarOj = GameObject.Find ("mainCar");
	}
	
	void Update () {
		if(carOn==0){
			if(MainCarOj.transform.position.x >= transform.position.x-31){
				if(MainCarOj.transform.position.x <= transform.position.x+31){
					if(MainCarOj.transform.position.z >= transform.position.z-31){
						if(MainCarOj.transform.position.z <= transform.position.z+31){
							carOn=1;
						}
					}
				}
			}	
		}

		// The stage checks run in order within one frame, so leaving the 39 box moves through
		// stages 2 and 3 in the same frame. Example: piece at x=100, car at x=140.
		if(carOn==1){
			if((MainCarOj.transform.position.x < transform.position.x-39)||
			   (MainCarOj.transform.position.x > transform.position.x+39)||
			   (MainCarOj.transform.position.z < transform.position.z-39)||
			   (MainCarOj.transform.position.z > transform.position.z+39)){

				carOn=2;
			}
		}

		if(carOn==2){
				BackCubeOnController.backPoint=transform.position;
				BackCubeOnController.cubeOn=1;
				carOn=3;
		}

		if(carOn==3){
			if((MainCarOj.transform.position.x < transform.position.x-55)||
			   (MainCarOj.transform.position.x > transform.position.x+55)||
			   (MainCarOj.transform.position.z < transform.position.z-55)||
			   (MainCarOj.transform.position.z > transform.position.z+55)){

				carOn=4;
			}
		}

		if(carOn==4){
			JimenOnController.jimenNum--;
			Destroy(this.gameObject);
		}
	}
}
