/*
 * Runs one puzzle stage, but only while TitleControll.g_info_gameStage equals 8. Start resets the
 * scene. Update fades out the start panel and, on first arrival, turns the character and shows a
 * hint. A tap goes through touchObject, which raycasts to pick the ghost or one of six walls and
 * aims a close-up camera at it. selectObject then opens the first line of dialogue, and each press
 * of next goes to msgPushNext, which steps the dialogue using objectNo and zoomCnt. Selecting
 * walls 03, 04 and 06 in that order and then wall 01 unlocks the ending sequence, which saves
 * progress and loads "LoadScene".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageControll9: MonoBehaviour
{
    /// <summary>
    /// Shared controller that this script calls for voice and sound playback, character
    /// expressions, talk/select state, held objects and scene-transition helpers.
    /// </summary>
    public GameControll gcObject;
    /// <summary>
    /// Raycasts for taps are cast from this camera, not from the close-up cameras.
    /// </summary>
    public GameObject mainCamera;
    /// <summary>
    /// Close-up camera: touchObject places and enables it for the tapped object, and closing the
    /// dialogue disables it.
    /// </summary>
    public GameObject subCamera;
    /// <summary>
    /// Enabled and disabled together with subCamera; its own pose is never changed here.
    /// </summary>
    public GameObject subsubCamera;
    /// <summary>
    /// Shown at (0, -120) while dialogue is open and hidden by moving it to (5000, -5000).
    /// </summary>
    public GameObject nextButton;
    /// <summary>
    /// touchObject compares raycast hits with ghost01 and the six wall objects by reference, so
    /// each needs its own collider.
    /// </summary>
    public GameObject ghost01;
    public GameObject wall01;
    public GameObject wall02;
    public GameObject wall03;
    public GameObject wall04;
    public GameObject wall05;
    public GameObject wall06;
    public GameObject person01;
    public Text stageText;
    public Text srfText;
    public GameObject infoPanel;        // infoPanel

    public GameObject startPanel;

    public Image startImage;
    public Image stageImage;
    public Sprite startSprite;
    public Sprite stageSprite;

    public AudioSource bgm09;

    /// <summary>
    /// Current focus: 0 none, 1 ghost01, 2 to 7 wall01 to wall06, 8 the opening hint; msgPushNext
    /// closes the dialogue for any other value.
    /// </summary>
    private short objectNo;
    /// <summary>
    /// Dialogue step within the focused object. 0 means the next press closes the view, 1 and 2 are
    /// the normal lines, and 10 to 15 are wall01's unlock sequence.
    /// </summary>
    private short zoomCnt;
    private float timer;
    /// <summary>
    /// Zero means the turn-and-hint intro is idle. It runs from 1 up to 7 seconds while the
    /// character turns.
    /// </summary>
    private float noticeTimer;
    private short nextEvt;
    /// <summary>
    /// Progress through the wall order: 1 after wall03, 2 after wall04 follows, and 3 after wall06
    /// follows; any other wall resets it to 0.
    /// </summary>
    private short wallStep;
    private bool actFlag;

    void Start()
    {
        // Every entry point returns at once unless the shared stage index is 8; the ending sets it
        // to 9, so this script stops acting after the transition.
        if(TitleControll.g_info_gameStage != 8) {
            return ;
        }
        Screen.orientation = ScreenOrientation.Portrait;
        this.stageText.text = "";
        this.objectNo = 0;
        this.zoomCnt = 0;
        this.timer = 0.0f;
        this.nextEvt = 0;
        this.wallStep = 0;
        this.srfText.text = "";
        // Panels and buttons are hidden by moving them far off screen rather than deactivating
        // them, and shown again by moving them back.
        this.infoPanel.transform.localPosition =
                    new Vector3(5000f, -5000f, 0f);
        // The character starts facing 90 degrees on Y; Update's intro rotates from this angle.
        this.person01.transform.localPosition = new Vector3(16.37f, 0.86f, -7.64f);
        this.person01.transform.eulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
        this.nextButton.transform.localPosition =
                    new Vector3(5000f, -5000f, 0f);
        this.startPanel.transform.localPosition = new Vector3(0.0f, 0.0f, 0f);
        this.startImage.sprite = startSprite;
        this.stageImage.sprite = stageSprite;
        this.gcObject.setCharaBlank();
        this.gcObject.setChara2Blank();
        this.subCamera.SetActive(false);
        this.subsubCamera.SetActive(false);
        // BGM only starts when the shared setting equals 1; msgBgmOn below does not check this
        // setting.
        if(TitleControll.g_settei_bgm == 1) {
            this.bgm09.Play();
        }
    }

    void Update()
    {
        if(TitleControll.g_info_gameStage != 8) {
            return ;
        }

        // timer counts real seconds since Start. From 2 s the start image's alpha falls linearly,
        // for example 0.5 at 3 s and 0 at 4 s.
        this.timer += Time.deltaTime;
        if(this.timer > 2.0) {
            this.startImage.color = new Color(255.0f, 255.0f, 255.0f, 1.0f - (this.timer - 2.0f) / 2.0f);
        }
        if(this.timer > 4.0) {
            // When the previous-stage marker is 8, the intro is started once; noticeTimer is no
            // longer 0 afterwards, so later frames do not restart it. Otherwise the start panel is
            // hidden, endStart is called and the marker is set to 9, and this repeats on every
            // frame after 4 s.
            if(TitleControll.g_info_prestg == 8) {
                if(this.noticeTimer == 0.0f) {
                    this.noticeTimer = 1.0f;
                }
            } else {
                this.startPanel.transform.localPosition =
                            new Vector3(5000f, -5000f, 0f);
                this.gcObject.endStart();
                TitleControll.g_info_prestg = 9;
            }
        }
        // Turns the character by (noticeTimer - 1) * 60 degrees. Over the 6 seconds from 1 to 7
        // this is about a full 360 degree turn, starting at 90 degrees.
        if(this.noticeTimer > 0.0f) {
            if(this.noticeTimer < 7.0f) {
                this.noticeTimer = this.noticeTimer + Time.deltaTime;
                this.person01.transform.eulerAngles =
                    new Vector3(0.0f, 90.0f + (this.noticeTimer - 1.0f) * 60.0f, 0.0f);
            } else {
                // objectNo 8 has no branch in msgPushNext, so the first next press closes this
                // hint through the actFlag path.
                this.objectNo = 8;
                this.srfText.text = "\u3000\u3000\u3000\u3000\u3000\u3000悪霊に効くアイテムを\n"
                                    + "\u3000\u3000\u3000\u3000\u3000\u3000探しましょう";
                this.gcObject.SndCvPlay("MainChar/hint/hint_09");
                this.gcObject.setCharaNotice();
                this.gcObject.setStateSelect();
                this.gcObject.setStateTalk();
                this.nextButton.transform.localPosition =
                            new Vector3(0f, -120f, 0f);
                this.noticeTimer = 0.0f;
                // Setting the marker to 9 sends later frames to the else branch above, so the
                // intro never runs twice.
                TitleControll.g_info_prestg = 9;
                this.startPanel.transform.localPosition =
                            new Vector3(5000f, -5000f, 0f);
                this.gcObject.endStart();
            }
        }
    }

    public void touchObject()
    {
        if(TitleControll.g_info_gameStage != 8) {
            return ;
        }

        // The tap position comes from gcObject.touchPos and is projected through the main camera;
        // only the first collider hit is checked.
        Camera camera = mainCamera.GetComponent<Camera>();
        Ray ray = camera.ScreenPointToRay(gcObject.touchPos);
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit)) {
            if (hit.collider.gameObject == ghost01.gameObject) {
                // The ghost is the only target with its own close-up pose; all six walls share one
                // pose.
                this.subCamera.transform.position =
                            new Vector3(-10.4f, 1.2f, -2.87f);
                this.subCamera.transform.localEulerAngles =
                            new Vector3(0f, -90f, 0f);
                this.subCamera.SetActive(true);
                this.subsubCamera.SetActive(true);
                // zoomCnt is reset so that selectObject starts each object's dialogue from its
                // first line.
                this.objectNo = 1;
                this.zoomCnt = 0;
            } else if(hit.collider.gameObject == wall01.gameObject) {
                this.subCamera.transform.position =
                            new Vector3(18.35f, 1.75f, -4.67f);
                this.subCamera.transform.localEulerAngles =
                            new Vector3(-90f, 90f, 0f);
                this.subCamera.SetActive(true);
                this.subsubCamera.SetActive(true);
                this.objectNo = 2;
                this.zoomCnt = 0;
            } else if(hit.collider.gameObject == wall02.gameObject) {
                this.subCamera.transform.position =
                            new Vector3(18.35f, 1.75f, -4.67f);
                this.subCamera.transform.localEulerAngles =
                            new Vector3(-90f, 90f, 0f);
                this.subCamera.SetActive(true);
                this.subsubCamera.SetActive(true);
                this.objectNo = 3;
                this.zoomCnt = 0;
            } else if(hit.collider.gameObject == wall03.gameObject) {
                this.subCamera.transform.position =
                            new Vector3(18.35f, 1.75f, -4.67f);
                this.subCamera.transform.localEulerAngles =
                            new Vector3(-90f, 90f, 0f);
                this.subCamera.SetActive(true);
                this.subsubCamera.SetActive(true);
                this.objectNo = 4;
                this.zoomCnt = 0;
            } else if(hit.collider.gameObject == wall04.gameObject) {
                this.subCamera.transform.position =
                            new Vector3(18.35f, 1.75f, -4.67f);
                this.subCamera.transform.localEulerAngles =
                            new Vector3(-90f, 90f, 0f);
                this.subCamera.SetActive(true);
                this.subsubCamera.SetActive(true);
                this.objectNo = 5;
                this.zoomCnt = 0;
            } else if(hit.collider.gameObject == wall05.gameObject) {
                this.subCamera.transform.position =
                            new Vector3(18.35f, 1.75f, -4.67f);
                this.subCamera.transform.localEulerAngles =
                            new Vector3(-90f, 90f, 0f);
                this.subCamera.SetActive(true);
                this.subsubCamera.SetActive(true);
                this.objectNo = 6;
                this.zoomCnt = 0;
            } else if(hit.collider.gameObject == wall06.gameObject) {
                this.subCamera.transform.position =
                            new Vector3(18.35f, 1.75f, -4.67f);
                this.subCamera.transform.localEulerAngles =
                            new Vector3(-90f, 90f, 0f);
                this.subCamera.SetActive(true);
                this.subsubCamera.SetActive(true);
                this.objectNo = 7;
                this.zoomCnt = 0;
            }
            // A hit on any other collider leaves objectNo unchanged, so a view that is already
            // open still causes setStateSelect to be called.
            if(this.objectNo > 0) {
                this.gcObject.setStateSelect();
            }
        }
    }

    public void selectObject()
    {
        if(TitleControll.g_info_gameStage != 8) {
            return ;
        }
        // Each branch shows the first line and sets zoomCnt to 1. The wall branches also advance
        // or reset wallStep; the ghost leaves it unchanged.
        if(this.objectNo == 1) {
            this.zoomCnt = 1;
            this.srfText.text = "\u3000\u3000\u3000\u3000\u3000\u3000悪霊が見張っている";
            this.gcObject.SndCvPlay("MainChar/stage9/stg09_01");
            this.gcObject.setCharaSurprise();
        } else if(this.objectNo == 2) {
            this.zoomCnt = 1;
            this.srfText.text = "\u3000\u3000\u3000\u3000\u3000\u3000ん？\n"
                              + "\u3000\u3000\u3000\u3000\u3000\u3000壁が少し動くわ";
            this.gcObject.SndCvPlay("MainChar/stage9/stg09_02");
            this.gcObject.setCharaNotice();
            // wall01 completes the order only when wallStep is 3, meaning walls 03, 04 and 06 were
            // selected in that order with no other wall between them. zoomCnt 10 then sends
            // msgPushNext into the unlock sequence instead of the normal two lines. In both cases
            // wallStep returns to 0.
            if(this.wallStep == 3) {
                this.zoomCnt = 10;
                this.wallStep = 0;
            } else {
                this.wallStep = 0;
            }
        } else if(this.objectNo == 3) {
            this.zoomCnt = 1;
            this.srfText.text = "\u3000\u3000\u3000\u3000\u3000\u3000ん？\n"
                              + "\u3000\u3000\u3000\u3000\u3000\u3000壁が少し動くわ";
            this.gcObject.SndCvPlay("MainChar/stage9/stg09_02");
            this.gcObject.setCharaNotice();
            // wall03 always starts the order again at step 1, even in the middle of an earlier
            // attempt.
            this.wallStep = 1;
        } else if(this.objectNo == 4) {
            this.zoomCnt = 1;
            this.srfText.text = "\u3000\u3000\u3000\u3000\u3000\u3000ん？\n"
                              + "\u3000\u3000\u3000\u3000\u3000\u3000壁が少し動くわ";
            this.gcObject.SndCvPlay("MainChar/stage9/stg09_02");
            this.gcObject.setCharaNotice();
            // For example, selecting wall03 then wall04 gives 1 then 2, but wall04 on its own sets
            // the step back to 0.
            if(this.wallStep == 1) {
                this.wallStep = 2;
            } else {
                this.wallStep = 0;
            }
        } else if(this.objectNo == 5) {
            this.zoomCnt = 1;
            this.srfText.text = "\u3000\u3000\u3000\u3000\u3000\u3000ん？\n"
                              + "\u3000\u3000\u3000\u3000\u3000\u3000壁が少し動くわ";
            this.gcObject.SndCvPlay("MainChar/stage9/stg09_02");
            this.gcObject.setCharaNotice();
            // wall04 (objectNo 5) and wall06 (objectNo 7) are not part of the order, and selecting
            // either resets the progress.
            this.wallStep = 0;
        } else if(this.objectNo == 6) {
            this.zoomCnt = 1;
            this.srfText.text = "\u3000\u3000\u3000\u3000\u3000\u3000ん？\n"
                              + "\u3000\u3000\u3000\u3000\u3000\u3000壁が少し動くわ";
            this.gcObject.SndCvPlay("MainChar/stage9/stg09_02");
            this.gcObject.setCharaNotice();
            // This reaches 3 only straight after the step to 2, so the full order is wall03,
            // wall04, wall05, then wall01.
            if(this.wallStep == 2) {
                this.wallStep = 3;
            } else {
                this.wallStep = 0;
            }
        } else if(this.objectNo == 7) {
            this.zoomCnt = 1;
            this.srfText.text = "\u3000\u3000\u3000\u3000\u3000\u3000ん？\n"
                              + "\u3000\u3000\u3000\u3000\u3000\u3000壁が少し動くわ";
            this.gcObject.SndCvPlay("MainChar/stage9/stg09_02");
            this.gcObject.setCharaNotice();
            this.wallStep = 0;
        }
        // This runs for every objectNo, including 0, so the next button appears even with no
        // focus; pressing it then closes the view through actFlag.
        this.gcObject.setStateTalk();
        this.nextButton.transform.localPosition =
                    new Vector3(0f, -120f, 0f);
    }

    public void msgPushNext()
    {
        if(TitleControll.g_info_gameStage != 8) {
            return ;
        }

        // This local variable decides whether this press ends the dialogue; it shadows the field
        // of the same name.
        bool actFlag = false;
        // Each branch checks the current zoomCnt, shows that line and moves zoomCnt to the next
        // step. A step of 0, or any value without a branch, sets actFlag.
        if(this.objectNo == 1) {
            if(this.zoomCnt == 1) {
                this.zoomCnt = 2;
                this.srfText.text = "\u3000\u3000\u3000\u3000\u3000\u3000今出ていくと見つかって\n"
                                  + "\u3000\u3000\u3000\u3000\u3000\u3000しまう";
                this.gcObject.SndCvPlay("MainChar/stage9/stg09_03");
                this.gcObject.setCharaSad();
            } else if(this.zoomCnt == 2) {
                this.zoomCnt = 0;
                this.srfText.text = "\u3000\u3000\u3000\u3000\u3000\u3000悪霊に効くアイテムが\n"
                                  + "\u3000\u3000\u3000\u3000\u3000\u3000この部屋にありそうなん\n"
                                  + "\u3000\u3000\u3000\u3000\u3000\u3000だけど...";
                this.gcObject.SndCvPlay("MainChar/stage9/stg09_04");
                this.gcObject.setCharaNotice();
            } else {
                actFlag = true;
            }
        } else if(this.objectNo == 2) {
            if(this.zoomCnt == 1) {
                this.zoomCnt = 2;
                this.srfText.text = "押してみると少し反応があった";
                this.gcObject.SndCvPlay("MainChar/common/common_07");
                this.gcObject.setCharaBlank();
            } else if(this.zoomCnt == 2) {
                this.gcObject.SndSePlay("warn");
                this.zoomCnt = 0;
                this.srfText.text = "「ツー」\n"
                    + "少し変な音が聞こえる";
            } else if(this.zoomCnt == 10) {
                this.gcObject.startAnim();
                this.zoomCnt = 11;
                this.srfText.text = "壁が大きく動いた";
                this.gcObject.SndCvPlay("MainChar/common/common_07");
                this.gcObject.setCharaBlank();
            } else if(this.zoomCnt == 11) {
                this.gcObject.SndSePlay("item");
                this.zoomCnt = 12;
                // Puts the object with id 3 into the shared controller's holding slot; it is
                // released again at step 12.
                this.gcObject.setObject(3);
                this.srfText.text = "お札を手に入れた";
                this.gcObject.SndCvPlay("MainChar/common/common_01");
            } else if(this.zoomCnt == 12) {
                // The item list is cleared, then msgItemUpdate is sent through SendMessage to the
                // components on this GameObject so the item display can refresh.
                TitleControll.itemClear();
                SendMessage("msgItemUpdate");
                this.bgm09.Stop();
                this.gcObject.SndSePlay("clear");
                this.zoomCnt = 13;
                this.gcObject.releaseObject();
                this.gcObject.setStateTalk();
                this.srfText.text = "これで悪霊と戦えるわ";
                this.gcObject.SndCvPlay("MainChar/stage9/stg09_05");
                this.gcObject.setChara2Joy();
            } else if(this.zoomCnt == 13) {
                this.zoomCnt = 14;
                this.srfText.text = "おそらくあいつが悪霊の\n"
                                  + "ボス";
                this.gcObject.SndCvPlay("MainChar/stage9/stg09_06");
            } else if(this.zoomCnt == 14) {
                this.zoomCnt = 15;
                this.srfText.text = "これが最後の戦いね";
                this.gcObject.SndCvPlay("MainChar/stage9/stg09_07");
            } else if(this.zoomCnt == 15) {
                // The last press stores the next stage index, resets the step counter, saves the
                // selection mask to PlayerPrefs under "Select", and starts loading "LoadScene"
                // asynchronously.
                this.gcObject.SndCvStop();
                TitleControll.itemClear();
                TitleControll.g_info_gameStage = 9;
                TitleControll.g_info_gameStep = 0;
                // The OR adds the 256 bit to the saved selection mask and keeps any bits already
                // set.
                TitleControll.g_info_selectStage |= 256;
                this.gcObject.endAnim();
                this.nextButton.transform.localPosition =
                            new Vector3(5000f, -5000f, 0f);
                this.gcObject.loadShow();
                PlayerPrefs.SetInt("Select", TitleControll.g_info_selectStage);
                PlayerPrefs.Save();
                this.gcObject.endGameControll();
                SceneManager.LoadSceneAsync("LoadScene");
            } else {
                actFlag = true;
            }
        } else if(this.objectNo == 3) {
            if(this.zoomCnt == 1) {
                this.zoomCnt = 2;
                this.srfText.text = "押してみると少し反応があった";
                this.gcObject.SndCvPlay("MainChar/common/common_07");
                this.gcObject.setCharaBlank();
            } else if(this.zoomCnt == 2) {
                this.gcObject.SndSePlay("warn");
                this.zoomCnt = 0;
                // Each wall plays the same warning sound but shows its own sound text; apart from
                // this text, walls 02 to 06 behave the same here.
                this.srfText.text = "「トンツーツートン」\n"
                    + "少し変な音が聞こえる";
            } else {
                actFlag = true;
            }
        } else if(this.objectNo == 4) {
            if(this.zoomCnt == 1) {
                this.zoomCnt = 2;
                this.srfText.text = "押してみると少し反応があった";
                this.gcObject.SndCvPlay("MainChar/common/common_07");
                this.gcObject.setCharaBlank();
            } else if(this.zoomCnt == 2) {
                this.gcObject.SndSePlay("warn");
                this.zoomCnt = 0;
                this.srfText.text = "「ツーツーツー」\n"
                    + "少し変な音が聞こえる";
            } else {
                actFlag = true;
            }
        } else if(this.objectNo == 5) {
            if(this.zoomCnt == 1) {
                this.zoomCnt = 2;
                this.srfText.text = "押してみると少し反応があった";
                this.gcObject.SndCvPlay("MainChar/common/common_07");
                this.gcObject.setCharaBlank();
            } else if(this.zoomCnt == 2) {
                this.gcObject.SndSePlay("warn");
                this.zoomCnt = 0;
                this.srfText.text = "「トン」\n"
                    + "少し変な音が聞こえる";
            } else {
                actFlag = true;
            }
        } else if(this.objectNo == 6) {
            if(this.zoomCnt == 1) {
                this.zoomCnt = 2;
                this.srfText.text = "押してみると少し反応があった";
                this.gcObject.SndCvPlay("MainChar/common/common_07");
                this.gcObject.setCharaBlank();
            } else if(this.zoomCnt == 2) {
                this.gcObject.SndSePlay("warn");
                this.zoomCnt = 0;
                this.srfText.text = "「トンツートン」\n"
                    + "少し変な音が聞こえる";
            } else {
                actFlag = true;
            }
        } else if(this.objectNo == 7) {
            if(this.zoomCnt == 1) {
                this.zoomCnt = 2;
                this.srfText.text = "押してみると少し反応があった";
                this.gcObject.SndCvPlay("MainChar/common/common_07");
                this.gcObject.setCharaBlank();
            } else if(this.zoomCnt == 2) {
                this.gcObject.SndSePlay("warn");
                this.zoomCnt = 0;
                this.srfText.text = "「トンツー」\n"
                    + "少し変な音が聞こえる";
            } else {
                actFlag = true;
            }
        } else {
            actFlag = true;
        }
        // Closing releases the held object, clears the expression and text, turns off both
        // close-up cameras, clears the focus and hides the next button.
        if(actFlag) {
            this.gcObject.releaseObject();
            this.gcObject.setCharaBlank();
            this.subCamera.SetActive(false);
            this.subsubCamera.SetActive(false);
            this.srfText.text = "";
            this.objectNo = 0;
            this.nextButton.transform.localPosition =
                        new Vector3(5000f, -5000f, 0f);
        }
    }

    /// <summary>
    /// Closes the view like the actFlag path in msgPushNext, but keeps the character expression and
    /// leaves the next button where it is.
    /// </summary>
    public void removeObject()
    {
        if(TitleControll.g_info_gameStage != 8) {
            return ;
        }
        this.gcObject.releaseObject();
        this.subCamera.SetActive(false);
        this.subsubCamera.SetActive(false);
        this.srfText.text = "";
        this.objectNo = 0;
    }

    /// <summary>
    /// Stops this stage's BGM; like every entry point, it does nothing outside stage index 8.
    /// </summary>
    public void msgBgmOff()
    {
        if(TitleControll.g_info_gameStage != 8) {
            return ;
        }
        this.bgm09.Stop();
    }

    /// <summary>
    /// Restarts the BGM without checking g_settei_bgm, so the caller decides whether music is
    /// allowed.
    /// </summary>
    public void msgBgmOn()
    {
        if(TitleControll.g_info_gameStage != 8) {
            return ;
        }
        this.bgm09.Play();
    }
}
