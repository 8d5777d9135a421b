/*
 * Keeps one copy of backCubeOj in the scene: a first copy at (0, 0, -70), then each time cubeOn is
 * set to 1 a new copy spawns at backPoint and the previous copy is destroyed.
 */
using UnityEngine;

[System.Serializable]

public class BackCubeOnController : MonoBehaviour {

	public GameObject backCubeOj;
	static public Vector3 backPoint;
	static public Quaternion mukiPoint;
	static public int cubeOn;
	int Num;
	GameObject Clone;
	GameObject Clone2;
	
	// Use this for initialization
	void Start () {
		cubeOn = 0;
		Num = 0;
		Clone2 = (GameObject)Instantiate(backCubeOj, new Vector3(0, 0, -70), transform.rotation);
	}
	
	// Update is called once per frame
	void Update () {
		if(Num == 0 && cubeOn == 1){
			Clone = (GameObject)Instantiate(backCubeOj, backPoint, transform.rotation);
			Destroy(Clone2);
			// Clearing cubeOn here stops the second block from also running in this frame.
			cubeOn = 0;
			Num = 1;
		} 
		
		if(Num == 1 && cubeOn == 1){
			Clone2 = (GameObject)Instantiate(backCubeOj, backPoint, transform.rotation);
			Destroy(Clone);
			cubeOn = 0;
			Num = 0;
		} 
	}
}
