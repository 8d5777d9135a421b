/*
 * Plays the skid sound while mainCar.kisekiOn is 1 and stops it when the value returns to 0.
 * seOnOff tracks the state, so Play and Stop run only on changes.
 */
using System;
using UnityEngine;

[Serializable]
public class SEskid : MonoBehaviour
{
	private int seOnOff;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (this.seOnOff == 0 && mainCar.kisekiOn == 1)
		{
			this.SeON();
			this.seOnOff = 1;
		}
		if (this.seOnOff == 1 && mainCar.kisekiOn == 0)
		{
			this.SeOFF();
			this.seOnOff = 0;
		}
	}

	public virtual void SeON()
	{
		this.audio.Play();
	}

	public virtual void SeOFF()
	{
		this.audio.Stop();
	}
}
