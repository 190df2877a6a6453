/*
 * Runs one escape-room stage. A raycast in touchObject picks an object and sets objectNo.
 * selectObject then speaks a line for it and may start a multi-step exchange, and msgPushNext
 * advances that exchange one Next press at a time until a shared cleanup closes it. Progress
 * across loads lives in TitleControll statics: bit flags in g_info_gameStep record which items and
 * memos were already taken, while zoomCnt and nextEvt count steps within the current object or
 * event. Update fades the start image, runs the intro once, and animates a turn that the intro
 * waits on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageControll6 : MonoBehaviour
{
	public GameControll gcObject;
	public GameObject mainCamera;
	public GameObject subCamera;
	public GameObject subsubCamera;
	public GameObject nextButton;
	public GameObject door01;
	public GameObject cabinet01;
	public GameObject cabinet02;
	public GameObject ghost01;
	public GameObject box01;
	public GameObject bed01;
	public GameObject bed02;
	public GameObject bed03;
	public GameObject basket01;
	public GameObject cabinet03;
	public GameObject cabinet04;
	public GameObject board01;
	public GameObject screen01;
	public GameObject cabinet05;
	public GameObject cabinet06;
	public GameObject desk01;
	public GameObject sink01;
	public GameObject basket02;
	public GameObject box02;
	public GameObject box03;
	public GameObject cabidoor01;
	public GameObject cabidoor02;
	public GameObject cabinet07;
	public GameObject cabinet08;
	public GameObject desk02;
	public GameObject memo01;
	public GameObject memo02;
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
	public ParticleSystem ps01;
	public AudioSource bgm06;

	/// <summary>
	/// Which object is being examined: 0 for none, 1 to 25 for the colliders matched in
	/// touchObject, and 26 for the intro sequence started in Update; selectObject and msgPushNext
	/// branch on it.
	/// </summary>
	private short objectNo;
	/// <summary>
	/// Step counter inside a multi-step exchange: touchObject resets it to 0 for objects 4, 9, 13,
	/// 14, 24 and 25, selectObject raises it to 1, and msgPushNext or pushM move it on.
	/// </summary>
	private short zoomCnt;
	/// <summary>
	/// Seconds since Start, accumulated in Update; drives the start-image fade and the 4-second
	/// intro trigger.
	/// </summary>
	private float timer;
	/// <summary>
	/// Drives the figure's turn: 0 means idle, msgPushNext sets it to 1, and Update grows it until
	/// it reaches 2.5.
	/// </summary>
	private float noticeTimer;
	/// <summary>
	/// Becomes 1 once the 4-second step in Update has run, so that step runs only once per load.
	/// </summary>
	private short timerEvt;
	/// <summary>
	/// Event step shared by the intro (objectNo 26) and the ghost purification (objectNo 4); for
	/// object 4, msgPushNext checks it before zoomCnt.
	/// </summary>
	private short nextEvt;
	private ControlScriptNe csGhost;
	/// <summary>
	/// Set by finding any of the three memos; until then the object 25 branch only asks for a hint
	/// and never opens the keypad.
	/// </summary>
	private bool hintFlag;
	/// <summary>
	/// Digits typed on the keypad, at most four; inpKeta counts presses, including presses past the
	/// fourth.
	/// </summary>
	private string inpNum;
	private short inpKeta;
	private control_script csMummy;

	///	スクリーン初期化
	void Start ()
	{
	    Screen.orientation = ScreenOrientation.Portrait;
	
 		TitleControll.g_info_gameStage = 5;
 
	   // The caption texts start empty and all step counters start at 0, so no exchange is in
	   // progress when the stage opens.
	   stageText.text = "";
	   objectNo = 0;
	   zoomCnt = 0;
	   timer = 0;
	   timerEvt = 0;
	   nextEvt = 0;
 	   inpNum = "";
	   inpKeta = 0;
	   srfText.text = "";

		// UI is hidden by moving it to (5000,-5000,0) rather than deactivating it; the same
		// position is used to show and hide these panels throughout.
		infoPanel.transform.localPosition   = new Vector3(5000,-5000,0);
		inpPanel.transform.localPosition   = new Vector3(5000,-5000,0);
		nextButton.transform.localPosition = new Vector3(5000,-5000,0);
		
		// Puts the screen object back at its stage position, because breaking it in msgPushNext
		// moves it off-screen.
		screen01.transform.position = new Vector3(2.45f,0f,-1.92f);
		
		// The start panel covers the view until Update moves it away at 4 seconds.
		startPanel.transform.localPosition = new Vector3(0,0,0);
		// With g_info_prestg equal to 5 the intro runs: the ghost starts hidden and the figure
		// faces 205 degrees, the angle Update's turn starts from. Otherwise the figure starts at
		// 70 degrees, where that turn ends.
		if (TitleControll.g_info_prestg == 5) {
		    person01.transform.eulerAngles = new Vector3(0,205,0);
			ghost01.transform.localPosition = new Vector3(5000,-5000,0);
		} else {
			person01.transform.eulerAngles = new Vector3(0,70,0);
		}
		startImage.sprite = startSprite;
		stageImage.sprite = stageSprite;

		gcObject.setCharaBlank();
		gcObject.setChara2Blank();
		// Cached so selectObject and msgPushNext can call Attack and Die on the ghost.
		csGhost = ghost01.GetComponent<ControlScriptNe>();

  	    // The close-up cameras stay off until touchObject matches an object.
  	    subCamera.SetActive(false);
  	    subsubCamera.SetActive(false);
        // BGM starts only when the setting equals 1; msgBgmOn and msgBgmOff control it later.
        if (TitleControll.g_settei_bgm == 1) {
			bgm06.Play();
		}
	}

	///	毎フレーム
	void Update ()
	{
	   timer += Time.deltaTime;
	   // From 2 to 4 seconds the start image fades out: alpha is 1-(timer-2)/2, so 0.5 at 3 s and
	   // 0 at 4 s.
	   if (timer > 2) {
		   startImage.color = new Color(255,255,255,1-(timer-2)/2);
	   }
	   // At 4 s, once: on the intro path objectNo becomes 26 with nextEvt 1, so the next Next
	   // press continues the intro in msgPushNext; otherwise control goes back through endStart.
	   // Setting g_info_prestg to 6 means a later Start with that value unchanged skips the intro.
	   if (timer > 4 && timerEvt == 0) {
	       if (TitleControll.g_info_prestg == 5) {
			   objectNo = 26;
			   srfText.text = "　　　　　　この部屋に強い邪気を\n　　　　　　感じる";
	           gcObject.SndCvPlay("MainChar/add/add_05");
		       gcObject.setCharaNotice();
			   nextEvt = 1;
		       gcObject.setStateSelect();
		       gcObject.setStateTalk();
		       nextButton.transform.localPosition = new Vector3(0,-120,0);
	       } else {
		       gcObject.endStart();
			}
			startPanel.transform.localPosition = new Vector3(5000,-5000,0);
			TitleControll.g_info_prestg = 6;
			timerEvt = 1;
	   }
	   // Turn started by msgPushNext: noticeTimer runs from 1 to 2.5 and the yaw is
	   // 205-(noticeTimer-1)*90, giving 205 at 1, 160 at 1.5 and 70 at 2.5. Reaching 2.5 stops the
	   // turn and sets nextEvt to 3, which releases the intro's waiting step.
	   if (noticeTimer > 0) {
		   if (noticeTimer < 2.5) {
		       noticeTimer += Time.deltaTime;
		       person01.transform.eulerAngles = new Vector3(0,205-(noticeTimer-1)*90,0);
		   } else {
		       noticeTimer = 0;
		       nextEvt = 3;
		   }
	   }
	}

	///	オブジェクト検索・初期化
	public void touchObject() {
        // The ray goes from the main camera through gcObject.touchPos, so that position must
        // already be set when this is called.
        Camera cameraComponent = mainCamera.GetComponent<Camera>();
        Ray ray = cameraComponent.ScreenPointToRay (gcObject.touchPos);
        RaycastHit hit = new RaycastHit();

        // Each matched collider gets its own close-up pose on subCamera, with subsubCamera
        // switched on alongside it, plus its objectNo. objectNo is not cleared first, so a hit on
        // any other collider leaves its earlier value.
        if (Physics.Raycast(ray,out hit)) {
  		    if (hit.collider.gameObject == door01.gameObject) {
	  	       subCamera.transform.position = new Vector3(-3.5f,1.48f,1.1f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,0,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 1;
    		} else if (hit.collider.gameObject == cabinet01.gameObject) {
	  	       subCamera.transform.position = new Vector3(-1.75f,0.54f,2);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,0,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 2;
    		} else if (hit.collider.gameObject == cabinet02.gameObject) {
	  	       subCamera.transform.position = new Vector3(-1.34f,1.25f,2.9f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,0,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 3;
    		} else if (hit.collider.gameObject == ghost01.gameObject) {
	  	       subCamera.transform.position = new Vector3(1.63f,0.80f,1.95f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,50,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 4;
			    zoomCnt = 0;
    		} else if (hit.collider.gameObject == box01.gameObject) {
	  	       subCamera.transform.position = new Vector3(0.37f,0.25f,2.60f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,0,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 5;
    		} else if (hit.collider.gameObject == bed01.gameObject) {
	  	       subCamera.transform.position = new Vector3(2.7f,1.75f,1.35f);
	  	       subCamera.transform.localEulerAngles = new Vector3(45,90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 6;
    		} else if (hit.collider.gameObject == bed02.gameObject) {
	  	       subCamera.transform.position = new Vector3(2.7f,1.75f,-0.43f);
	  	       subCamera.transform.localEulerAngles = new Vector3(45,90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 7;
    		} else if (hit.collider.gameObject == bed03.gameObject) {
	  	       subCamera.transform.position = new Vector3(2.7f,1.75f,-2.5f);
	  	       subCamera.transform.localEulerAngles = new Vector3(45,90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 8;
    		} else if (hit.collider.gameObject == basket01.gameObject) {
	  	       subCamera.transform.position = new Vector3(4.2f,1.25f,-1.65f);
	  	       subCamera.transform.localEulerAngles = new Vector3(45,90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 9;
			    zoomCnt = 0;
    		} else if (hit.collider.gameObject == cabinet03.gameObject) {
	  	       subCamera.transform.position = new Vector3(3.48f,1.26f,-2.6f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,180,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 10;
    		} else if (hit.collider.gameObject == cabinet04.gameObject) {
	  	       subCamera.transform.position = new Vector3(2.1f,0.62f,-1.95f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,180,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 11;
    		} else if (hit.collider.gameObject == board01.gameObject) {
	  	       subCamera.transform.position = new Vector3(0.84f,1.40f,-2.5f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,180,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 12;
    		} else if (hit.collider.gameObject == screen01.gameObject) {
	  	       subCamera.transform.position = new Vector3(1.5f,1.38f,-1.6f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,110,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 13;
			    zoomCnt = 0;
    		} else if (hit.collider.gameObject == cabinet05.gameObject) {
	  	       subCamera.transform.position = new Vector3(4f,1.26f,-2.6f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,180,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 14;
			    zoomCnt = 0;
    		} else if (hit.collider.gameObject == cabinet06.gameObject) {
	  	       subCamera.transform.position = new Vector3(-1.05f,1.10f,-2.6f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,180,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 15;
    		} else if (hit.collider.gameObject == desk01.gameObject) {
	  	       subCamera.transform.position = new Vector3(-1.85f,0.48f,-2.25f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,180,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 16;
    		} else if (hit.collider.gameObject == sink01.gameObject) {
	  	       subCamera.transform.position = new Vector3(-4.1f,1.55f,-1.98f);
	  	       subCamera.transform.localEulerAngles = new Vector3(40,-90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 17;
    		} else if (hit.collider.gameObject == basket02.gameObject) {
	  	       subCamera.transform.position = new Vector3(-3.15f,1.49f,-0.22f);
	  	       subCamera.transform.localEulerAngles = new Vector3(45,-90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 18;
    		} else if (hit.collider.gameObject == box02.gameObject) {
	  	       subCamera.transform.position = new Vector3(-3.75f,2.52f,1.95f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,-90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 19;
    		} else if (hit.collider.gameObject == box03.gameObject) {
	  	       subCamera.transform.position = new Vector3(-3.75f,2.52f,3.2f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,-90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 20;
    		} else if (hit.collider.gameObject == cabidoor01.gameObject) {
	  	       subCamera.transform.position = new Vector3(-3.7f,1.59f,2.05f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,-90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 21;
    		} else if (hit.collider.gameObject == cabidoor02.gameObject) {
	  	       subCamera.transform.position = new Vector3(-3.7f,1.59f,3.03f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,-90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 22;
    		} else if (hit.collider.gameObject == cabinet07.gameObject) {
	  	       subCamera.transform.position = new Vector3(-3.65f,0.57f,2.06f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,-90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 23;
    		} else if (hit.collider.gameObject == cabinet08.gameObject) {
	  	       subCamera.transform.position = new Vector3(-3.65f,0.57f,3.01f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,-90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 24;
			    zoomCnt = 0;
    		} else if (hit.collider.gameObject == desk02.gameObject) {
	  	       subCamera.transform.position = new Vector3(-4.24f,0.56f,-3.04f);
	  	       subCamera.transform.localEulerAngles = new Vector3(0,90,0);
	  	       subCamera.SetActive(true);
	  	       subsubCamera.SetActive(true);
			    objectNo = 25;
			    zoomCnt = 0;
    		}
    		// Only a nonzero objectNo moves GameControll into its selection state.
    		if (objectNo > 0) {
		       gcObject.setStateSelect();
		    }
        }
	}

	/// <summary>
	/// Reacts to the selected objectNo with a caption, voice line and character expression. Objects
	/// with a follow-up set zoomCnt or nextEvt so msgPushNext knows the next step. Every path,
	/// including objectNo 0, ends in the talk state with the Next button shown.
	/// </summary>
	public void selectObject() {

		/// 浴室　ドア
		if (objectNo == 1) {
			srfText.text = "　　　　　　カギがかかっていて\n　　　　　　開かないわ";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_01");
		    gcObject.setCharaSad();

		/// 浴室　タンス
		} else if (objectNo == 2) {
			srfText.text = "　　　　　　使えそうなものは入って\n　　　　　　ないわね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_02");
		    gcObject.setCharaNormal();
	  	    gcObject.mouseMoveStart(1);
		    // After the line, the close-up camera shifts to a second viewpoint; objects 11, 23 and
		    // 24 do the same.
		    subCamera.transform.position = new Vector3(-1.75f,0.64f,3.13f);

		/// 浴室　棚
		} else if (objectNo == 3) {
			srfText.text = "　　　　　　使えそうなものは入って\n　　　　　　ないわね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_02");
		    gcObject.setCharaNormal();
	  	    gcObject.mouseMoveStart(1);

		/// 幽霊
		} else if (objectNo == 4) {
			// The selected inventory item decides the outcome. Item 1 starts the bullet exchange
			// (zoomCnt 1), and item 8 starts purification (nextEvt 1). With anything else the
			// ghost attacks and no follow-up is set, so the next Next press ends the selection.
			if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 1) {
				zoomCnt = 1;
				srfText.text = "弾丸を使用した";
				gcObject.setCharaBlank();
				// A searchItem result of 0 is treated as not found; otherwise itemNo-1 is passed
				// to itemUse.
				int itemNo = TitleControll.searchItem(1);
				if (itemNo > 0) {
					TitleControll.itemUse(itemNo-1);
				}
				// Calls msgItemUpdate on the components of this GameObject; it is sent after each
				// inventory change in this class.
				SendMessage("msgItemUpdate");
			} else if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 8) {
				gcObject.startAnim();
		        nextEvt = 1;
				srfText.text = "塩を使用した";
				gcObject.setCharaBlank();
			} else {
		       gcObject.SndSePlay("enemy");
				srfText.text = "　　　　　　出口をふさがれて\n　　　　　　しまった！";
	           gcObject.SndCvPlay("MainChar/stage6/stg06_03");
			   gcObject.setCharaSurprise();
		       csGhost.Attack();
			}

		/// 棚　左
		} else if (objectNo == 5) {
		    // Bit 1 of g_info_gameStep records that the bullet was taken. msgPushNext clears it
		    // after the bullet fails on the ghost, so this box can hand out another bullet.
		    if ((TitleControll.g_info_gameStep&1) == 0) {
		        gcObject.SndSePlay("item");
				srfText.text = "　　　　　　箱の中に弾丸を見つけた";
	           gcObject.SndCvPlay("MainChar/common/common_01");
			   gcObject.setCharaJoy();
			    gcObject.setObject(1);
				TitleControll.itemAdd(1);
				SendMessage("msgItemUpdate");
				TitleControll.g_info_gameStep |= 1;
		    } else {
				srfText.text = "　　　　　　何もないようね";
	           gcObject.SndCvPlay("MainChar/stage6/stg06_04");
			   gcObject.setCharaNormal();
		  	   gcObject.mouseMoveStart(1);
			}

		/// 棚　真ん中
		} else if (objectNo == 6) {
			srfText.text = "　　　　　　特に変わったところは\n　　　　　　ないようね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_05");
		    gcObject.setCharaNormal();
  	        gcObject.mouseMoveStart(1);

		/// 棚　右
		} else if (objectNo == 7) {
			srfText.text = "　　　　　　特に変わったところは\n　　　　　　ないようね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_05");
		    gcObject.setCharaNormal();
  	        gcObject.mouseMoveStart(1);

		/// 棚　プラスチック
		} else if (objectNo == 8) {
			srfText.text = "　　　　　　特に変わったところは\n　　　　　　ないようね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_05");
		    gcObject.setCharaNormal();
  	        gcObject.mouseMoveStart(1);

		/// カゴ　左
		} else if (objectNo == 9) {
		    // Bit 2 records the memo from this basket; while it is clear, zoomCnt 1 makes the next
		    // Next press hand over item 16.
		    if ((TitleControll.g_info_gameStep&2) == 0) {
				srfText.text = "　　　　　　何かある？";
	           gcObject.SndCvPlay("MainChar/stage6/stg06_06");
			   gcObject.setCharaNotice();
				zoomCnt = 1;
		    } else {
				srfText.text = "　　　　　　何もないようね";
	           gcObject.SndCvPlay("MainChar/stage6/stg06_04");
			   gcObject.setCharaNormal();
		  	   gcObject.mouseMoveStart(1);
			}

		/// タンス　上
		} else if (objectNo == 10) {
			srfText.text = "　　　　　　使えそうなものは入って\n　　　　　　ないわね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_02");
		    gcObject.setCharaNormal();
	  	    gcObject.mouseMoveStart(1);

		/// タンス　下
		} else if (objectNo == 11) {
			srfText.text = "　　　　　　使えそうなものは入って\n　　　　　　ないわね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_02");
		    gcObject.setCharaNormal();
	  	    gcObject.mouseMoveStart(1);
		    subCamera.transform.position = new Vector3(2.1f,0.62f,-3f);

		/// 視力検査板
		} else if (objectNo == 12) {
			srfText.text = "　　　　　　普通の視力検査板ね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_07");
		    gcObject.setCharaNormal();
  	        gcObject.mouseMoveStart(1);

		/// ついたて
		} else if (objectNo == 13) {
			// With item 1 selected, the screen is broken over the next two Next presses; otherwise
			// it is only described.
			if (TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 1) {
				zoomCnt = 1;
				srfText.text = "　　　　　　このついたて何かじゃま\n　　　　　　だなぁ";
	           gcObject.SndCvPlay("MainChar/stage6/stg06_08");
			   gcObject.setCharaNotice();
			} else {
		        gcObject.SndCvPlay("MainChar/stage6/stg06_09");
				srfText.text = "　　　　　　ついたてね";
			    gcObject.setCharaNormal();
		  	    gcObject.mouseMoveStart(1);
			}

		/// 視力検査表
		} else if (objectNo == 14) {
		    // Bit 8 guards memo item 18, handed over by msgPushNext at zoomCnt 1.
		    if ((TitleControll.g_info_gameStep&8) == 0) {
				srfText.text = "　　　　　　何かある？";
	           gcObject.SndCvPlay("MainChar/stage6/stg06_06");
			   gcObject.setCharaNotice();
				zoomCnt = 1;
		    } else {
				srfText.text = "　　　　　　何もないようね";
	           gcObject.SndCvPlay("MainChar/stage6/stg06_04");
			   gcObject.setCharaNormal();
		  	   gcObject.mouseMoveStart(1);
			}

		/// シンク収納　右上
		} else if (objectNo == 15) {
			srfText.text = "　　　　　　使えそうなものは入って\n　　　　　　ないわね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_02");
		    gcObject.setCharaNormal();
	  	    gcObject.mouseMoveStart(1);

		/// シンク収納　右下
		} else if (objectNo == 16) {
			srfText.text = "　　　　　　使えそうなものは入って\n　　　　　　ないわね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_02");
		    gcObject.setCharaNormal();
	  	    gcObject.mouseMoveStart(1);

		/// シンク
		} else if (objectNo == 17) {
			srfText.text = "　　　　　　怪しい所はなさそうね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_10");
		    gcObject.setCharaNormal();
  	        gcObject.mouseMoveStart(1);

		/// カゴ　右
		} else if (objectNo == 18) {
			srfText.text = "　　　　　　怪しい所はなさそうね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_10");
		    gcObject.setCharaNormal();
  	        gcObject.mouseMoveStart(1);

		/// 洗剤類　左
		} else if (objectNo == 19) {
			srfText.text = "　　　　　　使えそうなものは\n　　　　　　なさそうね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_11");
		    gcObject.setCharaNormal();
  	        gcObject.mouseMoveStart(1);

		/// 洗剤類　右
		} else if (objectNo == 20) {
			srfText.text = "　　　　　　使えそうなものは\n　　　　　　なさそうね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_11");
		    gcObject.setCharaNormal();
  	        gcObject.mouseMoveStart(1);

		/// ビニール
		} else if (objectNo == 21) {
			srfText.text = "　　　　　　使えそうなものは\n　　　　　　なさそうね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_11");
		    gcObject.setCharaNormal();
  	        gcObject.mouseMoveStart(1);

		/// シンク収納　ビニール
		} else if (objectNo == 22) {
			srfText.text = "　　　　　　使えそうなものは\n　　　　　　なさそうね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_11");
		    gcObject.setCharaNormal();
  	        gcObject.mouseMoveStart(1);

		/// シンク収納　上
		} else if (objectNo == 23) {
			srfText.text = "　　　　　　使えそうなものは入って\n　　　　　　ないわね";
	        gcObject.SndCvPlay("MainChar/stage6/stg06_02");
		    gcObject.setCharaNormal();
  	        gcObject.mouseMoveStart(1);
		    subCamera.transform.position = new Vector3(-4.45f,0.71f,2);

		/// シンク収納　下
		} else if (objectNo == 24) {
		    // Bit 4 guards memo item 17; the camera moves to the second viewpoint whether or not
		    // the memo is still there.
		    if ((TitleControll.g_info_gameStep&4) == 0) {
				srfText.text = "　　　　　　何かある？";
	           gcObject.SndCvPlay("MainChar/stage6/stg06_06");
			   gcObject.setCharaNotice();
				zoomCnt = 1;
		    } else {
				srfText.text = "　　　　　　何もないようね";
	           gcObject.SndCvPlay("MainChar/stage6/stg06_04");
			   gcObject.setCharaNormal();
		  	   gcObject.mouseMoveStart(1);
			}
		    subCamera.transform.position = new Vector3(-4.45f,0.71f,3f);

		/// 金庫
		} else if (objectNo == 25) {
		    // Without a memo only the hint prompt shows. With one and zoomCnt 0, the keypad
		    // appears and zoomCnt becomes 1, and pushM raises it to 2 on a correct code. With
		    // zoomCnt already nonzero, nothing new is said.
		    if (!hintFlag) {
				srfText.text = "　　　　　　パスワード？\n　　　　　　何かヒントはないかしら";
	           gcObject.SndCvPlay("MainChar/common/common_03");
			    gcObject.setCharaNotice();
		    } else if (zoomCnt == 0) {
    	        gcObject.SndSePlay("warn");
				zoomCnt = 1;
		        srfText.text = "パスワードでロックされている\n4桁の数値を入力するみたいね\n（#:確定　＊:クリア）";
				inpPanel.transform.localPosition = new Vector3(0,210,0);
		    }

		}
       gcObject.setStateTalk();
       nextButton.transform.localPosition = new Vector3(0,-120,0);
	}

	/// <summary>
	/// Advances the current exchange by one step per Next press, chosen by objectNo and then by
	/// nextEvt or zoomCnt. A branch with no step left sets flag, and the cleanup at the end closes
	/// the close-up, clears the caption and keypad state and hides the Next button.
	/// </summary>
	public void msgPushNext() {
		bool flag = false;
		if (objectNo == 4) {
			// Purification chain started by item 8: across five presses, nextEvt goes from 1 to 5,
			// killing the ghost, clearing items, stopping the BGM, and at step 5 saving progress
			// and leaving the scene. Because nextEvt is checked first, the bullet steps below run
			// only when nextEvt is outside 1 to 5.
			if (nextEvt == 1) {
		        gcObject.SndSePlay("holy");
		        gcObject.SndSe2Play("men_oo");
		        srfText.text = "悪霊浄化！";
		        gcObject.SndCvPlay("MainChar/stage6/stg06_13");
		        gcObject.cutinIn(1);
		        csGhost.Die();
		        nextEvt = 2;
			} else if (nextEvt == 2) {
		        srfText.text = "悪霊を倒した";
   		        gcObject.cutinOut();
		        nextEvt = 3;
		    } else if (nextEvt == 3) {
		        // Items are cleared here and again at step 5.
		        TitleControll.itemClear();
				SendMessage("msgItemUpdate");
		        bgm06.Stop();
		        gcObject.SndSePlay("clear");
		        srfText.text = "これで先に進めるわね";
		        gcObject.SndCvPlay("MainChar/stage6/stg06_14");
		        gcObject.setChara2Joy();
		        nextEvt = 4;
		    } else if (nextEvt == 4) {
		        srfText.text = "次は中庭の方を探しましょ";
		        gcObject.SndCvPlay("MainChar/stage6/stg06_15");
		        nextEvt = 5;
		    } else if (nextEvt == 5) {
		        // Resets the shared step flags for the next stage and sets bit 0x20 in
		        // g_info_selectStage. That value is written to PlayerPrefs under Select and saved
		        // before the asynchronous load of LoadScene.
		        gcObject.SndCvStop();
		        TitleControll.itemClear();
				TitleControll.g_info_gameStage = 6;
				TitleControll.g_info_gameStep = 0;
				TitleControll.g_info_selectStage |= 0x20;
		        gcObject.endAnim();
   		        nextButton.transform.localPosition = new Vector3(5000,-5000,0);
				PlayerPrefs.SetInt("Select",TitleControll.g_info_selectStage);
				PlayerPrefs.Save();
		        gcObject.endGameControll();
		        SceneManager.LoadSceneAsync("LoadScene");
			} else if (zoomCnt == 1) {
		        srfText.text = "弾丸は悪霊の身体をすりぬけていった";
			    zoomCnt = 2;
			} else if (zoomCnt == 2) {
		        srfText.text = "　　　　　　悪霊に弾丸は効かない\n　　　　　　ようね...";
		        gcObject.SndCvPlay("MainChar/stage6/stg06_12");
				gcObject.setCharaSurprise();
			    zoomCnt = 0;
				TitleControll.g_info_gameStep &= 0xfffe;
			} else {
				flag = true;
			}

		/// 洗面器　中
		} else if (objectNo == 9) {
			// zoomCnt 1 comes from selectObject for an unsearched basket: the memo is added,
			// hintFlag is set for object 25, bit 2 is set and the memo model is moved off-screen.
			if (zoomCnt == 1) {
    	        gcObject.SndSePlay("warn");
				gcObject.setObject(16);
				srfText.text = "　　　　　　メモを見つけた";
  				hintFlag = true;
	           gcObject.SndCvPlay("MainChar/common/common_01");
			   gcObject.setCharaJoy();
				TitleControll.itemAdd(16);
				SendMessage("msgItemUpdate");
				TitleControll.g_info_gameStep |= 2;
				memo01.transform.position = new Vector3(5000,-5000,0);
   		        nextButton.transform.localPosition = new Vector3(0,-120,0);
			    zoomCnt = 0;
			} else {
				flag = true;
			}

		/// ついたて
		} else if (objectNo == 13) {
			// The first press uses one item 1 and the second moves the screen off-screen. zoomCnt
			// then returns to 0, so the following press ends the selection.
			if (zoomCnt == 1) {
				srfText.text = "弾丸を使用した";
				gcObject.setCharaBlank();
			    zoomCnt = 2;
				int itemNo = TitleControll.searchItem(1);
				if (itemNo > 0) {
					TitleControll.itemUse(itemNo-1);
				}
				SendMessage("msgItemUpdate");
			} else if (zoomCnt == 2) {
		        gcObject.SndSePlay("item");
				screen01.transform.position = new Vector3(5000,-5000,0);
				srfText.text = "ついたてを破壊した";
			    zoomCnt = 0;
			} else {
				flag = true;
			}

		/// 視力検査表
		} else if (objectNo == 14) {
			// Same handover as the basket, but for memo item 18 and bit 8; no model is moved.
			if (zoomCnt == 1) {
    	        gcObject.SndSePlay("warn");
				gcObject.setObject(18);
				srfText.text = "　　　　　　メモを見つけた";
  				hintFlag = true;
	           gcObject.SndCvPlay("MainChar/common/common_01");
			   gcObject.setCharaJoy();
				TitleControll.itemAdd(18);
				SendMessage("msgItemUpdate");
				TitleControll.g_info_gameStep |= 8;
   		        nextButton.transform.localPosition = new Vector3(0,-120,0);
			    zoomCnt = 0;
			} else {
				flag = true;
			}

		/// シンク収納　下
		} else if (objectNo == 24) {
			// Same handover for memo item 17 and bit 4, also hiding memo02.
			if (zoomCnt == 1) {
    	        gcObject.SndSePlay("warn");
				gcObject.setObject(17);
				srfText.text = "　　　　　　メモを見つけた";
  				hintFlag = true;
	           gcObject.SndCvPlay("MainChar/common/common_01");
			   gcObject.setCharaJoy();
				TitleControll.itemAdd(17);
				SendMessage("msgItemUpdate");
				TitleControll.g_info_gameStep |= 4;
				memo02.transform.position = new Vector3(5000,-5000,0);
   		        nextButton.transform.localPosition = new Vector3(0,-120,0);
			    zoomCnt = 0;
			} else {
				flag = true;
			}

		/// 金庫
		} else if (objectNo == 25) {
			// zoomCnt 2 comes only from a correct code in pushM: the keypad closes and zoomCnt
			// becomes 3. The next press gives item 8 if bit 16 is clear, otherwise reports
			// nothing, and returns zoomCnt to 0. With zoomCnt 1 the press falls to cleanup, which
			// also clears the typed digits.
			if (zoomCnt == 2) {
		        srfText.text = "これで開けるわね";
		        gcObject.SndCvPlay("MainChar/common/common_06");
		        inpPanel.transform.localPosition = new Vector3(5000,-5000,0);
   		        nextButton.transform.localPosition = new Vector3(0,-120,0);
			    zoomCnt = 3;
			} else if (zoomCnt == 3) {
		        if ((TitleControll.g_info_gameStep&16) == 0) {
		            gcObject.SndSePlay("item");
		            gcObject.setObject(8);
					srfText.text = "　　　　　　塩を見つけた";
		           gcObject.SndCvPlay("MainChar/common/common_01");
				   gcObject.setCharaJoy();
					TitleControll.itemAdd(8);
					SendMessage("msgItemUpdate");
					TitleControll.g_info_gameStep |= 16;
			        nextButton.transform.localPosition = new Vector3(0,-120,0);
				    zoomCnt = 0;
			    } else {
					srfText.text = "　　　　　　何もなかった";
				   gcObject.setCharaNormal();
				    zoomCnt = 0;
			    }
			} else {
				flag = true;
			}

		/// 通常画面
		} else if (objectNo == 26) {
			// Intro chain: step 1 starts the turn by setting noticeTimer to 1. Step 2 does
			// nothing, so presses are ignored until Update sets nextEvt to 3. Step 3 plays the
			// particles, and step 4 moves the ghost into the room and sets nextEvt to 0, so the
			// following press hands control back through endStart and closes.
			if (nextEvt == 1) {
				srfText.text = "　　　　　　！？";
	           gcObject.SndSePlay("zon_hoeru");
			   gcObject.setCharaSurprise();
				nextEvt = 2;
				noticeTimer = 1;
			} else if(nextEvt == 2) {
			} else if(nextEvt == 3) {
	           gcObject.SndSePlay("call");
				ps01.Play();
				srfText.text = "　　　　　　！！？";
				nextEvt = 4;
			} else if(nextEvt == 4) {
				ghost01.transform.localPosition = new Vector3(3,0,3);
				srfText.text = "　　　　　　悪霊に出口をふさがれて\n　　　　　　しまった！";
	           gcObject.SndCvPlay("MainChar/add/add_06");
				nextEvt = 0;
			} else {
	           gcObject.endStart();
			    flag = true;
			}
		} else {
			flag = true;
		}
		// Shared cleanup, also resetting objectNo to 0 so touchObject starts fresh.
		if (flag) {
	        gcObject.releaseObject();
			gcObject.setCharaBlank();
  	        subCamera.SetActive(false);
  	        subsubCamera.SetActive(false);
	        srfText.text = "";
		    objectNo = 0;
		    inpPanel.transform.localPosition = new Vector3(5000,-5000,0);
		    inpKeta = 0;
 	        inpNum = "";
	        nextButton.transform.localPosition = new Vector3(5000,-5000,0);
		}
	}

	/// <summary>
	/// Cancels the current selection like the cleanup in msgPushNext, but without blanking the
	/// character or hiding the Next button.
	/// </summary>
	public void removeObject() {
        gcObject.releaseObject();
  	    subCamera.SetActive(false);
  	    subsubCamera.SetActive(false);
        srfText.text = "";
	    objectNo = 0;
	    inpPanel.transform.localPosition = new Vector3(5000,-5000,0);
	    inpKeta = 0;
	    inpNum = "";
	}

	/// <summary>
	/// Each digit button counts a press in inpKeta and appends its digit only for presses 1 to 4,
	/// so inpNum never exceeds four characters. Later presses still redraw the text and play the
	/// sound.
	/// </summary>
	public void push1() {
	    inpKeta += 1;
	    if (inpKeta < 5) {
		    inpNum += "1";
		}
	    srfText.text = inpNum;
	    gcObject.SndSePlay("push");
	}
	public void push2() {
	    inpKeta += 1;
	    if (inpKeta < 5) {
		    inpNum += "2";
		}
	    srfText.text = inpNum;
	    gcObject.SndSePlay("push");
	}
	public void push3() {
	    inpKeta += 1;
	    if (inpKeta < 5) {
		    inpNum += "3";
		}
	    srfText.text = inpNum;
	    gcObject.SndSePlay("push");
	}
	public void push4() {
	    inpKeta += 1;
	    if (inpKeta < 5) {
		    inpNum += "4";
		}
	    srfText.text = inpNum;
	    gcObject.SndSePlay("push");
	}
	public void push5() {
	    inpKeta += 1;
	    if (inpKeta < 5) {
		    inpNum += "5";
		}
	    srfText.text = inpNum;
	    gcObject.SndSePlay("push");
	}
	public void push6() {
	    inpKeta += 1;
	    if (inpKeta < 5) {
		    inpNum += "6";
		}
	    srfText.text = inpNum;
	    gcObject.SndSePlay("push");
	}
	public void push7() {
	    inpKeta += 1;
	    if (inpKeta < 5) {
		    inpNum += "7";
		}
	    srfText.text = inpNum;
	    gcObject.SndSePlay("push");
	}
	public void push8() {
	    inpKeta += 1;
	    if (inpKeta < 5) {
		    inpNum += "8";
		}
	    srfText.text = inpNum;
	    gcObject.SndSePlay("push");
	}
	public void push9() {
	    inpKeta += 1;
	    if (inpKeta < 5) {
		    inpNum += "9";
		}
	    srfText.text = inpNum;
	    gcObject.SndSePlay("push");
	}
	public void push0() {
	    inpKeta += 1;
	    if (inpKeta < 5) {
		    inpNum += "0";
		}
	    srfText.text = inpNum;
	    gcObject.SndSePlay("push");
	}
	/// <summary>
	/// Compares the typed digits with a fixed four-digit string. A match sets zoomCnt to 2 and
	/// shows the Next button, which msgPushNext uses to open object 25. Either way the input is
	/// cleared for a new attempt.
	/// </summary>
	public void pushM() {
  		if (inpNum == "3671") {
  			zoomCnt = 2;
		    srfText.text = "ロックが解除された";
   	   	    nextButton.transform.localPosition = new Vector3(0,-120,0);
	        gcObject.SndSePlay("correct");
		} else {
		    srfText.text = "間違い";
           gcObject.SndCvPlay("MainChar/common/common_05");
	        gcObject.SndSePlay("blip");
		}
		inpKeta = 0;
		inpNum = "";
	}
	public void pushC() {
		// Clears both the press count and the digits, so the next digit press starts a fresh
		// four-digit entry.
		inpKeta = 0;
		inpNum = "";
	    srfText.text = inpNum;
	    gcObject.SndSePlay("push");
	}
	///	BGMストップ
	public void msgBgmOff() {
	    // Message handler; it stops bgm06 regardless of the BGM setting checked in Start.
	    bgm06.Stop();
	}
	///	BGMスタート
	public void msgBgmOn() {
		// Message handler; it starts bgm06 without checking g_settei_bgm, unlike Start.
		bgm06.Play();
	}
}
