/*
 * Runs one stage's tap-to-inspect puzzle, but only while the shared TitleControll.g_info_gameStage
 * is 7: it fades out a start panel, may show a hint on a resume, and turns taps on scene objects
 * into zoomed sub-camera views with dialogue. touchObject raycasts from the main camera at
 * gcObject.touchPos and records the hit object in objectNo; selectObject then shows that object's
 * first line and usually sets zoomCnt to 1; each NEXT press calls msgPushNext, which advances
 * zoomCnt (or nextEvt for the open door) and closes the view when no step is left. Four hidden
 * switches chain through bits of TitleControll.g_info_gameStep: objectNo 8 sets bit 1, which
 * unlocks taps on sw02 (objectNo 9), and so on through bits 2 and 4, until objectNo 11 sets bit 8,
 * which lets door01 open. Opening it walks nextEvt through a closing dialogue that saves progress
 * and loads the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every entry point below begins with the same stage-7 guard, so the component does nothing while
/// any other stage index is current.
/// </summary>
public class StageControll8 : MonoBehaviour {

	/// <summary>
	/// Shared controller used here for sound, voice, portrait poses, UI state, drag handling and
	/// scene teardown.
	/// </summary>
	public GameControll gcObject;		//「GameControll.cs」スクリプトを取得

	//メインカメラを設定する
	public GameObject mainCamera;
	//サブカメラを設定する
	public GameObject subCamera;
	//サブカメラを設定する
	public GameObject subsubCamera;
	//次へボタンを設定する
	public GameObject nextButton;

	//扉を設定
	public GameObject door01;
	//扉を設定
	public GameObject door02;
	//スイッチを設定する
	public GameObject swr;
	//スイッチを設定する
	public GameObject swg;
	//スイッチを設定する
	public GameObject swb;
	//校歌部分を設定
	public GameObject song01;
	//消火器を設定する
	public GameObject exting01;
	//スイッチオブジェクトを設定する
	public GameObject sw01;
	//スイッチオブジェクトを設定する
	public GameObject sw02;
	//スイッチオブジェクトを設定する
	public GameObject sw03;
	//スイッチオブジェクトを設定する
	public GameObject sw04;
	//スイッチオブジェクトを設定する
	public GameObject swy;
	//キャラクタ
	public GameObject person01;

	//ステージの説明文
	public Text stageText;				//テキストを取得
	//表示用テキスト
	public Text srfText;				//テキスト
	//会話ログパネル
	public GameObject infoPanel;

	//スタートパネルオブジェクトを設定
	public GameObject startPanel;
	//スタート名称を格納したイメージ設定
	public Image startImage;
	//ステージ名称を格納したイメージ設定
	public Image stageImage;
	//スタート名称
	public Sprite startSprite;
	//ステージ名称
	public Sprite stageSprite;

	//BGM再生オブジェクトを設定
	public AudioSource bgm08;

	//オブジェクト認識用
	private short objectNo;

	//確認用パラメータ
	private short zoomCnt;

	//タイマー
	private float timer;

	//表示文章制御用
	private float noticeTimer;

	//イベント制御用
	private short timerEvt;

	//NEXTボタン制御用
	private short nextEvt;

	//アクション制御用
	private bool actFlag;


	//初期化
	void Start () {

		//現在のステージではない場合は、実行しない
		if(TitleControll.g_info_gameStage != 7){
			// Return before any reset, so fields keep their defaults when another stage is active.
			return;
		}

		// Forces portrait orientation each time this stage starts.
		Screen.orientation = ScreenOrientation.Portrait;

		//画像用テキストを未定義に設定
		stageText.text = string.Empty;
		//オブジェクトを未定義に設定
		objectNo = 0;
		//ズームパラメータを初期化
		zoomCnt = 0;
		//タイマーを初期化
		timer = 0.0f;
		//タイマーイベントを初期化
		timerEvt = 0;
		//　NEXTボタンイベントを初期化
		nextEvt = 0;
		//表示用テキストを空にする
		srfText.text = string.Empty;
		//会話ログパネルを移動（画像外）
		//インフォメーションパネルを動かす
		infoPanel.transform.localPosition = new Vector3(5000, -5000, 0);
		//キャラクタが後ろ向きを向いている
		person01.transform.localPosition = new Vector3(17.6f, 0.86f, 0.0f);
		// Sets world rotation with eulerAngles, while the position above is local; both are fixed
		// values.
		person01.transform.eulerAngles = new Vector3(0, -90, 0);
		//NEXTボタンを非表示にする
		nextButton.transform.localPosition = new Vector3(5000, -5000, 0);

		//スタートパネルを表示する
		startPanel.transform.localPosition = new Vector3( 0, 0, 0);
		//スタートパネルにスタート名称を設定
		startImage.sprite = startSprite;
		//ステージパネルにステージ名称を設定
		stageImage.sprite = stageSprite;

		//スタンドキャラを未定義に設定する
		gcObject.setCharaBlank();
		// Clears both portrait slots so no pose from an earlier stage stays on screen.
		gcObject.setChara2Blank();

		//サブカメラを無効化する
		subCamera.SetActive(false);
		//サブカメラを無効化する
		subsubCamera.SetActive(false);

		//音の再生、ストップをここで行う
		if(TitleControll.g_settei_bgm == 1){
			// BGM starts only when the setting is 1; msgBgmOn and msgBgmOff can change this later.
			bgm08.Play();
		}

	}


	// Update is called once per frame
	void Update () {

		//現在のステージではない場合は、実行しない
		if(TitleControll.g_info_gameStage != 7){
			// Before 2 s the start image is opaque; between 2 s and 4 s its alpha falls as 1 -
			// (timer - 2) / 2, e.g. 3 s gives 0.5 and 4 s gives 0.
			return;
		}

		//タイマーを進める
		timer += Time.deltaTime;

		//2秒後にスタートパネルをフェードアウトする
		if(timer > 2.0f){
			//スタートパネルを表示する
			startImage.color = new Color(255, 255, 255, 1 - ((timer - 2.0f) / 2));
		}
		//タイマが一定時間を超えたら
		if(timer > 4.0f){
			//同じステージからの再開の場合はヒントを表示する
			if(TitleControll.g_info_prestg == 7){
				// On a resume of this same stage (g_info_prestg 7), the panel stays up until the
				// hint shows. A noticeTimer of 0 means the hint has not started, so the knock
				// plays once and the timer is armed at 1.
				if(noticeTimer == 0.0f){
					// A non-zero value also keeps this block from firing again on later frames.
					noticeTimer = 1.0f;
					//扉を叩く音
					gcObject.SndSePlay("door-dondon1");
				}
			}else{
				//スタートパネルを移動（画像外）
				startPanel.transform.localPosition = new Vector3(5000, -5000, 0);
				//スタートタイマを終了する
				gcObject.endStart();
				//ステージ参照情報を更新
				TitleControll.g_info_prestg = 8;
			}
			//ヒント表示制御
			if(noticeTimer > 0.0f){
				// The hint timer keeps running on every frame, even after the start timer passes 4
				// s.
				noticeTimer += Time.deltaTime;
				// The timer starts at 1.0 and must pass 2.0, so the hint appears about one second
				// after the knock.
				if(noticeTimer > 2.0f){
					//ヒント用のオブジェクトを設定
					objectNo = 13;
					//ヒントテキスト
					srfText.text = "　　　　　　体育館の中に入りたいけど\n　　　　　　カギがかかっているわ";
					//CV再生
					gcObject.SndCvPlay("MainChar/hint/hint_08");
					//主人公が困った状態にする。
					gcObject.setCharaSad();
					//オブジェクト選択状態に設定
					gcObject.setStateSelect();
					// Select state comes first, then talk state, the same order that touchObject
					// and selectObject follow on a normal tap.
					gcObject.setStateTalk();
					//NEXTボタンを表示する
					nextButton.transform.localPosition = new Vector3(0, -120, 0);
					// With noticeTimer back at 0 and g_info_prestg at 8, later frames past 4 s
					// take the else branch, which repeats the panel move and endStart on every
					// frame.
					noticeTimer = 0.0f;
					//ステージ参照情報を更新
					TitleControll.g_info_prestg = 8;
					//スタートパネルを移動（画像外）
					startPanel.transform.localPosition = new Vector3(5000, -5000, 0);
					//スタートタイマを終了する
					gcObject.endStart();
				}
			}
		}
	}

	//オブジェクトタッチ確認
	public void touchObject() {

		//現在のステージではない場合は、実行しない
		if(TitleControll.g_info_gameStage != 7){
			return;
		}

		// The ray always comes from the main camera, even while the sub cameras are active, and
		// uses the screen position stored in gcObject.touchPos.
		Camera currentCam = mainCamera.GetComponent<Camera>();
		//タップした位置を取得
		Ray ray = currentCam.ScreenPointToRay(gcObject.touchPos);
		//レイキャスト
		RaycastHit hit;
		
		//初期化
		hit = new RaycastHit();
		
		//レイキャストを使用して、当たり判定を行う
		if (Physics.Raycast (ray, out hit)) {
			//扉にあたっていた場合
			if( hit.collider.gameObject == door01.gameObject ){
				//サブカメラを設定する
				subCamera.transform.position = new Vector3( 17.4f , 1.1f , 0.0f );
				// Each branch puts the sub camera at a fixed world position and yaw that frames
				// the tapped object. Only an exact GameObject match counts, so a hit on a child
				// collider matches none of them.
				subCamera.transform.localEulerAngles = new Vector3( 0.0f , -90.0f , 0.0f );
				//サブカメラを有効化する
				subCamera.SetActive(true);
				// Both sub cameras are switched on and off together everywhere in this script.
				subsubCamera.SetActive(true);
				//オブジェクトを設定
				objectNo = 1;
				//確認パラメータを初期化
				zoomCnt = 0;
			//扉にあたっていた場合
			}else if( hit.collider.gameObject == door02.gameObject ){
				//サブカメラを設定する
				subCamera.transform.position = new Vector3( 17.1f , 1.1f , 0.0f );
				// This door is viewed from the opposite side, so the yaw here is +90 and door01
				// uses -90.
				subCamera.transform.localEulerAngles = new Vector3( 0.0f , 90.0f , 0.0f );
				//サブカメラを有効化する
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				//オブジェクトを設定
				objectNo = 2;
				//確認パラメータを初期化
				zoomCnt = 0;
			//スイッチにあたっていた場合
			}else if( hit.collider.gameObject == swr.gameObject ){
				//サブカメラを設定する
				subCamera.transform.position = new Vector3( 17.3f , 1.26f , -2.94f );
				subCamera.transform.localEulerAngles = new Vector3( 0.0f , 180.0f , 0.0f );
				//サブカメラを有効化する
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				//オブジェクトを設定
				objectNo = 3;
				//確認パラメータを初期化
				zoomCnt = 0;
			//スイッチにあたっていた場合
			}else if( hit.collider.gameObject == swg.gameObject ){
				//サブカメラを設定する
				subCamera.transform.position = new Vector3( 15.6f , 1.1f , 3.2f );
				subCamera.transform.localEulerAngles = new Vector3( 0.0f , 0.0f , 0.0f );
				//サブカメラを有効化する
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				//オブジェクトを設定
				objectNo = 4;
				//確認パラメータを初期化
				zoomCnt = 0;
			//スイッチにあたっていた場合
			}else if( hit.collider.gameObject == swb.gameObject ){
				//サブカメラを設定する
				subCamera.transform.position = new Vector3( 18.4f , 0.9f , 3.2f );
				subCamera.transform.localEulerAngles = new Vector3( 0.0f , 0.0f , 0.0f );
				//サブカメラを有効化する
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				//オブジェクトを設定
				objectNo = 5;
				//確認パラメータを初期化
				zoomCnt = 0;
			//校歌にあたっていた場合
			}else if( hit.collider.gameObject == song01.gameObject ){
				//サブカメラを設定する
				subCamera.transform.position = new Vector3( 16.0f , 2.65f , -2.22f );
				// The song and extinguisher branches leave zoomCnt unchanged; selectObject sets it
				// to 1 for the song, and the extinguisher never uses it.
				subCamera.transform.localEulerAngles = new Vector3( 0.0f , 180.0f , 0.0f );
				//サブカメラを有効化する
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				//オブジェクトを設定
				objectNo = 6;
			//消火器にあたっていた場合
			}else if( hit.collider.gameObject == exting01.gameObject ){
				//サブカメラを設定する
				subCamera.transform.position = new Vector3( 18.3f , 0.41f , -2.65f );
				subCamera.transform.localEulerAngles = new Vector3( 0.0f , 180.0f , 0.0f );
				//サブカメラを有効化する
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				//オブジェクトを設定
				objectNo = 7;
			//スイッチにあたっていた場合
			}else if( hit.collider.gameObject == sw01.gameObject ){
				//サブカメラを設定する
				subCamera.transform.position = new Vector3( 15.9f , 0.21f , 3.0f );
				subCamera.transform.localEulerAngles = new Vector3( 0.0f , 0.0f , 0.0f );
				//サブカメラを有効化する
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				//オブジェクトを設定
				objectNo = 8;
				//確認パラメータを初期化
				zoomCnt = 0;
			//スイッチにあたっていた場合
			}else if( hit.collider.gameObject == sw02.gameObject ){
				//サブカメラを設定する
				if( ( TitleControll.g_info_gameStep & 1 ) != 0 ){
					// Reachable only after objectNo 8 has set bit 1. When the bit is clear,
					// nothing is assigned, so objectNo keeps its previous value and the
					// select-state check below depends on that.
					subCamera.transform.position = new Vector3( 17.0f , 1.05f , -2.96f );
					subCamera.transform.localEulerAngles = new Vector3( 0.0f , 180.0f , 0.0f );
					//サブカメラを有効化する
					subCamera.SetActive(true);
					subsubCamera.SetActive(true);
					//オブジェクトを設定
					objectNo = 9;
					//確認パラメータを初期化
					zoomCnt = 0;
				}
			//スイッチにあたっていた場合
			}else if( hit.collider.gameObject == sw03.gameObject ){
				//サブカメラを設定する
				if( ( TitleControll.g_info_gameStep & 2 ) != 0 ){
					// Needs bit 2, which objectNo 9 sets in msgPushNext.
					subCamera.transform.position = new Vector3( 18.42f , 1.27f , 2.95f );
					subCamera.transform.localEulerAngles = new Vector3( 0.0f , 0.0f , 0.0f );
					//サブカメラを有効化する
					subCamera.SetActive(true);
					subsubCamera.SetActive(true);
					//オブジェクトを設定
					objectNo = 10;
					//確認パラメータを初期化
					zoomCnt = 0;
				}
			//スイッチにあたっていた場合
			}else if( hit.collider.gameObject == sw04.gameObject ){
				//サブカメラを設定する
				if( ( TitleControll.g_info_gameStep & 4 ) != 0 ){
					// Needs bit 4, which objectNo 10 sets. A pitch of 90 turns the camera to look
					// straight down at the floor.
					subCamera.transform.position = new Vector3( 15.5f , 1.05f , -2.35f );
					subCamera.transform.localEulerAngles = new Vector3( 90.0f , -90.0f , 0.0f );
					//サブカメラを有効化する
					subCamera.SetActive(true);
					subsubCamera.SetActive(true);
					//オブジェクトを設定
					objectNo = 11;
					//確認パラメータを初期化
					zoomCnt = 0;
				}
			//スイッチにあたっていた場合
			}else if( hit.collider.gameObject == swy.gameObject ){
				//サブカメラを設定する
				subCamera.transform.position = new Vector3( 18.85f , 0.65f , -1.64f );
				// The yellow switch has no bit requirement, like the red, green and blue ones.
				subCamera.transform.localEulerAngles = new Vector3( 0.0f , 90.0f , 0.0f );
				//サブカメラを有効化する
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				//オブジェクトを設定
				objectNo = 12;
				//確認パラメータを初期化
				zoomCnt = 0;
			}
			//オブジェクトが一つでも選択されていたら、オブジェクト制御を起動する
			if( objectNo > 0 ){
				//オブジェクト選択状態に設定
				gcObject.setStateSelect();
			}
		}
	}

	//オブジェクトセレクト
	public void selectObject() {

		//現在のステージではない場合は、実行しない
		if(TitleControll.g_info_gameStage != 7){
			return;
		}

		//扉、
		if( objectNo == 1 ){
			// The door opens only after bit 8 is set, and only objectNo 11's second NEXT step sets
			// it.
			if( ( TitleControll.g_info_gameStep & 8 ) == 0 ){
				// zoomCnt 1 makes the next NEXT press show the locked-door follow-up line.
				zoomCnt = 1;
				//失敗テキスト
				srfText.text = "　　　　　　扉はロックされている";

				//CV再生
				gcObject.SndCvPlay("MainChar/common/common_03");
				//主人公が困った状態にする。
				gcObject.setCharaSad();
			}else{
				//扉をあける
				gcObject.startAnim();
				// nextEvt 1 hands later NEXT presses to the clear chain in msgPushNext. nextEvt is
				// reset only in Start.
				nextEvt = 1;
				//成功テキスト
				srfText.text = "　　　　　　扉のロックがはずれて\n　　　　　　いる";
				//CV再生
				gcObject.SndCvPlay("MainChar/common/common_02");
				//主人公が喜んだ状態にする。
				gcObject.setCharaJoy();
			}
		//扉、
		}else if( objectNo == 2 ){
			// The second door never opens; it only gives a one-line follow-up in msgPushNext.
			zoomCnt = 1;
			//説明テキスト
			srfText.text = "　　　　　　体育館の中が怪しいわ";
			//CV再生
			gcObject.SndCvPlay("MainChar/stage8/stg08_01");
			//主人公が気付いた状態にする。
			gcObject.setCharaNotice();
		//スイッチ、
		}else if( objectNo == 3 ){
			zoomCnt = 1;
			//説明テキスト
			srfText.text = "　　　　　　赤いスイッチがある";
			//CV再生
			gcObject.SndCvPlay("MainChar/common/common_08");
			//主人公が気付いた状態にする。
			gcObject.setCharaNotice();
		//スイッチ、
		}else if( objectNo == 4 ){
			zoomCnt = 1;
			//説明テキスト
			srfText.text = "　　　　　　緑のスイッチがある";
			//CV再生
			gcObject.SndCvPlay("MainChar/common/common_08");
			//主人公が気付いた状態にする。
			gcObject.setCharaNotice();
		//スイッチ、
		}else if( objectNo == 5 ){
			zoomCnt = 1;
			//説明テキスト
			srfText.text = "　　　　　　青いスイッチがある";
			//CV再生
			gcObject.SndCvPlay("MainChar/common/common_08");
			//主人公が気付いた状態にする。
			gcObject.setCharaNotice();
		//校歌
		}else if( objectNo == 6 ){
			// Also starts gcObject's drag mode with argument 1; releaseObject is called when the
			// view closes.
			zoomCnt = 1;
			//説明テキスト
			srfText.text = "　　　　　　校歌ね";
			//CV再生
			gcObject.SndCvPlay("MainChar/stage8/stg08_02");
			//主人公を通常の状態にする。
			gcObject.setCharaNormal();
			//オブジェクトがドラック移動した状態にする
			gcObject.mouseMoveStart( 1 );
		//消火器
		}else if( objectNo == 7 ){
			//説明テキスト
			srfText.text = "　　　　　　特に変わった所はなさ\n　　　　　　そうね";
			//CV再生
			gcObject.SndCvPlay("MainChar/stage8/stg08_03");
			//主人公を通常の状態にする。
			gcObject.setCharaNormal();
			//オブジェクトがドラック移動した状態にする
			gcObject.mouseMoveStart( 1 );
		//スイッチオブジェクト
		}else if( objectNo == 8 ){
			// The click and the bit 1 update come on the next NEXT press, not here.
			zoomCnt = 1;
			//説明テキスト
			srfText.text = "　　　　　　奥に小さい突起がある";
			//CV再生
			gcObject.SndCvPlay("MainChar/common/common_07");
			//主人公が喜んだ状態にする。
			gcObject.setCharaJoy();
		//スイッチオブジェクト
		}else if( objectNo == 9 ){
			zoomCnt = 1;
			//説明テキスト
			srfText.text = "　　　　　　奥に小さい突起がある";
			//CV再生
			gcObject.SndCvPlay("MainChar/common/common_07");
			//主人公が喜んだ状態にする。
			gcObject.setCharaJoy();
		//スイッチオブジェクト
		}else if( objectNo == 10 ){
			zoomCnt = 1;
			//説明テキスト
			srfText.text = "　　　　　　奥に小さい突起がある";
			//CV再生
			gcObject.SndCvPlay("MainChar/common/common_07");
			//主人公が喜んだ状態にする。
			gcObject.setCharaJoy();
		//スイッチオブジェクト
		}else if( objectNo == 11 ){
			// The floor switch starts a three-step sequence in msgPushNext, one step longer than
			// the other hidden switches.
			zoomCnt = 1;
			//説明テキスト
			srfText.text = "　　　　　　床板の下に少し違和感が\n　　　　　　ある";
			//CV再生
			gcObject.SndCvPlay("MainChar/common/common_07");
			//主人公が気付いた状態にする。
			gcObject.setCharaNotice();
		//スイッチオブジェクト
		}else if( objectNo == 12 ){
			// Whichever branch ran, the lines after the chain set talk state and show NEXT, even
			// when objectNo is 0.
			zoomCnt = 1;
			//説明テキスト
			srfText.text = "　　　　　　黄色いスイッチがある";
			//CV再生
			gcObject.SndCvPlay("MainChar/common/common_08");
			//主人公が気付いた状態にする。
			gcObject.setCharaNotice();
		}
		//会話状態に設定する
		gcObject.setStateTalk();
		//NEXTボタンを表示する
		nextButton.transform.localPosition = new Vector3(0, -120, 0);
	}

	//NEXTボタンが押された場合の処理
	public void msgPushNext() {

		//現在のステージではない場合は、実行しない
		if(TitleControll.g_info_gameStage != 7){
			return;
		}

		// Set when the current object has no step left; the block at the end then closes the view
		// and clears objectNo.
		bool flag = false;

		// For door01, nextEvt is checked before zoomCnt, so once the door is open the locked-door
		// follow-up can no longer show.
		if( objectNo == 1 ){
			//扉、
			if(nextEvt == 1){
				TitleControll.itemClear();
				// Unity's SendMessage calls msgItemUpdate on the components of this same
				// GameObject, after the item list has been cleared.
				SendMessage( "msgItemUpdate" );
				//BGM停止
				bgm08.Stop();
				//クリアの音
				gcObject.SndSePlay("clear");
				srfText.text = "これで中にはいれるわ";
				gcObject.SndCvPlay("MainChar/stage8/stg08_07");
				gcObject.setCharaBlank();
				gcObject.setChara2Joy();
				//NEXTボタンを表示する
				nextButton.transform.localPosition = new Vector3(0, -120, 0);
				// NEXT stays visible while nextEvt steps from 2 to 7, one step per press.
				nextEvt = 2;
			}else if(nextEvt == 2){
				srfText.text = "はっ！";
				gcObject.SndCvPlay("MainChar/stage8/stg08_08");
				gcObject.setChara2Notice();
				nextEvt = 3;
			}else if(nextEvt == 3){
				srfText.text = "強力な悪霊がいる...";
				gcObject.SndCvPlay("MainChar/stage8/stg08_09");
				nextEvt = 4;
			}else if(nextEvt == 4){
				srfText.text = "あいつに見つかると危ない";
				gcObject.SndCvPlay("MainChar/stage8/stg08_10");
				nextEvt = 5;
			}else if(nextEvt == 5){
				srfText.text = "とりあえず倉庫に隠れましょ";
				gcObject.SndCvPlay("MainChar/stage8/stg08_11");
				nextEvt = 6;
			}else if(nextEvt == 6){
				srfText.text = "何か武器はないかしら";
				gcObject.SndCvPlay("MainChar/stage8/stg08_12");
				gcObject.setChara2Joy();
				// The press after this runs the final step. It clears items, sets the stage index
				// to 8 and the step bits to 0, ORs 128 into g_info_selectStage, saves it under the
				// PlayerPrefs key "Select" and loads "LoadScene" asynchronously. Once the index is
				// 8, every guard here returns.
				nextEvt = 7;
			}else if(nextEvt == 7){
				//CVを停止する
				gcObject.SndCvStop();
				//アイテムを削除する
				TitleControll.itemClear();
				//次のステージに進める
				TitleControll.g_info_gameStage = 8;
				//ステージステップを初期化する
				TitleControll.g_info_gameStep = 0;
				//ステージ情報を更新する
				TitleControll.g_info_selectStage |= 128;
				//アニメーションを終了する
				gcObject.endAnim();
				//NEXTボタンを非表示する
				nextButton.transform.localPosition = new Vector3(5000, -5000, 0);
				//ロード画面を表示する
				gcObject.loadShow();
				//セーブデータを作成する
				PlayerPrefs.SetInt("Select", TitleControll.g_info_selectStage );
				//セーブを実施する
				PlayerPrefs.Save();
				//これ以降使われないオブジェクトを削除する
				gcObject.endGameControll();
				//次のステージに移動する
				SceneManager.LoadSceneAsync("LoadScene");
			}else if( zoomCnt == 1 ){
				// Reached on the press after selectObject's locked-door line; zoomCnt 0 lets the
				// following press close the view.
				zoomCnt = 0;
				//扉はあけられませんでした...
				srfText.text = "　　　　　　開かないわね...\n　　　　　　どこかにスイッチが\n　　　　　　あるのかしら";
				gcObject.SndCvPlay("MainChar/stage8/stg08_04");
				//主人公が困った状態にする。
				gcObject.setCharaSad();
			}else{
				// Any other door01 state closes the view.
				flag = true;
			}
		//扉、
		}else if( objectNo == 2 ){
			if( zoomCnt == 1 ){
				zoomCnt = 0;
				//扉はあけられませんでした...
				srfText.text = "　　　　　　どうにかして中に入れ\n　　　　　　ないかしら";
				gcObject.SndCvPlay("MainChar/stage8/stg08_05");
				//主人公が気付いた状態にする。
				gcObject.setCharaNotice();
			}else{
				flag = true;
			}
		}else if( objectNo == 3 ){
			//スイッチ
			if( zoomCnt == 1 ){
				// Each plain switch takes three presses: select shows its name, the first NEXT
				// plays the buzz and hides the portrait, the second shows the vibration line, and
				// the third closes the view.
				zoomCnt = 2;
				//振動
				srfText.text = "ブッ";
				//ボタンを押した音
				gcObject.SndSePlay("bibe1");
				//主人公を非表示にする。
				gcObject.setCharaBlank();
			}else if( zoomCnt == 2 ){
				zoomCnt = 0;
				srfText.text = "少し振動があった";
			}else{
				flag = true;
			}
		}else if( objectNo == 4 ){
			//スイッチ
			if( zoomCnt == 1 ){
				// The number of ブ in each switch's text matches the number in its sound name: red
				// 1, blue 2, yellow 3, green 4.
				zoomCnt = 2;
				//振動
				srfText.text = "ブブブブッ";
				//ボタンを押した音
				gcObject.SndSePlay("bibe4");
				//主人公を非表示にする。
				gcObject.setCharaBlank();
			}else if( zoomCnt == 2 ){
				zoomCnt = 0;
				srfText.text = "少し振動があった";
			}else{
				flag = true;
			}
		}else if( objectNo == 5 ){
			//スイッチ
			if( zoomCnt == 1 ){
				zoomCnt = 2;
				//振動
				srfText.text = "ブブッ";
				//ボタンを押した音
				gcObject.SndSePlay("bibe2");
				//主人公を非表示にする。
				gcObject.setCharaBlank();
			}else if( zoomCnt == 2 ){
				zoomCnt = 0;
				srfText.text = "少し振動があった";
			}else{
				flag = true;
			}
		//校歌
		}else if( objectNo == 6 ){
			//校歌を順に表示する
			if( zoomCnt == 1 ){
				// The song shows four pages, with zoomCnt going 1, 2, 3, 4 and back to 0, so the
				// fifth press closes the view.
				zoomCnt = 2;
				srfText.text = "青葉深く生い茂り\nたゆまぬ風は\n頬すべる";
				//主人公を非表示にする。
				gcObject.setCharaBlank();
			}else if( zoomCnt == 2 ){
				zoomCnt = 3;
				srfText.text = "青鴨の丘に見ゆるは\n我が学び舎の窓";
			}else if( zoomCnt == 3 ){
				zoomCnt = 4;
				srfText.text = "青春淡く輝きて\nたくましく築く\n歴史かな";
			}else if( zoomCnt == 4 ){
				zoomCnt = 0;
				srfText.text = "青鴨の丘に見ゆるは\n我が友の影";
			}else{
				flag = true;
			}
		}else if( objectNo == 8 ){
			//スイッチオブジェクト
			if( zoomCnt == 1 ){
				zoomCnt = 2;
				srfText.text = "カチッ";
				//主人公を非表示にする。
				gcObject.setCharaBlank();
				// OR keeps the other bits; pressing this switch again leaves bit 1 set and sw02
				// stays tappable.
				TitleControll.g_info_gameStep |= 1;
			}else if( zoomCnt == 2 ){
				// The warning sound plays on the step after the click, when zoomCnt goes back to
				// 0.
				gcObject.SndSePlay("warn");
				zoomCnt = 0;
				srfText.text = "少し反応があった";
			}else{
				flag = true;
			}
		}else if( objectNo == 9 ){
			//スイッチオブジェクト
			if( zoomCnt == 1 ){
				zoomCnt = 2;
				srfText.text = "カチッ";
				//主人公を非表示にする。
				gcObject.setCharaBlank();
				// Bit 2 unlocks taps on sw03.
				TitleControll.g_info_gameStep |= 2;
			}else if( zoomCnt == 2 ){
				gcObject.SndSePlay("warn");
				zoomCnt = 0;
				srfText.text = "少し反応があった";
			}else{
				flag = true;
			}
		}else if( objectNo == 10 ){
			//スイッチオブジェクト
			if( zoomCnt == 1 ){
				zoomCnt = 2;
				srfText.text = "カチッ";
				//主人公を非表示にする。
				gcObject.setCharaBlank();
				// Bit 4 unlocks taps on the floor switch, sw04.
				TitleControll.g_info_gameStep |= 4;
			}else if( zoomCnt == 2 ){
				gcObject.SndSePlay("warn");
				zoomCnt = 0;
				srfText.text = "少し反応があった";
			}else{
				flag = true;
			}
		}else if( objectNo == 11 ){
			//スイッチオブジェクト
			if( zoomCnt == 1 ){
				// An extra voiced step comes before the click, so this switch runs zoomCnt 1 to 2
				// to 3 to 0 before closing.
				zoomCnt = 2;
				srfText.text = "　　　　　　隠しスイッチかしら";
				gcObject.SndCvPlay("MainChar/stage8/stg08_06");
				//主人公が気付いた状態にする。
				gcObject.setCharaNotice();
			}else if( zoomCnt == 2 ){
				zoomCnt = 3;
				srfText.text = "カチッ";
				//主人公を非表示にする。
				gcObject.setCharaBlank();
				// Bit 8 is the only condition selectObject checks before opening door01.
				TitleControll.g_info_gameStep |= 8;
			}else if( zoomCnt == 3 ){
				// Its confirmation uses the item sound, unlike the warning sound of the earlier
				// hidden switches.
				gcObject.SndSePlay("item");
				zoomCnt = 0;
				srfText.text = "何かが動くような手応えがあった";
			}else{
				flag = true;
			}
		}else if( objectNo == 12 ){
			//スイッチオブジェクト
			if( zoomCnt == 1 ){
				zoomCnt = 2;
				srfText.text = "ブブブッ";
				gcObject.SndSePlay("bibe3");
				//主人公を非表示にする。
				gcObject.setCharaBlank();
			}else if( zoomCnt == 2 ){
				zoomCnt = 0;
				srfText.text = "少し振動があった";
			}else{
				flag = true;
			}
		}else{
			// Covers objectNo 0, the extinguisher (7), and any value without a branch, so NEXT
			// closes the view at once.
			flag = true;
		}
		//処理の最後にオブジェクトを初期化する項目
		if( flag ){
			//オブジェクトのドラック移動を初期化する
			gcObject.releaseObject();
			//主人公のセリフの種類を処理しないに戻す
			gcObject.setCharaBlank();
			//サブカメラを無効化する
			subCamera.SetActive(false);
			//サブカメラを無効化する
			subsubCamera.SetActive(false);
			//表示用テキストを未定義にする
			srfText.text = string.Empty;
			//オブジェクトを未定義に設定
			objectNo = 0;
			//NEXTボタンを非表示にする
			nextButton.transform.localPosition = new Vector3(5000, -5000, 0);
		}

	}

	//閉じるボタンが押された場合の処理
	public void removeObject() {

		//現在のステージではない場合は、実行しない
		if(TitleControll.g_info_gameStage != 7){
			// Closes the zoomed view like the end block of msgPushNext, but leaves the portrait,
			// the NEXT button and zoomCnt as they are.
			return;
		}

		//オブジェクトのドラック移動を初期化する
		gcObject.releaseObject();
		//サブカメラを無効化する
		subCamera.SetActive(false);
		//サブカメラを無効化する
		subsubCamera.SetActive(false);
		//表示用テキストを未定義にする
		srfText.text = string.Empty;
		//オブジェクトを未定義に設定
		objectNo = 0;
	}

	//BGMを無効化する
	public void msgBgmOff() {

		//現在のステージではない場合は、実行しない
		if(TitleControll.g_info_gameStage != 7){
			// Stops the BGM no matter what the setting is.
			return;
		}

		//BGMを停止する
		bgm08.Stop();
	}

	//BGMを有効化する
	public void msgBgmOn() {

		//現在のステージではない場合は、実行しない
		if(TitleControll.g_info_gameStage != 7){
			// Plays the BGM without checking g_settei_bgm, unlike Start.
			return;
		}

		//BGMを再生する
		bgm08.Play();
	}
}
