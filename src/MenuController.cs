/*
 * Draws the title menu with Unity's immediate-mode GUI. Start caches the screen size, scales font
 * sizes from it and loads saved records and progress from PlayerPrefs. OnGUI then places every
 * label and button each GUI event as fractions of that cached size. Each button sends SeON to the
 * SEpush object and then starts a coroutine that waits half a second before loading a scene or
 * quitting.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuController : MonoBehaviour
{
	private int Best1;

	private int Best2;

	private int Best3;

	private int Best4;

	private int Best5;

	private int BestDistance;

	private int BestDrift;

	private int TotalPts;

	private int CarLv;

	/// <summary>
	/// sw and sh are read only in Start, so the layout keeps the size the screen had when this
	/// scene began.
	/// </summary>
	private int sw;

	private int sh;

	/// <summary>
	/// Scale relative to an 850-pixel-wide reference; e.g. a 1700-pixel-wide screen gives q = 2, so
	/// a base size of 28 becomes 56.
	/// </summary>
	private float q;

	public GUIStyle labelStyle1;

	public GUIStyle labelStyle2;

	public GUIStyle labelStyle3;

	public GUIStyle labelStyle4;

	public GUIStyle labelStyle5;

	public GUIStyle labelStyle6;

	public GUIStyle labelStyle7;

	public virtual void Start()
	{
		sw = Screen.width;
		sh = Screen.height;
		q = (float)sw / 850f;
		labelStyle1.fontSize = (int)(28f * q);
		labelStyle2.fontSize = (int)(28f * q);
		labelStyle3.fontSize = (int)(77f * q);
		labelStyle4.fontSize = (int)(28f * q);
		labelStyle5.fontSize = (int)(22f * q);
		labelStyle7.fontSize = (int)(20f * q);
		// GetInt returns 0 for a key that was never saved, so with no saved data every value shown
		// starts at zero.
		Best1 = PlayerPrefs.GetInt("CityDriftRacing_Best1");
		Best2 = PlayerPrefs.GetInt("CityDriftRacing_Best2");
		Best3 = PlayerPrefs.GetInt("CityDriftRacing_Best3");
		Best4 = PlayerPrefs.GetInt("CityDriftRacing_Best4");
		Best5 = PlayerPrefs.GetInt("CityDriftRacing_Best5");
		BestDistance = PlayerPrefs.GetInt("CityDriftRacing_BestDistance");
		BestDrift = PlayerPrefs.GetInt("CityDriftRacing_BestDrift");
		TotalPts = PlayerPrefs.GetInt("CityDriftRacing_TotalPts");
		CarLv = PlayerPrefs.GetInt("CityDriftRacing_CarLv");
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		// Each label uses a zero-size rect, so its position acts as an anchor and the style's
		// settings decide how the text is placed around it.
		GUI.Label(new Rect(sw * 3 / 100, sh * 1.1f / 10, 0f, 0f), "City Drift Racing 3D", labelStyle3);
		GUI.Label(new Rect(sw * 2 / 100, sh * 33 / 100, 0f, 0f), "Best Score Record", labelStyle2);
		GUI.Label(new Rect(sw * 2 / 100, sh * 40 / 100, 0f, 0f), " 1 : " + Best1, labelStyle2);
		GUI.Label(new Rect(sw * 2 / 100, sh * 47 / 100, 0f, 0f), "2 : " + Best2, labelStyle2);
		GUI.Label(new Rect(sw * 2 / 100, sh * 54 / 100, 0f, 0f), "3 : " + Best3, labelStyle2);
		GUI.Label(new Rect(sw * 2 / 100, sh * 61 / 100, 0f, 0f), "4 : " + Best4, labelStyle2);
		GUI.Label(new Rect(sw * 2 / 100, sh * 68 / 100, 0f, 0f), "5 : " + Best5, labelStyle2);
		GUI.Label(new Rect(sw * 98 / 100, sh * 40 / 100, 0f, 0f), "Best Distance Record: " + BestDistance, labelStyle4);
		GUI.Label(new Rect(sw * 98 / 100, sh * 47 / 100, 0f, 0f), "Best Drift Record: " + BestDrift, labelStyle4);
		GUI.Label(new Rect(sw * 98 / 100, sh * 54 / 100, 0f, 0f), "Total Coin ＄ " + TotalPts, labelStyle4);
		GUI.Label(new Rect(sw * 98 / 100, sh * 61 / 100, 0f, 0f), "Your Car Lv. " + CarLv, labelStyle4);
		GUI.Label(new Rect(sw * 1 / 2, sh, 0f, 0f), "@DorraVan", labelStyle5);
		// Integer division sets the button edges; e.g. sw = 850 gives x = 170, 340 and 510, each
		// button 170 wide. The top sits at 6.5/8 of the height and the buttons are sh/8 tall.
		if (GUI.Button(new Rect(sw * 2 / 10, sh * 6.5f / 8f, sw / 5, sh / 8), "START", labelStyle1))
		{
			// GameObject.Find returns null when no object has this name, and SendMessage would
			// then throw; otherwise it calls SeON on that object's components.
			GameObject.Find("SEpush").SendMessage("SeON");
			// The scene change happens inside GoMain after its wait, so the press sound has half a
			// second to play first.
			StartCoroutine(GoMain());
		}
		if (GUI.Button(new Rect(sw * 4 / 10, sh * 6.5f / 8f, sw / 5, sh / 8), "GARAGE", labelStyle1))
		{
			GameObject.Find("SEpush").SendMessage("SeON");
			StartCoroutine(GoGarage());
		}
		if (GUI.Button(new Rect(sw * 6 / 10, sh * 6.5f / 8f, sw / 5, sh / 8), "EXIT", labelStyle1))
		{
			GameObject.Find("SEpush").SendMessage("SeON");
			StartCoroutine(GoExit());
		}
		GUI.Label(new Rect(sw * 0 / 10 + 1, sh * 7 / 8 - 3, 0f, 0f), "Free New Ver.", labelStyle7);
		// Square button, sh/8 on each side, with empty text so labelStyle6 alone gives its look;
		// it sits at the same spot as the label above.
		if (GUI.Button(new Rect(sw * 0 / 10 + 3, sh * 7 / 8 - 3, sh / 8, sh / 8), string.Empty, labelStyle6))
		{
			GameObject.Find("SEpush").SendMessage("SeON");
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorravan.BuggyDrift");
		}
	}

	public virtual System.Collections.IEnumerator GoMain()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Main");
	}

	public virtual System.Collections.IEnumerator GoGarage()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Garage");
	}

	public virtual System.Collections.IEnumerator GoExit()
	{
		yield return new WaitForSeconds(0.5f);
		// Application.Quit has no effect when running in the editor.
		Application.Quit();
	}
}
