/*
 * Starts its sound once, on the first frame GameController.gameMode is 1. seOnOff begins at 0 and
 * is never reset.
 */
using System;
using UnityEngine;

[Serializable]
public class SEsiren2 : MonoBehaviour
{
	private int seOnOff;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (GameController.gameMode == 1 && this.seOnOff == 0)
		{
			this.audio.Play();
			this.seOnOff = 1;
		}
	}
}
