/*
 * Runs one chase round as a state machine on the static gameMode: -1 is a two-second intro, 0 is
 * the chase, 1 is a one-second hold after being caught, 2 spawns the surrounding police cars, and
 * 3 is the game-over screen. During the chase a pursuer distance poliKyori advances at a speed
 * chosen from mainCar.myKyori and mainCar.speedUP, and the gap Kyori ending at zero or below is
 * what ends the run. Drift time is turned into points, and BestData merges the run into the stored
 * rankings and the TotalPts coin total that the garage screen spends. OnGUI draws the HUD, the
 * pause panel and the result panel from the same fields Update writes.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class GameController : MonoBehaviour { [NonSerialized]
public static int gameMode = 0;
    /// <summary>
    /// Pursuer position on the same scale as mainCar.myKyori; it starts 50 behind, so the starting
    /// gap is 50 when myKyori is 0.
    /// </summary>
    private float poliKyori = -50;
[NonSerialized]
public static int Kyori = 50;
    private int idouKyori = 0;

    private float timer = 0;
    private float timer2 = 0;
    private float timer3 = 0;
    private float timer4 = 0;

public GameObject poliCarOj;
    private int poliCarON = 0;

    private int BestScore = 0;
    private int BestDistance = 0;
    private int BestDrift = 0;
    private int TotalPts = 0;

    private int driftPts = 0;
    private int driftPtsHyouji = 0;
    private int driftPtsAll = 0;
    private int driftPtsNowBest = 0;

    private int Teishi = 0;
    private int getawayOn = 0;

    private int sw;        //screen幅
    private int sh;        //screen高さ
    private float q;       //screen係数

public GUIStyle labelStyle1;
public GUIStyle labelStyle2;
public GUIStyle labelStyle3;
public GUIStyle labelStyle4;
public GUIStyle labelStyle5;
public GUIStyle labelStyle9;
public GUIStyle labelStyle10;
public GUIStyle labelStyle11;
public GUIStyle labelStyle12;
public GUIStyle labelStyle13;
public GUIStyle labelStyle14;
public GUIStyle labelStyle15;
public GUIStyle labelStyle16;
public GUIStyle labelStyle17;
public GUIStyle labelStyle18;

private GameObject SEgetptsOj;

	public virtual void Start () {
	//screen幅と高さを取得
        sw = Screen.width;
        sh = Screen.height;
        // Scale factor against an 850-pixel-wide layout: on a 1700-wide screen q is 2 and a
        // 36-point style becomes 72.
        q = (float)sw / 850;

        labelStyle1.fontSize = (int)(36.0f * q);
        labelStyle2.fontSize = (int)(30.0f * q);
        labelStyle3.fontSize = (int)(30.0f * q);
        labelStyle9.fontSize = (int)(111.0f * q);

        labelStyle11.fontSize = (int)(28.0f * q);
        labelStyle12.fontSize = (int)(50.0f * q);
        labelStyle13.fontSize = (int)(28.0f * q);
        labelStyle14.fontSize = (int)(28.0f * q);
        labelStyle16.fontSize = (int)(32.0f * q);
        labelStyle18.fontSize = (int)(33.0f * q);

        // The static fields are reset here because a retry reloads the scene while static values
        // persist.
        gameMode = -1;
        poliKyori = -50;
        Kyori = 50;
        timer = 0;
        timer2 = 0;
        timer3 = 0;
        timer4 = 0;
        poliCarON = 0;

        driftPts = 0;
        driftPtsHyouji = 0;
        driftPtsAll = 0;
        driftPtsNowBest = 0;

        Teishi = 0;
        getawayOn = 0;

        SEgetptsOj = GameObject.Find("SEgetpts");
	}
	
	public virtual void Update () {

        if(gameMode == -1) {

            timer += Time.deltaTime;
            // The getaway sound is sent once, after 1 s, and getawayOn also gates the "Get away"
            // label in OnGUI.
            if(getawayOn == 0 && timer > 1) { GameObject.Find("SEgetaway").SendMessage("SeON");
            getawayOn = 1; }

            if(timer > 2) gameMode = 0;
        }

        if(gameMode == 0) {
            float poliSp = 0;
            float myKyori = mainCar.myKyori;

            // Pursuer speed rises by 1 for every 500 of myKyori, from 34 below 500 to 49 from
            // 7500; at myKyori 1200 it is 36.
            if(myKyori < 500) poliSp = 34; else if(500 <= myKyori && myKyori < 1000) poliSp = 35;
            else if(1000 <= myKyori && myKyori < 1500) poliSp = 36; else if(1500 <= myKyori && myKyori < 2000) poliSp = 37;
            else if(2000 <= myKyori && myKyori < 2500) poliSp = 38; else if(2500 <= myKyori && myKyori < 3000) poliSp = 39;
            else if(3000 <= myKyori && myKyori < 3500) poliSp = 40; else if(3500 <= myKyori && myKyori < 4000) poliSp = 41;
            else if(4000 <= myKyori && myKyori < 4500) poliSp = 42; else if(4500 <= myKyori && myKyori < 5000) poliSp = 43;
            else if(5000 <= myKyori && myKyori < 5500) poliSp = 44; else if(5500 <= myKyori && myKyori < 6000) poliSp = 45;
            else if(6000 <= myKyori && myKyori < 6500) poliSp = 46; else if(6500 <= myKyori && myKyori < 7000) poliSp = 47;
            else if(7000 <= myKyori && myKyori < 7500) poliSp = 48; else if(7500 <= myKyori) poliSp = 49;

            float speedUP = mainCar.speedUP;
            // For each speedUP level from 0 to 10, once myKyori reaches that level's threshold
            // this value replaces the band value, so with speedUP 0 at myKyori 7600 poliSp becomes
            // 38.5 rather than 49.
            if(speedUP == 0 && 2500 <= myKyori) poliSp = 38.5f; else if(speedUP == 1 && 3000 <= myKyori) poliSp = 39.5f;
            else if(speedUP == 2 && 3500 <= myKyori) poliSp = 40.4f; else if(speedUP == 3 && 4000 <= myKyori) poliSp = 41.4f;
            else if(speedUP == 4 && 4500 <= myKyori) poliSp = 42.4f; else if(speedUP == 5 && 5000 <= myKyori) poliSp = 43.3f;
            else if(speedUP == 6 && 5500 <= myKyori) poliSp = 44.3f; else if(speedUP == 7 && 6000 <= myKyori) poliSp = 45.2f;
            else if(speedUP == 8 && 6500 <= myKyori) poliSp = 46.2f; else if(speedUP == 9 && 7000 <= myKyori) poliSp = 47.2f;
            else if(speedUP == 10 && 7500 <= myKyori) poliSp = 48.1f;

            // The pursuer moves poliSp / 2.5 per second, so at poliSp 36 it gains 14.4 per second
            // on its own position.
            poliKyori += (poliSp / 2.5f) * Time.deltaTime;
            Kyori = (int)(myKyori - poliKyori);
            idouKyori = (int)mainCar.myKyori;

            // timer2 measures the length of the current drift while mainCar.kisekiOn is 1.
            if(mainCar.kisekiOn == 1) { timer2 += Time.deltaTime; }        //drift得点用
            if(mainCar.kisekiOn != 1) {
                // A drift is scored only when it ends and lasted at least 1 s: 1.73 s gives 173
                // points, while 0.8 s gives nothing because timer2 is cleared below.
                if(timer2 >= 1) {
                    driftPts = (int)(100 * timer2);

                    driftPtsHyouji = 1;     //NiceDrift表示用

                    SEgetptsOj.SendMessage("SeON");

                    driftPtsAll += driftPts;
                    if(driftPtsNowBest < driftPts) driftPtsNowBest = driftPts;
                }

                timer2 = 0;
            }

            // The points label grows from size 0 to 88 * q over the first 0.5 s, then the popup is
            // hidden after 1 s.
            if(driftPtsHyouji == 1) { timer3 += Time.deltaTime;
            if(timer3 < 0.5f) labelStyle15.fontSize = (int)(88.0f * q * timer3 * 2);
                    if(timer3 > 1) { driftPtsHyouji = 0;
                              timer3 = 0; } }
        }

        // Checked after the chase block, so the frame in which Kyori first reaches 0 or less is
        // the one that switches to the caught state.
        if(gameMode == 0 && Kyori <= 0) { gameMode = 1; timer = 0; }

        if(gameMode == 1) { timer += Time.deltaTime;
                                  // Rankings are saved once, on entering state 2, one second after
                                  // being caught.
                                  if(timer > 1) { gameMode = 2; timer = 0; BestData(); } }

        // poliCarON stops the spawn from repeating; two cars are placed 7 ahead and 6 behind and
        // turned 90°, and two sit 8 to each side.
        if(gameMode == 2 && poliCarON == 0) { GameObject mainCarOj = GameObject.Find("mainCar");
            Vector3 Carke = mainCarOj.transform.forward;
	        GameObject newPoliCarOj = (GameObject)Instantiate(poliCarOj, mainCarOj.transform.position + Carke * 7, mainCarOj.transform.rotation);
	        newPoliCarOj.transform.Rotate(0, 90, 0);
	        GameObject newPoliCarOj2 = (GameObject)Instantiate(poliCarOj, mainCarOj.transform.position - Carke * 6, mainCarOj.transform.rotation);
	        newPoliCarOj2.transform.Rotate(0, 90, 0);
            Vector3 CarYoko = mainCarOj.transform.right;
	        Instantiate(poliCarOj, mainCarOj.transform.position + CarYoko * 8, mainCarOj.transform.rotation);
	        Instantiate(poliCarOj, mainCarOj.transform.position - CarYoko * 8, mainCarOj.transform.rotation);
            poliCarON = 1; }

        if(gameMode == 2) { timer += Time.deltaTime;
                                  if(timer > 1.5f) { gameMode = 3; timer = 0; } }

        // timer4 loops from 0 to 1 s and drives the blinking of the "New Record" labels.
        if(gameMode == 3) { timer4 += Time.deltaTime;
                                  if(timer4 > 1) timer4 = 0; }
    }

    public virtual void OnGUI() {

        GUI.Box(new Rect(0, 0, sw, sh), string.Empty, labelStyle4);

        // The warning box grows as Kyori drops below 100, with side sh / 5 * (100 - Kyori) / 100:
        // at Kyori 50 the side is sh / 10 and it is shifted left by half its width plus sw / 24 *
        // 0.5.
        if(Kyori < 100) GUI.Box(new Rect(sw * 1 / 2 - sh * 0.5f / 5 * (100 - Kyori) / 100 - sw / 24 * Kyori / 100, sh / 70, sh * 1 / 5 * (100 - Kyori) / 100, sh * 1 / 5 * (100 - Kyori) / 100), string.Empty, labelStyle5);
        GUI.Label(new Rect(sw * 1 / 2, sh * 5 / 50, 0, 0), Kyori + "m", labelStyle1);
        GUI.Label(new Rect(sw / 14, sh / 50, 0, 0), idouKyori + "m", labelStyle2);
        // mainCar.speed is doubled and printed with no decimals.
        GUI.Label(new Rect(sw / 14, sh * 5 / 50, 0, 0), (mainCar.speed * 2).ToString("f0") + "km/h", labelStyle3);
        if(gameMode == -1 && getawayOn == 1) GUI.Label(new Rect(sw * 1 / 2, sh * 1 / 2, 0, 0), "Get away", labelStyle9);
        if(driftPtsHyouji == 1 && gameMode == 0) { GUI.Label(new Rect(sw * 1 / 2, sh * 0.67f / 3, 0, 0), "Nice Drift", labelStyle18);
        GUI.Label(new Rect(sw * 1 / 2, sh * 1 / 3, 0, 0), driftPts + "pts", labelStyle15); }

        if(gameMode == 3) {
        GUI.Box(new Rect(sw / 4, sh * 2 / 10, sw * 2 / 4, sh * 7.5f / 10), string.Empty, labelStyle10);

        if(GUI.Button(new Rect(sw * 3.5f / 12, sh * 6.3f / 8, sw / 6, sh / 8), "RETRY", labelStyle11)) {
                GameObject.Find("SEpush").SendMessage("SeON");
                StartCoroutine(GoReTry()); }
        if(GUI.Button(new Rect(sw * 6.5f / 12, sh * 6.3f / 8, sw / 6, sh / 8), "MENU", labelStyle11)) {
                GameObject.Find("SEpush").SendMessage("SeON");
                StartCoroutine(GoMenu()); }

        GUI.Label(new Rect(sw * 1 / 2, sh * 2.2f / 8, 0, 0), "Game Over", labelStyle12);
        GUI.Label(new Rect(sw * 1 / 2, sh * 3.2f / 8, 0, 0), "Distance pts: " + idouKyori, labelStyle13);
        GUI.Label(new Rect(sw * 1 / 2, sh * 3.7f / 8, 0, 0), "+", labelStyle13);
        GUI.Label(new Rect(sw * 1 / 2, sh * 4.1f / 8, 0, 0), "Drift total pts: " + driftPtsAll, labelStyle13);
        GUI.Label(new Rect(sw * 1 / 2, sh * 4.6f / 8, 0, 0), "=", labelStyle13);
        GUI.Label(new Rect(sw * 1 / 2, sh * 5.0f / 8, 0, 0), "Score pts: " + (idouKyori + driftPtsAll), labelStyle14);
        GUI.Label(new Rect(sw * 1 / 2, sh * 5.9f / 8, 0, 0), "(Best drift pts: " + driftPtsNowBest + ")", labelStyle13);

            // The labels are shown only in the first half of each timer4 second, which makes them
            // blink.
            if(timer4 < 0.5f) {
                // BestData has already stored the maxima, so equality marks a record; it also
                // holds when the run only ties the stored value.
                if(BestDistance == idouKyori) GUI.Label(new Rect(sw * 2.7f / 4, sh * 3.2f / 8, 0, 0), "← New Record !", labelStyle16);
                if(BestScore == idouKyori + driftPtsAll) GUI.Label(new Rect(sw * 2.7f / 4, sh * 4.8f / 8, 0, 0), "← New Record !", labelStyle16);
                    if(BestDrift == driftPtsNowBest) GUI.Label(new Rect(sw * 2.7f / 4, sh * 5.9f / 8, 0, 0), "← New Record !", labelStyle16);
            }
        }

        if(gameMode == 0) {
            if(GUI.Button(new Rect(sw * 2 / 200, sh * 10 / 50, sw / 18, sh / 10), string.Empty, labelStyle17)) {
                Teishi = 1;
                GameObject.Find("SEsiren").SendMessage("SePause");
                GameObject.Find("SEengine").SendMessage("SePause");

                // Time.timeScale 0 freezes every deltaTime-based timer and movement, while OnGUI
                // still runs so the pause buttons stay usable.
                Time.timeScale = 0;
            }

            if(Teishi == 1) {
	            GUI.Box(new Rect(sw / 4, sh / 4, sw / 2, sh / 2), string.Empty, labelStyle10);

                if(GUI.Button(new Rect(sw * 3.5f / 12, sh * 4.9f / 8, sw / 6, sh / 8), "RESUME", labelStyle11)) {
                    Time.timeScale = 1;
                    GameObject.Find("SEsiren").SendMessage("SeON");
                    GameObject.Find("SEengine").SendMessage("SeON");
                    GameObject.Find("SEpush").SendMessage("SeON");
                    Teishi = 0; }

                if(GUI.Button(new Rect(sw * 6.5f / 12, sh * 4.9f / 8, sw / 6, sh / 8), "MENU", labelStyle11)) {
                    // timeScale must be restored before GoMenu starts, since WaitForSeconds counts
                    // scaled time and would never finish at 0.
                    Time.timeScale = 1;
                    BestData();     //BestData更新

                    GameObject.Find("SEpush").SendMessage("SeON");
                    StartCoroutine(GoMenu());
                    Teishi = 0; }

                GUI.Label(new Rect(sw * 1 / 2, sh * 4 / 8, 0, 0), "Back Menu ?", labelStyle12);
            }
        }
    }

    /// <summary>
    /// Keeps the five highest scores under keys Best1 (highest) to Best5 and updates the best
    /// distance, the best single drift and the accumulated coin total; missing keys read as 0.
    /// </summary>
    public virtual void BestData() {
        int D1 = PlayerPrefs.GetInt("CityDriftRacing_Best1");
        int D2 = PlayerPrefs.GetInt("CityDriftRacing_Best2");
        int D3 = PlayerPrefs.GetInt("CityDriftRacing_Best3");
        int D4 = PlayerPrefs.GetInt("CityDriftRacing_Best4");
        int D5 = PlayerPrefs.GetInt("CityDriftRacing_Best5");
        int D6 = idouKyori + driftPtsAll;

        UnityScript.Lang.Array Best = new UnityScript.Lang.Array();
        Best.push(D1, D2, D3, D4, D5, D6);
        // Six values are sorted ascending and the smallest, Best[0], is dropped: stored 500, 400,
        // 300, 200, 100 with a run of 250 becomes 500, 400, 300, 250, 200.
        Best.Sort();    //小さい順に並び変える

        PlayerPrefs.SetInt("CityDriftRacing_Best1", (int)Best[5]); PlayerPrefs.SetInt("CityDriftRacing_Best2", (int)Best[4]);
        PlayerPrefs.SetInt("CityDriftRacing_Best3", (int)Best[3]); PlayerPrefs.SetInt("CityDriftRacing_Best4", (int)Best[2]);
        PlayerPrefs.SetInt("CityDriftRacing_Best5", (int)Best[1]);

        BestScore = (int)Best[5];

	    BestDistance = PlayerPrefs.GetInt("CityDriftRacing_BestDistance");
        if(BestDistance < idouKyori) { BestDistance = idouKyori; PlayerPrefs.SetInt("CityDriftRacing_BestDistance", idouKyori); }

        BestDrift = PlayerPrefs.GetInt("CityDriftRacing_BestDrift");
        if(BestDrift < driftPtsNowBest) { BestDrift = driftPtsNowBest; PlayerPrefs.SetInt("CityDriftRacing_BestDrift", driftPtsNowBest); }

        // The same TotalPts key is read and spent by GarageController, so every finished run adds
        // its score to the coins.
        TotalPts = PlayerPrefs.GetInt("CityDriftRacing_TotalPts");
        TotalPts += D6;     //D6はすでにidouKyori + driftPtsAll;
        PlayerPrefs.SetInt("CityDriftRacing_TotalPts", TotalPts);
    }

    /// <summary>
    /// Loads the scene after a 0.5 s scaled-time delay.
    /// </summary>
    public virtual IEnumerator GoReTry() {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("Main");
    }
    public virtual IEnumerator GoMenu() {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("Menu");
    }
}
