/*
 * Runs the first stage: Start resets the scene and the UI, and Update fades the start image and,
 * when TitleControll.g_info_prestg is 11, plays a timed intro. A touch goes to touchObject, which
 * raycasts it to an objectNo and frames subCamera on that object. selectObject then shows and
 * voices the remark for objectNo, and each press of nextButton calls msgPushNext, which either
 * advances a multi-step event (the bullet under tree01, or the zombie sequence counted by nextEvt)
 * or closes the view. Every entry point returns early unless TitleControll.g_info_gameStage is 0,
 * so once the clear sets it to 1 the whole script goes idle.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All public references must be assigned in the inspector, because no method checks them for null;
/// gcObject supplies the touch position, the portraits, the voice and effect playback and the
/// talk/select states.
/// </summary>
public class StageControll1 : MonoBehaviour {

public  GameControll    gcObject;
public  GameObject      mainCamera;
/// <summary>
/// subCamera is the only camera moved to a pose per object; subsubCamera is always switched on and
/// off together with it.
/// </summary>
public  GameObject      subCamera;
public  GameObject      subsubCamera;
/// <summary>
/// sub3Camera is only ever disabled in Start.
/// </summary>
public  GameObject      sub3Camera;

/// <summary>
/// Shown by moving it to (0,-120) and hidden by moving it off screen to (5000,-5000), never by
/// deactivating it; infoPanel and startPanel use the same off-screen trick.
/// </summary>
public  GameObject      nextButton;

public  GameObject      board01;
public  GameObject      door01;
public  GameObject      gate01;
public  GameObject      plant01;
public  GameObject      planter01;
public  GameObject      mummy01;
public  GameObject      ghost01;
public  GameObject      ghost02;
public  GameObject      ghost03;
public  GameObject      planter02;
public  GameObject      window01;
public  GameObject      tree01;
public  GameObject      tree02;
public  GameObject      tree03;
public  GameObject      person01;
public  Text            stageText;
public  Text            srfText;
public  GameObject      infoPanel;
public  GameObject      startPanel;
public  Image           startImage;
public  Image           stageImage;
public  Sprite          startSprite;
public  Sprite          stageSprite;
public  ParticleSystem  ps01;
public  AudioSource     sndThunder;
public  AudioSource     bgm01;

  /// <summary>
  /// 0 means nothing is selected; touchObject sets 1 to 12 (the three ghosts share 7), and the
  /// intro sets 13, which has no branch of its own, so the next press simply closes.
  /// </summary>
  private short         objectNo;
  /// <summary>
  /// Used only for tree01: 0 lets the next msgPushNext reveal the bullet, and any other value makes
  /// that press close the view.
  /// </summary>
  private short         zoomCnt;
  /// <summary>
  /// Seconds since the stage started; it drives the start-image fade between 2 and 4 seconds.
  /// </summary>
  private float         timer;
  /// <summary>
  /// 0 means the intro is inactive; Update sets it to 1 to start the intro and then counts it up by
  /// frame time.
  /// </summary>
  private float         noticeTimer;
  /// <summary>
  /// Step counter for the zombie-kill sequence: selectObject sets it to 1 and msgPushNext advances
  /// it one step per press up to 10.
  /// </summary>
  private short         nextEvt;
  /// <summary>
  /// One-shot guard so a sound or effect inside a timed intro phase fires once and not every frame.
  /// </summary>
  private bool          actFlag;
  private control_script    csMummy;

  void Start () {
    if (TitleControll.g_info_gameStage != 0) return;
    Screen.orientation = ScreenOrientation.Portrait;
    this.stageText.text = string.Empty;
    this.objectNo = 0;
    this.zoomCnt = 0;
    this.timer = 0.0f;
    this.nextEvt = 0;
    this.srfText.text = string.Empty;
    // Park the info panel off screen.
    this.infoPanel.transform.localPosition = new Vector3(5000f, -5000f, 0f);
    this.person01.transform.localPosition = new Vector3(62.6f, 1.4f, -80.5f);
    // With g_info_prestg 11 the heroine starts tilted to match the first intro phase; otherwise
    // she starts in the plain pose.
    if (TitleControll.g_info_prestg == 11) {
        this.person01.transform.eulerAngles = new Vector3(-60f, 40f, 0f);
    } else {
        this.person01.transform.eulerAngles = new Vector3(0f, 80f, 0f);
    }
    this.nextButton.transform.localPosition = new Vector3(5000f, -5000f, 0f);
    this.startPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
    this.startImage.sprite = startSprite;
    this.stageImage.sprite = stageSprite;
    gcObject.setCharaBlank();
    gcObject.setChara2Blank();
    // Cached so selectObject and msgPushNext can call Attack and Death2 on the zombie.
    this.csMummy = mummy01.GetComponent<control_script>();
    subCamera.SetActive(false);
    subsubCamera.SetActive(false);
    sub3Camera.SetActive(false);
    // Music starts only when the title setting is 1; msgBgmOn below plays it without checking.
    if (TitleControll.g_settei_bgm == 1) {
        bgm01.Play();
    }
  }
  
  void Update () {

    if (TitleControll.g_info_gameStage != 0) return;

    this.timer += Time.deltaTime;
    if (this.timer > 2.0f) {
        // Alpha falls linearly from 1 at 2 s to 0 at 4 s; for example, at timer 3 it is 1 - (1/2)
        // = 0.5.
        this.startImage.color = new Color(255f, 255f, 255f, 1f - ((this.timer - 2.0f) / 2.0f));
    }
    if (this.timer > 4.0f) {
        // The intro starts only while noticeTimer is 0; its last phase sets g_info_prestg to 1, so
        // it cannot start again.
        if (TitleControll.g_info_prestg == 11) {
            if (noticeTimer == 0f ) noticeTimer = 1f;
        } else {
            // Without the intro, the panel is hidden and g_info_prestg set to 1 on every frame
            // after 4 s.
            startPanel.transform.localPosition = new Vector3(5000f, -5000f, 0f);
            gcObject.endStart();
            TitleControll.g_info_prestg = 1;
        }
    }

    // Phases by noticeTimer, which starts at 1: up to 3 (about 2 s) thunder and particles, up to 4
    // a pose change, up to 6 a zoom with the zombie roar, and after that a final step that runs
    // once because it resets noticeTimer to 0.
    if (noticeTimer > 0f) {
        noticeTimer += Time.deltaTime;
        if (noticeTimer <= 3f) {
            person01.transform.eulerAngles = new Vector3(-60f, 40f, 0f);
            // actFlag is cleared in the next phase, so the roar in the 4 to 6 phase can fire once
            // too.
            if (actFlag == false) {
                actFlag = true;
                sndThunder.Play();
                ps01.Play();
            }
        } else if (noticeTimer <= 4f) {
            person01.transform.eulerAngles = new Vector3(0f, 40f, 0f);
            actFlag = false;
        } else if (noticeTimer <= 6f) {
            person01.transform.eulerAngles = new Vector3(0f, 85f, 0f);
            Camera stgCamera = mainCamera.GetComponent<Camera>();
            // A narrow field of view of 20 zooms the main camera in for the roar.
            stgCamera.fieldOfView = 20f;
            if (actFlag == false) {
                actFlag = true;
                gcObject.SndSePlay("zon_hoeru");
            }
        } else {
            // The final step restores the default view of 60, opens a talk with objectNo 13 and
            // shows nextButton, so the next press closes it through the fall-through path of
            // msgPushNext.
            Camera stgCamera = mainCamera.GetComponent<Camera>();
            stgCamera.fieldOfView = 60f;
            objectNo = 13;
            this.srfText.text =
                    "　　　　　　学校が悪霊とゾンビに\n" +
                    "　　　　　　とりつかれてしまった！";
            gcObject.SndCvPlay("MainChar/add/add_07");
            gcObject.setCharaSurprise();
            gcObject.setStateSelect();
            gcObject.setStateTalk();
            nextButton.transform.localPosition = new Vector3(0f, -120f, 0f);
            noticeTimer = 0f;
            TitleControll.g_info_prestg = 1;
            startPanel.transform.localPosition = new Vector3(5000f, -5000f, 0f);
            gcObject.endStart();
        }
    }
  }

  public void touchObject() {

    if (TitleControll.g_info_gameStage != 0) return;

    Camera stgCamera = mainCamera.GetComponent<Camera>();
    // The ray is cast through the main camera at the position gcObject recorded for the touch, and
    // the first collider hit decides the object.
    Ray ray = stgCamera.ScreenPointToRay(gcObject.touchPos);
    RaycastHit hit  =new RaycastHit();
    if (Physics.Raycast(ray, out hit)) {
      if (hit.collider.gameObject == board01.gameObject) {
        // Each branch sets a fixed close-up pose for subCamera, turns on both sub cameras and
        // records which object was chosen.
        subCamera.transform.position = new Vector3(69.5f, 1.65f, -67.5f);
        subCamera.transform.localEulerAngles = new Vector3(0f, -30f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 1;
      } else if (hit.collider.gameObject == door01.gameObject) {
        subCamera.transform.position = new Vector3(46f, 3.0f, -62f);
        subCamera.transform.localEulerAngles = new Vector3(0f, 35f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 2;
      } else if (hit.collider.gameObject == gate01.gameObject) {
        subCamera.transform.position = new Vector3(65.5f, 1f, -83f);
        subCamera.transform.localEulerAngles = new Vector3(0f, 215f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 3;
      } else if (hit.collider.gameObject == plant01.gameObject) {
        subCamera.transform.position = new Vector3(65f, 1f, -71f);
        subCamera.transform.localEulerAngles = new Vector3(0f, -20f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 4;
      } else if (hit.collider.gameObject == planter01.gameObject) {
        subCamera.transform.position = new Vector3(72f, 1f, -67f);
        subCamera.transform.localEulerAngles = new Vector3(0f, 120f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 5;
      } else if (hit.collider.gameObject == mummy01.gameObject) {
        subCamera.transform.position = new Vector3(76.3f, 1.3f, -81f);
        subCamera.transform.localEulerAngles = new Vector3(0f, 35f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 6;
      } else if (hit.collider.gameObject == ghost01.gameObject) {
        // The three ghost colliders share one pose and objectNo 7, so they give the same remark.
        subCamera.transform.position = new Vector3(72f, 4f, -68.5f);
        subCamera.transform.localEulerAngles = new Vector3(0f, 35f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 7;
      } else if (hit.collider.gameObject == ghost02.gameObject) {
        subCamera.transform.position = new Vector3(72f, 4f, -68.5f);
        subCamera.transform.localEulerAngles = new Vector3(0f, 35f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 7;
      } else if (hit.collider.gameObject == ghost03.gameObject) {
        subCamera.transform.position = new Vector3(72f, 4f, -68.5f);
        subCamera.transform.localEulerAngles = new Vector3(0f, 35f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 7;
      } else if (hit.collider.gameObject == planter02.gameObject) {
        subCamera.transform.position = new Vector3(66.5f, 1f, -89.5f);
        subCamera.transform.localEulerAngles = new Vector3(0f, 120f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 8;
      } else if (hit.collider.gameObject == window01.gameObject) {
        subCamera.transform.position = new Vector3(67f, 3.5f, -66f);
        subCamera.transform.localEulerAngles = new Vector3(0f, -60f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 9;
      } else if (hit.collider.gameObject == tree01.gameObject) {
        subCamera.transform.position = new Vector3(26.0f, 1.5f, -54.0f);
        subCamera.transform.localEulerAngles = new Vector3(0f, -55f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 10;
        // Only tree01 resets zoomCnt, so the bullet reveal in msgPushNext can run.
        zoomCnt = 0;
      } else if (hit.collider.gameObject == tree02.gameObject) {
        subCamera.transform.position = new Vector3(31.0f, 1.5f, -47.0f);
        subCamera.transform.localEulerAngles = new Vector3(0f, -55f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 11;
      } else if (hit.collider.gameObject == tree03.gameObject) {
        subCamera.transform.position = new Vector3(24.5f, 1.5f, -59.0f);
        subCamera.transform.localEulerAngles = new Vector3(0f, -55f, 0f);
        subCamera.SetActive(true);
        subsubCamera.SetActive(true);
        objectNo = 12;
      }
      // The selection state is entered only when objectNo is nonzero.
      if (objectNo > 0) {
          gcObject.setStateSelect();
      }
    }
  }
  
  public void selectObject() {

    if (TitleControll.g_info_gameStage != 0) return;

    // Each branch sets the subtitle, the voice clip and the portrait for objectNo; some also call
    // mouseMoveStart with 1 or 3.
    if (objectNo == 1) {
      this.srfText.text =
                    "　　　　　　普通の掲示板ね\n" +
                    "　　　　　　何も書かれてないわ";
        gcObject.SndCvPlay("MainChar/stage1/stg01_01");
        gcObject.setCharaNormal();
                    gcObject.mouseMoveStart(1);
    } else if (objectNo == 2) {
      this.srfText.text =
                    "　　　　　　カギがかかっていて\n" +
                    "　　　　　　開かないわ";
        gcObject.SndCvPlay("MainChar/stage1/stg01_02");
        gcObject.setCharaSad();
    } else if (objectNo == 3) {
      this.srfText.text =
                    "　　　　　　逃げ出したいけど妹を\n" +
                    "　　　　　　助けに行かないと";
        gcObject.SndCvPlay("MainChar/stage1/stg01_03");
        gcObject.setCharaSad();
    } else if (objectNo == 4) {
      this.srfText.text =
                    "　　　　　　怪しい所はなさそうね";
        gcObject.SndCvPlay("MainChar/stage1/stg01_04");
        gcObject.setCharaNormal();
                gcObject.mouseMoveStart(1);
    } else if (objectNo == 5) {
      this.srfText.text =
                    "　　　　　　怪しい所はなさそうね";
        gcObject.SndCvPlay("MainChar/stage1/stg01_04");
        gcObject.setCharaNormal();
        gcObject.mouseMoveStart(1);
    } else if (objectNo == 6) {
        // Shooting happens only when the selected inventory item is 1, the bullet that msgPushNext
        // adds; otherwise the zombie attacks, nextEvt stays 0 and the next press closes the view.
        if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 1){
            gcObject.startAnim();
            gcObject.SndSePlay("gun");
            srfText.text = "弾丸を使用した";
            // Starts the kill sequence that msgPushNext steps through.
            nextEvt = 1;
        } else {
            gcObject.SndSePlay("enemy");
            this.srfText.text =
                        "　　　　　　ゾンビがいて校内に\n" +
                        "　　　　　　入れないわ";
            gcObject.SndCvPlay("MainChar/stage1/stg01_05");
            gcObject.setCharaSurprise();
            gcObject.mouseMoveStart(3);
            this.csMummy.Attack();
        }
    } else if (objectNo == 7) {
        gcObject.SndSePlay("warn");
        this.srfText.text =
                    "　　　　　　悪霊たちがいて進むのは\n" +
                    "　　　　　　危険そうね";
        gcObject.SndCvPlay("MainChar/stage1/stg01_06");
        gcObject.setCharaSurprise();
        gcObject.mouseMoveStart(3);
    } else if (objectNo == 8) {
      this.srfText.text =
                    "　　　　　　怪しい所はなさそうね";
        gcObject.SndCvPlay("MainChar/stage1/stg01_04");
        gcObject.setCharaNormal();
    } else if (objectNo == 9) {
      this.srfText.text =
                    "　　　　　　しっかり戸じまりされて\n" +
                    "　　　　　　侵入できそうにないわ";
        gcObject.SndCvPlay("MainChar/stage1/stg01_07");
        gcObject.setCharaSad();
    } else if (objectNo == 10) {
        // g_info_gameStep 0 means the bullet is not found yet, so zoomCnt 0 arms the reveal; after
        // pickup zoomCnt 1 makes the next press close.
        if (TitleControll.g_info_gameStep == 0) {
            this.srfText.text =
                        "　　　　　　根元に何かある？";
            gcObject.SndCvPlay("MainChar/stage1/stg01_08");
            gcObject.setCharaNotice();
            this.zoomCnt = 0;
        } else {
            this.srfText.text =
                        "　　　　　　怪しい所はなさそうね";
            gcObject.SndCvPlay("MainChar/stage1/stg01_04");
            gcObject.setCharaNormal();
            gcObject.mouseMoveStart(1);
            this.zoomCnt = 1;
        }
    } else if (objectNo == 11) {
      this.srfText.text =
                    "　　　　　　怪しい所はなさそうね";
        gcObject.SndCvPlay("MainChar/stage1/stg01_04");
        gcObject.setCharaNormal();
        gcObject.mouseMoveStart(1);
    } else if (objectNo == 12) {
      this.srfText.text =
                    "　　　　　　怪しい所はなさそうね";
        gcObject.SndCvPlay("MainChar/stage1/stg01_04");
        gcObject.setCharaNormal();
        gcObject.mouseMoveStart(1);
    }

    // Runs for every objectNo, so any selection ends in talk state with nextButton visible.
    gcObject.setStateTalk();
    nextButton.transform.localPosition = new Vector3(0.0f, -120f, 0f);
  }
  
  public void msgPushNext() {

    if (TitleControll.g_info_gameStage != 0) return;

    // When flag is set, the close-up view is closed at the end of the method.
    bool flag = false;

    if (objectNo == 6) {
        // One branch runs per press; nextEvt 1 to 10 plays the death, the victory text, the voiced
        // dialogue with portrait changes, and finally the stage clear.
        if (nextEvt == 1) {
            gcObject.SndSePlay("men_oo");
            csMummy.Death2();
            nextEvt = 2;
        } else if (nextEvt == 2) {
            this.srfText.text = "ゾンビを倒した";
            gcObject.SndCvPlay("MainChar/common/common_02");
            nextEvt = 3;
        } else if (nextEvt == 3) {
            TitleControll.itemClear();
            // SendMessage calls msgItemUpdate on the MonoBehaviours attached to this same
            // GameObject, so the item display refreshes after itemClear.
            SendMessage("msgItemUpdate");
            bgm01.Stop();
            gcObject.SndSePlay("clear");
            srfText.text =
                        "これで校内に進めるわ";
            gcObject.SndCvPlay("MainChar/stage1/stg01_09");
            gcObject.setChara2Joy();
            nextEvt = 4;
        } else if (nextEvt == 4) {
            this.srfText.text =
                        "りな\n" +
                        "どこにいるの...";
            gcObject.SndCvPlay("MainChar/stage1/stg01_10");
            nextEvt = 5;
        } else if (nextEvt == 5) {
            this.srfText.text =
                        "　　　　　　お姉ちゃん\n" +
                        "　　　　　　こわいよ...";
            gcObject.SndCvPlay("SubChar/stg01_sis_01");
            gcObject.setChara2Blank();
            gcObject.setCharaSisSad2();
            nextEvt = 6;
        } else if (nextEvt == 6) {
            this.srfText.text = "！！";
            gcObject.setChara2Notice();
            gcObject.setCharaBlank();
            nextEvt = 7;
        } else if (nextEvt == 7) {
            this.srfText.text = "りなの気配を校内に感じる";
            gcObject.SndCvPlay("MainChar/stage1/stg01_11");
            nextEvt = 8;
        } else if (nextEvt == 8) {
            this.srfText.text = "教室の方かしら...";
            gcObject.SndCvPlay("MainChar/stage1/stg01_12");
            nextEvt = 9;
        } else if (nextEvt == 9) {
            this.srfText.text =
                        "待ってて\n" +
                        "すぐに行くからね";
            gcObject.SndCvPlay("MainChar/stage1/stg01_13");
            gcObject.setChara2Joy();
            nextEvt = 10;
        } else if (nextEvt == 10) {
            gcObject.SndCvStop();
            TitleControll.itemClear();
            // Setting g_info_gameStage to 1 makes every method here return early from now on.
            TitleControll.g_info_gameStage = 1;
            TitleControll.g_info_gameStep = 0;
            // Marks this stage in the selectStage bit mask, which is then stored under the
            // "Select" key so it survives restarts.
            TitleControll.g_info_selectStage |= 1;
            gcObject.endAnim();
            nextButton.transform.localPosition = new Vector3(5000f, -5000f, 0f);
            PlayerPrefs.SetInt("Select", TitleControll.g_info_selectStage);
            PlayerPrefs.Save();
            gcObject.endGameControll();
            // The scene change is asynchronous; the game control has already been ended and
            // nextButton hidden.
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("LoadScene");
        } else {
            flag = true;
        }
    } else if (objectNo == 10) {
        // The first press after the remark tilts the sub camera 45 degrees down toward the root,
        // adds item 1 and raises g_info_gameStep, so later taps on tree01 take the plain remark.
        if (zoomCnt == 0) {
            gcObject.SndSePlay("item");
            subCamera.transform.position = new Vector3(23.5f, 2.5f, -53f);
            subCamera.transform.localEulerAngles = new Vector3(45f, -55f, 0f);
            gcObject.setObject(1);
            this.srfText.text =
                        "　　　　　　弾丸を見つけた";
            gcObject.SndCvPlay("MainChar/common/common_01");
            gcObject.setCharaJoy();
            TitleControll.itemAdd(1); // 弾丸
            SendMessage("msgItemUpdate");
            TitleControll.g_info_gameStep ++;
            // zoomCnt becomes 1, so the next press closes the view.
            zoomCnt ++;
        } else {
            flag = true;
        }
    } else {
        // Every other object closes on its first press after the remark.
        flag = true;
    }
    
    if (flag) {
      // Closing undoes the selection: release the object, blank the portrait, turn off both sub
      // cameras, clear the text, reset objectNo and hide nextButton.
      gcObject.releaseObject();
      this.gcObject.setCharaBlank();
      this.subCamera.SetActive(false);
      subsubCamera.SetActive(false);
      this.srfText.text = string.Empty;
      this.objectNo = 0;
      nextButton.transform.localPosition = new Vector3(5000f, -5000f, 0f);
    }
  }

  public void removeObject() {

    if (TitleControll.g_info_gameStage != 0) return;

    // Like the close path of msgPushNext, but it leaves the portrait and nextButton as they are.
    gcObject.releaseObject();
    this.subCamera.SetActive(false);
    subsubCamera.SetActive(false);
    this.srfText.text = string.Empty;
    this.objectNo = 0;
  }
  //音楽を止める
  public void msgBgmOff() {
      // Ignored once the stage is cleared.
      if (TitleControll.g_info_gameStage != 0) return;
      bgm01.Stop();
  }
  //音楽を再生する
  public void msgBgmOn() {
      if (TitleControll.g_info_gameStage != 0) return;
      // Plays without checking TitleControll.g_settei_bgm, unlike Start.
      bgm01.Play();
  }

}
