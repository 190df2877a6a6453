/*
 * Runs the intro and the door lock puzzle of one Unity scene, and acts only while the shared
 * TitleControll.g_info_gameStage equals 4. Update fades a splash image between seconds two and
 * four. When the previous-stage value is 4, Update then plays a knock and a short zoom before a
 * hint. touchObject raycasts a touch, aims the sub camera and records objectNo; selectObject shows
 * that object's text and voice; msgPushNext either steps through the unlock dialogue or resets the
 * view as removeObject does. Typing the code through the keypad methods and pushM, or turning the
 * four dials, unlocks the door; both set nextEvt to 1 and bit 0 of g_info_gameStep.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageControll5 : MonoBehaviour
{
	public GameControll	gcObject;
	public GameObject	mainCamera;
	public GameObject	subCamera;
	public GameObject	subsubCamera;
	public GameObject	sub3Camera;		// サブカメラ
	public GameObject	nextButton;
	public GameObject	door01;			// ドア１
	public GameObject	door02;			// ドア２
	public GameObject	paper01;		// 掲示物１
	public GameObject	paper02;		// 掲示物２
	public GameObject	paper03;		// 掲示物３
	public GameObject	paper04;		// 掲示物４
	public GameObject	paper05;		// 掲示物５
	public GameObject	paper06;		// 掲示物６
	public GameObject	paper07;		// 掲示物７
	public GameObject	poster01;		// ポスター１
	public GameObject	poster02;		// ポスター２
	public GameObject	poster03;		// ポスター３
	public GameObject	person01;		// 人
	
	public Text			stageText;

	public Text			srfText;
	public GameObject	infoPanel;
	public GameObject	inpPanel;		// 入力パネル

	public GameObject	lockKey;
	public GameObject	lockKeyCom1;
	public GameObject	lockKeyCom2;
	public GameObject	lockKeyCom3;
	public GameObject	lockKeyCom4;
	
	public GameObject	startPanel;		// スプラッシュ
	public Image		startImage;		
	public Image		stageImage;
	public Sprite		startSprite;
	public Sprite		stageSprite;
	public AudioSource	bgm05;
	
	/// <summary>
	/// Holds the current selection: 0 means none, 1 to 12 are the objects in touchObject's order,
	/// and 13 is the intrusion notice from Update; selectObject and msgPushNext branch on it.
	/// </summary>
	short				objectNo;
	/// <summary>
	/// Set to 1 once the lock panel opens, so a second select of door 1 does nothing; only touching
	/// door 1 resets it to 0.
	/// </summary>
	short				zoomCnt;
	float				timer;
	float				noticeTimer;
	short				timerEvt;
	/// <summary>
	/// Drives the dialogue after unlocking: pushM or lockKeyCheck set it to 1, and each press in
	/// msgPushNext on door 1 moves it one step up to 5, where the scene changes.
	/// </summary>
	short				nextEvt;
	

	//---------------------------------
	// 入力レクタングル関連
	//---------------------------------
	bool				actFlag;		// アクティブフラグ
	/// <summary>
	/// Holds the typed digits; the digit methods append to it and pushM compares it with the codes
	/// and then clears it.
	/// </summary>
	string				inpNum;			// 入力
	/// <summary>
	/// Counts key presses, not digits, so it keeps growing after the fourth press while inpNum
	/// stays at four characters.
	/// </summary>
	short				inpKeta;		// 入力桁数
	
	/// <summary>
	/// Positions of the four dials, each kept in the range 1 to 9 by the turn methods; Start sets
	/// all of them to 1.
	/// </summary>
	short				keyNum1;		// キー１
	short				keyNum2;		// キー２
	short				keyNum3;		// キー３
	short				keyNum4;		// キー４
	

	private void Start()
	{
		// When the stage is not 4, setup is skipped entirely; the other handlers that check the
		// stage also do nothing in that case.
		if (TitleControll.g_info_gameStage != 4) return;

		Screen.orientation = ScreenOrientation.Portrait;

		stageText.text = string.Empty;

		// 変数初期化
		objectNo = 0;
		zoomCnt = 0;
		timer = 0.0f;
		timerEvt = 0;
		nextEvt = 0;
		inpNum = string.Empty;
		inpKeta = 0;
		
		keyNum1 = 1;
		keyNum2 = 1;
		keyNum3 = 1;
		keyNum4 = 1;
		
		// テキストフィールド初期化
		srfText.text = string.Empty;
		
		// インフォパネル非アクティブ
		infoPanel.transform.localPosition = new Vector3(5000, -5000, 0);
		
		// 入力パネル非アクティブ
		inpPanel.transform.localPosition = new Vector3(5000, -5000, 0);

		// Puts the character model at a fixed spot and heading for this room.
		person01.transform.localPosition = new Vector3(104f, 15.8f, -74f);
		person01.transform.eulerAngles = new Vector3(0f, 35f, 0f);
		
		// Panels and buttons are hidden by moving them far off screen to (5000, -5000) and shown
		// by moving them back, not by deactivating them.
		nextButton.transform.localPosition = new Vector3(5000, -5000, 0);
		
		// スプラッシュパネル
		startPanel.transform.localPosition = new Vector3(0, 0, 0);
		startImage.sprite = startSprite;
		stageImage.sprite = stageSprite;
			
		// キャラ
		gcObject.setCharaBlank();
		gcObject.setChara2Blank();

		// サブカメラ非アクティブ
		subCamera.SetActive(false);
		subsubCamera.SetActive(false);
		sub3Camera.SetActive(false);

		// BGM
		if (TitleControll.g_settei_bgm == 1) bgm05.Play();

	}

	// Update is called once per frame
	private void Update()
	{
		if (TitleControll.g_info_gameStage != 4) return;

		timer += Time.deltaTime;
		
		// スプラッシュ
		if (timer > 2.0f)
		{
			// The alpha falls linearly from 1 at two seconds to 0 at four seconds; for example, at
			// timer 3 it is 1 - (3 - 2) / 2 = 0.5.
			startImage.color = new Color(255f, 255f, 255f, 1f - (timer - 2f)/2f);
		}
		
		//　スプラッシュ終了
		if (timer > 4.0f)
		{
			// 前ステージの侵入判定
			if (TitleControll.g_info_prestg == 4)
			{
				// noticeTimer doubles as a once-only flag: the knock sound plays on the first
				// frame after four seconds, and noticeTimer is then nonzero until the hint is
				// shown.
				if (noticeTimer == 0f)
				{
					noticeTimer = 1f;
					gcObject.SndSePlay("door-dondon1");
				}
			}
			else
			{
				// With no intrusion notice, this branch runs on every frame after four seconds,
				// hiding the splash and calling endStart again each time.
				startPanel.transform.localPosition = new Vector3(5000, -5000, 0);
				gcObject.endStart();

				TitleControll.g_info_prestg = 5;
			}
		}
		
		// noticeTimer starts at 1, so the main camera stays zoomed to a field of view of 20 for
		// about one second before the hint appears.
		if (noticeTimer > 0f)
		{
			noticeTimer += Time.deltaTime;
			if (noticeTimer <= 2f)
			{
				Camera mainCam = mainCamera.GetComponent<Camera>();
				mainCam.fieldOfView = 20f;
			}
			else
			{
				// Selection 13 makes msgPushNext restore the field of view to 60 and then clear
				// the view.
				objectNo = 13;
				srfText.text = "　　　　　　渡り廊下を通って隣の\n　　　　　　校舎に行きたいけど\n　　　　　　カギがかかっているわ";
				gcObject.SndCvPlay("MainChar/hint/hint_05");
				
				gcObject.setCharaSad();
				gcObject.setStateSelect();
				gcObject.setStateTalk();

				nextButton.transform.localPosition = new Vector3(0, -120f, 0);

				noticeTimer = 0f;
				// Setting the previous stage to 5 stops the knock branch from running again, so
				// from the next frame Update takes the plain splash-hiding path.
				TitleControll.g_info_prestg = 5;

				startPanel.transform.localPosition = new Vector3(5000, -5000, 0);
				gcObject.endStart();
			}
		}
	}
	
	//  オブジェクト選択
	public void touchObject()
	{
		if (TitleControll.g_info_gameStage != 4) return;

		Camera mainCam = mainCamera.GetComponent<Camera>();

		// Casts from the touch position that the game controller stores; a ray that hits nothing
		// leaves objectNo unchanged.
		Ray ray = mainCam.ScreenPointToRay(gcObject.touchPos);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(ray, out hit))
		{
			// ドア
			if (hit.collider.gameObject == door01.gameObject)
			{
				// Each object places the sub camera at its own fixed position and angle, and turns
				// on both sub cameras to show a close-up.
				subCamera.transform.position = new Vector3(111.8f, 16.2f, -63.0f);
				subCamera.transform.localEulerAngles = new Vector3(0f, 35f, 0f);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				
				objectNo = 1;
				// Only door 1 resets zoomCnt, so touching it again lets selectObject reopen the
				// lock panel.
				zoomCnt = 0;
			}
			// ドア
			else if (hit.collider.gameObject == door02.gameObject)
			{
				subCamera.transform.position = new Vector3(102.5f, 16.8f, -76.0f);
				subCamera.transform.localEulerAngles = new Vector3(0f, 215f, 0f);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				
				objectNo = 2;
			}
			// 掲示物１
			else if (hit.collider.gameObject == paper01.gameObject)
			{
				subCamera.transform.position = new Vector3(108.0f, 18.0f, -70.5f);
				subCamera.transform.localEulerAngles = new Vector3(0f, 125f, 0f);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				
				objectNo = 3;
			}
			// 掲示物２
			else if (hit.collider.gameObject == paper02.gameObject)
			{
				subCamera.transform.position = new Vector3(111f, 15.3f, -67f);
				subCamera.transform.localEulerAngles = new Vector3(0f, 125f, 0f);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				
				objectNo = 4;
			}
			// 掲示物３
			else if (hit.collider.gameObject == paper03.gameObject)
			{
				subCamera.transform.position = new Vector3(105.5f, 15.3f, -74.5f);
				subCamera.transform.localEulerAngles = new Vector3(0f, 125f, 0f);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				
				objectNo = 5;
			}
			// 掲示物４
			else if (hit.collider.gameObject == paper04.gameObject)
			{
				subCamera.transform.position = new Vector3(105.7f, 18.0f, -68.8f);
				subCamera.transform.localEulerAngles = new Vector3(0f, -55f, 0f);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				
				objectNo = 6;
			}
			// 掲示物５
			else if (hit.collider.gameObject == paper05.gameObject)
			{
				subCamera.transform.position = new Vector3(108.2f, 15.5f, -65.0f);
				subCamera.transform.localEulerAngles = new Vector3(0f, -55f, 0f);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				
				objectNo = 7;
			}			
			// 掲示物６
			else if (hit.collider.gameObject == paper06.gameObject)
			{
				subCamera.transform.position = new Vector3(103f, 15.5f, -72.6f);
				subCamera.transform.localEulerAngles = new Vector3(0f, -55f, 0f);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);

				objectNo = 8;
			}				

			// 掲示物７
			else if (hit.collider.gameObject == paper07.gameObject)
			{
				subCamera.transform.position = new Vector3(99.7f, 18.5f, -76.6f);
				subCamera.transform.localEulerAngles = new Vector3(-90f, 125f, 90f);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);

				objectNo = 9;
			}
			// ポスター１
			else if (hit.collider.gameObject == poster01.gameObject)
			{
				subCamera.transform.position = new Vector3(100.5f, 15.5f, -76.1f);
				subCamera.transform.localEulerAngles = new Vector3(0f, -55f, 0f);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);

				objectNo = 10;
			}
			// ポスター２
			else if (hit.collider.gameObject == poster02.gameObject)
			{
				subCamera.transform.position = new Vector3(102.9f, 15.3f, -78.2f);
				subCamera.transform.localEulerAngles = new Vector3(0f, 125f, 0f);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);

				objectNo = 11;
			}
			// ポスター３
			else if (hit.collider.gameObject == poster03.gameObject)
			{
				subCamera.transform.position = new Vector3(110.9f, 15.2f, -61.2f);
				subCamera.transform.localEulerAngles = new Vector3(0f, -55f, 0f);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);

				objectNo = 12;
			}

			// A hit on an unlisted collider keeps the earlier objectNo, so a previous selection
			// can be entered again here.
			if (objectNo > 0) gcObject.setStateSelect();
		}

	}
	

	//　オブジェクトセレクト
	public void selectObject()
	{
		if (TitleControll.g_info_gameStage != 4) return;

		// ドア１
		if (objectNo == 1)
		{
			// Bit 0 of g_info_gameStep marks the lock as solved; after that, selecting door 1 only
			// shows the talk state and the next button.
			if ((TitleControll.g_info_gameStep & 1) == 0 && zoomCnt == 0)
			{
				gcObject.SndSePlay("warn");
					
				zoomCnt = 1;
				srfText.text = "鍵でロックされている\n4箇所の数値を左右で変えられるようね";
				
				// Opens the keypad panel and the third camera together; msgPushNext and
				// removeObject hide both again.
				inpPanel.transform.localPosition = new Vector3(0, 210f, 0);
				sub3Camera.SetActive(true);
			}
		}
		// ドア２
		else if (objectNo == 2)
		{
			srfText.text = "　　　　　　そちらの校舎は探索済み\n　　　　　　ね";
			gcObject.SndCvPlay("MainChar/stage5/stg05_01");
			gcObject.setCharaSad();
		}
		// 掲示物１
		else if (objectNo == 3)
		{
			srfText.text = "イカとタコの足の数の差は何本？";
			gcObject.SndCvPlay("MainChar/common/common_04");
		}
		// 掲示物２
		else if (objectNo == 4)
		{
			srfText.text = "虹の色は何種類？";
			gcObject.SndCvPlay("MainChar/common/common_04");
		}
		// 掲示物３
		else if (objectNo == 5)
		{
			srfText.text = "ロンドンと日本の時差は何時間？";
			gcObject.SndCvPlay("MainChar/common/common_04");
		}
		// 掲示物４
		else if (objectNo == 6)
		{
			srfText.text = "ハーフは1/2クォーターは何分のいち？";
			gcObject.SndCvPlay("MainChar/common/common_04");
		}
		// 掲示物５
		else if (objectNo == 7)
		{
			srfText.text = "平成元年は198？年";
			gcObject.SndCvPlay("MainChar/common/common_04");
		}
		// 掲示物６
		else if (objectNo == 8)
		{
			srfText.text = "仏の顔も何度まで？";
			gcObject.SndCvPlay("MainChar/common/common_04");
		}
		// 掲示物７
		else if (objectNo == 9)
		{
			srfText.text = "東北地方の県の数は？";
			gcObject.SndCvPlay("MainChar/common/common_04");
		}
		// ポスター１
		else if (objectNo == 10)
		{
			srfText.text = "将棋部員募集中";
			gcObject.SndCvPlay("MainChar/common/common_08");
		}
		// ポスター２
		else if (objectNo == 11)
		{
			srfText.text = "書道部員募集中";
			gcObject.SndCvPlay("MainChar/common/common_08");
		}
		// ポスター３
		else if (objectNo == 12)
		{
			srfText.text = "茶道部員募集中";
			gcObject.SndCvPlay("MainChar/common/common_08");
		}

		// Every selection, including door 1 when nothing new is shown, switches to the talk state
		// and shows the next button.
		gcObject.setStateTalk();
		nextButton.transform.localPosition = new Vector3(0, -120f, 0);
	}
	
	
	// メッセージあとでボタン
	public void msgPushNext()
	{
		if (TitleControll.g_info_gameStage != 4) return;

		// Set when the dialogue has nothing further for this selection; the block at the end then
		// clears the selection, cameras, input and panels.
		bool evtFlg = false;

		// ドア１
		if (objectNo == 1)
		{
			// Steps 1 to 5 are reached only after an unlock; with nextEvt at 0, a press on door 1
			// falls to the reset path.
			if (nextEvt == 1)
			{
				TitleControll.itemClear();
				// SendMessage calls msgItemUpdate on the components attached to this same
				// GameObject.
				SendMessage("msgItemUpdate");

				bgm05.Stop();
				gcObject.SndSePlay("clear");
				
				srfText.text = "これで先に進めるわ";
				gcObject.SndCvPlay("MainChar/stage5/stg05_02");
				
				gcObject.setChara2Joy();
				inpPanel.transform.localPosition = new Vector3(5000, -5000, 0);
				
				nextButton.transform.localPosition = new Vector3(0, -120f, 0);
				// The next button stays visible here, so the following press moves on to step 2.
				nextEvt = 2;
			}
			else if (nextEvt == 2)
			{
				srfText.text = "強い邪気を感じる";
				gcObject.SndCvPlay("MainChar/stage5/stg05_03");
				gcObject.setChara2Notice();
				nextEvt = 3;
			}
			else if (nextEvt == 3)
			{
				srfText.text = "保健室の方ね";
				gcObject.SndCvPlay("MainChar/stage5/stg05_04");
				nextEvt = 4;
			}
			else if (nextEvt == 4)
			{
				srfText.text = "行ってみるしかないわね";
				gcObject.SndCvPlay("MainChar/stage5/stg05_05");
				gcObject.setChara2Joy();
				nextEvt = 5;
			}
			else if (nextEvt == 5)
			{
				gcObject.SndCvStop();
				
				TitleControll.itemClear();
				// Moves the shared state to stage 5 and clears its step bits before the scene
				// load, so the handlers that check stage 4 here stop responding.
				TitleControll.g_info_gameStage = 5;
				TitleControll.g_info_gameStep = 0;
				// Sets bit 4 (value 16) in the stage selection mask and then writes the mask to
				// PlayerPrefs under "Select", so the value remains after the app closes.
				TitleControll.g_info_selectStage |= 16;
				gcObject.endAnim();
				
				nextButton.transform.localPosition = new Vector3(5000, -5000, 0);
				
				PlayerPrefs.SetInt("Select", TitleControll.g_info_selectStage);
				PlayerPrefs.Save();

				gcObject.endGameControll();
				SceneManager.LoadSceneAsync("LoadScene");
			}
			else evtFlg = true;
		}
		// 侵入　判定
		else if (objectNo == 13)
		{
			// Restores the normal field of view after the 20-degree zoom used during the intrusion
			// notice.
			Camera mainCam = mainCamera.GetComponent<Camera>();
			mainCam.fieldOfView = 60f;
			evtFlg = true;
		}
		else evtFlg = true;

		
		// Along with what removeObject does, this also blanks the character and hides the next
		// button.
		if (evtFlg)
		{
			gcObject.releaseObject();

			// キャラアクティブ　非アクティブ
			gcObject.setCharaBlank();
			
			// サブカメラ非アクティブ
			subCamera.SetActive(false);
			subsubCamera.SetActive(false);
			
			// テキストフィールド初期化
			srfText.text = string.Empty;

			objectNo = 0;
		
			// 入力パネル非アクティブ
			inpPanel.transform.localPosition = new Vector3(5000, -5000, 0);
		
			// サブ３カメラ非アクティブ
			sub3Camera.SetActive(false);

			inpKeta = 0;
			inpNum = string.Empty;
			
			nextButton.transform.localPosition = new Vector3(5000, -5000, 0);
		}
	}

	
	// オブジェクト解除
	public void removeObject()
	{
		if (TitleControll.g_info_gameStage != 4) return;

		// Clears the selection without calling setCharaBlank and without hiding the next button,
		// unlike the reset in msgPushNext.
		gcObject.releaseObject();
	
		// サブカメラ非アクティブ
		subCamera.SetActive(false);
		subsubCamera.SetActive(false);

		// テキストフィールド初期化
		srfText.text = string.Empty;
		
		objectNo = 0;
		
		// 入力パネル非アクティブ
		inpPanel.transform.localPosition = new Vector3(5000, -5000, 0);
		
		// サブ３カメラ非アクティブ
		sub3Camera.SetActive(false);

		inpKeta = 0;
		inpNum = string.Empty;
	}
	

	//---------------------------------
	// 入力関連
	//---------------------------------
	
	//　クリア
	public void msgPushClear()
	{
		// Clears the buffer without updating srfText, unlike pushC, which also shows the empty
		// text and plays a sound.
		inpKeta = 0;
		inpNum = string.Empty;
	}

	//　１
	public void push1()
	{
		inpKeta++;
		// Only presses 1 to 4 append a digit; later presses still play the sound and refresh the
		// text, so for example pressing 1,2,3,4,5 shows "1234".
		if (inpKeta < 5) inpNum += "1";
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}
	
	//　２
	public void push2()
	{
		inpKeta++;
		if (inpKeta < 5) inpNum += "2";
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}
	
	//　３
	public void push3()
	{
		inpKeta++;
		if (inpKeta < 5) inpNum += "3";
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

	//　４
	public void push4()
	{
		inpKeta++;
		if (inpKeta < 5) inpNum += "4";
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}
	
	//　５
	public void push5()
	{
		inpKeta++;
		if (inpKeta < 5) inpNum += "5";
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}
	
	//　６
	public void push6()
	{
		inpKeta++;
		if (inpKeta < 5) inpNum += "6";
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}
	
	//　７
	public void push7()
	{
		inpKeta++;
		if (inpKeta < 5) inpNum += "7";
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

	//　８
	public void push8()
	{
		inpKeta++;
		if (inpKeta < 5) inpNum += "8";
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}
	
	//　９
	public void push9()
	{
		inpKeta++;
		if (inpKeta < 5) inpNum += "9";
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}
	
	//　０
	public void push0()
	{
		inpKeta++;
		if (inpKeta < 5) inpNum += "0";
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}
	
	//　OK
	public void pushM()
	{
		// pushM does not check the stage first, so it serves both this stage's code and the stage
		// 6 code below, each branch with its own stage condition.
		if (inpNum == "2847" && TitleControll.g_info_gameStage == 4)
		{
			nextEvt = 1;
			srfText.text = "ロックが解除された";
			TitleControll.g_info_gameStep |= 1;
			
			nextButton.transform.localPosition = new Vector3(0, -120f, 0);
			gcObject.SndSePlay("correct");
		}
		// ステージ７へ送る
		else if (inpNum == "8301" && TitleControll.g_info_gameStage == 6)
		{
			// Passes the unlock to a msgStg7LockOff handler on this GameObject through
			// SendMessage.
			gcObject.SndSePlay("correct");
			SendMessage("msgStg7LockOff");
		}
		else
		{
			srfText.text = "間違い";
			gcObject.SndCvPlay("MainChar/common/common_05");
			gcObject.SndSePlay("blip");
		}
		
		// The buffer is cleared after every attempt, whether it is correct or wrong.
		inpKeta = 0;
		inpNum = string.Empty;
	}
	
	//　NG
	public void pushC()
	{
		inpKeta = 0;
		inpNum = string.Empty;
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}
	
	//---------------------------------
	// 鍵関連
	//---------------------------------
	
	//　１　左回転
	public void pushLeft1()
	{
		// Once bit 0 is set, every dial is frozen in its current position.
		if ((TitleControll.g_info_gameStep & 1) != 0) return;
		
		gcObject.SndSePlay("spin");
		// Each click turns the dial 40 degrees; nine clicks make a full 360-degree turn, so the
		// dial lines up again when its number wraps around the 1 to 9 range.
		lockKeyCom1.transform.Rotate(0, 0, -40);
		keyNum1--;
		// Turning left from 1 gives 0, which wraps to 9.
		if (keyNum1 < 1) keyNum1 = 9;
		lockKeyCheck();
	}
	
	//　２　左回転
	public void pushLeft2()
	{
		if ((TitleControll.g_info_gameStep & 1) != 0) return;
		
		gcObject.SndSePlay("spin");
		lockKeyCom2.transform.Rotate(0, 0, -40);
		keyNum2--;
		if (keyNum2 < 1) keyNum2 = 9;
		lockKeyCheck();
	}
	
	//　３　左回転
	public void pushLeft3()
	{
		if ((TitleControll.g_info_gameStep & 1) != 0) return;
		
		gcObject.SndSePlay("spin");
		lockKeyCom3.transform.Rotate(0, 0, -40);
		keyNum3--;
		if (keyNum3 < 1) keyNum3 = 9;
		lockKeyCheck();
	}
	
	//　４　左回転
	public void pushLeft4()
	{
		if ((TitleControll.g_info_gameStep & 1) != 0) return;
		
		gcObject.SndSePlay("spin");
		lockKeyCom4.transform.Rotate(0, 0, -40);
		keyNum4--;
		if (keyNum4 < 1) keyNum4 = 9;
		lockKeyCheck();
	}
	
	//　１　右回転
	public void pushRight1()
	{
		if ((TitleControll.g_info_gameStep & 1) != 0) return;
		
		gcObject.SndSePlay("spin");
		lockKeyCom1.transform.Rotate(0, 0, 40);
		keyNum1++;
		if (keyNum1 > 9) keyNum1 = 1;
		lockKeyCheck();
	}
	
	//　２　右回転
	public void pushRight2()
	{
		if ((TitleControll.g_info_gameStep & 1) != 0) return;
		
		gcObject.SndSePlay("spin");
		lockKeyCom2.transform.Rotate(0, 0, 40);
		keyNum2++;
		if (keyNum2 > 9) keyNum2 = 1;
		lockKeyCheck();
	}
	
	//　３　右回転
	public void pushRight3()
	{
		if ((TitleControll.g_info_gameStep & 1) != 0) return;
		
		gcObject.SndSePlay("spin");
		lockKeyCom3.transform.Rotate(0, 0, 40);
		keyNum3++;
		if (keyNum3 > 9) keyNum3 = 1;
		lockKeyCheck();
	}
	
	//　４　右回転
	public void pushRight4()
	{
		if ((TitleControll.g_info_gameStep & 1) != 0) return;
		
		gcObject.SndSePlay("spin");
		lockKeyCom4.transform.Rotate(0, 0, 40);
		keyNum4++;
		if (keyNum4 > 9) keyNum4 = 1;
		lockKeyCheck();
	}
	
	//　判定
	void lockKeyCheck()
	{
		// Unlocks when the dials read 2, then 8 or 9, then 4, then 7, with the same effects as the
		// correct keypad code in pushM; the check runs after every turn.
		if (keyNum1 == 2)
		{
			if (keyNum2 == 8 || keyNum2 == 9)
			{
				if (keyNum3 == 4 && keyNum4 == 7)
				{
					nextEvt = 1;
					srfText.text = "ロックが解除された";
					TitleControll.g_info_gameStep |= 1;
					
					nextButton.transform.localPosition = new Vector3(0, -120f, 0);
					gcObject.SndSePlay("correct");
				}
			}
		}
	}

	//　BGMオフ
	public void msgBgmOff()
	{
		// Like the other BGM handler, this does nothing unless the stage is 4.
		if (TitleControll.g_info_gameStage != 4) return;
		
		bgm05.Stop();
	}
	
	//　BGMオン
	public void msgBgmOn()
	{
		if (TitleControll.g_info_gameStage != 4) return;
		
		bgm05.Play();
	}
}
