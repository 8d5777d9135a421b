/*
 * Plays the garage car's upgrade animation when GarageController.buyON becomes 1: on the first
 * frame it sends the fanfare and reads the new CarLv, then for 3 s it spins and rises, after which
 * it sinks back while a "Car Lv." label grows. After 6 s it clears buyON and its own timers, which
 * lets the garage buttons work again.
 */
using UnityEngine;
using System;

[Serializable]
public class garageCar : MonoBehaviour {private float timer = 0;
    private float timer2 = 0;     //CarLv文字表示用

    private int seOnOff = 0;

    private int CarLv = 0;

    private int sw;        //screen幅
    private int sh;        //screen高さ
    private float q;       //screen係数

public GUIStyle labelStyle1;

	public virtual void Start () {
    //screen幅と高さを取得
        sw = Screen.width;
        sh = Screen.height;
        q = (float)sw / 850;

        // Size 0 keeps the label invisible until the growth phase sets it.
        labelStyle1.fontSize = 0;
    }

	public virtual void Update () {
        if(GarageController.buyON == 1) {
            timer += Time.deltaTime;
            if(seOnOff == 0) { GameObject.Find("SEfanfare").SendMessage("SeON");
                                      CarLv = PlayerPrefs.GetInt("CityDriftRacing_CarLv");
                                      seOnOff = 1; }

            if(timer < 3) {
                transform.Rotate(0, -100 * Time.deltaTime, 0);
                Vector3 Pos = transform.position;
                // Rises 2.3 per second, about 6.9 over the 3 s climb.
                Pos.y += 2.3f * Time.deltaTime;   //y軸上に移動
                transform.position = Pos;
            }

            if(timer >= 3 && transform.position.y > 0.1f) {
                Quaternion Rot = transform.rotation;
                // Zeroes the quaternion's y component directly, then the car sinks at 5 per second
                // until its y is 0.1 or less.
                Rot.y = 0;     //中を見てもらう用に回転
                transform.rotation = Rot;
                Vector3 Pos = transform.position;
                Pos.y -= 5 * Time.deltaTime;     //高さ調整
                transform.position = Pos;}

            if(5 > timer && timer > 3) {  timer2 += Time.deltaTime;  //CarLv文字表示用
                                                  // timer2 grows only between 3 s and 5 s, so the font
                                                  // goes from 0 up to about 77 * q.
                                                  labelStyle1.fontSize = (int)(77.0f * q * timer2 / 2); }      //textサイズ

            // Clearing timer2 also hides the label in OnGUI.
            if(timer > 6) { GarageController.buyON = 0;
                                      timer = 0;
                                      timer2 = 0;
                                      seOnOff = 0;   }
        }
    }

    public virtual void OnGUI() {
        if(timer2 > 0) GUI.Label(new Rect(sw * 1/2, sh * 1/2, 0, 0), "Car Lv." + CarLv, labelStyle1);  //CarLv文字表示用
    }

}
