/*
 * Runs one escape-room stage: a timed intro fades the start image and may play a short scripted
 * scare, and then the player taps room objects to inspect them. touchObject raycasts the tap, aims
 * a close-up sub-camera at the hit object and stores its number in objectNo. selectObject then
 * shows the first line for that object, and msgPushNext plays follow-up lines, item pickups and
 * the ending, closing the close-up when nothing is left to say. The two wall switches share
 * sw1/sw2, which set the room lighting and reveal hint objects in the dark. The solvents picked up
 * here must be applied to window01 in a set order to clear the stage, which saves the
 * unlocked-stage mask to PlayerPrefs and loads the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageControll4 : MonoBehaviour
{
    /// <summary>
    /// Shared game controller; every dialogue voice clip, sound effect, character expression and
    /// talk/select state change goes through it, and touchObject reads the tap position from it.
    /// </summary>
    public GameControll gcObject;
  
    /// <summary>
    /// touchObject raycasts through this camera's view; subCamera and subsubCamera are always
    /// switched on together for a close-up and off together when it closes.
    /// </summary>
    public GameObject mainCamera;
    public GameObject subCamera;
    public GameObject subsubCamera;
    /// <summary>
    /// Shown at (0, -120) while dialogue waits for msgPushNext and parked at (5000, -5000)
    /// otherwise; that far offset is how this class hides every panel and scene object.
    /// </summary>
    public GameObject nextButton;
  
    /// <summary>
    /// Intensities encode the switch state: 0.5 and 1.5 with one switch on, 1.0 and 3.0 with both
    /// on, 0.2 for all four with both off.
    /// </summary>
    public Light Light01;
    public Light Light02;
    public Light pLight01;
    public Light pLight02;
    /// <summary>
    /// The rusted window that the solvents are used on; its close-up is objectNo 1.
    /// </summary>
    public GameObject window01;
    public GameObject door01;
    public GameObject switch01;
    public GameObject switch02;
    public GameObject bucket01;
    public GameObject sink01;
    /// <summary>
    /// Solvent bottles; each is moved off-screen once its item is taken, and btl03 is only placed
    /// in view while paper02 is inspected under full light before pickup.
    /// </summary>
    public GameObject btl01;
    public GameObject bucket02;
    public GameObject btl02;
    public GameObject paper01;
    public GameObject paper02;
    public GameObject btl03;
    public GameObject sink02;
    public GameObject sink03;
    public GameObject sink04;
    /// <summary>
    /// Wall spots seen through the close-up camera; only emptyWall06 (objectNo 18) has content,
    /// readable only with both switches off.
    /// </summary>
    public GameObject emptyWall01;
    public GameObject emptyWall02;
    public GameObject emptyWall03;
    public GameObject emptyWall04;
    public GameObject emptyWall05;
    public GameObject emptyWall06;
    public GameObject window02;
    public GameObject window03;
    /// <summary>
    /// Glowing hint markers, placed in the room only while both switches are off; hint01 can also
    /// be tapped as objectNo 21.
    /// </summary>
    public GameObject hint01;
    public GameObject hint02;
    /// <summary>
    /// Figure that Update turns during the intro scare while noticeTimer runs.
    /// </summary>
    public GameObject person01;
    public Text stageText;
    public Text srfText;
    /// <summary>
    /// Both panels start hidden; removeObject hides inpPanel again and clears inpNum and inpKeta.
    /// </summary>
    public GameObject infoPanel;
    public GameObject inpPanel;

    public GameObject startPanel;
    public Image startImage;
    public Image stageImage;
    public Sprite startSprite;
    public Sprite stageSprite;
    /// <summary>
    /// Stage music, started in Start only when the BGM setting equals 1 and stopped at the start of
    /// the ending or by msgBgmOff.
    /// </summary>
    public AudioSource bgm04;

    /// <summary>
    /// Current close-up target: touchObject sets 1 to 21 in its branch order, the intro scene uses
    /// 22, and 0 means nothing is selected; selectObject and msgPushNext both branch on it.
    /// </summary>
    short objectNo;
    /// <summary>
    /// selectObject sets this to 1 when an object has a second step (a reveal, pickup or extra
    /// line) for msgPushNext to play; touchObject clears it for each object that uses it, so a
    /// stale 1 cannot skip the first line.
    /// </summary>
    short zoomCnt;
    /// <summary>
    /// Seconds since the stage started; it drives the start-image fade and the 4-second intro
    /// trigger.
    /// </summary>
    float timer;
    /// <summary>
    /// Runs from 1.0 to 3.0 seconds during the intro scare and then drops to 0; zero means the turn
    /// animation is idle.
    /// </summary>
    float noticeTimer;
    /// <summary>
    /// Becomes 1 after the 4-second intro branch has run, so that branch fires only once.
    /// </summary>
    short timerEvt;
    /// <summary>
    /// Step counter for multi-line scripts: under objectNo 22 it walks the intro (1 to 5) and under
    /// objectNo 1 the escape ending (1 to 7); 0 means no script is active.
    /// </summary>
    short nextEvt;
    string inpNum;
    short inpKeta;
    /// <summary>
    /// The stage opens with sw1 on and sw2 off, which matches the 0.5/1.5 lighting set in Start.
    /// </summary>
    bool sw1;
    bool sw2;
    /// <summary>
    /// Progress through the solvent order on window01: solvent 2, solvent 2, then solvent 1 brings
    /// it to 3, and solvent 3 then succeeds; any item used out of order sends it back to 0.
    /// </summary>
    short itemStep;

    // Use this for initialization
    void Start()
    {
        // Start puts every field and scene object back to the opening layout, so the stage begins
        // with dim one-switch lighting, hints hidden and nothing selected.
        Screen.orientation = ScreenOrientation.Portrait;

        // Marks this stage in the shared TitleControll state; the ending raises it to 4.
        TitleControll.g_info_gameStage = 3;
        stageText.text = string.Empty;
        objectNo = 0;
        zoomCnt = 0;
        timer = 0.0f;
        timerEvt = 0;
        nextEvt = 0;
        inpNum = string.Empty;
        inpKeta = 0;
        sw1 = true;
        sw2 = false;
        itemStep = 0;
        srfText.text = string.Empty;
        // Lighting for the opening sw1-on, sw2-off state; it matches the mixed-state branch in
        // selectObject, so the first switch press changes the lighting consistently.
        Light01.intensity = 0.5f;
        Light02.intensity = 0.5f;
        pLight01.intensity = 1.5f;
        pLight02.intensity = 1.5f;
        hint01.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        hint02.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);

        infoPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        inpPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        nextButton.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);

        // The start panel is centred here and moved away by Update at 4 seconds.
        startPanel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        startImage.sprite = startSprite;
        stageImage.sprite = stageSprite;

        // Both character portraits start blank until a dialogue line sets an expression.
        gcObject.setCharaBlank();
        gcObject.setChara2Blank();
        subCamera.SetActive(false);
        subsubCamera.SetActive(false);

        if (TitleControll.g_settei_bgm == 1)
        {
            bgm04.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        
        // From 2 to 4 seconds the start image alpha falls linearly from 1 to 0; at timer 3.0 it is
        // 1 - 1.0/2 = 0.5.
        if (timer > 2.0f)
        {
            startImage.color = new Color(255.0f, 255.0f, 255.0f, 1.0f - ((timer - 2.0f) / 2.0f));
        }
      
        // At 4 seconds, once: when g_info_prestg is 3 the intro scene runs as objectNo 22 with
        // nextEvt 1 and the next button shown, and otherwise endStart is called at once. Either
        // way prestg is then set to 4.
        if (timer > 4.0f && timerEvt == 0)
        {
            if (TitleControll.g_info_prestg == 3)
            {
                objectNo = 22;
                srfText.text = "　　　　　　りな\n　　　　　　どこにいるの...";
                gcObject.SndCvPlay("MainChar/add/add_02");
                gcObject.setCharaSad();
                nextEvt = 1;
                gcObject.setStateSelect();
                gcObject.setStateTalk();
                nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
            }
            else
            {
                gcObject.endStart();
            }
            startPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
            TitleControll.g_info_prestg = 4;
            timerEvt = 1;
        }

        // Intro turn animation: msgPushNext starts it by setting noticeTimer to 1.0, and it adds
        // 90 degrees of yaw per second from 178.636, so noticeTimer 2.0 gives 268.636. After two
        // seconds it stops and sets nextEvt 3, so the next press can continue the intro.
        if (noticeTimer > 0.0f)
        {
            if (noticeTimer < 3.0f)
            {
                noticeTimer += Time.deltaTime;
                person01.transform.eulerAngles = new Vector3(0.0f, 178.636f + ((noticeTimer - 1.0f) * 90.0f), 0.0f);
            }
            else
            {
                noticeTimer = 0.0f;
                nextEvt = 3;
            }
        }

    }

    /// <summary>
    /// Casts a ray from the main camera through gcObject.touchPos. For the first listed object
    /// whose collider is hit, it moves the sub-camera to a fixed close-up pose, enables both
    /// sub-cameras and stores that object's number. Hits on any other collider leave the cameras
    /// and objectNo unchanged.
    /// </summary>
    public void touchObject()
    {
        Camera camera = mainCamera.GetComponent<Camera>();	        	
        Ray ray = camera.ScreenPointToRay(gcObject.touchPos);	
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit))
        {
            if(hit.collider.gameObject == window01.gameObject)
            { 
                subCamera.transform.position = new Vector3(-1.7f, 2.5f, 3.3f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, -90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                // zoomCnt is cleared only for objects whose dialogue uses it: 1, 6, 7, 9, 18 and
                // 21.
                objectNo = 1;
                zoomCnt = 0;
            }
            else if (hit.collider.gameObject == door01.gameObject)
            {
                subCamera.transform.position = new Vector3(-0.3f, 1.3f, 2.1f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 2;
            }
            else if (hit.collider.gameObject == switch01.gameObject)
            {
                subCamera.transform.position = new Vector3(-0.95f, 1.5f, 3.6f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 3;
            }
            else if (hit.collider.gameObject == switch02.gameObject)
            {
                subCamera.transform.position = new Vector3(-1.15f, 1.5f, 3.6f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 4;
            }
            else if (hit.collider.gameObject == bucket01.gameObject)
            {
                subCamera.transform.position = new Vector3(-2.15f, 0.7f, 3.5f);
                subCamera.transform.localEulerAngles = new Vector3(90.0f, 0.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 5;
            }
            else if (hit.collider.gameObject == sink01.gameObject)
            {
                subCamera.transform.position = new Vector3(-2.5f, 1.5f, 2.8f);
                subCamera.transform.localEulerAngles = new Vector3(90.0f, -90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 6;
                zoomCnt = 0;
            }
            else if (hit.collider.gameObject == bucket02.gameObject)
            {
                subCamera.transform.position = new Vector3(-2.1f, 0.85f, 1.25f);
                subCamera.transform.localEulerAngles = new Vector3(90.0f, -90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 7;
                zoomCnt = 0;
            }
            else if (hit.collider.gameObject == paper01.gameObject)
            {
                subCamera.transform.position = new Vector3(1.75f, 1.55f, 3.35f);
                subCamera.transform.localEulerAngles = new Vector3(90.0f, 90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 8;
            }
            else if (hit.collider.gameObject == paper02.gameObject)
            {
                // The third bottle is shown in the close-up only when both switches are on and
                // gameStep bit 4 (solvent 3 taken) is still clear; selectObject uses the same test
                // for objectNo 9.
                if (sw1 && sw2 && (TitleControll.g_info_gameStep & 4) == 0)
                {
                    btl03.transform.position = new Vector3(1.83f, 1.06f, 2.88f);
                }
                else
                {
                    btl03.transform.position = new Vector3(5000.0f, -5000.0f, 0.0f);
                }
                subCamera.transform.position = new Vector3(1.75f, 1.55f, 2.9f);
                subCamera.transform.localEulerAngles = new Vector3(90.0f, 90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 9;
                zoomCnt = 0;
            }
            else if (hit.collider.gameObject == sink02.gameObject)
            {
                subCamera.transform.position = new Vector3(1.5f, 1.5f, 3.3f);
                subCamera.transform.localEulerAngles = new Vector3(90.0f, 90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 10;
            }
            else if (hit.collider.gameObject == sink03.gameObject)
            {
                subCamera.transform.position = new Vector3(1.5f, 1.5f, 2.45f);
                subCamera.transform.localEulerAngles = new Vector3(90.0f, 90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 11;
            }
            else if (hit.collider.gameObject == sink04.gameObject)
            {
                subCamera.transform.position = new Vector3(1.5f, 1.5f, 1.7f);
                subCamera.transform.localEulerAngles = new Vector3(90.0f, 90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 12;
            }
            else if (hit.collider.gameObject == emptyWall01.gameObject)
            {
                subCamera.transform.position = new Vector3(-0.2f, 0.9f, 0.35f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, -90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 13;
            }
            else if (hit.collider.gameObject == emptyWall02.gameObject)
            {
                subCamera.transform.position = new Vector3(-0.2f, 0.9f, -0.99f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, -90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 14;
            }
            else if (hit.collider.gameObject == emptyWall03.gameObject)
            {
                subCamera.transform.position = new Vector3(-0.2f, 0.9f, -2.3f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, -90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 15;
            }
            else if (hit.collider.gameObject == emptyWall04.gameObject)
            {
                subCamera.transform.position = new Vector3(0.14f, 0.92f, 0.4f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 16;
            }
            else if (hit.collider.gameObject == emptyWall05.gameObject)
            {
                subCamera.transform.position = new Vector3(0.14f, 0.92f, -0.9f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 17;
            }
            else if (hit.collider.gameObject == emptyWall06.gameObject)
            {
                subCamera.transform.position = new Vector3(0.14f, 0.92f, -2.25f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 18;
                zoomCnt = 0;
            }
            else if (hit.collider.gameObject == window02.gameObject)
            {
                subCamera.transform.position = new Vector3(-0.8f, 2.0f, -1.55f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 19;
            }
            else if (hit.collider.gameObject == window03.gameObject)
            {
                subCamera.transform.position = new Vector3(0.85f, 2.0f, -1.55f);
                subCamera.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 20;
            }
            else if (hit.collider.gameObject == hint01.gameObject)
            {
                subCamera.transform.position = new Vector3(0.2f, 2.27f, 1.32f);
                subCamera.transform.localEulerAngles = new Vector3(-120.0f, 0.0f, 180.0f);
                subCamera.SetActive(true);
                subsubCamera.SetActive(true);
                objectNo = 21;
                zoomCnt = 0;
            }
            // Select state is entered only when some object number is held.
            if (objectNo > 0)
            {
                gcObject.setStateSelect();
            }
        }
    }

    /// <summary>
    /// Plays the first response for objectNo. For window01 it uses the item chosen in
    /// TitleControll, and for the other objects it uses the switch and gameStep state. Every path
    /// ends in talk state with the next button shown, so msgPushNext can continue or close.
    /// </summary>
    public void selectObject()
    {
        if (objectNo == 1)
        {
            // Items 5, 6 and 7 are the three solvents given out by msgPushNext; a wrong use still
            // shows the no-effect line but moves itemStep as traced on that field.
            if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 5)
            {
                srfText.text = "溶剤１をサビにふりかけた\n効果はないようだ・・・";
                gcObject.SndCvPlay("MainChar/common/common_03");
                gcObject.setCharaBlank();
                // Solvent 1 counts only as the third step, after two uses of solvent 2.
                if (itemStep == 2)
                {
                    itemStep = 3;
                }
                else
                {
                    itemStep = 0;
                }
            }
            else if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 6)
            {
                srfText.text = "溶剤２をサビにふりかけた\n効果はないようだ・・・";
                gcObject.SndCvPlay("MainChar/common/common_03");
                gcObject.setCharaBlank();
                // Solvent 2 moves 0 to 1 and 1 to 2; a third use, or a use after solvent 1, resets
                // to 0.
                if (itemStep == 0)
                {
                    itemStep = 1;
                }
                else if (itemStep == 1)
                {
                    itemStep = 2;
                }
                else
                {
                    itemStep = 0;
                }
            }
            else if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 7)
            {
                // Solvent 3 succeeds only at itemStep 3; nextEvt 1 then hands control to the
                // ending script in msgPushNext.
                if (itemStep == 3)
                {
                    gcObject.startAnim();
                    nextEvt = 1;
                    srfText.text = "溶剤３をサビにふりかけた";
                    gcObject.SndCvPlay("MainChar/common/common_07");
                    gcObject.setCharaBlank();
                }
                else
                {
                    itemStep = 0;
                    srfText.text = "溶剤３をサビにふりかけた\n効果はないようだ・・・";
                    gcObject.SndCvPlay("MainChar/common/common_03");
                    gcObject.setCharaBlank();
                }
            }
            else
            {
                // With no solvent selected, zoomCnt 1 makes the next press play the rusted-frame
                // line.
                zoomCnt = 1;
                srfText.text = "　　　　　　通気口が外に続いている\n　　　　　　窓枠を外せば外に出られ\n　　　　　　るかも";
                gcObject.SndCvPlay("MainChar/stage4/stg04_01");
                gcObject.setCharaNotice();
            }
        }
        else if (objectNo == 2)
        {
            srfText.text = "　　　　　　ドアが開かない\n　　　　　　閉じ込められてしまった\n　　　　　　ようね";
            gcObject.SndCvPlay("MainChar/stage4/stg04_02");
            gcObject.setCharaSurprise();
        }
        else if (objectNo == 3)
        {
            // The press toggles this switch, and then one of three lighting states is chosen from
            // both switches; the both-off state alone places hint01 and hint02 in the room.
            if (sw1 == false)
            {
                sw1 = true;
                srfText.text = "スイッチをオンした";
            }
            else
            {
                sw1 = false;
                srfText.text = "スイッチをオフした";
            }
            // Example: from the opening state (sw1 on, sw2 off), pressing switch01 gives both off,
            // which dims all four lights to 0.2 and shows the hints.
            if (sw1 && sw2)
            {
                Light01.intensity = 1.0f;
                Light02.intensity = 1.0f;
                pLight01.intensity = 3.0f;
                pLight02.intensity = 3.0f;
                hint01.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
                hint02.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
            }
            else if (sw1 == false && sw2 == false)
            {
                Light01.intensity = 0.2f;
                Light02.intensity = 0.2f;
                pLight01.intensity = 0.2f;
                pLight02.intensity = 0.2f;
                hint01.transform.localPosition = new Vector3(0.303f, 3.121f, 0.837f);
                hint02.transform.localPosition = new Vector3(2.75f, 0.45f, -2.2f);
            }
            else
            {
                Light01.intensity = 0.5f;
                Light02.intensity = 0.5f;
                pLight01.intensity = 1.5f;
                pLight02.intensity = 1.5f;
                hint01.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
                hint02.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
            }
        }
        else if (objectNo == 4)
        {
            // Same three-way lighting choice as for switch01, reached by toggling sw2.
            if (sw2 == false)
            {
                sw2 = true;
                srfText.text = "スイッチをオンした";
            }
            else
            {
                sw2 = false;
                srfText.text = "スイッチをオフした";
            }
            if (sw1 && sw2)
            {
                Light01.intensity = 1.0f;
                Light02.intensity = 1.0f;
                pLight01.intensity = 3.0f;
                pLight02.intensity = 3.0f;
                hint01.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
                hint02.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
            }
            else if (sw1 == false && sw2 == false)
            {
                Light01.intensity = 0.2f;
                Light02.intensity = 0.2f;
                pLight01.intensity = 0.2f;
                pLight02.intensity = 0.2f;
                hint01.transform.localPosition = new Vector3(0.3f, 3.1f, 0.8f);
                hint02.transform.localPosition = new Vector3(2.75f, 0.45f, -2.2f);
            }
            else
            {
                Light01.intensity = 0.5f;
                Light02.intensity = 0.5f;
                pLight01.intensity = 1.5f;
                pLight02.intensity = 1.5f;
                hint01.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
                hint02.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
            }
        }
        else if (objectNo == 5)
        {
            // Nothing to find; every plain object below gives this same response.
            srfText.text = "　　　　　　何もないようね";
            gcObject.SndCvPlay("MainChar/stage4/stg04_03");
            gcObject.setCharaNormal();
            gcObject.mouseMoveStart(1);
        }
        else if (objectNo == 6)
        {
            // Bit 1 of gameStep records solvent 1 as taken; while it is clear, zoomCnt 1 lets
            // msgPushNext hand over the item, and after pickup the plain response shows instead.
            if ((TitleControll.g_info_gameStep & 1) == 0)
            {
                zoomCnt = 1;
                srfText.text = "　　　　　　溶剤が落ちている\n　　　　　　何かに使えるかも";
                gcObject.SndCvPlay("MainChar/stage4/stg04_04");
                gcObject.setCharaNotice();
            }
            else if (zoomCnt == 0)
            {
                srfText.text = "　　　　　　何もないようね";
                gcObject.SndCvPlay("MainChar/stage4/stg04_03");
                gcObject.setCharaNormal();
                gcObject.mouseMoveStart(1);
            }
        }
        else if (objectNo == 7)
        {
            // Same pattern as the first bucket, keyed on gameStep bit 2 for solvent 2.
            if ((TitleControll.g_info_gameStep & 2) == 0)
            {
                zoomCnt = 1;
                srfText.text = "　　　　　　溶剤が落ちている\n　　　　　　何かに使えるかも";
                gcObject.SndCvPlay("MainChar/stage4/stg04_04");
                gcObject.setCharaNotice();
            }
            else if (zoomCnt == 0)
            {
                srfText.text = "　　　　　　何もないようね";
                gcObject.SndCvPlay("MainChar/stage4/stg04_03");
                gcObject.setCharaNormal();
                gcObject.mouseMoveStart(1);
            }
        }
        else if (objectNo == 8)
        {
            srfText.text = "　　　　　　何もないようね";
            gcObject.SndCvPlay("MainChar/stage4/stg04_03");
            gcObject.setCharaNormal();
            gcObject.mouseMoveStart(1);
        }
        else if (objectNo == 9)
        {
            // Solvent 3 can only be found under full light, matching the bottle placement in
            // touchObject.
            if (sw1 && sw2 && (TitleControll.g_info_gameStep & 4) == 0)
            {
                zoomCnt = 1;
                srfText.text = "　　　　　　奥に何かある？";
                gcObject.SndCvPlay("MainChar/stage4/stg04_05");
                gcObject.setCharaNotice();
            }
            else if (zoomCnt == 0)
            {
                srfText.text = "　　　　　　何もないようね";
                gcObject.SndCvPlay("MainChar/stage4/stg04_03");
                gcObject.setCharaNormal();
                gcObject.mouseMoveStart(1);
            }
        }
        else if (objectNo == 10)
        {
            srfText.text = "　　　　　　何もないようね";
            gcObject.SndCvPlay("MainChar/stage4/stg04_03");
            gcObject.setCharaNormal();
            gcObject.mouseMoveStart(1);
        }
        else if (objectNo == 11)
        {
            srfText.text = "　　　　　　何もないようね";
            gcObject.SndCvPlay("MainChar/stage4/stg04_03");
            gcObject.setCharaNormal();
            gcObject.mouseMoveStart(1);
        }
        else if (objectNo == 12)
        {
            srfText.text = "　　　　　　何もないようね";
            gcObject.SndCvPlay("MainChar/stage4/stg04_03");
            gcObject.setCharaNormal();
            gcObject.mouseMoveStart(1);
        }
        else if (objectNo == 13)
        {
            srfText.text = "　　　　　　何もないようね";
            gcObject.SndCvPlay("MainChar/stage4/stg04_03");
            gcObject.setCharaNormal();
            gcObject.mouseMoveStart(1);
        }
        else if (objectNo == 14)
        {
            srfText.text = "　　　　　　何もないようね";
            gcObject.SndCvPlay("MainChar/stage4/stg04_03");
            gcObject.setCharaNormal();
            gcObject.mouseMoveStart(1);
        }
        else if (objectNo == 15)
        {
            srfText.text = "　　　　　　何もないようね";
            gcObject.SndCvPlay("MainChar/stage4/stg04_03");
            gcObject.setCharaNormal();
            gcObject.mouseMoveStart(1);
        }
        else if (objectNo == 16)
        {
            srfText.text = "　　　　　　何もないようね";
            gcObject.SndCvPlay("MainChar/stage4/stg04_03");
            gcObject.setCharaNormal();
            gcObject.mouseMoveStart(1);
        }
        else if (objectNo == 17)
        {
            srfText.text = "　　　　　　何もないようね";
            gcObject.SndCvPlay("MainChar/stage4/stg04_03");
            gcObject.setCharaNormal();
            gcObject.mouseMoveStart(1);
        }
        else if (objectNo == 18)
        {
            // The wall writing can only be read with both switches off; zoomCnt 1 queues the
            // reveal in msgPushNext.
            if (sw1 == false && sw2 == false)
            {
                zoomCnt = 1;
                srfText.text = "暗がりに文字が浮かびあがっている";
                gcObject.SndCvPlay("MainChar/common/common_08");
            }
            else
            {
                srfText.text = "　　　　　　何もないようね";
                gcObject.SndCvPlay("MainChar/stage4/stg04_03");
                gcObject.setCharaNormal();
                gcObject.mouseMoveStart(1);
            }
        }
        else if (objectNo == 19)
        {
            srfText.text = "　　　　　　カギがかかっていて\n　　　　　　開かないわ";
            gcObject.SndCvPlay("MainChar/stage4/stg04_06");
            gcObject.setCharaSad();
        }
        else if (objectNo == 20)
        {
            srfText.text = "　　　　　　カギがかかっていて\n　　　　　　開かないわ";
            gcObject.SndCvPlay("MainChar/stage4/stg04_06");
            gcObject.setCharaSad();
        }
        else if (objectNo == 21)
        {
            // Same dark-only reveal as the wall writing, for the tapped hint01 marker.
            if (sw1 == false && sw2 == false)
            {
                zoomCnt = 1;
                srfText.text = "暗がりに文字が浮かびあがっている";
                gcObject.SndCvPlay("MainChar/common/common_08");
            }
            else
            {
                srfText.text = "　　　　　　何もないようね";
                gcObject.SndCvPlay("MainChar/stage4/stg04_03");
                gcObject.setCharaNormal();
                gcObject.mouseMoveStart(1);
            }
        }

        // Runs after every branch, including objectNo 0, so the next button is offered after each
        // selection.
        gcObject.setStateTalk();
        nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0.0f);
    }

    /// <summary>
    /// Advances the dialogue for objectNo. A branch with more to say updates the text and state and
    /// keeps the close-up open. A branch that sets flg closes it instead: the object is released,
    /// the portrait blanked, both sub-cameras disabled, the text cleared, objectNo reset to 0 and
    /// the next button hidden.
    /// </summary>
    public void msgPushNext()
    {
        bool flg = false;

        if (objectNo == 1)
        {
            // Ending script after solvent 3 works: each press plays one line and raises nextEvt by
            // one until step 7 leaves the stage. These checks come before zoomCnt so the script is
            // not cut short.
            if (nextEvt == 1)
            {
                // SendMessage calls msgItemUpdate on components of this same GameObject, so the
                // item display can refresh after the clear.
                TitleControll.itemClear();
                SendMessage("msgItemUpdate");
                bgm04.Stop();
                gcObject.SndSePlay("clear");
                srfText.text = "溶剤の効果でサビが落ちた";
                gcObject.SndCvPlay("MainChar/common/common_02");
                nextEvt = 2;
            }
            else if (nextEvt == 2)
            {
                srfText.text = "通気口からなんとか脱出\nできそうね";
                gcObject.SndCvPlay("MainChar/stage4/stg04_08");
                gcObject.setChara2Joy();
                nextEvt = 3;
            }
            else if (nextEvt == 3)
            {
                srfText.text = "ドアが急に開かなくなる\nなんて...";
                gcObject.SndCvPlay("MainChar/stage4/stg04_09");
                gcObject.setChara2Notice();
                nextEvt = 4;
            }
            else if (nextEvt == 4)
            {
                srfText.text = "悪霊の邪悪な力を感じる";
                gcObject.SndCvPlay("MainChar/stage4/stg04_10");
                nextEvt = 5;
            }
            else if (nextEvt == 5)
            {
                srfText.text = "りなはもうこの校舎には\nいないようね...";
                gcObject.SndCvPlay("MainChar/stage4/stg04_11");
                nextEvt = 6;
             }
            else if (nextEvt == 6)
            {
                srfText.text = "隣の校舎を探しましょう";
                gcObject.SndCvPlay("MainChar/stage4/stg04_12");
                gcObject.setChara2Joy();
                nextEvt = 7;
            }
            else if (nextEvt == 7)
            {
                // Leaving the stage: gameStage becomes 4, the step bits are cleared, and bit 8 is
                // ORed into the unlocked-stage mask without touching other bits. The mask is
                // written to PlayerPrefs key "Select" before gcObject is shut down and the loading
                // scene starts asynchronously.
                gcObject.SndCvStop();
                TitleControll.itemClear();
                TitleControll.g_info_gameStage = 4;
                TitleControll.g_info_gameStep = 0;
                TitleControll.g_info_selectStage |= 8;
                gcObject.endAnim();
                nextButton.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
                PlayerPrefs.SetInt("Select", TitleControll.g_info_selectStage);
                PlayerPrefs.Save();
                gcObject.endGameControll();
                SceneManager.LoadSceneAsync("LoadScene");
            }
            else if (zoomCnt == 1)
            {
                srfText.text = "　　　　　　ダメね\n　　　　　　サビついていてビクとも\n　　　　　　しないわ";
                gcObject.SndCvPlay("MainChar/stage4/stg04_07");
                gcObject.setCharaSad();
                zoomCnt = 0;
            }
            else
            {
                flg = true;
            }
        }
        else if (objectNo == 6)
        {
            // Pickup: the solvent becomes item 5, and gameStep bit 1 is set so selectObject stops
            // offering it. btl01 moves off-screen, and zoomCnt 0 makes the next press close the
            // close-up.
            if (zoomCnt == 1)
            {
                gcObject.SndSePlay("item");
                zoomCnt = 0;
                gcObject.setObject(5);
                srfText.text = "　　　　　　溶剤1を手に入れた";
                gcObject.SndCvPlay("MainChar/common/common_01");
                gcObject.setCharaJoy();
                TitleControll.itemAdd(5);
                SendMessage("msgItemUpdate");
                TitleControll.g_info_gameStep |= 1;
                btl01.transform.position = new Vector3(5000.0f, -5000.0f, 0.0f);
            }
            else
            {
                flg = true;
            }
        }
        else if (objectNo == 7)
        {
            // Same pickup for solvent 2: item 6, gameStep bit 2, btl02 hidden.
            if (zoomCnt == 1)
            {
                gcObject.SndSePlay("item");
                zoomCnt = 0;
                gcObject.setObject(6);
                srfText.text = "　　　　　　溶剤2を手に入れた";
                gcObject.SndCvPlay("MainChar/common/common_01");
                gcObject.setCharaJoy();
                TitleControll.itemAdd(6);
                SendMessage("msgItemUpdate");
                TitleControll.g_info_gameStep |= 2;
                btl02.transform.position = new Vector3(5000.0f, -5000.0f, 0.0f);
            }
            else
            {
                flg = true;
            }
        }
        else if (objectNo == 9)
        {
            // Same pickup for solvent 3: item 7, gameStep bit 4, btl03 hidden.
            if (zoomCnt == 1)
            {
                gcObject.SndSePlay("item");
                zoomCnt = 0;
                gcObject.setObject(7);
                srfText.text = "　　　　　　溶剤3を手に入れた";
                gcObject.SndCvPlay("MainChar/common/common_01");
                gcObject.setCharaJoy();
                TitleControll.itemAdd(7);
                SendMessage("msgItemUpdate");
                TitleControll.g_info_gameStep |= 4;
                btl03.transform.position = new Vector3(5000.0f, -5000.0f, 0.0f);
            }
            else
            {
                flg = true;
            }
        }
        else if (objectNo == 18)
        {
            if (zoomCnt == 1)
            {
                // Reveal for the wall writing: the sub-camera moves to a second pose, and zoomCnt
                // 0 lets the following press close.
                gcObject.SndSePlay("warn");
                zoomCnt = 0;
                srfText.text = "　　　　　　lastth?";
                gcObject.setCharaNotice();
                subCamera.transform.position = new Vector3(1.95f, 0.5f, -2.2f);
            }
            else
            {
                flg = true;
            }
        }
        else if (objectNo == 21)
        {
            if (zoomCnt == 1)
            {
                gcObject.SndSePlay("warn");
                zoomCnt = 0;
                srfText.text = "　　　　　　twtwon?";
                gcObject.setCharaNotice();
            }
            else
            {
                flg = true;
            }
        }
        else if (objectNo == 22)
        {
            // Intro scare steps: 1 starts the turn animation with noticeTimer 1.0. At 2, presses
            // are ignored until Update moves on to 3 after two seconds. Steps 3 to 5 play the
            // remaining lines, and the press after nextEvt returns to 0 calls endStart and closes.
            if (nextEvt == 1)
            {
                srfText.text = "　　　　　　！？";
                gcObject.SndSePlay("zon_hoeru");
                gcObject.setCharaSurprise();
                nextEvt = 2;
                noticeTimer = 1.0f;
            }
            else if (nextEvt == 2)
            {
                //何もしない
            }
            else if (nextEvt == 3)
            {
                srfText.text = "　　　　　　！！？";
                gcObject.SndSePlay("door");
                nextEvt = 4;
            }
            else if (nextEvt == 4)
            {
                srfText.text = "　　　　　　ドアが開かない...";
                gcObject.SndCvPlay("MainChar/add/add_03");
                nextEvt = 5;
             }
            else if (nextEvt == 5)
            {
                srfText.text = "　　　　　　どうにかしてここから\n　　　　　　出ないと";
                gcObject.SndCvPlay("MainChar/add/add_04");
                nextEvt = 0;
            }
            else
            {
                gcObject.endStart();
                flg = true;
            }
        }
        else
        {
            // objectNo 0 and every object without follow-up steps close on the first press.
            flg = true;
        }

        if (flg)
        {
            gcObject.releaseObject();
            gcObject.setCharaBlank();
            subCamera.SetActive(false);
            subsubCamera.SetActive(false);
            srfText.text = string.Empty;
            objectNo = 0;
            nextButton.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        }
    }

    /// <summary>
    /// Closes any close-up without playing dialogue and also clears the input panel state; unlike
    /// the flg path in msgPushNext, it leaves the portrait and the next button as they are.
    /// </summary>
    public void removeObject()
    {
        gcObject.releaseObject();
        subCamera.SetActive(false);
        subsubCamera.SetActive(false);
        srfText.text = string.Empty;
        objectNo = 0;
        inpPanel.transform.localPosition = new Vector3(5000.0f, -5000.0f, 0.0f);
        inpKeta = 0;
        inpNum = string.Empty;
    }

    /// <summary>
    /// Stops the stage music; msgBgmOn starts it again.
    /// </summary>
    public void msgBgmOff()
    {
        bgm04.Stop();
    }

    public void msgBgmOn()
    {
        bgm04.Play();
    }
}
