using UnityEngine;
using System;

[Serializable]
public class Garage_Camera : MonoBehaviour {
	//Use this for initialization
	public virtual void Start () {}
	
	//Update is called once per frame
	public virtual void Update() {
        // Orbits the point (0,1,0) about the vertical axis, at 30° per second.
        transform.RotateAround(new Vector3(0,1,0),new Vector3(0,1,0), 30 * Time.deltaTime);
    }
}
