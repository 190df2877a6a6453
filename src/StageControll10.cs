/*
 * Runs one story stage as a Unity component, active only while TitleControll.g_info_gameStage is
 * 9; every entry point returns at once otherwise. Start resets the scene and picks one of two
 * openings from g_info_prestg. Update drives timers for the title fade, the optional thunder
 * intro, idle-animation returns and the closing fade. touchObject raycasts taps into close-up
 * inspection or ghost attacks, and the attacks advance a damage sequence. msgPushNext steps
 * through dialogue one press at a time, and both the intro and the ending dialogue set
 * g_info_prestg to 10.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene controller for this stage. It reads and writes static game state on TitleControll and
/// sends UI, sound and character-portrait requests to gcObject.
/// </summary>
public class StageControll10 : MonoBehaviour {
    // 親のコンポーネント
    public GameControll gcObject;
    
    // 操作する子のオブジェクト
    public GameObject mainCamera;
    /// <summary>
    /// subCamera and subsubCamera are always switched on and off together: on for an object
    /// close-up, off when leaving it.
    /// </summary>
    public GameObject subCamera;
    public GameObject subsubCamera;
    public GameObject nextButton;
    /// <summary>
    /// ghost01 is the enemy whose Animation plays Summon, Idle, MeleeAttack, TakeDamage and Die;
    /// bat01 has its own Animation, and all three bats are moved off-screen when the ghost is
    /// sealed.
    /// </summary>
    public GameObject ghost01;
    public GameObject bat01;
    public GameObject bat02;
    public GameObject bat03;

    public GameObject board01;
    public GameObject goal01;
    public GameObject hint01;
    public GameObject hint02;
    /// <summary>
    /// damage01 to damage06 are the colliders the player taps to attack, and each psNN is the
    /// particle burst played on a hit at the matching collider.
    /// </summary>
    public GameObject damage01;
    public ParticleSystem ps01;
    public GameObject damage02;
    public ParticleSystem ps02;
    public GameObject damage03;
    public ParticleSystem ps03;
    public GameObject damage04;
    public ParticleSystem ps04;
    public GameObject damage05;
    public ParticleSystem ps05;
    public GameObject damage06;
    public ParticleSystem ps06;
    
    /// <summary>
    /// Its position and rotation are set in Start.
    /// </summary>
    public GameObject person01;
    
    // UIのテキスト
    public Text stageText;
    public Text srfText;
    
    /// <summary>
    /// Panels and the next button are hidden by moving them to (5000, -5000) and shown by moving
    /// them back on-screen; they are not deactivated.
    /// </summary>
    public GameObject infoPanel;
    public GameObject startPanel;
    public Image startImage;
    public GameObject fadePanel;
    public Image fadeImage;
    public Image stageImage;
    
    // 画像データ格納用
    public Sprite startSprite;
    public Sprite stageSprite;
    /// <summary>
    /// bgm10 is the normal stage music; requiem plays only during the opening that has the
    /// summoning intro.
    /// </summary>
    public AudioSource bgm10;
    public AudioSource requiem;
    public ParticleSystem psth;
    
    // シーン内で使う変数
    private short objectNo; // オブジェクトNo
    /// <summary>
    /// Set to 1 when an inspection's first line is shown, then back to 0 once msgPushNext shows its
    /// second line.
    /// </summary>
    private short zoomCnt;  // 拡大２段階用
    private float timer;  // 経過時間
    /// <summary>
    /// 0 means the intro sequence is idle; while it runs, the timer counts up from 1.0 in seconds.
    /// </summary>
    private float noticeTimer;  // 経過時間
    /// <summary>
    /// 0 means idle; msgPushNext sets it to 1.0 to start the closing fade.
    /// </summary>
    private float fadeTimer;  // 暗転タイマー
    /// <summary>
    /// 0 means no scripted dialogue; 1 to 12 are the post-battle lines that msgPushNext walks
    /// through one press at a time.
    /// </summary>
    private short nextEvt; // 次セリフ分岐
    /// <summary>
    /// Progress through the required hit order; a correct hit moves it up one step, and most wrong
    /// hits reset it to 0.
    /// </summary>
    private short damageStep; // 攻撃ステップ
    private Animation animGhost;
    private Animation animBat;
    /// <summary>
    /// Seconds left before the ghost (01) or bat (02) goes back to Idle; 0 means no return is
    /// pending.
    /// </summary>
    private float animTimer01;  // 経過時間
    private float animTimer02;  // 経過時間
    /// <summary>
    /// Makes each thunder window fire once: it is set on the first frame of the window and cleared
    /// in the gap that follows.
    /// </summary>
    private bool actFlag;
    
    // シーン開始時の初期処理
    void Start () {
        // ゲームステージでないなら処理を行わない
        if (TitleControll.g_info_gameStage != 9){
            // 処理終了
            return;
        }

        // 縦スクリーン表示
        Screen.orientation = ScreenOrientation.Portrait;
            
        // テキストの初期化
        stageText.text = string.Empty;

        // 可変値の初期化
        objectNo = 0;
        // noticeTimer, fadeTimer, animTimer values and actFlag are not reset here and start from
        // the field default of zero.
        zoomCnt = 0;
        timer = 0.0f;
        nextEvt = 0;
        damageStep = 0;
        
        // テキストクリア
        srfText.text = string.Empty;
        
        // テキストパネル非表示
        infoPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        
        // 暗転パネル非表示
        fadePanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        
        // 初期位置
        person01.transform.localPosition = new Vector3(-14.1f, 1.86f, 0.0f);
        // Places person01 facing along -90 degrees on Y, tilted 10 degrees on X.
        person01.transform.eulerAngles = new Vector3(-10.0f, -90.0f, 0.0f);
        
        // ボタン非表示
        nextButton.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        
        // ステージタイトルパネル表示
        startPanel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        
        // ステージタイトルパネルの画像を設定
        startImage.sprite = startSprite;
        
        // ステージ背景の画像を設定
        stageImage.sprite = stageSprite;
        
        // キャラ初期化
        gcObject.setCharaBlank();
        // Clears both character portrait slots so no portrait is shown while the stage title is
        // up.
        gcObject.setChara2Blank();
        
        // Animationの取得
        animGhost = ghost01.GetComponent<Animation>();
        // The animation timers start at 0, so no Idle return is pending at first.
        animTimer01 = 0.0f;
        animBat = bat01.GetComponent<Animation>();
        animTimer02 = 0.0f;
        
        // カメラ配置
        subCamera.SetActive(false);
        // The close-up cameras start off and are switched on only by touchObject.
        subsubCamera.SetActive(false);
        
        // アイテム情報初期化
        TitleControll.itemAdd(3);
        // Adds item 3 to the inventory, has components on this GameObject refresh their item
        // display, and selects slot 0. The attack checks below compare the selected item with 3.
        SendMessage("msgItemUpdate");
        TitleControll.selectItem(0);
        
        // BGM再生
        if (TitleControll.g_info_prestg == 9) {
            // When g_info_prestg is 9, the requiem plays and Update later runs the summoning
            // intro; any other value plays bgm10 and the intro is skipped. In both cases, music
            // plays only when the BGM setting is 1.
            if (TitleControll.g_settei_bgm == 1){
                requiem.Play();
            }
        }else{
            if (TitleControll.g_settei_bgm == 1){
                bgm10.Play();
            }
        }

    }

    /// <summary>
    /// Runs every frame. The timers run independently, and several can be active in the same frame.
    /// </summary>
    void Update () {
        // ゲームステージでないなら処理を行わない
        if (TitleControll.g_info_gameStage != 9){
            // 処理終了
            return;
        }

        // 冒頭からしばらく
        timer+=Time.deltaTime;
        // Fades the title image's alpha from 1 at 2 s to 0 at 4 s; at timer 3.0 the alpha is 1 -
        // (1.0 / 2) = 0.5. After 4 s the alpha keeps falling below zero.
        if (timer > 2.0){
            // ステージタイトルパネルの下でステージタイトル文字列を徐々に表示する
            startImage.color = new Color(255.0f, 255.0f, 255.0f, 1.0f-((timer-2.0f)/2.0f));
        }
        // From the 4-second mark, the path depends on g_info_prestg. The plain path repeats every
        // frame: it hides the panel, calls endStart and sets prestg to 10.
        if (timer > 4.0){
            if (TitleControll.g_info_prestg == 9){
                // Setting noticeTimer to 1 here both starts the intro and stops this branch from
                // firing again while the intro runs.
                if (noticeTimer == 0.0f){
                    noticeTimer = 1.0f;
                    animGhost.Play("Summon");
                    gcObject.SndSe2Play("zon_hoeru");
                }
            }else{
                // ステージタイトルパネルの下でステージタイトル文字列を表示する
                startPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);

                // メイン画面表示
                gcObject.endStart();
                
                // After this, the intro branch above is no longer taken in this scene.
                TitleControll.g_info_prestg = 10;
            }
        }

        // Counts down the ghost's reaction time; when it reaches zero it is clamped to 0 and Idle
        // plays once.
        if (animTimer01 > 0.0f){
            animTimer01 = animTimer01 - Time.deltaTime;
            if (animTimer01 <= 0.0f){
                animTimer01 = 0.0f;
                animGhost.Play("Idle");
            }
        }
        if (animTimer02 > 0.0f){
            animTimer02 = animTimer02 - Time.deltaTime;
            if (animTimer02 <= 0.0f){
                animTimer02 = 0.0f;
                animBat.Play("Idle");
            }
        }

        // Intro schedule after the summon at noticeTimer 1: wait until 2, then thunder in each
        // window [2,3), [4,5), [6,7) and [8,9), with the gaps between them clearing actFlag. At 9
        // or above the intro ends.
        if (noticeTimer > 0.0f){
            noticeTimer = noticeTimer+Time.deltaTime;
            // The first second after the summon has no effect, which leaves the Summon clip and
            // roar time to play.
            if (noticeTimer < 2.0f){
                // 待機
            }else if (noticeTimer < 3.0f){
                // Within a one-second window, only the first frame plays the particle and thunder
                // sound; later frames see actFlag true.
                if (actFlag == false){
                    psth.Play();
                    gcObject.SndSePlay("thunder");
                    actFlag = true;
                }
            }else if (noticeTimer < 4.0f){
                // Clearing the flag in this gap lets the next window fire again.
                actFlag = false;
            }else if (noticeTimer < 5.0f){
                if (actFlag == false){
                    psth.Play();
                    gcObject.SndSePlay("thunder");
                    actFlag = true;
                }
            }else if (noticeTimer < 6.0f){
                actFlag = false;
            }else if (noticeTimer < 7.0f){
                if (actFlag == false){
                    psth.Play();
                    gcObject.SndSePlay("thunder");
                    actFlag = true;
                }
            }else if (noticeTimer < 8.0f){
                actFlag = false;
            }else if (noticeTimer < 9.0f){
                if (actFlag == false){
                    psth.Play();
                    gcObject.SndSePlay("thunder");
                    actFlag = true;
                }
            }else{
                // The intro ends: stage music starts if the setting allows, the ghost idles,
                // noticeTimer is reset to 0 so this block stops, and the title panel gives way to
                // the main screen.
                if (TitleControll.g_settei_bgm == 1){
                    bgm10.Play();
                }
                animGhost.Play("Idle");
                noticeTimer = 0.0f;
                // Marks the intro as done so the per-frame branch at 4 s takes the plain path from
                // now on.
                TitleControll.g_info_prestg = 10;
                // ステージタイトルパネルの下でステージタイトル文字列を表示する
                startPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);

                // メイン画面表示
                gcObject.endStart();
            }
        }
        
        // 暗転タイマー
        if (fadeTimer > 0.0f) {
            // Alpha is (fadeTimer - 1) / 2, so it rises from 0 at 1.0 to 1 at 3.0; for example,
            // 2.0 gives 0.5. At 3.0 or above the scene is torn down.
            fadeTimer = fadeTimer+Time.deltaTime;
            if (fadeTimer < 3.0f){
                fadeImage.color = new Color(255.0f, 255.0f, 255.0f, (fadeTimer-1.0f)/2.0f);
                // 暗転パネル表示
                fadePanel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            }else{
                // サウンド終了（演出途中で終わる場合あり）
                gcObject.SndCvStop();
                // メイン画面非表示
                gcObject.endAnim();
                // ボタン非表示
                nextButton.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
                // ローディング表示
                gcObject.loadShow();
                // ゲームコントロール終了
                gcObject.endGameControll();
                // ゲームクリア画面表示
                SceneManager.LoadSceneAsync("EndingScene");
                // Resetting the timer to 0 makes the teardown and scene load run only once.
                fadeTimer = 0.0f;
            }
        }
    
    }

    // オブジェクトをクリック時
    public void touchObject(){
        // ゲームステージでないなら処理を行わない
        if (TitleControll.g_info_gameStage != 9){
            // 処理終了
            return;
        }

        // カメラを指定
        Camera cam = mainCamera.GetComponent<Camera>();
        // 押した座標のRayを飛ばす
        Ray ray = cam.ScreenPointToRay(gcObject.touchPos);
        // RaycastHit型の変数を用意
        RaycastHit hit = new RaycastHit ();
        
        // Casts a ray from mainCamera through gcObject.touchPos and compares the first collider
        // hit with each known object. Taps that hit nothing do nothing.
        if (Physics.Raycast (ray, out hit)) {
            // オブジェクトがクリックされたら
            if (hit.collider.gameObject == ghost01.gameObject){
                // 判定
                if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 3){
                    // 効くと分かった時
                    srfText.text = "　　　　　　弱点を狙って！";
                    gcObject.SndCvPlay("MainChar/common/common_09");
                    gcObject.setCharaSurprise();
                }else{
                    // 効かないのが分かる時
                    srfText.text = "　　　　　　さっきのお札を装備\n　　　　　　しないと";
                    gcObject.SndCvPlay("MainChar/common/common_10");
                    gcObject.setCharaSurprise();
                }
                gcObject.SndSePlay("enemy");
                animGhost.Play("MeleeAttack");
                // The ghost returns to Idle one second after this attack clip starts.
                animTimer01 = 1.0f;

                // ボタン表示
                gcObject.setStateTalk();
                // Shows the next button; msgPushNext then finds nextEvt and objectNo both 0 and
                // closes the line.
                nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
            }else if (hit.collider.gameObject == board01.gameObject){
                // Each inspectable object moves subCamera to a fixed close-up pose and records
                // which object it was in objectNo for selectObject and msgPushNext.
                subCamera.transform.position = new Vector3(-18.3f, 2.13f, -10.36f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, -90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                // objectNo changes only in this branch, so a ghost or damage tap leaves it as it
                // was.
                objectNo = 1;
            }else if (hit.collider.gameObject == goal01.gameObject){
                subCamera.transform.position = new Vector3(-6.85f, 3.30f, 9.04f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 2;
            }else if (hit.collider.gameObject == hint01.gameObject){
                subCamera.transform.position = new Vector3(-16.54f, 5.97f, 6.77f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 3;
            }else if (hit.collider.gameObject == hint02.gameObject){
                subCamera.transform.position = new Vector3(-14.05f, 0.35f, -10.6f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 200.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 4;
            }else if (hit.collider.gameObject == damage01.gameObject){
                // Correct hits advance damageStep only from the expected step; a hit with the
                // wrong item shows the equip hint, the ghost counter-attacks and damageStep is not
                // changed.
                if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 3){
                    gcObject.SndSePlay("attack");
                    gcObject.SndCvPlay("MainChar/common/common_11");
                    ps01.Play();
                    animGhost.Play("TakeDamage");
                    animTimer01 = 1.0f;
                    // Hitting damage01 is correct only as the third hit (step 2 to 3); at any
                    // other step it resets progress to 0.
                    if (damageStep == 2){
                        damageStep = 3;
                    }else{
                        damageStep = 0;
                    }
                }else{
                    gcObject.SndSePlay("enemy");
                    srfText.text = "　　　　　　さっきのお札を装備\n　　　　　　しないと";
                    gcObject.SndCvPlay("MainChar/common/common_10");
                    gcObject.setCharaSurprise();
                    animGhost.Play("MeleeAttack");
                    animTimer01 = 1.0f;

                    // ボタン表示
                    gcObject.setStateTalk();
                    nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
                }
            }else if (hit.collider.gameObject == damage02.gameObject){
                if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 3){
                    gcObject.SndSePlay("attack");
                    gcObject.SndCvPlay("MainChar/common/common_12");
                    ps02.Play();
                    animGhost.Play("TakeDamage");
                    animTimer01 = 1.0f;
                    if (damageStep == 1){
                        damageStep = 2;
                    }else{
                        damageStep = 0;
                    }
                }else{
                    gcObject.SndSePlay("enemy");
                    srfText.text = "　　　　　　さっきのお札を装備\n　　　　　　しないと";
                    gcObject.SndCvPlay("MainChar/common/common_10");
                    gcObject.setCharaSurprise();
                    animGhost.Play("MeleeAttack");
                    animTimer01 = 1.0f;

                    // ボタン表示
                    gcObject.setStateTalk();
                    nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
                }
            }else if (hit.collider.gameObject == damage03.gameObject){
                if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 3){
                    gcObject.SndSePlay("attack");
                    gcObject.SndCvPlay("MainChar/common/common_13");
                    ps03.Play();
                    animGhost.Play("TakeDamage");
                    animTimer01 = 1.0f;
                    // damage03 is needed four times, at steps 0, 3, 5 and 8. The full order is 03,
                    // 02, 01, 03, 04, 03, 06, 05, 03, 04. For example, at step 1 a damage03 hit
                    // drops progress back to 0.
                    if (damageStep == 0){
                        damageStep = 1;
                    }else if (damageStep == 3){
                        damageStep = 4;
                    }else if (damageStep == 5){
                        damageStep = 6;
                    }else if (damageStep == 8){
                        damageStep = 9;
                    }else{
                        damageStep = 0;
                    }
                }else{
                    gcObject.SndSePlay("enemy");
                    srfText.text = "　　　　　　さっきのお札を装備\n　　　　　　しないと";
                    gcObject.SndCvPlay("MainChar/common/common_10");
                    gcObject.setCharaSurprise();
                    animGhost.Play("MeleeAttack");
                    animTimer01 = 1.0f;

                    // ボタン表示
                    gcObject.setStateTalk();
                    nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
                }
            }else if (hit.collider.gameObject == damage04.gameObject){
                if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 3){
                    gcObject.SndSePlay("attack");
                    gcObject.SndCvPlay("MainChar/common/common_11");
                    ps04.Play();
                    // damage04 is correct at step 4 and finishes the ghost at step 9; at any other
                    // step it resets progress to 0.
                    if (damageStep == 4){
                        animGhost.Play("TakeDamage");
                        animTimer01 = 1.0f;
                        damageStep = 5;
                    }else if (damageStep == 9){
                        // The finishing blow: startAnim is requested, the idle timer is cleared so
                        // Die is not replaced, and nextEvt 1 starts the sealing dialogue on the
                        // next button press. damageStep stays at 9.
                        gcObject.startAnim();
                        animTimer01 = 0.0f;
                        animGhost.Play("Die");
                        srfText.text = "！！！";
                        gcObject.SndSe2Play("men_oo");
                        gcObject.setCharaBlank();

                        // ボタン表示
                        gcObject.setStateTalk();
                        nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
                        nextEvt = 1;
                    }else{
                        animGhost.Play("TakeDamage");
                        animTimer01 = 1.0f;
                        damageStep = 0;
                    }
                }else{
                    gcObject.SndSePlay("enemy");
                    srfText.text = "　　　　　　さっきのお札を装備\n　　　　　　しないと";
                    gcObject.SndCvPlay("MainChar/common/common_10");
                    gcObject.setCharaSurprise();
                    animGhost.Play("MeleeAttack");
                    animTimer01 = 1.0f;

                    // ボタン表示
                    gcObject.setStateTalk();
                    nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
                }
            }else if (hit.collider.gameObject == damage05.gameObject){
                if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 3){
                    gcObject.SndSePlay("attack");
                    gcObject.SndCvPlay("MainChar/common/common_12");
                    ps05.Play();
                    animGhost.Play("TakeDamage");
                    animTimer01 = 1.0f;
                    if (damageStep == 7){
                        damageStep = 8;
                    }else{
                        damageStep = 0;
                    }
                }else{
                    gcObject.SndSePlay("enemy");
                    srfText.text = "　　　　　　さっきのお札を装備\n　　　　　　しないと";
                    gcObject.SndCvPlay("MainChar/common/common_10");
                    gcObject.setCharaSurprise();
                    animGhost.Play("MeleeAttack");
                    animTimer01 = 1.0f;

                    // ボタン表示
                    gcObject.setStateTalk();
                    nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
                }
            }else if (hit.collider.gameObject == damage06.gameObject){
                // damage06 is on the bat and uses the bat's own animation and timer. Without item
                // 3 a tap here does nothing.
                if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 3){
                    gcObject.SndSePlay("attack");
                    gcObject.SndCvPlay("MainChar/common/common_13");
                    ps06.Play();
                    animBat.Play("TakeDamage");
                    animTimer02 = 1.0f;
                    if (damageStep == 6){
                        damageStep = 7;
                    }else{
                        damageStep = 0;
                    }
                }else{
                    // 何もしない
                }
            }else{
                // 何もしない
            }
            // Whenever objectNo is non-zero after a hit, the UI is put into select state so the
            // player can confirm the close-up.
            if (objectNo > 0){
                // ボタン表示
                gcObject.setStateSelect();
            }
        }
    }
    
    // オブジェクトを選択時
    public void selectObject(){
        // ゲームステージでないなら処理を行わない
        if (TitleControll.g_info_gameStage != 9){
            // 処理終了
            return;
        }
        
        // Called after a close-up is confirmed. It shows the first line for the object in
        // objectNo, sets zoomCnt to 1 so msgPushNext shows a second line, and brings up the next
        // button. With objectNo 0, only the button part runs.
        if (objectNo == 1){
            // 掲示板を見る
            zoomCnt = 1;
            srfText.text = "　　　　　　掲示板に何か書かれて\n　　　　　　いるわ";
            gcObject.SndCvPlay("MainChar/stage10/stg10_01");
            gcObject.setCharaNotice();
        }else if (objectNo == 2){
            // 的を見る
            zoomCnt = 1;
            srfText.text = "　　　　　　落書きね";
            gcObject.SndCvPlay("MainChar/stage10/stg10_02");
            gcObject.setCharaNotice();
        }else if (objectNo == 3){
            // HINTを見る
            zoomCnt = 1;
            srfText.text = "　　　　　　落書きね";
            gcObject.SndCvPlay("MainChar/stage10/stg10_02");
            gcObject.setCharaNotice();
        }else if (objectNo == 4){
            // HINTを見る
            zoomCnt = 1;
            srfText.text = "　　　　　　落書きね";
            gcObject.SndCvPlay("MainChar/stage10/stg10_02");
            gcObject.setCharaNotice();
        }
        
        // ボタン表示
        gcObject.setStateTalk();
        // This runs for every objectNo, including 0.
        nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
    }
    
    public void msgPushNext(){
        // ゲームステージでないなら処理を行わない
        if (TitleControll.g_info_gameStage != 9){
            // 処理終了
            return;
        }

        // カメラを元に戻す
        bool backFlag = false;
        
        // Scripted dialogue takes priority over inspection: while nextEvt is non-zero, each press
        // shows one line and advances the counter by one, from 1 to 12.
        if (nextEvt == 1){
            // 吸い込んで封印する
            bat01.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
            bat02.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
            bat03.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
            gcObject.SndSePlay("holy");
            nextEvt = 2;
            // The stage-specific cut-in is shown for the sealing line and removed one press later
            // by cutinOut.
            gcObject.cutinIn(2);
            srfText.text = "悪霊封印！";
            gcObject.SndCvPlay("MainChar/stage10/stg10_07");
            gcObject.setCharaBlank();
        }else if (nextEvt == 2){
            // クリア
            TitleControll.itemClear();
            // Clears the item list and refreshes the item display once the ghost is defeated.
            SendMessage("msgItemUpdate");
            bgm10.Stop();
            gcObject.SndSePlay("clear");
            nextEvt = 3;
            srfText.text = "悪霊を倒した";
            gcObject.cutinOut();
        }else if (nextEvt == 3){
            nextEvt = 4;
            srfText.text = "あたりの邪気が消えていく";
            gcObject.SndCvPlay("MainChar/stage10/stg10_08");
            gcObject.setChara2Joy();
        }else if (nextEvt == 4){
            nextEvt = 5;
            srfText.text = "この悪霊が元凶だったの\nかしら";
            gcObject.SndCvPlay("MainChar/stage10/stg10_09");
        }else if (nextEvt == 5){
            nextEvt = 6;
            srfText.text = "！！！";
        }else if (nextEvt == 6){
            nextEvt = 7;
            srfText.text = "近くに妹の気配を感じる";
            gcObject.SndCvPlay("MainChar/stage10/stg10_10");
        }else if (nextEvt == 7){
            nextEvt = 8;
            srfText.text = "　　　　　　うぇ～ん";
            gcObject.SndCvPlay("SubChar/stg10_sis_01");
            gcObject.setCharaSisSad();
        }else if (nextEvt == 8){
            nextEvt = 9;
            srfText.text = "　　　　　　りな";
            gcObject.SndCvPlay("MainChar/stage10/stg10_11");
            gcObject.setChara2Notice();
        }else if (nextEvt == 9){
            nextEvt = 10;
            srfText.text = "　　　　　　お姉ちゃん！";
            gcObject.SndCvPlay("SubChar/stg10_sis_02");
            gcObject.setCharaSisJoy();
        }else if (nextEvt == 10){
            nextEvt = 11;
            srfText.text = "　　　　　悪霊はいなくなっ\n　　　　　たわ\n　　　　　もう大丈夫だよ";
            gcObject.SndCvPlay("MainChar/stage10/stg10_12");
            gcObject.setChara2Joy();
        }else if (nextEvt == 11){
            nextEvt = 12;
            srfText.text = "　　　　　助けに来てくれて\n　　　　　ありがとう";
            gcObject.SndCvPlay("SubChar/stg10_sis_03");
            gcObject.setCharaSisNormal();
        }else if (nextEvt == 12){
            // The last press does not advance nextEvt; it starts the fade that Update finishes by
            // loading EndingScene. Further presses only set fadeTimer back to 1.0.
            fadeTimer = 1.0f;
        }else if (objectNo == 1){
            // 掲示板を見る場面
            if (zoomCnt == 1){
                // First press after an inspection line: shows the object's second line and clears
                // zoomCnt so the next press leaves the close-up.
                gcObject.SndSePlay("warn");
                zoomCnt = 0;
                srfText.text = "　　　　　　風は緑？";
                gcObject.SndCvPlay("MainChar/stage10/stg10_03");
            }else{
                // A second press, with zoomCnt already 0, leaves the close-up.
                backFlag = true;
            }
        }else if (objectNo == 2){
            // 的を見る場面
            if (zoomCnt == 1){
                gcObject.SndSePlay("warn");
                zoomCnt = 0;
                srfText.text = "　　　　　　ほおは赤？";
                gcObject.SndCvPlay("MainChar/stage10/stg10_04");
            }else{
                backFlag = true;
            }
        }else if (objectNo == 3){
            // HINTを見る場面
            if (zoomCnt == 1){
                gcObject.SndSePlay("warn");
                zoomCnt = 0;
                srfText.text = "　　　　　　わたしは黒？";
                gcObject.SndCvPlay("MainChar/stage10/stg10_05");
            }else{
                backFlag = true;
            }
        }else if (objectNo == 4){
            // HINTを見る場面
            if (zoomCnt == 1){
                gcObject.SndSePlay("warn");
                zoomCnt = 0;
                srfText.text = "　　　　　　歴史は黄？";
                gcObject.SndCvPlay("MainChar/stage10/stg10_06");
            }else{
                backFlag = true;
            }
        }else{
            // Reached with no dialogue and no close-up, for example after a ghost or wrong-item
            // line, so the text and button are cleared.
            backFlag = true;
        }
        
        // Leaving: the object is released, the portrait cleared, both close-up cameras turned off,
        // the text emptied, objectNo reset and the next button hidden.
        if (backFlag == true){
            // 拡大してなければカメラ、オブジェクトを戻してボタン処理
            gcObject.releaseObject();
            gcObject.setCharaBlank();
            subCamera.SetActive(false);
            subsubCamera.SetActive(false);
            srfText.text = string.Empty;
            objectNo = 0;
            nextButton.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        }
    }
    
    // カメラを元に戻すボタンを押した時。選択した画面も終了の時だけ。
    public void removeObject(){
        // ゲームステージでないなら処理を行わない
        if (TitleControll.g_info_gameStage != 9){
            // 処理終了
            return;
        }

        // Does the same cleanup as the back-out in msgPushNext, except that it neither clears the
        // portrait nor hides the next button.
        gcObject.releaseObject();
        subCamera.SetActive(false);
        subsubCamera.SetActive(false);
        srfText.text = string.Empty;
        objectNo = 0;
    }
    
    // BGMストップ
    public void msgBgmOff(){
        // ゲームステージでないなら処理を行わない
        if (TitleControll.g_info_gameStage != 9){
            // 処理終了
            return;
        }

        // Stops only bgm10; it has no effect on the requiem played in the intro opening.
        bgm10.Stop();
    }
    
    // BGM再再生
    public void msgBgmOn(){
        // ゲームステージでないなら処理を行わない
        if (TitleControll.g_info_gameStage != 9){
            // 処理終了
            return;
        }

        // Restarts bgm10 from the start without checking the BGM setting.
        bgm10.Play();
    }
}
