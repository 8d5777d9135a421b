/*
 * Sets the siren volume each frame from GameController.Kyori in steps. It is silent above 100,
 * takes 0.2, 0.4, 0.6 and 0.8 as the value falls, and is full at 10 or below. It stops the sound
 * once, when GameController.gameMode is 1.
 */
using System;
using UnityEngine;

[Serializable]
public class SEsiren : MonoBehaviour
{
	private int seOnOff;

	public SEsiren()
	{
		// Starting at 1 lets the stop in Update run once.
		this.seOnOff = 1;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Example: kyori = 35 falls in the 20–40 band and gives volume 0.6.
		int kyori = GameController.Kyori;
		if (kyori > 100)
		{
			this.audio.volume = 0f;
		}
		else if (70 < kyori && kyori <= 100)
		{
			this.audio.volume = 0.2f;
		}
		else if (40 < kyori && kyori <= 70)
		{
			this.audio.volume = 0.4f;
		}
		else if (20 < kyori && kyori <= 40)
		{
			this.audio.volume = 0.6f;
		}
		else if (10 < kyori && kyori <= 20)
		{
			this.audio.volume = 0.8f;
		}
		else if (kyori <= 10)
		{
			this.audio.volume = 1f;
		}
		if (GameController.gameMode == 1 && this.seOnOff == 1)
		{
			this.audio.Stop();
			this.seOnOff = 0;
		}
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
