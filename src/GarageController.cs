/*
 * Shows the garage: it reads the car level and coin total from PlayerPrefs, displays the next
 * upgrade and its price from costHI, and on BUY spends the coins and saves the new level. Setting
 * the static buyON to 1 hands control to garageCar's upgrade animation, which clears it again, and
 * while it is 1 further BUY and MENU presses do nothing. A failed purchase sets noMoney, which
 * Update clears after 2 s.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class GarageController : MonoBehaviour { private int CarLv = 0;    //車のレベル
    private int TotalPts = 0;

    [NonSerialized]
    public static int buyON = 0;    //BUY押したら1　

    private int noMoney = 0;    //お金足りなかったら1
	/// <summary>
	/// Price per target level, indexed by CarLv + 1 for levels 1 to 10; going from level 3 to 4
	/// costs 400000.
	/// </summary>
	public UnityScript.Lang.Array costHI = new int[]{
		0, 100000, 200000, 300000, 400000, 500000, 600000, 700000, 800000, 900000, 1000000};

    private float timer = 0;        //お金足りないときON表示用

    private int sw;        //screen幅
    private int sh;        //screen高さ
    private float q;       //screen係数

public GUIStyle labelStyle1;
public GUIStyle labelStyle2;
public GUIStyle labelStyle3;
public GUIStyle labelStyle4;
public GUIStyle labelStyle5;
public GUIStyle labelStyle6;
public GUIStyle labelStyle7;

	public virtual void Start () {
        //screen幅と高さを取得
        sw = Screen.width;
        sh = Screen.height;
        q = (float)sw / 850;

        labelStyle1.fontSize = (int)(28.0f * q);
        labelStyle2.fontSize = (int)(36.0f * q);
        labelStyle3.fontSize = (int)(28.0f * q);
        labelStyle4.fontSize = (int)(28.0f * q);
        labelStyle6.fontSize = (int)(55.0f * q);
        labelStyle7.fontSize = (int)(28.0f * q);

        CarLv = PlayerPrefs.GetInt("CityDriftRacing_CarLv");
        TotalPts = PlayerPrefs.GetInt("CityDriftRacing_TotalPts");
	}
	
	public virtual void Update () {
        if(noMoney == 1) timer += Time.deltaTime;   //お金足りないときON表示用

        // The "Not enough Coin" message is cleared 2 s after it appears.
        if(timer > 2) {     //お金足りないときON表示用をoff
        noMoney = 0;
        timer = 0; }
    }

	public virtual void OnGUI() {
        GUI.Label(new Rect(sw * 1 / 2, sh * 1.7f / 10, 0, 0), "GARAGE", labelStyle2);
        GUI.Label(new Rect(sw * 2 / 3, sh * 2.4f / 10, 0, 0), "== Car Lv." + CarLv + " ==", labelStyle2);
        GUI.Label(new Rect(sw * 3 / 100, sh * 2.5f / 10, 0, 0), "Your Total Coin ＄ " + TotalPts, labelStyle4);

        if(CarLv < 10) { GUI.Label(new Rect(sw * 3 / 100, sh * 3.5f / 10, 0, 0), "Upgrade Lv." + CarLv + " ⇒ Lv." + (CarLv + 1), labelStyle3);
        // Shows the stats of the next level: from level 4 to 5 it reads 80 + 5 * 2 = 90 km/h and
        // steering 5.
        GUI.Label(new Rect(sw * 3 / 100, sh * 4.5f / 10, 0, 0), "⇒ Max Speed : " + (80 + (CarLv + 1) * 2) + "km/h", labelStyle3);
        GUI.Label(new Rect(sw * 3 / 100, sh * 5.5f / 10, 0, 0), "⇒ Steering Power : " + (CarLv + 1), labelStyle3);
            GUI.Label(new Rect(sw * 3 / 100, sh * 6.5f / 10, 0, 0), "Need Coins ＄ " + costHI[CarLv + 1], labelStyle7); }

        // At level 10 the upgrade section is replaced by the current stats, and BUY is no longer
        // drawn.
        if(CarLv ==10) { GUI.Label(new Rect(sw * 3 / 100, sh * 3.5f / 10, 0, 0), "Lv." + CarLv, labelStyle3);
        GUI.Label(new Rect(sw * 3 / 100, sh * 5.5f / 10, 0, 0), "Max Speed : " + (80 + CarLv * 2) + "km/h", labelStyle3);
        GUI.Label(new Rect(sw * 3 / 100, sh * 6.5f / 10, 0, 0), "Steering Power : " + CarLv, labelStyle3);  }

        if(CarLv < 10) {
            int Money = (int)costHI[CarLv + 1];
            if(GUI.Button(new Rect(sw * 2 / 10, sh * 6.5f / 8, sw / 5, sh / 8), "BUY", labelStyle1)) {
                // The level and the reduced coin total are saved right away, before the animation
                // that buyON starts.
                if(Money <= TotalPts && buyON == 0) {       //お金足りるとき
                    GameObject.Find("SEpush").SendMessage("SeON");
                    CarLv += 1;        //car Lv +1
                    PlayerPrefs.SetInt("CityDriftRacing_CarLv", CarLv);     //保存
                    TotalPts -= Money;      //総ポイント - Money
                    PlayerPrefs.SetInt("CityDriftRacing_TotalPts", TotalPts);
                    buyON = 1; }

                if(Money > TotalPts && buyON == 0) noMoney = 1; }     //お金足りないとき//buyONは念の為
            // The lock box is drawn whenever the next upgrade costs more than the coins held.
            if(Money > TotalPts) GUI.Box(new Rect(sw * 1.8f / 10, sh * 6.1f / 8, sh / 5, sh / 5), string.Empty, labelStyle5); }  //カギ

        // The button is drawn and tested first, so a press while buyON is 1 is taken but ignored.
        if(GUI.Button(new Rect(sw * 6 / 10, sh * 6.5f / 8, sw / 5, sh / 8), "MENU", labelStyle1) && buyON == 0) { GameObject.Find("SEpush").SendMessage("SeON");
            StartCoroutine(GoMenu()); }
            if(noMoney == 1) GUI.Label(new Rect(sw * 3.5f / 10, sh * 5.7f / 8, 0, 0), "Not enough Coin", labelStyle6);  //お金足りないとき ON
    }

    public virtual IEnumerator GoMenu() {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("Menu");
    }
}
