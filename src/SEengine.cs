/*
 * Sets the sound's pitch from mainCar.speed every frame; e.g. a speed of 20 gives pitch 1, and 40
 * gives 2.
 */
using System;
using UnityEngine;

[Serializable]
public class SEengine : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		this.audio.pitch = mainCar.speed / 20f;
	}

	public virtual void SeON()
	{
		this.audio.Play();
	}

	public virtual void SePause()
	{
		this.audio.Pause();
	}
}
