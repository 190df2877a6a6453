/*
 * Runs one stage while TitleControll.g_info_gameStage is 6; every handler except msgStg7LockOff
 * returns at once for any other stage. Start resets state and shows the start panel, and Update
 * fades it out and, on first arrival, plays a zoomed locked-door notice. touchObject raycasts a
 * tap to pick one of six scene objects into objectNo and aims the sub camera at it. selectObject
 * gives the first remark, and msgPushNext advances per object: revealing clues, handing out the
 * memo, or running the post-unlock dialogue that saves progress and loads LoadScene. UI is hidden
 * by moving it to (5000, -5000).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageControll7 : MonoBehaviour
{
    public GameControll gcObject;
    public GameObject mainCamera;
    /// <summary>
    /// subCamera and subsubCamera are always switched on and off together in this class;
    /// touchObject gives subCamera a fixed pose for each object.
    /// </summary>
    public GameObject subCamera;
    public GameObject subsubCamera;
    public GameObject sub3Camera;
    public GameObject nextButton;       // 次に進むための移動ボタン
    public GameObject door01;
    public GameObject mummy01;
    public GameObject board01;
    public GameObject board02;
    public GameObject paper01;
    public GameObject plant01;
    public GameObject person01;
    public Text stageText;
    public Text srfText;
    public GameObject infoPanel;
    public GameObject inpPanel;
    public GameObject startPanel;
    public Image startImage;
    public Image stageImage;
    public Sprite startSprite;
    public Sprite stageSprite;
    public AudioSource bgm07;

    /// <summary>
    /// Which thing is being inspected: 0 none, 1 door01, 2 mummy01, 3 board01, 4 board02, 5
    /// paper01, 6 plant01, 7 the opening locked-door notice. selectObject and msgPushNext branch on
    /// it.
    /// </summary>
    private short objectNo;
    /// <summary>
    /// Set to 1 by selectObject for the boards, the paper and the unsearched plant, so the next
    /// msgPushNext shows the clue once and resets it to 0; the press after that closes the view.
    /// </summary>
    private short zoomCnt;
    private float timer;
    /// <summary>
    /// 0 means idle; Update sets it to 1.0 to begin the notice and counts it up, so the zoomed shot
    /// lasts until it passes 2.0, about one second.
    /// </summary>
    private float noticeTimer;          // 開始時の施錠メッセージ
    private short timerEvt;
    /// <summary>
    /// Step of the door's post-unlock dialogue: 0 while locked, 1 once msgStg7LockOff runs, then 2
    /// to 6 as msgPushNext advances.
    /// </summary>
    private short nextEvt;
    /// <summary>
    /// Set only when the memo is picked up in msgPushNext; until then the door gives a remark
    /// instead of the input panel. It is not restored from g_info_gameStep in Start.
    /// </summary>
    private bool hintFlag;
    private bool actFlag;
    private control_script csMummy;

    // Use this for initialization
    void Start()
    {
        if (TitleControll.g_info_gameStage != 6)
        {
            return;
        }
        Screen.orientation = ScreenOrientation.Portrait;
        stageText.text = "";
        // 初期化
        objectNo = 0;
        zoomCnt = 0;
        timer = 0.0f;
        timerEvt = 0;
        nextEvt = 0;
        // SendMessage reaches every component on this GameObject, so any receiver of msgPushClear
        // resets its pushed state here.
        SendMessage("msgPushClear");
        srfText.text = "";
        infoPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        inpPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        person01.transform.localPosition = new Vector3(180.0f, 1.4f, -51.0f);
        person01.transform.eulerAngles = new Vector3(0.0f, 85.0f, 0.0f);
        nextButton.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        startPanel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        startImage.sprite = startSprite;
        stageImage.sprite = stageSprite;

        gcObject.setCharaBlank();
        gcObject.setChara2Blank();
        // Cached so selectObject can call Attack on the mummy without a lookup each time.
        csMummy = mummy01.GetComponent<control_script>();
        subCamera.SetActive(false);
        subsubCamera.SetActive(false);
        sub3Camera.SetActive(false);
        // BGM starts only when the setting is 1.
        if (TitleControll.g_settei_bgm == 1)
        {
            bgm07.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (TitleControll.g_info_gameStage != 6)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer > 2.0)
        {
            // Alpha falls linearly from 1 at 2 s to 0 at 4 s; at timer 3.0 it is 1 - 1.0 / 2 =
            // 0.5.
            startImage.color = new Color(255, 255, 255, 1.0f - (timer - 2.0f) / 2);
        }
        if (timer > 4.0)
        {
            // With g_info_prestg still 6 the knock sound plays and the zoomed notice starts;
            // otherwise the start panel is removed and prestg set to 7.
            if (TitleControll.g_info_prestg == 6)
            {
                // noticeTimer is 0 only before the notice begins, so the sound plays once; when
                // the notice ends prestg becomes 7 and this branch is no longer reached.
                if (noticeTimer == 0.0f)
                {
                    noticeTimer = 1.0f;
                    gcObject.SndSePlay("door-dondon1");
                }
            }
            else
            {
                startPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
                gcObject.endStart();
                TitleControll.g_info_prestg = 7;

            }
        }
        if (noticeTimer > 0.0f)
        {
            noticeTimer += Time.deltaTime;
            // For noticeTimer from 1.0 up to 2.0 the main camera is held at a narrow 20-degree
            // field of view.
            if (noticeTimer <= 2.0f)
            {
                Camera mCam = mainCamera.GetComponent<Camera>();
                mCam.fieldOfView = 20.0f;
            }
            else
            {
                // objectNo 7 makes the next msgPushNext restore the 60-degree field of view and
                // close the message.
                objectNo = 7;
                srfText.text = "　　　　　　隣の校舎に行きたいけど\n　　　　　　カギがかかっているわ";
                gcObject.SndCvPlay("MainChar/hint/hint_07");
                gcObject.setCharaSad();
                gcObject.setStateSelect();
                gcObject.setStateTalk();
                nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
                // Resetting to 0 and setting prestg to 7 end the notice; from the next frame the
                // else branch above keeps the start panel hidden.
                noticeTimer = 0.0f;
                TitleControll.g_info_prestg = 7;
                startPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
                gcObject.endStart();
            }
        }
    }

    /*
     * タッチしたオブジェクトがこのオブジェクトなら何かする
     */
    public void touchObject()
    {
        if (TitleControll.g_info_gameStage != 6)
        {
            return;
        }
        Camera cam = mainCamera.GetComponent<Camera>();
        // Casts from gcObject.touchPos through the main camera; Physics.Raycast reports only the
        // nearest collider, so an object behind another cannot be picked.
        Ray ray = cam.ScreenPointToRay(gcObject.touchPos);
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject == door01.gameObject)
            {
                subCamera.transform.position = new Vector3(200.1f, 2.0f, -46.6f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 126.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 1;
                zoomCnt = 0;
            }
            else if (hit.collider.gameObject == mummy01.gameObject)
            {
                // zoomCnt is left as it was for the mummy; neither selectObject nor msgPushNext
                // reads it for objectNo 2.
                subCamera.transform.position = new Vector3(189.2f, 1.4f, -41.1f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, -54.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 2;
            }
            else if (hit.collider.gameObject == board01.gameObject)
            {
                subCamera.transform.position = new Vector3(193.8f,1.67f,-31.3f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, -54.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 3;
                zoomCnt = 0;
            }
            else if (hit.collider.gameObject == board02.gameObject)
            {
                subCamera.transform.position = new Vector3(147.1f,1.65f,-76.0f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, -144.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 4;
                zoomCnt = 0;
            }
            else if (hit.collider.gameObject == paper01.gameObject)
            {
                subCamera.transform.position = new Vector3(185.4f, 23.5f, -72.7f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 126.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 5;
                zoomCnt = 0;
            }
            else if (hit.collider.gameObject == plant01.gameObject)
            {
                subCamera.transform.position = new Vector3(173.1f,0.72f,-77.1f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 126.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 6;
                zoomCnt = 0;
            }
            // objectNo keeps its earlier value when the hit is none of the six objects, so the
            // select state is also entered for a previous selection or the notice.
            if(objectNo > 0)
            {
                gcObject.setStateSelect();
            }
        }
    }

    public void selectObject()
    {
        if (TitleControll.g_info_gameStage != 6)
        {
            return;
        }
        if (objectNo == 1)
        {
            // Without the memo the door only prompts for a hint; once hintFlag is set it opens the
            // password input panel.
            if (!hintFlag)
            {
                srfText.text = "　　　　　　パスワード？\n　　　　　　何かヒントはないかしら";
                gcObject.SndCvPlay("MainChar/common/common_03");
                gcObject.setCharaNotice();
            }
            else
            {
                gcObject.SndSePlay("warn");
                zoomCnt = 0;
                srfText.text ="パスワードでロックされている\n4桁の数値を入力するみたいね\n（M:確定　C:クリア）";
                // Brings the four-digit input panel on screen; msgPushNext moves it off again when
                // the inspection closes or the unlock dialogue starts.
                inpPanel.transform.localPosition = new Vector3(0.0f, 210.0f, 0.0f);
            }
        }
        else if (objectNo == 2)
        {
            // mummy
            gcObject.SndSePlay("enemy");
            srfText.text = "　　　　　　ゾンビがいて先に進めな\n　　　　　　いわ";
            gcObject.SndCvPlay("MainChar/stage7/stg07_01");
            gcObject.setCharaSurprise();
            // The view closes on the next msgPushNext, since objectNo 2 has no further step there.
            csMummy.Attack();
        }
        else if (objectNo == 3)
        {
            // Arms the clue so the next msgPushNext shows this object's text instead of closing.
            zoomCnt = 1;
            srfText.text = "　　　　　　何か書いてあるわね";
            gcObject.SndCvPlay("MainChar/stage7/stg07_02");
            gcObject.setCharaNotice();
        }
        else if (objectNo == 4)
        {
            zoomCnt = 1;
            srfText.text = "　　　　　　何か書いてあるわね";
            gcObject.SndCvPlay("MainChar/stage7/stg07_02");
            gcObject.setCharaNotice();
        }
        else if (objectNo == 5)
        {
            zoomCnt = 1;
            srfText.text = "　　　　　　何か書いてあるわね";
            gcObject.SndCvPlay("MainChar/stage7/stg07_02");
            gcObject.setCharaNotice();
        }
        else if (objectNo == 6)
        {
            // Bit 0x1 of g_info_gameStep records that the memo was taken; while it is clear the
            // plant can be searched, once set it reports nothing.
            if ((TitleControll.g_info_gameStep & 0x1) == 0x0)
            {
                zoomCnt = 1;
                srfText.text = "　　　　　　茂みの中になにかある？";
                gcObject.SndCvPlay("MainChar/stage7/stg07_03");
                gcObject.setCharaNotice();
            }
            else
            {
                srfText.text = "　　　　　　何もないようね";
                gcObject.SndCvPlay("MainChar/stage7/stg07_04");
                gcObject.setCharaNormal();
                gcObject.mouseMoveStart(1);
            }
        }
        // Every branch, including objectNo 0 or 7, ends in the talk state with the next button
        // shown.
        gcObject.setStateTalk();
        nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
    }

    // -----------------------------------------------------------
    // メッセージ送付分
    // -----------------------------------------------------------
    public void msgPushNext()
    {
        if (TitleControll.g_info_gameStage != 6)
        {
            return;
        }
        // Local flag that hides the field of the same name; when it ends true the inspection is
        // closed at the bottom.
        bool actFlag = false;
        if (objectNo == 1)
        {
            // Each press runs the step for the current nextEvt and moves it on, 1→2→…→6; with
            // nextEvt 0 the door is still locked and the press falls to the else and closes.
            if (nextEvt == 1)
            {
                // Clears the held items in TitleControll and asks receivers of msgItemUpdate to
                // redraw them.
                TitleControll.itemClear();
                SendMessage("msgItemUpdate");
                bgm07.Stop();
                gcObject.SndSePlay("clear");
                srfText.text = "これで先に進めるわ";

                gcObject.SndCvPlay("MainChar/stage7/stg07_07");
                gcObject.setChara2Joy();
                inpPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
                // The next button stays up so the player can page through the remaining lines.
                nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
                nextEvt = 2;
            }
            else if (nextEvt == 2)
            {
                srfText.text = "体育館の方に最も強い\n邪気を感じる";
                gcObject.SndCvPlay("MainChar/stage7/stg07_08");
                gcObject.setChara2Notice();
                nextEvt = 3;
            }
            else if (nextEvt == 3)
            {
                srfText.text = "りな...";
                gcObject.SndCvPlay("MainChar/stage7/stg07_09");
                nextEvt = 4;
            }
            else if (nextEvt == 4)
            {
                srfText.text = "おそらくそこに悪霊の\n親玉がいるはず";
                gcObject.SndCvPlay("MainChar/stage7/stg07_10");
                gcObject.setChara2Joy();
                nextEvt = 5;
            }
            else if (nextEvt == 5)
            {
                srfText.text = "待ってて！";
                gcObject.SndCvPlay("MainChar/stage7/stg07_11");
                gcObject.setChara2Joy();
                nextEvt = 6;
            }
            else if (nextEvt == 6)
            {
                gcObject.SndCvStop();
                TitleControll.itemClear();
                // With gameStage 7 every guarded handler here returns from now on, so no further
                // input reaches this stage while the scene loads.
                TitleControll.g_info_gameStage = 7;
                TitleControll.g_info_gameStep = 0;
                // Bit 0x40 is OR-ed into g_info_selectStage and written to the PlayerPrefs key
                // Select, so it persists across runs.
                TitleControll.g_info_selectStage |= 0x40;
                gcObject.endAnim();
                nextButton.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
                PlayerPrefs.SetInt("Select", TitleControll.g_info_selectStage);
                PlayerPrefs.Save();
                gcObject.endGameControll();
                SceneManager.LoadSceneAsync("LoadScene");
            }
            else
            {
                actFlag = true;
                SendMessage("msgPushClear");
            }
        }
        else if (objectNo == 3)
        {
            // First press after selectObject shows the clue and clears zoomCnt, so the second
            // press takes the else branch and closes.
            if (zoomCnt == 1)
            {
                zoomCnt = 0;
                gcObject.SndSePlay("warn");
                srfText.text = "　　　　　　5320  鎌倉幕府\n　　　　　　1192じゃないの？？";
                gcObject.SndCvPlay("MainChar/stage7/stg07_05");
                gcObject.setCharaNotice();
            }
            else
            {
                actFlag = true;
            }
        }
        else if (objectNo == 4)
        {
            if (zoomCnt == 1)
            {
                zoomCnt = 0;
                gcObject.SndSePlay("warn");
                srfText.text = "　　　　　　3410  織田信長\n　　　　　　年号？？\n　　　　　　ではなさそうね...";
                gcObject.SndCvPlay("MainChar/stage7/stg07_06");
                gcObject.setCharaNotice();
            }
            else
            {
                actFlag = true;
            }
        }
        else if (objectNo == 5)
        {
            if (zoomCnt == 1)
            {
                zoomCnt = 0;
                gcObject.SndSePlay("warn");
                srfText.text = "　　　　　　4131  明治維新";
                gcObject.SndCvPlay("MainChar/common/common_04");
                gcObject.setCharaNotice();
            }
            else
            {
                actFlag = true;
            }
        }
        else if (objectNo == 6)
        {
            // Picking up the memo sets hintFlag for the door, adds item 19 through both gcObject
            // and TitleControll, and sets step bit 0x1 so the plant reports nothing afterwards.
            if (zoomCnt == 1)
            {
                zoomCnt = 0;
                gcObject.SndSePlay("warn");
                srfText.text = "　　　　　　メモを見つけた";
                hintFlag = true;
                gcObject.SndCvPlay("MainChar/common/common_01");
                gcObject.setCharaJoy();
                gcObject.setObject(19);
                TitleControll.itemAdd(19);
                SendMessage("msgItemUpdate");
                TitleControll.g_info_gameStep |= 0x1;
            }
            else
            {
                actFlag = true;
            }
        }
        else if (objectNo == 7)
        {
            // ズームの戻し
            Camera mCam = mainCamera.GetComponent<Camera>();
            // Undoes the 20-degree zoom that Update applied during the opening notice.
            mCam.fieldOfView = 60.0f;
            actFlag = true;
        }
        else
        {
            actFlag = true;
        }
        // Shared close path: releases the object, blanks the character, turns off both sub
        // cameras, clears the text, resets objectNo to 0 and moves the input panel and next button
        // off screen.
        if (actFlag)
        {
            gcObject.releaseObject();
            gcObject.setCharaBlank();
            subCamera.SetActive(false);
            subsubCamera.SetActive(false);
            srfText.text = "";
            objectNo = 0;
            inpPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
            nextButton.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        }
    }

    /// <summary>
    /// Closes the current inspection like the close path in msgPushNext but leaves the character
    /// image and next button as they are, then sends msgPushClear.
    /// </summary>
    public void removeObject()
    {
        if (TitleControll.g_info_gameStage != 6)
        {
            return;
        }
        gcObject.releaseObject();
        subCamera.SetActive(false);
        subsubCamera.SetActive(false);
        srfText.text = "";
        objectNo = 0;
        inpPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        SendMessage("msgPushClear");
    }

    // -----------------------------------------------------------
    // 呼出し用メッセージ関数
    // -----------------------------------------------------------
    public void msgStg7LockOff()
    {
        // Has no stage guard. Setting nextEvt to 1 makes the next msgPushNext with objectNo 1
        // start the post-unlock dialogue; if objectNo holds another value, that press takes that
        // object's branch instead.
        gcObject.startAnim();
        nextEvt = 1;
        srfText.text = "ロックが解除された";
        nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
    }

    public void msgBgmOff()
    {
        // Stops the stage BGM only while this stage is active.
        if (TitleControll.g_info_gameStage != 6)
        {
            return;
        }
        bgm07.Stop();
    }
    public void msgBgmOn()
    {
        // 再生開始
        if (TitleControll.g_info_gameStage != 6)
        {
            // Restarts the stage BGM from this handler regardless of the BGM setting that Start
            // checks.
            return;
        }
        bgm07.Play();
    }

}
