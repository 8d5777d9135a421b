/*
 * Plays its attached AudioSource whenever SeON is called.
 */
using System;
using UnityEngine;

[Serializable]
public class SEfanfare : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void SeON()
	{
		this.audio.Play();
	}
}
