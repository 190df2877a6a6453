/*
 * Runs one escape-room stage set in a classroom: a tap picks a prop, a confirm step shows that
 * prop's dialogue, and repeated Next presses move through multi-step events until the view closes.
 * Three private counters carry the state between these entry points: objectNo (which prop is
 * open), zoomCnt (the step within that prop) and nextEvt (the step of a longer scripted sequence).
 * Progress that must outlive the scene is kept as bit flags in TitleControll.g_info_gameStep. The
 * flags form a chain: the lamp reveals a stick, the locker then yields a mop, the mop frees a memo
 * at the lamp, that memo enables the keypad, and the unlocked counter gives the bullet used on the
 * figure at the door. A four-digit keypad feeds inpNum, and pushM checks it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageControll3 : MonoBehaviour
{
	public GameControll gcObject;		//	ゲームコントロール

	public GameObject mainCamera;		//	メインカメラオブジェクト
	public GameObject subCamera;		//	サブカメラオブジェクト
	public GameObject subsubCamera;		//	サブカメラ2オブジェクト

	public GameObject nextButton;		//	Nextボタンオブジェクト

	public GameObject clock01;			//	教室内オブジェクト
	public GameObject trashbox01;		//	教室内オブジェクト
	public GameObject mummy01;			//	教室内オブジェクト
	public GameObject door01;			//	教室内オブジェクト
	public GameObject speaker01;		//	教室内オブジェクト
	public GameObject cleaner01;		//	教室内オブジェクト
	public GameObject bag01;			//	教室内オブジェクト
	public GameObject locker01;			//	教室内オブジェクト
	public GameObject desk02;			//	教室内オブジェクト
	public GameObject counter01;		//	教室内オブジェクト
	public GameObject emptyBoard01;		//	教室内オブジェクト
	public GameObject lamp01;			//	教室内オブジェクト
	public GameObject memo01;			//	教室内オブジェクト
	public GameObject memo02;			//	教室内オブジェクト
	public GameObject person01;			//	教室内オブジェクト

	public Text stageText;				//	ステージ概要テキストUI
	public Text srfText;				//	台詞テキストUI

	public GameObject infoPanel;		//	情報パネルオブジェクト
	public GameObject inpPanel;			//	入力パネルオブジェクト
	public GameObject startPanel;		//	起動パネルオブジェクト

	public Image startImage;			//	起動画像UI
	public Image stageImage;			//	起動画像UI
	public Sprite startSprite;			//	起動スプライト
	public Sprite stageSprite;			//	起動スプライト

	public AudioSource bgm03;			//	BGMオーディオソース


	/// <summary>
	/// Open prop: 0 means none, 1 to 12 are the props matched in touchObject, and 13 is the opening
	/// sequence used when arriving from stage 2.
	/// </summary>
	private short objectNo = 0;			//	オブジェクト番号
	/// <summary>
	/// Step within the open prop's dialogue; selectObject raises it and msgPushNext reads it to
	/// choose the follow-up, so each prop gives it its own meaning.
	/// </summary>
	private short zoomCnt = 0;			//	拡大回数

	/// <summary>
	/// Seconds since Start; never reset here, so it drives only the opening fade and the one-shot
	/// 4-second event.
	/// </summary>
	private float timer = 0;			//	タイマー
	/// <summary>
	/// Zero means idle; any positive value makes Update advance it and turn person01 until it
	/// reaches 3.
	/// </summary>
	private float noticeTimer = 0;		//	ゾンビ発生ビックリ用タイマー
	/// <summary>
	/// Set to 1 after the 4-second event so that event fires only once.
	/// </summary>
	private short timerEvt = 0;			//	タイマーイベント発行フラグ
	/// <summary>
	/// Step counter for the two scripted sequences: the defeat sequence at prop 3 and the opening
	/// sequence at prop 13.
	/// </summary>
	private short nextEvt = 0;			//	Nextイベント発行フラグ

	/// <summary>
	/// Set only by the lamp memo branch in msgPushNext and not restored from g_info_gameStep, so
	/// the counter shows the hint prompt until that branch runs in this scene.
	/// </summary>
	private bool hintFlag = false;		//	ヒント情報取得済み

	private string inpNum = string.Empty;		//	入力値
	/// <summary>
	/// Counts key presses since the last reset, including presses past the fourth that add no
	/// digit.
	/// </summary>
	private short inpKeta = 0;					//	入力桁数

	/// <summary>
	/// Fetched in Start from mummy01; selectObject and msgPushNext call Attack and Death2 on it.
	/// </summary>
	private control_script csMummy;		//	外部参照
	
	
	/// <summary>
	/// Resets every counter and hides the info panel, keypad panel and Next button by moving them
	/// off-screen to (5000, -5000). It then shows the start panel and sets person01's facing from
	/// how the player arrived.
	/// </summary>
	void Start()
	{
		Screen.orientation = ScreenOrientation.Portrait;

		TitleControll.g_info_gameStage = 2;										//	現在ステージ格納
		stageText.text = string.Empty;
		objectNo = 0;
		zoomCnt = 0;
		timer = 0;
		noticeTimer = 0;
		timerEvt = 0;
		nextEvt = 0;
		inpNum = string.Empty;
		inpKeta = 0;
		srfText.text = string.Empty;

		infoPanel.transform.localPosition = new Vector3(5000, -5000, 0);		//	パネルを非表示
		inpPanel.transform.localPosition = new Vector3(5000, -5000, 0);			//	パネルを非表示
		nextButton.transform.localPosition = new Vector3(5000, -5000, 0);		//	ボタンを非表示

		startPanel.transform.localPosition = new Vector3(0, 0, 0);				//	パネルを表示
		// A previous stage value of 2 turns person01 to 50 degrees, the angle the turn in Update
		// starts from; any other value uses 235.
		if(TitleControll.g_info_prestg == 2)
		{
			person01.transform.eulerAngles = new Vector3(0, 50, 0);				//	角度調整
		}
		else
		{
			person01.transform.eulerAngles = new Vector3(0, 235, 0);			//	角度調整
		}

		startImage.sprite = startSprite;										//	起動画像をセット
		stageImage.sprite = stageSprite;										//	起動画像をセット

		gcObject.setCharaBlank();												//	キャラクター画像を全部非表示
		gcObject.setChara2Blank();												//	キャラクター2を全部非表示

		// Cached once here; it must happen before any prop-3 handling, which calls methods on
		// csMummy.
		csMummy = mummy01.GetComponent<control_script>();						//	外部参照用インスタンス化

		subCamera.SetActive(false);												//	サブカメラを非表示
		subsubCamera.SetActive(false);											//	サブカメラ2を非表示

		// BGM starts only when the setting equals 1; msgBgmOn plays it without checking this
		// setting.
		if(TitleControll.g_settei_bgm == 1)
		{
			bgm03.Play();														//	BGM再生
		}
	}


	/// <summary>
	/// Drives the start-image fade, the one-time 4-second start event, and the timed turn of
	/// person01 during the opening sequence.
	/// </summary>
	void Update()
	{
		timer += Time.deltaTime;												//	タイマー更新

		if(timer > 2)
		{
			// Alpha falls linearly from 1 at 2 s to 0 at 4 s; at timer = 3 it is 1 - 1/2 = 0.5.
			startImage.color = new Color(255, 255, 255, 1f - (timer - 2f) / 2f);		//	起動画像フェードアウト
		}

		if(timer > 4 && timerEvt == 0)												//	4秒経過したら
		{
			// Arrival from stage 2 plays the opening sequence as prop 13 and waits for Next
			// instead of calling endStart at once.
			if(TitleControll.g_info_prestg == 2)									//	ステージ2のクリア状態は
			{
				objectNo = 13;
				srfText.text = "　　　　　　りなの気配を少し感じる\n　　　　　　けど";
				gcObject.SndCvPlay("MainChar/stage2/stg02_04");
				gcObject.setCharaNotice();

				nextEvt = 1;													//	Nextイベント発行フラグ格納
				gcObject.setStateSelect();										//	操作状態は、選択に設定
				gcObject.setStateTalk();
				nextButton.transform.localPosition = new Vector3(0, -120, 0);	//	ボタンを表示
			}
			else
			{
				gcObject.endStart();											//	ステージ開始処理
			}

			startPanel.transform.localPosition = new Vector3(5000, -5000, 0);	//	スタートパネルを非表示

			// Overwritten after being read, so the branch above is decided by the value seen at
			// this moment.
			TitleControll.g_info_prestg = 3;									//	情報更新
			timerEvt = 1;														//	タイマーイベント発行済み
		}


		// Set to 1 by msgPushNext at nextEvt 2 of the opening sequence, so this block runs only
		// during that sequence.
		if(noticeTimer > 0)							//	ステージ2から続いていた場合
		{
			if(noticeTimer < 3)						//	3秒経過するまで
			{
				noticeTimer += Time.deltaTime;
				// The angle is 50 + (t - 1) × 90, so t = 1 gives 50 degrees, t = 2 gives 140 and t
				// = 3 gives 230, close to the 235 used when not coming from stage 2.
				person01.transform.eulerAngles = new Vector3(0, 50 + (noticeTimer - 1) * 90, 0);//	りなちゃんを回転させる
			}
			else									//	3秒経過したら
			{
				noticeTimer = 0;

				// Moves the opening sequence on from its waiting step 3, where Next does nothing,
				// to step 4.
				nextEvt = 4;						//	Nextイベント発行フラグ格納
			}
		}
	}


	//	タップした場所に
	public void touchObject()
	{
		// Casts a ray from the main camera through gcObject.touchPos and compares the hit
		// collider's GameObject with each prop reference, so the collider must sit on that exact
		// object.
		Camera cam = mainCamera.GetComponent<Camera>();								//	カメラのコンポーネントを取得
		Ray ray = cam.ScreenPointToRay( gcObject.touchPos );							//	カメラ視点から、マウスをクリックした位置(x座標, y座標)へのレイを生成
		RaycastHit hit = new RaycastHit();											//	衝突情報を格納できるRaycastHitを初期化
		if( Physics.Raycast( ray, out hit ) )										//	生成したレイの位置から、方向へレイを飛ばし、衝突時にはtrueが戻る
		{
			// Each match moves the zoom camera to a fixed pose for that prop, turns on both extra
			// cameras and records objectNo.
			if(hit.collider.gameObject == clock01.gameObject)						//	時計
			{
				subCamera.transform.position = new Vector3(5, 3, 0);				//	拡大用カメラを移動
				subCamera.transform.localEulerAngles = new Vector3(0, 90, 0);		//	角度を調整
				subCamera.SetActive(true);											//	拡大用カメラを表示

				subsubCamera.SetActive(true);										//	手前のカメラ2を表示

				objectNo = 1;
			}
			else if(hit.collider.gameObject == trashbox01.gameObject)		//	ゴミ箱
			{
				subCamera.transform.position = new Vector3(5.4f, 1.6f, -3.55f);		//	拡大用カメラを移動
				subCamera.transform.localEulerAngles = new Vector3(90, 90, 0);		//	角度を調整
				subCamera.SetActive(true);											//	拡大用カメラを表示

				subsubCamera.SetActive(true);										//	手前のカメラ2を表示

				objectNo = 2;
				// zoomCnt is reset only for the props whose dialogues use it (2, 8, 9, 10, 12);
				// the others leave it as it was.
				zoomCnt = 0;
			}
			else if(hit.collider.gameObject == mummy01.gameObject)			//	男の人
			{
				subCamera.transform.position = new Vector3(-4.6f, 0.87f, -1.6f);	//	拡大用カメラを移動
				subCamera.transform.localEulerAngles = new Vector3(0, 180, 0);		//	角度を調整
				subCamera.SetActive(true);											//	拡大用カメラを表示

				subsubCamera.SetActive(true);										//	手前のカメラ2を表示

				objectNo = 3;
			}
			else if(hit.collider.gameObject == door01.gameObject)			//	扉
			{
				subCamera.transform.position = new Vector3(4, 1.1f, -2);			//	拡大用カメラを移動
				subCamera.transform.localEulerAngles = new Vector3(0, 180, 0);		//	角度を調整
				subCamera.SetActive(true);											//	拡大用カメラを表示

				subsubCamera.SetActive(true);										//	手前のカメラ2を表示

				objectNo = 4;
			}
			else if(hit.collider.gameObject == speaker01.gameObject)		//	スピーカー
			{
				subCamera.transform.position = new Vector3(4.7f, 2.9f, -1.65f);		//	拡大用カメラを移動
				subCamera.transform.localEulerAngles = new Vector3(0, 90, 0);		//	角度を調整
				subCamera.SetActive(true);											//	拡大用カメラを表示

				subsubCamera.SetActive(true);										//	手前のカメラ2を表示

				objectNo = 5;
			}
			else if(hit.collider.gameObject == cleaner01.gameObject)		//	黒板けしクリーナー
			{
				subCamera.transform.position = new Vector3(4.9f, 1.05f, 2.8f);		//	拡大用カメラを移動
				subCamera.transform.localEulerAngles = new Vector3(0, 90, 0);		//	角度を調整
				subCamera.SetActive(true);											//	拡大用カメラを表示

				subsubCamera.SetActive(true);										//	手前のカメラ2を表示

				objectNo = 6;
			}
			else if(hit.collider.gameObject == bag01.gameObject)			//	机の脇の袋
			{
				subCamera.transform.position = new Vector3(-0.4f, 0.9f, 1.35f);		//	拡大用カメラを移動
				subCamera.transform.localEulerAngles = new Vector3(0, -45, 0);		//	角度を調整
				subCamera.SetActive(true);											//	拡大用カメラを表示

				subsubCamera.SetActive(true);										//	手前のカメラ2を表示

				objectNo = 7;
			}
			else if(hit.collider.gameObject == locker01.gameObject)		//	ロッカー
			{
				subCamera.transform.position = new Vector3(-4.3f, 0.65f, 2.7f);		//	拡大用カメラを移動
				subCamera.transform.localEulerAngles = new Vector3(0, -75, 0);		//	角度を調整
				subCamera.SetActive(true);											//	拡大用カメラを表示

				subsubCamera.SetActive(true);										//	手前のカメラ2を表示

				objectNo = 8;
				zoomCnt = 0;
			}
			else if(hit.collider.gameObject == desk02.gameObject)			//	机
			{
				subCamera.transform.position = new Vector3(-2.3f, 1.5f, 2.1f);		//	拡大用カメラを移動
				subCamera.transform.localEulerAngles = new Vector3(90, 270, 0);		//	角度を調整
				subCamera.SetActive(true);											//	拡大用カメラを表示

				subsubCamera.SetActive(true);										//	手前のカメラ2を表示

				objectNo = 9;
				zoomCnt = 0;
			}
			else if(hit.collider.gameObject == counter01.gameObject)		//	机カウンター付き
			{
				subCamera.transform.position = new Vector3(4, 0.5f, 3);				//	拡大用カメラを移動
				subCamera.transform.localEulerAngles = new Vector3(0, 90, 0);		//	角度を調整
				subCamera.SetActive(true);											//	拡大用カメラを表示

				subsubCamera.SetActive(true);										//	手前のカメラ2を表示

				objectNo = 10;
				zoomCnt = 0;
			}
			else if(hit.collider.gameObject == emptyBoard01.gameObject)		//	黒板
			{
				subCamera.transform.position = new Vector3(-5.5f, 1.2f, 1.7f);		//	拡大用カメラを移動
				subCamera.transform.localEulerAngles = new Vector3(0, -90, 0);		//	角度を調整
				subCamera.SetActive(true);											//	拡大用カメラを表示

				subsubCamera.SetActive(true);										//	手前のカメラ2を表示

				objectNo = 11;
			}
			else if(hit.collider.gameObject == lamp01.gameObject)			//	照明
			{
				subCamera.transform.position = new Vector3(2f, 2, 2.5f);			//	拡大用カメラを移動
				subCamera.transform.localEulerAngles = new Vector3(-90, 0, 0);		//	角度を調整
				subCamera.SetActive(true);											//	拡大用カメラを表示

				subsubCamera.SetActive(true);										//	手前のカメラ2を表示

				objectNo = 12;
				zoomCnt = 0;
			}

			// Reads objectNo as it stands after the chain, so it is nonzero when a listed prop was
			// hit or when an earlier selection is still open.
			if(objectNo > 0)
			{
				gcObject.setStateSelect();											//	操作状態は、選択に設定
			}
		}
	}


	/// <summary>
	/// Shows the first dialogue line for the open prop and may set zoomCnt or nextEvt so
	/// msgPushNext knows what to do next. Every path ends in the talk state with Next visible.
	/// </summary>
	public void selectObject()
	{
		if(objectNo == 1)		//	時計
		{
			srfText.text = "　　　　　　普通の時計ね";
			gcObject.SndCvPlay("MainChar/stage3/stg03_01");
			gcObject.setCharaNormal();

			gcObject.mouseMoveStart(1);											//	視点移動設定
		}
		else if(objectNo == 2)		//	ゴミ箱
		{
			// Bit 1 marks the trash-bin memo as taken. Before that, zoomCnt 1 lets Next hand out
			// item 14; after it, only a plain line is shown.
			if((TitleControll.g_info_gameStep & 1) == 0)						//	未取得の場合
			{
				if(zoomCnt == 0)												//	かすれて読めない紙きれを見つけた
				{
					zoomCnt = 1;
					srfText.text = "　　　　　　奥に何かある？";
					gcObject.SndCvPlay("MainChar/stage3/stg03_02");
					gcObject.setCharaNotice();
				}
			}
			else																//	取得した後の場合
			{
				if(zoomCnt == 0)												//	何もなかった
				{
					srfText.text = "　　　　　　何もないわね";
					gcObject.SndCvPlay("MainChar/stage3/stg03_03");
					gcObject.setCharaNormal();

					gcObject.mouseMoveStart(1);									//	視点移動設定
				}
			}
		}
		else if(objectNo == 3)		//	男の人
		{
			// Only item 1 selected works here: it starts nextEvt at 1 for the defeat sequence. Any
			// other item makes csMummy attack and leaves nextEvt unchanged.
			if(TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 1)	//	弾丸を選択していた場合、正解
			{
				gcObject.SndSePlay("gun");
				gcObject.startAnim();

				srfText.text = "弾丸を使用した";

				nextEvt = 1;					//	Nextイベント発行フラグ格納
			}
			else								//	弾丸を選択していなかった場合、不正解
			{
				gcObject.SndSePlay("enemy");

				srfText.text = "　　　　　　出口をふさがれて\n　　　　　　しまった！";
				gcObject.SndCvPlay("MainChar/stage3/stg03_04");
				gcObject.setCharaSurprise();
				csMummy.Attack();
			}
		}
		else if(objectNo == 4)		//	扉
		{
			srfText.text = "　　　　　　カギがかかっていて\n　　　　　　開かないわ";
			gcObject.SndCvPlay("MainChar/stage3/stg03_05");
			gcObject.setCharaSad();
		}
		else if(objectNo == 5)		//	スピーカー
		{
			srfText.text = "　　　　　　異常はなさそうね";
			gcObject.SndCvPlay("MainChar/stage3/stg03_06");
			gcObject.setCharaNormal();

			gcObject.mouseMoveStart(1);											//	視点移動設定
		}
		else if(objectNo == 6)		//	黒板けしクリーナー
		{
			srfText.text = "　　　　　　黒板消しクリーナーね";
			gcObject.SndCvPlay("MainChar/stage3/stg03_07");
			gcObject.setCharaNormal();

			gcObject.mouseMoveStart(1);											//	視点移動設定
		}
		else if(objectNo == 7)		//	机の脇の袋
		{
			srfText.text = "　　　　　　カバンの中に役に立ち\n　　　　　　そうな物はないなぁ";
			gcObject.SndCvPlay("MainChar/stage3/stg03_08");
			gcObject.setCharaSad();
		}
		else if(objectNo == 8)		//	ロッカー
		{
			// The mop can be taken only after the lamp has set bit 8 and while bit 16 is still
			// clear; zoomCnt 1 hands it over on Next.
			if((TitleControll.g_info_gameStep & 8) != 0 && (TitleControll.g_info_gameStep & 16) == 0)				//	棒の存在を知っていてモップ未取得の場合
			{
				if(zoomCnt == 0)			//	モップが手に入りそう
				{
					zoomCnt = 1;
					srfText.text = "　　　　　　この棒を使えば";
					gcObject.SndCvPlay("MainChar/stage3/stg03_09");
					gcObject.setCharaNotice();
				}
			}
			else
			{
				srfText.text = "　　　　　　モップで戦うにはムリが\n　　　　　　ありそうね";
				gcObject.SndCvPlay("MainChar/stage3/stg03_10");
				gcObject.setCharaSad();
			}
		}
		else if(objectNo == 9)		//	机
		{
			if(zoomCnt == 0)			//	ノートのはだけている部分を見つけた
			{
				zoomCnt = 1;
				srfText.text = "　　　　　　ノートのはしに何か\n　　　　　　書いてある？";
				gcObject.SndCvPlay("MainChar/stage3/stg03_11");
				gcObject.setCharaNotice();
			}
		}
		else if(objectNo == 10)		//	机カウンター付き
		{
			// Until hintFlag is set, the counter gives only a hint prompt and the keypad stays
			// hidden.
			if(hintFlag == false)
			{
				srfText.text = "　　　　　　パスワード？\n　　　　　　何かヒントはないかしら";
				gcObject.SndCvPlay("MainChar/common/common_03");
				gcObject.setCharaNotice();
			}
			else if(((TitleControll.g_info_gameStep & 2) == 0) && zoomCnt == 0)			//	ロック未解除の場合
			{
				gcObject.SndSePlay("warn");

				// zoomCnt 1 marks the keypad as open; pushM raises it to 2 on a correct code.
				zoomCnt = 1;
				srfText.text = "パスワードでロックされている\n4桁の数値を入力するみたいね\n（#:確定　＊:クリア）";
				inpPanel.transform.localPosition = new Vector3(0, 210, 0);					//	入力パネルを表示
			}
		}
		else if(objectNo == 11)		//	黒板
		{
			gcObject.SndSePlay("warn");

			srfText.text = "　　　　　　黒板のすみに落書きが\n　　　　　　あるわ\n　　　　　　豚=1697";
			gcObject.SndCvPlay("MainChar/stage3/stg03_12");
			gcObject.setCharaNotice();
		}
		else if(objectNo == 12)		//	照明
		{
			// The memo comes down only when the mop is owned (bit 16), the memo is not yet taken
			// (bit 32), and the mop (item 4) is the selected item.
			if((TitleControll.g_info_gameStep & 16) != 0 && ((TitleControll.g_info_gameStep & 32) == 0) && TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 4)												//	モップを取得済みで、モップを所持アイテムから選択した場合かつ未取得の場合
			{
				if(zoomCnt == 0)			//	モップが紙きれに触れた
				{
					zoomCnt = 1;
					srfText.text = "　　　　　　モップが紙きれに届いた";
					gcObject.SndCvPlay("MainChar/stage3/stg03_13");
					gcObject.setCharaJoy();
				}
			}
			else if((TitleControll.g_info_gameStep & 32) != 0)													//	取得した後の場合
			{
				srfText.text = "　　　　　　何もないわね";
				gcObject.SndCvPlay("MainChar/stage3/stg03_03");
				gcObject.setCharaNormal();

				gcObject.mouseMoveStart(1);									//	視点移動設定
			}
			else 																//	取得していない場合
			{
				gcObject.SndSePlay("warn");

				srfText.text = "　　　　　　何か紙きれのようなもの\n　　　　　　がはさまっている\n　　　　　　長い棒があれば取れそう\n　　　　　　ね";
				gcObject.SndCvPlay("MainChar/stage3/stg03_14");
				gcObject.setCharaNotice();
				// Lamp dialogue sets bit 8 in this fallback branch, which opens the mop branch at
				// the locker.
				TitleControll.g_info_gameStep |= 8;							//	長い棒をゲットできるフラグ
			}
		}

		// Runs for every objectNo, including 0, so the Next button always appears after a
		// selection.
		gcObject.setStateTalk();					//	操作状態は、台詞読み込み待ちに設定

		nextButton.transform.localPosition = new Vector3(0, -120, 0);	//	ボタンを表示
	}


	//	表示テキストのさきを表示ボタン
	public void msgPushNext()
	{
		// Turns true when the open prop has no further step, which sends control to the shared
		// close block at the end.
		bool flag = false;

		// Each branch acts only on the zoomCnt or nextEvt value set by selectObject or by an
		// earlier Next press; any other value closes the view.
		if(objectNo == 2)			//	ゴミ箱
		{
			if(zoomCnt == 1)		//	メモを取得した
			{
				gcObject.SndSePlay("warn");

				gcObject.setObject(14);											//	メモを取得した
				srfText.text = "　　　　　　メモを見つけた";
				gcObject.SndCvPlay("MainChar/common/common_01");
				gcObject.setCharaJoy();
				TitleControll.itemAdd(14);										//	アイテム取得
				SendMessage("msgItemUpdate");									//	アイテム取得状態を更新
				// Setting bit 1 makes later trash-bin visits show the empty line; memo01 is moved
				// off-screen so it cannot be seen again.
				TitleControll.g_info_gameStep |= 1;								//	取得済みフラグ
				memo01.transform.position = new Vector3(5000, -5000, 0);		//	オブジェクトを移動

				nextButton.transform.localPosition = new Vector3(0, -120, 0);	//	ボタンを表示

				zoomCnt = 0;
			}
			else
			{
				flag = true;
			}
		}
		else if(objectNo == 3)		//	男の人
		{
			// One Next press per step: 1 plays the death animation, 2 to 8 show the closing lines,
			// and 9 ends the stage.
			if(nextEvt == 1)		//	ゾンビ倒す①
			{
				gcObject.SndSe2Play("men_oo");

				csMummy.Death2();

				nextEvt = 2;																//	Nextイベント発行フラグ格納
			}
			else if(nextEvt == 2)		//	ゾンビ倒す②
			{
				srfText.text = "ゾンビを倒した";
				gcObject.SndCvPlay("MainChar/common/common_02");

				nextEvt = 3;																//	Nextイベント発行フラグ格納
			}
			else if(nextEvt == 3)		//	ゾンビ倒す③
			{
				// The selected item is cleared here and again at step 9.
				TitleControll.itemClear();													//	選択していたアイテムを初期化
				SendMessage("msgItemUpdate");												//	アイテム取得状態を更新

				bgm03.Stop();

				gcObject.SndSePlay("clear");

				srfText.text = "これで教室から出られるわ";
				gcObject.SndCvPlay("MainChar/stage3/stg03_15");
				gcObject.setChara2Joy();

				nextEvt = 4;																//	Nextイベント発行フラグ格納
			}
			else if(nextEvt == 4)		//	ゾンビ倒す④
			{
				srfText.text = "他の場所を探さないと";
				gcObject.SndCvPlay("MainChar/stage3/stg03_16");

				nextEvt = 5;
			}
			else if(nextEvt == 5)
			{
				srfText.text = "　　　　　　お姉ちゃん...";
				gcObject.SndCvPlay("SubChar/stg03_sis_01");

				gcObject.setChara2Blank();
				gcObject.setCharaSisNormal2();

				nextEvt = 6;
			}
			else if(nextEvt == 6)
			{
				srfText.text = "りなの気配を感じる";
				gcObject.SndCvPlay("MainChar/stage3/stg03_17");
				gcObject.setChara2Notice();
				gcObject.setCharaBlank();

				nextEvt = 7;
			}
			else if(nextEvt == 7)
			{
				srfText.text = "向こうは\nトイレかしら";
				gcObject.SndCvPlay("MainChar/stage3/stg03_18");

				nextEvt = 8;
			}
			else if(nextEvt == 8)
			{
				srfText.text = "りな待っててね！";
				gcObject.SndCvPlay("MainChar/stage3/stg03_19");
				gcObject.setChara2Joy();

				nextEvt = 9;
			}
			else if(nextEvt == 9)		//	Nextイベント終了
			{
				gcObject.SndCvStop();

				TitleControll.itemClear();							//	選択していたアイテムを初期化
				// Advances to stage 3, clears all step flags, and adds bit 4 to the stage-unlock
				// mask before saving it.
				TitleControll.g_info_gameStage = 3;					//	ゲームステージ更新
				TitleControll.g_info_gameStep = 0;					//	ゲーム進行度リセット
				TitleControll.g_info_selectStage |= 4;				//	未クリアステージ更新

				gcObject.endAnim();
				nextButton.transform.localPosition = new Vector3(5000, -5000, 0);	//	ボタンを非表示

				// Stores the unlock mask under the key "Select" and writes it out at once, before
				// the scene change.
				PlayerPrefs.SetInt("Select", TitleControll.g_info_selectStage);	//	現在クリア情報更新
				PlayerPrefs.Save();													//	Preferences保存

				gcObject.endGameControll();

	        	// Loads asynchronously, so this frame finishes; the button was already hidden to
	        	// stop further presses.
	        	SceneManager.LoadSceneAsync("LoadScene");							//	LoadSceneへ遷移
			}
			else
			{
				flag = true;
			}
		}
		else if(objectNo == 8)		//	ロッカー
		{
			if(zoomCnt == 1)		//	モップ取り外した
			{
				gcObject.SndSePlay("item");

				zoomCnt = 0;
				gcObject.setObject(4);											//	モップを取得した
				srfText.text = "　　　　　　モップを手にいれた";
				gcObject.SndCvPlay("MainChar/common/common_01");
				gcObject.setCharaJoy();
				TitleControll.itemAdd(4);										//	アイテム取得
				SendMessage("msgItemUpdate");									//	アイテム取得状態を更新
				TitleControll.g_info_gameStep |= 16;							//	取得済みフラグ

				nextButton.transform.localPosition = new Vector3(0, -120, 0);	//	ボタンを表示
			}
			else
			{
				flag = true;
			}
		}
		else if(objectNo == 9)				//	机
		{
			// zoomCnt 1 shows one more note line and returns to 0, so the next Next press closes
			// the view.
			if(zoomCnt == 1)		//	メモを見付けた
			{
				gcObject.SndSePlay("warn");

				zoomCnt = 0;
				srfText.text = "　　　　　　犬=4157";
				gcObject.setCharaNotice();
			}
			else
			{
				flag = true;
			}
		}
		else if(objectNo == 10)		//	机カウンター付き
		{
			// zoomCnt 2 (set by pushM) hides the keypad; 3 then opens the drawer; any other value
			// closes.
			if(zoomCnt == 2)				//	パスワードを入力した場合
			{
				srfText.text = "これで開けるわね";
				gcObject.SndCvPlay("MainChar/common/common_06");
				inpPanel.transform.localPosition = new Vector3(5000, -5000, 0);	//	入力パネルを非表示
				nextButton.transform.localPosition = new Vector3(0, -120, 0);	//	ボタンを表示

				zoomCnt = 3 ;
			}
			else if(zoomCnt == 3)			//	開けた場合
			{
				// Bit 4 marks the bullet as taken. Without it, item 1 is given, bit 2 is cleared
				// through the 0xfffd mask, and bit 4 is set; with it, the empty line is shown.
				if(((TitleControll.g_info_gameStep & 4) == 0))		//	取得していない場合
				{
					gcObject.SndSePlay("item");

					srfText.text = "　　　　　　弾丸を見つけた";
					gcObject.SndCvPlay("MainChar/common/common_01");
					gcObject.setCharaJoy();

					gcObject.setObject(1);										//	弾丸を取得した
					subCamera.transform.position = new Vector3(5, 0.5f, 2.8f);	//	拡大用カメラを移動

					TitleControll.itemAdd(1);									//	アイテム取得
					SendMessage("msgItemUpdate");								//	アイテム取得状態を更新
					TitleControll.g_info_gameStep &= 0xfffd;
					TitleControll.g_info_gameStep |= 4;							//	取得済みフラグ
					zoomCnt = 0;
				}
				else
				{
					srfText.text = "　　　　　　何もないわね";
					gcObject.SndCvPlay("MainChar/stage3/stg03_03");
					gcObject.setCharaNormal();

					gcObject.mouseMoveStart(1);									//	視点移動設定

					subCamera.transform.position = new Vector3(5, 0.5f, 2.8f);	//	拡大用カメラを移動

					zoomCnt = 0;
				}
			}
			else
			{
				flag = true;
			}
		}
		else if(objectNo == 12)		//	照明
		{
			if(zoomCnt == 1)		//	モップが紙きれに触れた
			{
				gcObject.SndSePlay("warn");

				zoomCnt = 0;
				gcObject.setObject(15);											//	メモを取得した
				srfText.text = "　　　　　　メモを見つけた";
				// Enables the counter keypad for the rest of this scene.
				hintFlag = true;
				gcObject.SndCvPlay("MainChar/common/common_01");
				gcObject.setCharaJoy();
				TitleControll.itemAdd(15);										//	アイテム取得
				SendMessage("msgItemUpdate");									//	アイテム取得状態を更新
				TitleControll.g_info_gameStep |= 32;							//	取得済みフラグ
				memo02.transform.position = new Vector3(5000, -5000, 0);		//	オブジェクトを移動

				nextButton.transform.localPosition = new Vector3(0, -120, 0);	//	ボタンを表示
			}
			else
			{
				flag = true;
			}
		}
		else if(objectNo == 13)		//	りなちゃんに移動指示を受けた
		{
			// Opening sequence: 1 and 2 show lines, 2 also starts the person01 turn, 3 waits for
			// Update to set 4, then 4 to 6 show lines and reset nextEvt to 0.
			if(nextEvt == 1)
			{
				srfText.text = "　　　　　　もうここにはいない\n　　　　　　ようね";
				gcObject.SndCvPlay("MainChar/stage2/stg02_05");

				nextEvt = 2;
			}
			else if(nextEvt == 2)
			{
				srfText.text = "　　　　　　！？";
				gcObject.SndSePlay("zon_hoeru");
				gcObject.setCharaSurprise();

				nextEvt = 3;

				noticeTimer = 1;
			}
			else if(nextEvt == 3)
			{
			}
			else if(nextEvt == 4)
			{
				srfText.text = "　　　　　　しまった！";
				gcObject.SndCvPlay("MainChar/stage2/stg02_06");

				nextEvt = 5;
			}
			else if(nextEvt == 5)
			{
				srfText.text = "　　　　　　気付いたら出口をゾンビに\n　　　　　　ふさがれている";

				nextEvt = 6;
			}
			else if(nextEvt == 6)
			{
				srfText.text = "　　　　　　どうにかして教室から\n　　　　　　出ないと";
				gcObject.SndCvPlay("MainChar/stage2/stg02_07");

				nextEvt = 0;
			}
			else
			{
				// Reached with nextEvt 0 after the last line, which starts normal play and closes
				// the view.
				gcObject.endStart();			//	ステージ開始処理

				flag = true;
			}
		}
		else
		{
			flag = true;
		}


		// Shared close: releases the prop, clears the portrait and text, turns off both extra
		// cameras, hides the keypad and Next button, and resets objectNo and the keypad input.
		if(flag)
		{
			gcObject.releaseObject();
			gcObject.setCharaBlank();										//	キャラクター画像を全部非表示

			subCamera.SetActive(false);										//	サブカメラを非表示
			subsubCamera.SetActive(false);									//	サブカメラ2を非表示

			srfText.text = string.Empty;
			objectNo = 0;
			inpPanel.transform.localPosition = new Vector3(5000, -5000, 0);	//	入力パネルを非表示
			inpKeta = 0;
			inpNum = string.Empty;
			// Clearing bit 2 means an unlocked counter that was left without opening it must be
			// unlocked again.
			TitleControll.g_info_gameStep &= 0xfffd;
			nextButton.transform.localPosition = new Vector3(5000, -5000, 0);	//	ボタンを非表示
		}
	}


	/// <summary>
	/// Closes the current prop like the close block in msgPushNext, but keeps the portrait and
	/// leaves the Next button where it is.
	/// </summary>
	public void removeObject()
	{
		gcObject.releaseObject();

		subCamera.SetActive(false);										//	サブカメラを非表示
		subsubCamera.SetActive(false);									//	サブカメラ2を非表示

		srfText.text = string.Empty;
		objectNo = 0;
		inpPanel.transform.localPosition = new Vector3(5000, -5000, 0);	//	入力パネルを非表示
		inpKeta = 0;
		inpNum = string.Empty;
		TitleControll.g_info_gameStep &= 0xfffd;
	}


		/// <summary>
		/// Each digit key raises inpKeta first and appends only while it is below 5. Pressing 1
		/// five times shows "1111" with inpKeta at 5.
		/// </summary>
		public void push1()				//	数値1を押した場合
		{
				inpKeta++;												//	入力桁数に１加算
				if(inpKeta < 5)
				{
						inpNum += "1";										//	数値を後ろに追加
				}
				srfText.text = inpNum;									//	表示情報更新

            gcObject.SndSePlay("push");
		}

		public void push2()				//	数値2を押した場合
		{
				inpKeta++;												//	入力桁数に１加算
				if(inpKeta < 5)
				{
						inpNum += "2";										//	数値を後ろに追加
				}
				srfText.text = inpNum;									//	表示情報更新

            gcObject.SndSePlay("push");
		}

		public void push3()				//	数値3を押した場合
		{
				inpKeta++;												//	入力桁数に１加算
				if(inpKeta < 5)
				{
						inpNum += "3";										//	数値を後ろに追加
				}
				srfText.text = inpNum;									//	表示情報更新

            gcObject.SndSePlay("push");
		}

		public void push4()				//	数値4を押した場合
		{
				inpKeta++;												//	入力桁数に１加算
				if(inpKeta < 5)
				{
						inpNum += "4";										//	数値を後ろに追加
				}
				srfText.text = inpNum;									//	表示情報更新

            gcObject.SndSePlay("push");
		}

		public void push5()				//	数値5を押した場合
		{
				inpKeta++;												//	入力桁数に１加算
				if(inpKeta < 5)
				{
						inpNum += "5";										//	数値を後ろに追加
				}
				srfText.text = inpNum;									//	表示情報更新

            gcObject.SndSePlay("push");
		}

		public void push6()				//	数値6を押した場合
		{
				inpKeta++;												//	入力桁数に１加算
				if(inpKeta < 5)
				{
						inpNum += "6";										//	数値を後ろに追加
				}
				srfText.text = inpNum;									//	表示情報更新

            gcObject.SndSePlay("push");
		}

		public void push7()				//	数値7を押した場合
		{
				inpKeta++;												//	入力桁数に１加算
				if(inpKeta < 5)
				{
						inpNum += "7";										//	数値を後ろに追加
				}
				srfText.text = inpNum;									//	表示情報更新

            gcObject.SndSePlay("push");
		}

		public void push8()				//	数値8を押した場合
		{
				inpKeta++;												//	入力桁数に１加算
				if(inpKeta < 5)
				{
						inpNum += "8";										//	数値を後ろに追加
				}
				srfText.text = inpNum;									//	表示情報更新

            gcObject.SndSePlay("push");
		}

		public void push9()				//	数値9を押した場合
		{
				inpKeta++;												//	入力桁数に１加算
				if(inpKeta < 5)
				{
						inpNum += "9";										//	数値を後ろに追加
				}
				srfText.text = inpNum;									//	表示情報更新

            gcObject.SndSePlay("push");
		}

		public void push0()				//	数値0を押した場合
		{
				inpKeta++;												//	入力桁数に１加算
				if(inpKeta < 5)
				{
						inpNum += "0";										//	数値を後ろに追加
				}
				srfText.text = inpNum;									//	表示情報更新

            gcObject.SndSePlay("push");
		}

		/// <summary>
		/// Compares the typed string with a fixed code. In both outcomes the input is cleared
		/// afterward, so a wrong try starts again from empty.
		/// </summary>
		public void pushM()				//	決定を押した場合
		{
				if(inpNum == "2120")
				{
					zoomCnt = 2;
					srfText.text = "ロックが解除された";

					// Bit 2 marks the lock as open; the close and remove paths clear it again.
					TitleControll.g_info_gameStep |= 2;
					nextButton.transform.localPosition = new Vector3(0, -120, 0);	//	ボタンを表示

                	gcObject.SndSePlay("correct");
				}
				else
				{
					srfText.text = "間違い";
					gcObject.SndCvPlay("MainChar/common/common_05");
					gcObject.SndSePlay("blip");
				}
				inpKeta = 0;
				inpNum = string.Empty;
		}

		/// <summary>
		/// Clears the typed digits and the shown text without closing the keypad.
		/// </summary>
		public void pushC()			//	クリアを押した場合
		{
				inpKeta = 0;
				inpNum = string.Empty;
				srfText.text = inpNum;									//	表示情報更新

            	gcObject.SndSePlay("push");
		}


	public void msgBgmOff()
	{
		bgm03.Stop();
	}

	/// <summary>
	/// Plays bgm03 regardless of the BGM setting checked in Start.
	/// </summary>
	public void msgBgmOn()
	{
		bgm03.Play();
	}
}
