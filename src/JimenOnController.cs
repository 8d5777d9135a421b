/*
 * Lays ground pieces end to end: each new prefab is placed at the position and rotation of the
 * previous piece's child named "next", and that child becomes the anchor for the following piece.
 * A timer cycles every 120 seconds through three sets of five prefabs, 40 seconds per set. Each
 * Update adds at most one random piece from the current set while the static count jimenNum is
 * below 4. The jimen script on each piece decrements jimenNum when it destroys itself, which lets
 * this loop add another piece. Start must run first so the first piece is placed and the anchor is
 * seeded.
 */
using UnityEngine;

public class JimenOnController : MonoBehaviour {
	public GameObject jimen1Oj;
	public GameObject jimen2Oj;
	public GameObject jimen3Oj;
	public GameObject jimen4Oj;
	public GameObject jimen5Oj;
	public GameObject jimen6Oj;
	public GameObject jimen7Oj;
	public GameObject jimen8Oj;
	public GameObject jimen9Oj;
	public GameObject jimen10Oj;
	public GameObject jimen11Oj;
	public GameObject jimen12Oj;
	public GameObject jimen13Oj;
	public GameObject jimen14Oj;
	public GameObject jimen15Oj;
	/// <summary>
	/// Shared live-piece count, read here and decremented by each piece's jimen script; spawning
	/// stops at 4.
	/// </summary>
	[System.NonSerialized]
	public static int jimenNum;

	/// <summary>
	/// Anchor taken from the last placed piece's "next" child; the next piece is instantiated
	/// exactly here.
	/// </summary>
	Vector3 nextPosi;
	Quaternion nextDire;
	/// <summary>
	/// Last random pick; it starts at 0, so the first pick in Update comes from 1..4.
	/// </summary>
	int a;

	/// <summary>
	/// Seconds into the current 120-second cycle; swPt holds the set index 0, 1 or 2 derived from
	/// it.
	/// </summary>
	float timer;
	int swPt;

	void Start () {
		// jimenNum is static, so it is reset here on every scene start.
		jimenNum=0;
		timer=0;
		swPt=0;
		
		// The first piece is always jimen1Oj at the origin; every prefab needs a child named
		// "next", or the lookup below fails.
		GameObject thJimen=(GameObject)Instantiate(jimen1Oj,new Vector3(0,0,0),transform.rotation);
		GameObject thNext=thJimen.transform.FindChild("next").gameObject;
		nextPosi=thNext.transform.position;
		nextDire=thNext.transform.rotation;

		jimenNum++;
	}

	void Update () {
		timer+=Time.deltaTime;

		// Example: timer 85 gives swPt 2. At 120 the timer resets but swPt stays 2 for that frame
		// and becomes 0 on the next frame.
		if((timer<40)){
			swPt=0;
		}
		if((40<=timer)&&(timer<80)){
			swPt=1;
		}
		if((80<=timer)&&(timer<120)){
			swPt=2;
		}
		if((120<=timer)){
			timer=0;
		}

		//１セット目
		if ((swPt==0)&&(jimenNum<4)){
			// After a 0 the range is 1..4, so index 0 never comes twice in a row; the other
			// indices can repeat.
			if(a!=0){
				a=Random.Range(0,5);
			}else if(a==0){
				a=Random.Range(1,5);
			}


			// Each branch spawns at the anchor and then moves the anchor to the new piece's "next"
			// child, chaining pieces end to end.
			if(a==0){
				GameObject thJimen=(GameObject)Instantiate(jimen1Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			if(a==1){
				GameObject thJimen=(GameObject)Instantiate(jimen2Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			if(a==2){
				GameObject thJimen=(GameObject)Instantiate(jimen3Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			if(a==3){
				GameObject thJimen=(GameObject)Instantiate(jimen4Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			if(a==4){
				GameObject thJimen=(GameObject)Instantiate(jimen5Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			jimenNum++;
		}

		//２セット目
		if ((swPt==1)&&(jimenNum<4)){
			if(a!=0){
				a=Random.Range(0,5);
			}else if(a==0){
				a=Random.Range(1,5);
			}

			if(a==0){
				GameObject thJimen=(GameObject)Instantiate(jimen6Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			if(a==1){
				GameObject thJimen=(GameObject)Instantiate(jimen7Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			if(a==2){
				GameObject thJimen=(GameObject)Instantiate(jimen8Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			if(a==3){
				GameObject thJimen=(GameObject)Instantiate(jimen9Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			if(a==4){
				GameObject thJimen=(GameObject)Instantiate(jimen10Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			jimenNum++;
		}

		//３セット目
		if ((swPt==2)&&(jimenNum<4)){
			if(a!=0){
				a=Random.Range(0,5);
			}else if(a==0){
				a=Random.Range(1,5);
			}

			if(a==0){
				GameObject thJimen=(GameObject)Instantiate(jimen11Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			if(a==1){
				GameObject thJimen=(GameObject)Instantiate(jimen12Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			if(a==2){
				GameObject thJimen=(GameObject)Instantiate(jimen13Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			if(a==3){
				GameObject thJimen=(GameObject)Instantiate(jimen14Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			if(a==4){
				GameObject thJimen=(GameObject)Instantiate(jimen15Oj,nextPosi,nextDire);
				GameObject thNext=thJimen.transform.FindChild("next").gameObject;
				nextPosi=thNext.transform.position;
				nextDire=thNext.transform.rotation;
			}
			jimenNum++;
		}


	}
}
