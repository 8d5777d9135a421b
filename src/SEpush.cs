/*
 * Plays its AudioSource on SeON, which MenuController sends by message.
 */
using System;
using UnityEngine;

[Serializable]
public class SEpush : MonoBehaviour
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
