/*
 * Plays its AudioSource once each time mainCar.crashOn changes from 0 to 1. seOnOff keeps the last
 * state, so the sound doesn't restart while crashOn stays 1.
 */
using System;
using UnityEngine;

[Serializable]
public class SEcrash : MonoBehaviour
{
	private int seOnOff;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (this.seOnOff == 0 && mainCar.crashOn == 1)
		{
			this.SeON();
			this.seOnOff = 1;
		}
		if (this.seOnOff == 1 && mainCar.crashOn == 0)
		{
			this.seOnOff = 0;
		}
	}

	public virtual void SeON()
	{
		this.audio.Play();
	}
}
