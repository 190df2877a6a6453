/*
 * Runs the in-game screen of a point-and-tap game: it turns touch drags into camera rotation,
 * turns taps into object or selection messages, and shows or hides UI panels, character portraits,
 * item slots, hints, a loading animation and a mouth bubble. Panels are hidden by moving them to
 * (5000, -5000) and shown by moving them back on screen, rather than by being disabled. Update
 * gates all input behind the flags isStart, isMenu and isAnim, which other components clear or set
 * through endStart, startAnim and endAnim. Game progress, settings and inventory live in static
 * fields of TitleControll that this class reads and writes. Work it passes to other components on
 * the same GameObject goes out through SendMessage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControll : MonoBehaviour {

	/// <summary>
	/// Must be assigned in the Inspector; Update yaws it on horizontal drags and sets its X Euler
	/// angle from rotateX on vertical drags.
	/// </summary>
	public GameObject mainCamera;
	public GameObject hintPanel;
	public GameObject systemPanel;
	public GameObject playPanel;
	public GameObject cutinPanel;
	public GameObject loadPanel;
	public Image cutinImage;
	public Image loadImage;
	public Image objectImage;
	public Text srfText;	
	public Image talkImage;
	public GameObject nextButton;
	/// <summary>
	/// Holds the five inventory slot images; Start and msgItemUpdate index 0 to 4, so the array
	/// needs at least five elements.
	/// </summary>
	public Image[] itemImage2;
	public Image charaImage;
	public Image charaImage2;
	public Image mouseNormalImage;
	public Image view1Image;
	public Image view2Image;
	public Image view3Image;
	public Image bgmImage;
	public Image seImage;
	public Image cvImage;
	/// <summary>
	/// Screen position of the last accepted tap. It is written just before touchObject or
	/// selectObject is sent, so it is current when those handlers run.
	/// </summary>
	public Vector2 touchPos = new Vector2(0, 0);
	/// <summary>
	/// Update also treats 2 as a talk state, in which it reads no input; setStateMove,
	/// setStateSelect and setStateTalk switch between these values.
	/// </summary>
	private short gameState;			// 0=move 1=pushBotton
	/// <summary>
	/// 0 means no touch, 1 means the finger is down but has not dragged past 50 pixels, and 2 means
	/// the touch has already rotated the camera. Only a touch that ends while still 1 counts as a
	/// tap.
	/// </summary>
	private short moveState;
	private Vector2 startPos = new Vector2(0, 0);
	private Vector2 nowPos = new Vector2(0, 0);
	/// <summary>
	/// Camera pitch kept here and clamped to ±45, so the value is never read back from
	/// localEulerAngles, which reports angles in the 0 to 360 range.
	/// </summary>
	private short rotateX;
	private bool isMenu;				// true=メニュー中
	private bool isAnim;
	private bool isStart;
	/// <summary>
	/// 0 means no rewarded ad is pending; 1, 2 and 3 record whether hint2, hint3 or hint4 started
	/// the ad, and OnAdVideoReward uses this to pick the hint text.
	/// </summary>
	private short isAdShow;
	private bool isAdClick;
	/// <summary>
	/// 0 means the loading animation is idle; loadShow starts it at 1 and Update advances it in
	/// seconds.
	/// </summary>
	private float loadTimer;
	/// <summary>
	/// Step 0 to 3 of the mouth bubble blink sequence in Update.
	/// </summary>
	private short mouseStep;
	/// <summary>
	/// 0 means the mouth bubble animation is idle; mouseMoveStart sets it to 1 and Update counts
	/// upward from there.
	/// </summary>
	private float mouseNormalTimer;
	/// <summary>
	/// Created in Start with no AudioSource; the Snd*Play methods add one source per channel on
	/// first use.
	/// </summary>
	private GameObject sndObject;
	private AudioSource audioSourceCv;
	private AudioSource audioSourceSe;
	private AudioSource audioSourceSe2;
	private Sprite view1OffSprite;
	private Sprite view1OnSprite;
	private Sprite view2OffSprite;
	private Sprite view2OnSprite;
	private Sprite view3OffSprite;
	private Sprite view3OnSprite;
	private Sprite sndOffSprite;
	private Sprite sndOnSprite;
	private Sprite bat1Sprite;
	private Sprite bat2Sprite;
	private Sprite bat3Sprite;
	private Sprite bat4Sprite;
	private Sprite bat5Sprite;
	private Sprite emptySprite;
	private Sprite gun01Sprite;
	private Sprite gun01sSprite;
	private Sprite keySprite;
	private Sprite keysSprite;
	private Sprite fudaSprite;
	private Sprite fudasSprite;
	private Sprite mopSprite;
	private Sprite mopsSprite;
	private Sprite btl01Sprite;
	private Sprite btl01sSprite;
	private Sprite btl02Sprite;
	private Sprite btl02sSprite;
	private Sprite btl03Sprite;
	private Sprite btl03sSprite;
	private Sprite memoSprite;
	private Sprite memosSprite;
	private Sprite saltSprite;
	private Sprite saltsSprite;
	private Sprite blankSprite;
	private Sprite chara01Sprite;
	private Sprite chara02Sprite;
	private Sprite chara03Sprite;
	private Sprite chara04Sprite;
	private Sprite chara05Sprite;
	private Sprite chara06Sprite;
	private Sprite chara07Sprite;
	private Sprite chara08Sprite;
	private Sprite chara08dSprite;
	private Sprite chara09Sprite;
	private Sprite chara09dSprite;
	private Sprite chara10Sprite;
	private Sprite mouseNormalSprite;
	private Sprite cutin02Sprite;
	/// <summary>
	/// Created with new instead of being attached as a component; Start requests the ads and
	/// OnDestroy and endGameControll release them.
	/// </summary>
	private AdMobControll adMobObj;

	// Use this for initialization
	void Start () {
		// Every input path starts locked, because isStart stays true until another component calls
		// endStart.
		gameState = 0;
		moveState = 0;
		rotateX = 0;
		isMenu = false;
		isAnim = false;
		isStart = true;
		isAdShow = 0;
		isAdClick = false;
		loadTimer = 0f;
		// アニメーション非表示
		hintPanel.transform.localPosition = new Vector3(5000, -5000, 0);
		systemPanel.transform.localPosition = new Vector3(5000, -5000, 0);
		playPanel.transform.localPosition = new Vector3(5000, -5000, 0);
		cutinPanel.transform.localPosition = new Vector3(5000, -5000, 0);
		loadPanel.transform.localPosition = new Vector3(5000, -5000, 0);
		objectImage.rectTransform.localPosition = new Vector3(5000, -5000, 0);
		talkImage.transform.localPosition = new Vector3(5000, -5000, 0);
		// スプライト読み込み
		blankSprite = Resources.Load("Image/blank", typeof(Sprite)) as Sprite;
		chara01Sprite = Resources.Load("Image/chara01", typeof(Sprite)) as Sprite;		// 武蔵1
		chara02Sprite = Resources.Load("Image/chara02", typeof(Sprite)) as Sprite;		// 武蔵2
		chara03Sprite = Resources.Load("Image/chara03", typeof(Sprite)) as Sprite;		// 武蔵3
		chara04Sprite = Resources.Load("Image/chara04", typeof(Sprite)) as Sprite;		// 武蔵4
		chara05Sprite = Resources.Load("Image/chara05", typeof(Sprite)) as Sprite;		// 武蔵5
		chara06Sprite = Resources.Load("Image/chara06", typeof(Sprite)) as Sprite;		// 観月1
		chara07Sprite = Resources.Load("Image/chara07", typeof(Sprite)) as Sprite;		// 観月2
		chara08Sprite = Resources.Load("Image/chara08", typeof(Sprite)) as Sprite;		// 静香(笑顔)
		chara08dSprite = Resources.Load("Image/chara08d", typeof(Sprite)) as Sprite;	// 静香(通常)
		chara09Sprite = Resources.Load("Image/chara09", typeof(Sprite)) as Sprite;		// 静香(泣き顔)
		chara09dSprite = Resources.Load("Image/chara09d", typeof(Sprite)) as Sprite;	// 静香(通常2)
		chara10Sprite = Resources.Load("Image/chara10", typeof(Sprite)) as Sprite;		// 静香(えへぺろ)
		mouseNormalSprite = Resources.Load("Image/mouse", typeof(Sprite)) as Sprite;	// 自然吹き出し
		// Clears all five slots; msgItemUpdate later fills them from TitleControll.g_info_item.
		for(int i = 0; i < 5; i++) {
			itemImage2[i].sprite = blankSprite;
		}
		charaImage.sprite = blankSprite;
		charaImage2.sprite = blankSprite;
		mouseNormalImage.sprite = blankSprite;
		// 設定読み込み
		view1OffSprite = Resources.Load("Image/system_view1_off", typeof(Sprite)) as Sprite;
		view1OnSprite = Resources.Load("Image/system_view1_on", typeof(Sprite)) as Sprite;
		view2OffSprite = Resources.Load("Image/system_view2_off", typeof(Sprite)) as Sprite;
		view2OnSprite = Resources.Load("Image/system_view2_on", typeof(Sprite)) as Sprite;
		view3OffSprite = Resources.Load("Image/system_view3_off", typeof(Sprite)) as Sprite;
		view3OnSprite = Resources.Load("Image/system_view3_on", typeof(Sprite)) as Sprite;
		sndOffSprite = Resources.Load("Image/system_snd_off", typeof(Sprite)) as Sprite;
		sndOnSprite = Resources.Load("Image/system_snd_on", typeof(Sprite)) as Sprite;
		// The toggle images reflect the stored view speed: 1 lights the second button, 2 lights
		// the third, and any other value, including 0, lights the first.
		if(TitleControll.g_settei_viewSpeed == 1) {		// 短く
			view1Image.sprite = view1OffSprite;
			view2Image.sprite = view2OnSprite;
			view3Image.sprite = view3OffSprite;
		} else if(TitleControll.g_settei_viewSpeed == 2) {		// 長く
			view1Image.sprite = view1OffSprite;
			view2Image.sprite = view2OffSprite;
			view3Image.sprite = view3OnSprite;
		} else {	// 普通
			view1Image.sprite = view1OnSprite;
			view2Image.sprite = view2OffSprite;
			view3Image.sprite = view3OffSprite;
		}
		// Each sound toggle shows "on" only when its setting is exactly 1.
		if(TitleControll.g_settei_bgm == 1) {
			bgmImage.sprite = sndOnSprite;
		} else {
			bgmImage.sprite = sndOffSprite;
		}
		if(TitleControll.g_settei_se == 1) {
			seImage.sprite = sndOnSprite;
		} else {
			seImage.sprite = sndOffSprite;
		}
		if(TitleControll.g_settei_cv == 1) {
			cvImage.sprite = sndOnSprite;
		} else {
			cvImage.sprite = sndOffSprite;
		}
		// サウンドの設定
		sndObject = new GameObject("Sound");
		// スプライト読み込み
		bat1Sprite = Resources.Load("Image/bat01", typeof(Sprite)) as Sprite;
		bat2Sprite = Resources.Load("Image/bat02", typeof(Sprite)) as Sprite;
		bat3Sprite = Resources.Load("Image/bat03", typeof(Sprite)) as Sprite;
		bat4Sprite = Resources.Load("Image/bat04", typeof(Sprite)) as Sprite;
		bat5Sprite = Resources.Load("Image/bat05", typeof(Sprite)) as Sprite;
		emptySprite = Resources.Load("Image/item_empty", typeof(Sprite)) as Sprite;
		gun01Sprite = Resources.Load("Image/item_gun", typeof(Sprite)) as Sprite;
		gun01sSprite = Resources.Load("Image/item_guns", typeof(Sprite)) as Sprite;
		keySprite = Resources.Load("Image/item_key", typeof(Sprite)) as Sprite;
		keysSprite = Resources.Load("Image/item_keys", typeof(Sprite)) as Sprite;
		fudaSprite = Resources.Load("Image/item_fuda", typeof(Sprite)) as Sprite;
		fudasSprite = Resources.Load("Image/item_fudas", typeof(Sprite)) as Sprite;
		mopSprite = Resources.Load("Image/item_mop", typeof(Sprite)) as Sprite;
		mopsSprite = Resources.Load("Image/item_mops", typeof(Sprite)) as Sprite;
		btl01Sprite = Resources.Load("Image/item_btl1", typeof(Sprite)) as Sprite;
		btl01sSprite = Resources.Load("Image/item_btl1s", typeof(Sprite)) as Sprite;
		btl02Sprite = Resources.Load("Image/item_btl2", typeof(Sprite)) as Sprite;
		btl02sSprite = Resources.Load("Image/item_btl2s", typeof(Sprite)) as Sprite;
		btl03Sprite = Resources.Load("Image/item_btl3", typeof(Sprite)) as Sprite;
		btl03sSprite = Resources.Load("Image/item_btl3s", typeof(Sprite)) as Sprite;
		memoSprite = Resources.Load("Image/item_memo", typeof(Sprite)) as Sprite;
		memosSprite = Resources.Load("Image/item_memos", typeof(Sprite)) as Sprite;
		saltSprite = Resources.Load("Image/item_salt", typeof(Sprite)) as Sprite;
		saltsSprite = Resources.Load("Image/item_salts", typeof(Sprite)) as Sprite;
		cutin02Sprite = Resources.Load("Image/fudahissatu", typeof(Sprite)) as Sprite;
		// 広告の処理
		adMobObj = new AdMobControll();
		adMobObj.RequestBanner();
		adMobObj.RequestInterstitial(false);
		adMobObj.RequestRewardAd();
	}
	
	// Update is called once per frame
	void Update () {
		// Default rotation steps in degrees for each 50 pixels of drag: 4 for yaw and 3 for pitch.
		// Lines below enlarge them when the view speed setting is 1 or 2.
		short mv_step1 = 0;
		short mv_step2 = 4;
		short mv_step3 = 3;
		// 口パク吹き出し
		if(mouseNormalTimer > 0) {
			mouseNormalTimer = mouseNormalTimer + Time.deltaTime;
			if(mouseStep == 0) {
				mouseStep = 1;
				mouseNormalImage.sprite = mouseNormalSprite;	// mouseNormalSprite
			} else if(mouseStep == 1 && mouseNormalTimer > 1.2f) {
				mouseStep = 2;
				mouseNormalImage.sprite = blankSprite;
			} else if(mouseStep == 2 && mouseNormalTimer > 1.4f) {
				mouseStep = 3;
				mouseNormalImage.sprite = mouseNormalSprite;	// mouseNormalSprite
			} else if(mouseStep == 3 && mouseNormalTimer > 1.6f) {
				mouseStep = 0;
				mouseNormalTimer = 0;
				mouseNormalImage.sprite = blankSprite;
			}
		}
		// スタート処理のみ
		if(isStart) {
			return;
		}
		// 広告視聴完了
		if(isAdShow != 0 && adMobObj.getAdVideoView() == true) {
			OnAdVideoReward();
			isAdShow = 0;
		}
		// ヒントメニュー中は操作不可
		if(isMenu) {
			moveState = 0;
			return;
		}
		// カットイン中は操作不可
		if(isAnim) {
			return;
		}
		// ローディング演出
		if(loadTimer > 0) {
			loadTimer = loadTimer + Time.deltaTime;
			if(loadTimer >= 3.4f) {
				loadImage.sprite = blankSprite;
				loadTimer = 1f;
			} else if(loadTimer >= 3f) {
				loadImage.sprite = bat5Sprite;
			} else if(loadTimer >= 2.6f) {
				loadImage.sprite = bat4Sprite;
			} else if(loadTimer >= 2.2f) {
				loadImage.sprite = bat3Sprite;
			} else if(loadTimer >= 1.8f) {
				loadImage.sprite = bat2Sprite;
			} else if(loadTimer >= 1.4f) {
				loadImage.sprite = bat1Sprite;
			}
		}
		// 長さを同じに表現する補正
		if(TitleControll.g_settei_viewSpeed == 1) {		// 短く
			mv_step2 = 8;
			mv_step3 = 5;
		} else if(TitleControll.g_settei_viewSpeed == 2) {		// 長く
			mv_step2 = 12;
			mv_step3 = 7;
		}
		if(gameState == 0) {	// moveの時
			// Per-frame touch result: 2 means the finger moved this frame and 3 means a tap ended.
			// The value 1 is never assigned, so its branch never runs.
			short ms = 0;
			// タッチ判定
			if(Input.touchCount > 0) {
				// Only the first touch is read; TouchPhase.Stationary and Canceled leave ms at 0.
				Touch touchState = Input.GetTouch(0);
				if(touchState.phase == TouchPhase.Began) {
					startPos.x = touchState.position.x;
					startPos.y = touchState.position.y;
					nowPos.x = touchState.position.x;
					nowPos.y = touchState.position.y;
					moveState = 1;
				} else if(touchState.phase == TouchPhase.Moved) {
					nowPos.x = touchState.position.x;
 					nowPos.y = touchState.position.y;
					ms = 2;
				} else if(touchState.phase == TouchPhase.Ended) {
					// A touch that has rotated the camera has moveState 2, so lifting it does not
					// send touchObject.
					if(moveState == 1) {
						touchPos.x = touchState.position.x;
						touchPos.y = touchState.position.y;
						ms = 3;
					}
					moveState = 0;
				}
			}
			if(ms == 0) {	// 初期
			} else if(ms == 1) {	// タッチ開始
			} else if(ms == 2) {	// タッチ移動中
				// Axes are tested in order with else-if, so only one step happens per frame and
				// horizontal wins over vertical. Example: a 130-pixel jump in one frame gives a
				// single step, because startPos is then reset to nowPos and the excess is dropped.
				if((startPos.x - nowPos.x) > 50f) {		// 左に50以上動いたら
					// Z (roll) is zeroed before the yaw is applied.
					mainCamera.transform.localEulerAngles = new Vector3(
						mainCamera.transform.localEulerAngles.x,
						mainCamera.transform.localEulerAngles.y,
						0
					);
					mainCamera.transform.Rotate(0, mv_step2, 0);
					startPos.x = nowPos.x;
					moveState = 2;
				} else if((startPos.x - nowPos.x) < -50f) {		// 右に50以上動いたら
					mainCamera.transform.localEulerAngles = new Vector3(
						mainCamera.transform.localEulerAngles.x,
						mainCamera.transform.localEulerAngles.y,
						0
					);
					mainCamera.transform.Rotate(0, -mv_step2, 0);
					startPos.x = nowPos.x;
					moveState = 2;
				} else if((startPos.y - nowPos.y) > 50f) {		// 上に50以上動いたら
					rotateX = (short)(rotateX - mv_step3);
					if(rotateX < -45) {
						rotateX = -45;
					}
					mainCamera.transform.localEulerAngles = new Vector3(
						rotateX,
						mainCamera.transform.localEulerAngles.y,
						0
					);
					startPos.y = nowPos.y;
					moveState = 2;
				} else if((startPos.y - nowPos.y) < -50f) {		// 下に50以上動いたら
					rotateX = (short)(rotateX + mv_step3);
					if(rotateX > 45) {
						rotateX = 45;
					}
					mainCamera.transform.localEulerAngles = new Vector3(
						rotateX,
						mainCamera.transform.localEulerAngles.y,
						0
					);
					startPos.y = nowPos.y;
					moveState = 2;
				}
			} else if(ms == 3) {	// タッチ終了
				// Sends the message to every component on this GameObject; with Unity's default
				// options an error is logged if none of them handles touchObject.
				SendMessage("touchObject");
			}
		} else if(gameState == 1) {	// pushBottonの時
			// Released position, or (0, 0) when nothing was released this frame; a touch release
			// overrides a mouse release from the same frame.
			Vector2 ms = new Vector2(0f, 0f);
			// タッチ判定
			if(Input.GetMouseButtonUp(0)) {
				ms = Input.mousePosition;
			}
			if(Input.touchCount > 0) {
				Touch touchState = Input.GetTouch(0);
				if(touchState.phase == TouchPhase.Ended) {
					ms.x = touchState.position.x;
					ms.y = touchState.position.y;
				}
			}
			// タッチしていない場合は処理なし
			if(ms == Vector2.zero) {
				return;
			}
			// スクロール制御
			touchPos = ms;
			// Accepts taps within 10% to 90% of the width and 40% to 90% of the height. Example:
			// on a 1080×1920 screen, x must fall between 108 and 972 and y between 768 and 1728. A
			// tap outside that area returns to move state and sends removeObject.
			if(ms.x >= Screen.width * 0.1f && ms.x <= Screen.width * 0.9f
				&& ms.y >= Screen.height * 0.4f && ms.y <= Screen.height * 0.9f) {	// 範囲内なら
				SendMessage("selectObject");
			} else {
				gameState = 0;
				SendMessage("removeObject");
			}
		} else if(gameState == 2) {
		}
	}

	/// <summary>
	/// Releases the banner and interstitial when the component is destroyed.
	/// </summary>
	void OnDestroy () {
		adMobObj.DestoroyBanner();
		adMobObj.DestoroyInterstitial();
	}

	// ゲーム進行を移動状態へ
	public void setStateMove () {
		gameState = 0;
	}

	// ゲーム進行を調査状態へ
	public void setStateSelect () {
		gameState = 1;
	}

	// ゲーム進行を会話状態へ
	public void setStateTalk () {
		// Update has no branch for state 2, so touches are ignored until releaseObject or
		// setStateMove brings the state back to 0.
		gameState = 2;
		// 会話を表示する
		talkImage.transform.localPosition = new Vector3(0, 0, 0);
	}

	// キャラ増田を表示しない状態に
	public void setCharaBlank () {
		charaImage.sprite = blankSprite;
		mouseNormalImage.sprite = blankSprite;
	}

	// キャラ増田を通常状態に
	public void setCharaNormal () {
		// Unlike the other portrait setters, this one leaves the mouth bubble image as it is.
		charaImage.sprite = chara01Sprite;
	}

	// キャラ増田を注意状態に
	public void setCharaNotice () {
		charaImage.sprite = chara02Sprite;
		mouseNormalImage.sprite = blankSprite;
	}

	// キャラ増田を驚き状態に
	public void setCharaSurprise () {
		charaImage.sprite = chara03Sprite;
		mouseNormalImage.sprite = blankSprite;
	}

	// キャラ増田を嬉しい状態に
	public void setCharaJoy () {
		charaImage.sprite = chara04Sprite;
		mouseNormalImage.sprite = blankSprite;
	}

	// キャラ増田を泣き状態に
	public void setCharaSad () {
		charaImage.sprite = chara05Sprite;
		mouseNormalImage.sprite = blankSprite;
	}

	// キャラ観月を表示しない状態に
	public void setChara2Blank () {
		charaImage2.sprite = blankSprite;
	}

	// キャラ観月を嬉しい状態に
	public void setChara2Joy () {
		charaImage2.sprite = chara06Sprite;
	}
	
	// キャラ観月を注意状態に
	public void setChara2Notice () {
		charaImage2.sprite = chara07Sprite;
	}
	
	// キャラ静香を通常1状態に
	public void setCharaSisNormal () {
		charaImage.sprite = chara08Sprite;
		mouseNormalImage.sprite = blankSprite;
	}
	
	// キャラ静香を通常2状態に
	public void setCharaSisNormal2 () {
		charaImage.sprite = chara08dSprite;
		mouseNormalImage.sprite = blankSprite;
	}
	
	// キャラ静香を泣き状態に
	public void setCharaSisSad () {
		charaImage.sprite = chara09Sprite;
		mouseNormalImage.sprite = blankSprite;
	}
	
	// キャラ静香を泣き状態に
	public void setCharaSisSad2 () {
		charaImage.sprite = chara09dSprite;
		mouseNormalImage.sprite = blankSprite;
	}
	
	// キャラ静香をえへぺろ状態に
	public void setCharaSisJoy () {
		charaImage.sprite = chara10Sprite;
		mouseNormalImage.sprite = blankSprite;
	}

	// オブジェクトを表示
	public void setObject (short kind) {
		// Item codes: 1 to 8 each have their own sprite, 10 to 19 all share the memo sprite, and
		// any other code, including 9, shows the empty item sprite. The image is then moved on
		// screen at (0, 200).
		if(kind == 1) {
			objectImage.sprite = gun01Sprite;
		} else if(kind == 2) {
			objectImage.sprite = keySprite;
		} else if(kind == 3) {
			objectImage.sprite = fudaSprite;
		} else if(kind == 4) {
			objectImage.sprite = mopSprite;
		} else if(kind == 5) {
			objectImage.sprite = btl01Sprite;
		} else if(kind == 6) {
			objectImage.sprite = btl02Sprite;
		} else if(kind == 7) {
			objectImage.sprite = btl03Sprite;
		} else if(kind == 8) {
			objectImage.sprite = saltSprite;
		} else if(kind == 10) {
			objectImage.sprite = memoSprite;
		} else if(kind == 11) {
			objectImage.sprite = memoSprite;
		} else if(kind == 12) {
			objectImage.sprite = memoSprite;
		} else if(kind == 13) {
			objectImage.sprite = memoSprite;
		} else if(kind == 14) {
			objectImage.sprite = memoSprite;
		} else if(kind == 15) {
			objectImage.sprite = memoSprite;
		} else if(kind == 16) {
			objectImage.sprite = memoSprite;
		} else if(kind == 17) {
			objectImage.sprite = memoSprite;
		} else if(kind == 18) {
			objectImage.sprite = memoSprite;
		} else if(kind == 19) {
			objectImage.sprite = memoSprite;
		} else {
			objectImage.sprite = emptySprite;	// 空画像
		}
		objectImage.rectTransform.localPosition = new Vector3(0, 200, 0);
	}

	// アニメーションを開始
	public void startAnim() {
		isAnim = true;
	}

	// アニメーションを終了
	public void endAnim() {
		isAnim = false;
	}

	// スタートを終了
	public void endStart() {
		isStart = false;
	}

	// UIを閉じる処理
	public void releaseObject() {
		// Forces move state and hides the object and talk images; hintButton and systemButton call
		// it before opening their panels.
		gameState = 0;
		// オブジェクトが存在するなら非表示
		objectImage.rectTransform.localPosition = new Vector3(5000, -5000, 0);
		talkImage.transform.localPosition = new Vector3(5000, -5000, 0);
	}

	// OKボタンが押された
	public void pushNext() {
		// Forwards the OK button press to the handler of msgPushNext on this GameObject.
		SendMessage("msgPushNext");
	}

	// ヒントボタンが押された
	public void hintButton() {
		// ゲーム状態を変更しない(移動状態)
		if(gameState != 0 || isMenu) {
			return;
		}
		// メニューフラグを立てる
		isMenu = true;
		// 表示中のオブジェクトがあれば閉じる
		releaseObject();
		// ヒントメニューを開く
		hintPanel.transform.localPosition = new Vector3(0, 200, 0);
		talkImage.transform.localPosition = new Vector3(0, 0, 0);
	}

	// ヒント1が押された
	public void hint1 () {
		// Clears isAdShow so a video still playing from hint2 to hint4 no longer replaces this
		// free hint when it finishes. Stages 1 to 9 play hint_02 to hint_10, and any other stage
		// plays hint_01.
		isAdShow = 0;
		srfText.text = TitleControll.hint1Get(TitleControll.g_info_gameStage);
		if(TitleControll.g_settei_cv == 1) {
			if(TitleControll.g_info_gameStage == 1) {
				SndCvPlay("MainChar/hint/hint_02");
			} else if(TitleControll.g_info_gameStage == 2) {
				SndCvPlay("MainChar/hint/hint_03");
			} else if(TitleControll.g_info_gameStage == 3) {
				SndCvPlay("MainChar/hint/hint_04");
			} else if(TitleControll.g_info_gameStage == 4) {
				SndCvPlay("MainChar/hint/hint_05");
			} else if(TitleControll.g_info_gameStage == 5) {
				SndCvPlay("MainChar/hint/hint_06");
			} else if(TitleControll.g_info_gameStage == 6) {
				SndCvPlay("MainChar/hint/hint_07");
			} else if(TitleControll.g_info_gameStage == 7) {
				SndCvPlay("MainChar/hint/hint_08");
			} else if(TitleControll.g_info_gameStage == 8) {
				SndCvPlay("MainChar/hint/hint_09");
			} else if(TitleControll.g_info_gameStage == 9) {
				SndCvPlay("MainChar/hint/hint_10");
			} else {
				SndCvPlay("MainChar/hint/hint_01");
			}
		}
	}

	// ヒント2が押された
	public void hint2 () {
		// The hint itself is shown later by OnAdVideoReward, once Update sees that the video was
		// watched.
		isAdShow = 1;
		adMobObj.ShowAdVideo();
		srfText.text = "広告を最後まで見てね";
	}

	// ヒント3が押された
	public void hint3 () {
		isAdShow = 2;
		adMobObj.ShowAdVideo();
		srfText.text = "広告を最後まで見てね";
	}

	// ヒント4が押された
	public void hint4 () {
		// isAdClick is set here, and this is the only place in the class that touches it.
		isAdClick = true;
		isAdShow = 3;
		adMobObj.ShowAdVideo();
		srfText.text = "広告を最後まで見てね";
	}

	// ヒント2、3、4が押された(未使用)
	public void hintAds () {
	}

	// ヘルプが押された（シェア）
	public void hintHelp () {
		SocialConnector.SocialConnector.Share("「ゾンビ学園からの脱出」がクリアできないよ、助けて！", string.Empty);
	}

	// ヒントを閉じる
	public void hintRet () {
		// Resetting isAdShow means a video that finishes after the menu is closed gives no hint.
		isAdShow = 0;
		isMenu = false;
		srfText.text = string.Empty;
		talkImage.transform.localPosition = new Vector3(5000, -5000, 0);
		// ヒントメニューを閉じる
		hintPanel.transform.localPosition = new Vector3(5000, -5000, 0);
	}

	// アイテム状態を更新して、色を復元
	public void msgItemUpdate() {
		// g_info_selectItem is 1-based: 0 means nothing is selected, and slot i counts as selected
		// when it equals i + 1. A selected slot uses the "s" variant sprite. Codes with no branch,
		// such as 9 or anything above 19, leave the slot's previous sprite in place.
		for(int i = 0; i < 5; i++) {
			if(TitleControll.g_info_item[i] == 0) {
				itemImage2[i].sprite = blankSprite;
			} else if(TitleControll.g_info_item[i] == 1) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = gun01sSprite;
				} else {
					itemImage2[i].sprite = gun01Sprite;
				}
			} else if(TitleControll.g_info_item[i] == 2) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = keysSprite;
				} else {
					itemImage2[i].sprite = keySprite;
				}
			} else if(TitleControll.g_info_item[i] == 3) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = fudasSprite;
				} else {
					itemImage2[i].sprite = fudaSprite;
				}
			} else if(TitleControll.g_info_item[i] == 4) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = mopsSprite;
				} else {
					itemImage2[i].sprite = mopSprite;
				}
			} else if(TitleControll.g_info_item[i] == 5) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = btl01sSprite;
				} else {
					itemImage2[i].sprite = btl01Sprite;
				}
			} else if(TitleControll.g_info_item[i] == 6) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = btl02sSprite;
				} else {
					itemImage2[i].sprite = btl02Sprite;
				}
			} else if(TitleControll.g_info_item[i] == 7) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = btl03sSprite;
				} else {
					itemImage2[i].sprite = btl03Sprite;
				}
			} else if(TitleControll.g_info_item[i] == 8) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = saltsSprite;
				} else {
					itemImage2[i].sprite = saltSprite;
				}
			} else if(TitleControll.g_info_item[i] == 10) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = memosSprite;
				} else {
					itemImage2[i].sprite = memoSprite;
				}
			} else if(TitleControll.g_info_item[i] == 11) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = memosSprite;
				} else {
					itemImage2[i].sprite = memoSprite;
				}
			} else if(TitleControll.g_info_item[i] == 12) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = memosSprite;
				} else {
					itemImage2[i].sprite = memoSprite;
				}
			} else if(TitleControll.g_info_item[i] == 13) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = memosSprite;
				} else {
					itemImage2[i].sprite = memoSprite;
				}
			} else if(TitleControll.g_info_item[i] == 14) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = memosSprite;
				} else {
					itemImage2[i].sprite = memoSprite;
				}
			} else if(TitleControll.g_info_item[i] == 15) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = memosSprite;
				} else {
					itemImage2[i].sprite = memoSprite;
				}
			} else if(TitleControll.g_info_item[i] == 16) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = memosSprite;
				} else {
					itemImage2[i].sprite = memoSprite;
				}
			} else if(TitleControll.g_info_item[i] == 17) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = memosSprite;
				} else {
					itemImage2[i].sprite = memoSprite;
				}
			} else if(TitleControll.g_info_item[i] == 18) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = memosSprite;
				} else {
					itemImage2[i].sprite = memoSprite;
				}
			} else if(TitleControll.g_info_item[i] == 19) {
				if(TitleControll.g_info_selectItem == (i + 1)) {
					itemImage2[i].sprite = memosSprite;
				} else {
					itemImage2[i].sprite = memoSprite;
				}
			}
		}
	}

	// アイテムが押された
	public void itemButton() {
	}

	// アイテム1が押された
	public void item01Select() {
		// メニュー中は操作不可
		if(gameState != 0) {
			return;
		}
		// アイテムが存在しないならス押下しない
		if(TitleControll.g_info_item[0] == 0) {
			return;
		}
		// メモが押された場合
		if(TitleControll.g_info_item[0] >= 10 && TitleControll.g_info_item[0] <= 19) {
			talkImage.transform.localPosition = new Vector3(0, 0, 0);
			srfText.text = TitleControll.getItemInfo(TitleControll.g_info_item[0], 1);
			setStateTalk();
			nextButton.transform.localPosition = new Vector3(0, -120, 0);
			TitleControll.selectItem(1);
			msgItemUpdate();
			SndCvPlay("MainChar/common/common_04");
		} else {
			// 選択する
			if(TitleControll.g_info_selectItem == 1) {
				TitleControll.selectItem(0);
				msgItemUpdate();
			} else {
				TitleControll.selectItem(1);
				msgItemUpdate();
				SndSePlay("decision22");
			}
		}
	}

	// アイテム2が押された
	public void item02Select() {
		// メニュー中は操作不可
		if(gameState != 0) {
			return;
		}
		// アイテムが存在しないならス押下しない
		if(TitleControll.g_info_item[1] == 0) {
			return;
		}
		// メモが押された場合
		if(TitleControll.g_info_item[1] >= 10 && TitleControll.g_info_item[1] <= 19) {
			talkImage.transform.localPosition = new Vector3(0, 0, 0);
			srfText.text = TitleControll.getItemInfo(TitleControll.g_info_item[1], 1);
			setStateTalk();
			nextButton.transform.localPosition = new Vector3(0, -120, 0);
			TitleControll.selectItem(2);
			msgItemUpdate();
			SndCvPlay("MainChar/common/common_04");
		} else {
			// 選択する
			if(TitleControll.g_info_selectItem == 2) {
				TitleControll.selectItem(0);
				msgItemUpdate();
			} else {
				TitleControll.selectItem(2);
				msgItemUpdate();
				SndSePlay("decision22");
			}
		}
	}
	
	// アイテム3が押された
	public void item03Select() {
		// メニュー中は操作不可
		if(gameState != 0) {
			return;
		}
		// アイテムが存在しないならス押下しない
		if(TitleControll.g_info_item[2] == 0) {
			return;
		}
		// メモが押された場合
		if(TitleControll.g_info_item[2] >= 10 && TitleControll.g_info_item[2] <= 19) {
			talkImage.transform.localPosition = new Vector3(0, 0, 0);
			srfText.text = TitleControll.getItemInfo(TitleControll.g_info_item[2], 1);
			setStateTalk();
			nextButton.transform.localPosition = new Vector3(0, -120, 0);
			TitleControll.selectItem(3);
			msgItemUpdate();
			SndCvPlay("MainChar/common/common_04");
		} else {
			// 選択する
			if(TitleControll.g_info_selectItem == 3) {
				TitleControll.selectItem(0);
				msgItemUpdate();
			} else {
				TitleControll.selectItem(3);
				msgItemUpdate();
				SndSePlay("decision22");
			}
		}
	}
	
	// アイテム4が押された
	public void item04Select() {
		// メニュー中は操作不可
		if(gameState != 0) {
			return;
		}
		// アイテムが存在しないならス押下しない
		if(TitleControll.g_info_item[3] == 0) {
			return;
		}
		// メモが押された場合
		if(TitleControll.g_info_item[3] >= 10 && TitleControll.g_info_item[3] <= 19) {
			talkImage.transform.localPosition = new Vector3(0, 0, 0);
			srfText.text = TitleControll.getItemInfo(TitleControll.g_info_item[3], 1);
			setStateTalk();
			nextButton.transform.localPosition = new Vector3(0, -120, 0);
			TitleControll.selectItem(4);
			msgItemUpdate();
			SndCvPlay("MainChar/common/common_04");
		} else {
			// 選択する
			if(TitleControll.g_info_selectItem == 4) {
				TitleControll.selectItem(0);
				msgItemUpdate();
			} else {
				TitleControll.selectItem(4);
				msgItemUpdate();
				SndSePlay("decision22");
			}
		}
	}

	// アイテム5が押された
	public void item05Select() {
		// メニュー中は操作不可
		if(gameState != 0) {
			return;
		}
		// アイテムが存在しないならス押下しない
		if(TitleControll.g_info_item[4] == 0) {
			return;
		}
		// メモが押された場合
		if(TitleControll.g_info_item[4] >= 10 && TitleControll.g_info_item[4] <= 19) {
			talkImage.transform.localPosition = new Vector3(0, 0, 0);
			srfText.text = TitleControll.getItemInfo(TitleControll.g_info_item[4], 1);
			setStateTalk();
			nextButton.transform.localPosition = new Vector3(0, -120, 0);
			TitleControll.selectItem(5);
			msgItemUpdate();
			SndCvPlay("MainChar/common/common_04");
		} else {
			// 選択する
			if(TitleControll.g_info_selectItem == 5) {
				TitleControll.selectItem(0);
				msgItemUpdate();
			} else {
				TitleControll.selectItem(5);
				msgItemUpdate();
				SndSePlay("decision22");
			}
		}
	}

	// アイテム6が押された（未使用）
	public void item06Select() {
		// Unlike slots 1 to 5, this has no game-state check and does not refresh the slot images.
		// It reads g_info_item[5] and shows the item text with flag 0 when deselecting and 1 when
		// selecting; slots 7 and 8 below follow the same pattern.
		if(TitleControll.g_info_selectItem == 6) {
			TitleControll.selectItem(0);
			srfText.text = TitleControll.getItemInfo(TitleControll.g_info_item[5], 0);
		} else {
			TitleControll.selectItem(6);
			srfText.text = TitleControll.getItemInfo(TitleControll.g_info_item[5], 1);
		}
	}

	// アイテム7が押された（未使用）
	public void item07Select() {
		if(TitleControll.g_info_selectItem == 7) {
			TitleControll.selectItem(0);
			srfText.text = TitleControll.getItemInfo(TitleControll.g_info_item[6], 0);
		} else {
			TitleControll.selectItem(7);
			srfText.text = TitleControll.getItemInfo(TitleControll.g_info_item[6], 1);
		}
	}

	// アイテム8が押された（未使用）
	public void item08Select() {
		if(TitleControll.g_info_selectItem == 8) {
			TitleControll.selectItem(0);
			srfText.text = TitleControll.getItemInfo(TitleControll.g_info_item[7], 0);
		} else {
			TitleControll.selectItem(8);
			srfText.text = TitleControll.getItemInfo(TitleControll.g_info_item[7], 1);
		}
	}

	// アイテムを閉じる
	public void itemRet() {
		// Clears the menu flag and hides the talk area, but does not move any panel.
		isMenu = false;
		srfText.text = string.Empty;
		talkImage.transform.localPosition = new Vector3(5000, -5000, 0);
	}

	// システムが押された
	public void systemButton() {
		// ゲーム状態を変更しない(移動状態)
		if(gameState != 0 || isMenu) {
			return;
		}
		// メニューフラグを立てる
		isMenu = true;
		// 表示中のオブジェクトがあれば閉じる
		releaseObject();
		// メニューを開く
		systemPanel.transform.localPosition = new Vector3(0, 0, 0);
		talkImage.transform.localPosition = new Vector3(0, 0, 0);
	}
	
	// システム再開が押された
	public void systemPlay() {
		// Swaps the system panel for the play panel; playRet swaps them back.
		playPanel.transform.localPosition = new Vector3(0, 0, 0);
		systemPanel.transform.localPosition = new Vector3(5000, -5000, 0);
	}

	// システムセーブが押された
	public void systemSave() {
		// Writes the stage, the selected stage and all four settings under fixed PlayerPrefs keys.
		// Save flushes them to storage right away.
		PlayerPrefs.SetInt("Stage", TitleControll.g_info_gameStage);
		PlayerPrefs.SetInt("Select", TitleControll.g_info_selectStage);
		PlayerPrefs.SetInt("View", TitleControll.g_settei_viewSpeed);
		PlayerPrefs.SetInt("BGM", TitleControll.g_settei_bgm);
		PlayerPrefs.SetInt("SE", TitleControll.g_settei_se);
		PlayerPrefs.SetInt("CV", TitleControll.g_settei_cv);
		PlayerPrefs.Save();
		srfText.text = "\n\nセーブしました";
		SndCvPlay("SubChar/system_sis_01");
	}

	// システム視点が1(短く)が押された
	public void systemView1() {
		srfText.text = "\n\n視点移動「小」に設定しました";
		SndCvPlay("SubChar/system_sis_02");
		// "Small" stores 0, which Update maps to the default steps of 4 and 3 degrees, and Start
		// maps to lighting the first button.
		TitleControll.g_settei_viewSpeed = 0;
		view1Image.sprite = view1OnSprite;
		view2Image.sprite = view2OffSprite;
		view3Image.sprite = view3OffSprite;
	}

	// システム視点が1(通常)が押された
	public void systemView2() {
		srfText.text = "\n\n視点移動「中」に設定しました";
		SndCvPlay("SubChar/system_sis_03");
		TitleControll.g_settei_viewSpeed = 1;
		view1Image.sprite = view1OffSprite;
		view2Image.sprite = view2OnSprite;
		view3Image.sprite = view3OffSprite;
	}

	// システム視点が1(長く)が押された
	public void systemView3() {
		srfText.text = "\n\n視点移動「大」に設定しました";
		SndCvPlay("SubChar/system_sis_04");
		TitleControll.g_settei_viewSpeed = 2;
		view1Image.sprite = view1OffSprite;
		view2Image.sprite = view2OffSprite;
		view3Image.sprite = view3OnSprite;
	}

	// システムBGM ON/OFFが押された
	public void systemBgmOff() {
		// Toggles the setting and sends msgBgmOn or msgBgmOff so another component starts or stops
		// the music. The voice confirmation plays only when turning on, and only if voice is
		// enabled.
		if(TitleControll.g_settei_bgm == 1) {
			srfText.text = "\n\nBGMをOFFしました";
			TitleControll.g_settei_bgm = 0;
			bgmImage.sprite = sndOffSprite;
			SendMessage("msgBgmOff");
		} else {
			srfText.text = "\n\nBGMをONしました";
			TitleControll.g_settei_bgm = 1;
			bgmImage.sprite = sndOnSprite;
			SendMessage("msgBgmOn");
			SndCvPlay("SubChar/system_sis_05");
		}
	}
	// システムBGM ONが押された
	public void systemBgmOn() {
		// Forces the setting on with no toggle and no voice line.
		srfText.text = "\n\nBGMをONしました";
		TitleControll.g_settei_bgm = 1;
		bgmImage.sprite = sndOnSprite;
		SendMessage("msgBgmOn");
	}

	// システムSE ON/OFFが押された
	public void systemSeOff() {
		if(TitleControll.g_settei_se == 1) {
			srfText.text = "\n\nSEをOFFしました";
			TitleControll.g_settei_se = 0;
			seImage.sprite = sndOffSprite;
		} else {
			srfText.text = "\n\nSEをONしました";
			TitleControll.g_settei_se = 1;
			seImage.sprite = sndOnSprite;
			// The confirmation plays on the voice channel, so it is heard only when the voice
			// setting is also on.
			SndCvPlay("SubChar/system_sis_05");
		}
	}
	// システムSE ONが押された
	public void systemSeOn() {
		srfText.text = "\n\nSEをONしました";
		TitleControll.g_settei_se = 1;
		seImage.sprite = sndOnSprite;
	}

	// システムCV ON/OFFが押された
	public void systemCvOff() {
		if(TitleControll.g_settei_cv == 1) {
			srfText.text = "\n\nCVをOFFしました";
			TitleControll.g_settei_cv = 0;
			cvImage.sprite = sndOffSprite;
		} else {
			srfText.text = "\n\nCVをONしました";
			// The setting is set to 1 before SndCvPlay is called, so the confirmation passes that
			// method's own voice check and plays.
			TitleControll.g_settei_cv = 1;
			cvImage.sprite = sndOnSprite;
			SndCvPlay("SubChar/system_sis_05");
		}
	}
	// システムCV ONが押された
	public void systemCvOn() {
		srfText.text = "\n\nCVをONしました";
		TitleControll.g_settei_cv = 1;
		cvImage.sprite = sndOnSprite;
	}

	// システム選択へが押された
	public void systemSelect() {
		// Clears the inventory and step counter, saves only the selected stage, and releases the
		// ads before loading Scene1. OnDestroy then runs on the scene change as well.
		TitleControll.itemClear();
		TitleControll.g_info_gameStep = 0;
		PlayerPrefs.SetInt("Select", TitleControll.g_info_selectStage);
		PlayerPrefs.Save();
		endGameControll();
		SceneManager.LoadScene("Scene1");
	}

	// システム終了が押された
	public void systemEnd() {
		// Only the selected stage is saved here; the stage and the settings are saved only by
		// systemSave.
		PlayerPrefs.SetInt("Select", TitleControll.g_info_selectStage);
		PlayerPrefs.Save();
		Application.Quit();
	}

	// システムを閉じる
	public void systemRet() {
		isMenu = false;
		srfText.text = string.Empty;
		talkImage.transform.localPosition = new Vector3(5000, -5000, 0);
		// システムメニューを閉じる
		systemPanel.transform.localPosition = new Vector3(5000, -5000, 0);
	}

	public void playRet() {
		systemPanel.transform.localPosition = new Vector3(0, 0, 0);
		playPanel.transform.localPosition = new Vector3(5000, -5000, 0);
	}

	// ロード画面の表示
	public void loadShow () {
		// Starting at 1 puts the first bat frame 0.4 s after the panel appears, matching the loop
		// point Update returns to.
		loadTimer = 1f;
		loadPanel.transform.localPosition = new Vector3(0, 0, 0);
	}
	
	// カットイン画像の表示
	public void cutinIn (short kind) {
		// Only kind 2 changes the sprite; any other kind shows the panel with whatever sprite
		// cutinImage already had.
		if(kind == 2) {
			cutinImage.sprite = cutin02Sprite;
		}
		cutinPanel.transform.localPosition = new Vector3(0, 0, 0);
	}
	
	// カットイン画像の非表示
	public void cutinOut () {
		cutinPanel.transform.localPosition = new Vector3(5000, -5000, 0);
	}

	// 動画広告の最終処理
	public void OnAdVideoReward() {
		// Does nothing until the start sequence has ended.
		if(isStart) {
			return;
		}
		// Voice clips follow 3 × stage + 1, + 2 and + 3 for hints 2, 3 and 4. Example: stage 4
		// plays hint_sis_13, 14 and 15. Any stage outside 1 to 9 uses 01, 02 and 03.
		if(isAdShow == 1) {
			srfText.text = TitleControll.hint2Get(TitleControll.g_info_gameStage);
			if(TitleControll.g_info_gameStage == 1) {
				SndCvPlay("SubChar/hint_sis_04");
			} else if(TitleControll.g_info_gameStage == 2) {
				SndCvPlay("SubChar/hint_sis_07");
			} else if(TitleControll.g_info_gameStage == 3) {
				SndCvPlay("SubChar/hint_sis_10");
			} else if(TitleControll.g_info_gameStage == 4) {
				SndCvPlay("SubChar/hint_sis_13");
			} else if(TitleControll.g_info_gameStage == 5) {
				SndCvPlay("SubChar/hint_sis_16");
			} else if(TitleControll.g_info_gameStage == 6) {
				SndCvPlay("SubChar/hint_sis_19");
			} else if(TitleControll.g_info_gameStage == 7) {
				SndCvPlay("SubChar/hint_sis_22");
			} else if(TitleControll.g_info_gameStage == 8) {
				SndCvPlay("SubChar/hint_sis_25");
			} else if(TitleControll.g_info_gameStage == 9) {
				SndCvPlay("SubChar/hint_sis_28");
			} else {
				SndCvPlay("SubChar/hint_sis_01");
			}
		} else if(isAdShow == 2) {
			srfText.text = TitleControll.hint3Get(TitleControll.g_info_gameStage);
			if(TitleControll.g_info_gameStage == 1) {
				SndCvPlay("SubChar/hint_sis_05");
			} else if(TitleControll.g_info_gameStage == 2) {
				SndCvPlay("SubChar/hint_sis_08");
			} else if(TitleControll.g_info_gameStage == 3) {
				SndCvPlay("SubChar/hint_sis_11");
			} else if(TitleControll.g_info_gameStage == 4) {
				SndCvPlay("SubChar/hint_sis_14");
			} else if(TitleControll.g_info_gameStage == 5) {
				SndCvPlay("SubChar/hint_sis_17");
			} else if(TitleControll.g_info_gameStage == 6) {
				SndCvPlay("SubChar/hint_sis_20");
			} else if(TitleControll.g_info_gameStage == 7) {
				SndCvPlay("SubChar/hint_sis_23");
			} else if(TitleControll.g_info_gameStage == 8) {
				SndCvPlay("SubChar/hint_sis_26");
			} else if(TitleControll.g_info_gameStage == 9) {
				SndCvPlay("SubChar/hint_sis_29");
			} else {
				SndCvPlay("SubChar/hint_sis_02");
			}
		} else {
			srfText.text = TitleControll.hint4Get(TitleControll.g_info_gameStage);
			if(TitleControll.g_info_gameStage == 1) {
				SndCvPlay("SubChar/hint_sis_06");
			} else if(TitleControll.g_info_gameStage == 2) {
				SndCvPlay("SubChar/hint_sis_09");
			} else if(TitleControll.g_info_gameStage == 3) {
				SndCvPlay("SubChar/hint_sis_12");
			} else if(TitleControll.g_info_gameStage == 4) {
				SndCvPlay("SubChar/hint_sis_15");
			} else if(TitleControll.g_info_gameStage == 5) {
				SndCvPlay("SubChar/hint_sis_18");
			} else if(TitleControll.g_info_gameStage == 6) {
				SndCvPlay("SubChar/hint_sis_21");
			} else if(TitleControll.g_info_gameStage == 7) {
				SndCvPlay("SubChar/hint_sis_24");
			} else if(TitleControll.g_info_gameStage == 8) {
				SndCvPlay("SubChar/hint_sis_27");
			} else if(TitleControll.g_info_gameStage == 9) {
				SndCvPlay("SubChar/hint_sis_30");
			} else {
				SndCvPlay("SubChar/hint_sis_03");
			}
		}
	}

	// ゲームシーン終了処理
	public void endGameControll() {
		// Called from systemSelect before the scene load.
		adMobObj.DestoroyBanner();
		adMobObj.DestoroyInterstitial();
	}

	// SNDプレイヤーの初期設定
	public void SndCvPlay(string key) {
		// Plays nothing unless voice is set to exactly 1. The source is added to sndObject on
		// first use and reused after that, so a new line cuts off the one still playing. Clips
		// load from Resources under "Sound/".
		if(TitleControll.g_settei_cv != 1) {
			return;
		}
		if(audioSourceCv == null) {
			audioSourceCv = sndObject.AddComponent<AudioSource>();
			audioSourceCv.loop = false;
			audioSourceCv.playOnAwake = false;
		}
		audioSourceCv.clip = Resources.Load("Sound/" + key) as AudioClip;
		audioSourceCv.Play();
	}

	public void SndCvStop() {
		// Does nothing when voice is off or when no voice line has played yet.
		if(TitleControll.g_settei_cv != 1) {
			return;
		}
		if(audioSourceCv == null) {
			return;
		}
		audioSourceCv.Stop();
	}
	
	// SNDプレイヤーの初期設定
	public void SndSePlay(string key) {
		// Same lazy single-source pattern as SndCvPlay, loading from "Sound/SE/" and gated on the
		// SE setting.
		if(TitleControll.g_settei_se != 1) {
			return;
		}
		if(audioSourceSe == null) {
			audioSourceSe = sndObject.AddComponent<AudioSource>();
			audioSourceSe.loop = false;
			audioSourceSe.playOnAwake = false;
		}
		audioSourceSe.clip = Resources.Load("Sound/SE/" + key) as AudioClip;
		audioSourceSe.Play();
	}
	
	// SNDプレイヤーの初期設定２
	public void SndSe2Play(string key) {
		// A second effect source, so two effects can overlap without one cutting off the other.
		if(TitleControll.g_settei_se != 1) {
			return;
		}
		if(audioSourceSe2 == null) {
			audioSourceSe2 = sndObject.AddComponent<AudioSource>();
			audioSourceSe2.loop = false;
			audioSourceSe2.playOnAwake = false;
		}
		audioSourceSe2.clip = Resources.Load("Sound/SE/" + key) as AudioClip;
		audioSourceSe2.Play();
	}

	// 口パク吹き出し表示を開始 kind : 1.mouseNormalImage
	public void mouseMoveStart (short kind) {
		// Resetting the step matters when mouseMoveEnd stopped a cycle midway; otherwise the next
		// start would skip the immediate show on step 0. Only kind 1 starts the timer, so other
		// kinds reset the step and nothing else.
		mouseStep = 0;
		if(kind == 1) {
			mouseNormalTimer = 1f;
		}
	}

	// 口パク吹き出し表示を終了 kind : 1.mouseNormalImage
	public void mouseMoveEnd (short kind) {
		// Stops the timer, but the image keeps whichever sprite it was showing at that moment.
		if(kind == 1) {
			mouseNormalTimer = 0;
		}
	}
}
