/*
 * Runs the title screen: Start reads saved progress and settings from PlayerPrefs into public
 * static fields that later scenes share, then requests a banner ad. Panels are shown by moving
 * them to the origin and hidden by moving them to (5000,-5000). Buttons start play by loading a
 * scene asynchronously. Once a new game begins, loadTimer turns positive, which drives the loading
 * animation in Update and makes every guarded button return early. Static helpers give per-stage
 * hints and manage an eight-slot item array, and a coroutine checks for the expansion data before
 * play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class TitleControll : MonoBehaviour {

	public GameObject selectPanel;
	public GameObject loadPanel;
	public Image stg02btn;
	public Image stg03btn;
	public Image stg04btn;
	public Image stg05btn;
	public Image stg06btn;
	public Image stg07btn;
	public Image stg08btn;
	public Image stg09btn;
	public Image stg10btn;
	public Image loadImage;
	public Sprite blankSprite;
	public Sprite bat01Sprite;
	public Sprite bat02Sprite;
	public Sprite bat03Sprite;
	public Sprite bat04Sprite;
	public Sprite bat05Sprite;
	public Sprite stg02eSprite;
	public Sprite stg03eSprite;
	public Sprite stg04eSprite;
	public Sprite stg05eSprite;
	public Sprite stg06eSprite;
	public Sprite stg07eSprite;
	public Sprite stg08eSprite;
	public Sprite stg09eSprite;
	public Sprite stg10eSprite;
	public AudioSource startSnd;
	public AudioSource selectSnd;
	public AudioSource backSnd;
	public GameObject warnPanel;
	public Text WarnText;

	Vector2 sisSize = new Vector2(563, 1032);

	/// <summary>
	/// onClickStart, onClickSelect and onClickNew do nothing while this is false; the expansion
	/// check sets it true once the main data path is found.
	/// </summary>
	bool isObbInit = true;
	string expansionFilePath = string.Empty;
	float timer;
	/// <summary>
	/// Zero means idle and any positive value means a new game is loading; only onClickNew makes it
	/// positive, and nothing here sets it back to zero.
	/// </summary>
	float loadTimer;

	/// <summary>
	/// Created in Start; onClickNew destroys its banner before leaving the scene.
	/// </summary>
	AdMobControll adMobObj;

	//ゲーム用グローバル変数
	public static int g_info_gameStage = 0;			//ステージ
	public static int g_info_gameStep = 0;				//ステップ（開始前に０に戻すように）
	public static int g_info_itemCnt = 0;					//アイテム数
	/// <summary>
	/// Holds a 1-based slot number with 0 for none, matching how getSelectItem reads it.
	/// </summary>
	public static short g_info_selectItem = 0;			//アイテム選択中
	/// <summary>
	/// Items stay packed from index 0 with g_info_itemCnt slots filled: itemAdd appends at that
	/// count and itemUse shifts later slots down, so no gaps form.
	/// </summary>
	public static int[] g_info_item = new int[8];	//アイテム状態（８こまで。０＝ないよ　１＝あるよ）
	/// <summary>
	/// Bit mask of unlocked stage buttons: 1 unlocks stage 2, 2 unlocks stage 3, and so on up to
	/// 256 for stage 10; for example, 5 (1|4) unlocks stages 2 and 4.
	/// </summary>
	public static int g_info_selectStage = 0;			//選択中
	public static int g_settei_viewSpeed = 1;			//最初から開始 １＝オフ　２＝オン
	public static int g_settei_bgm = 1;						//BGM
	public static int g_settei_se = 1;						//SE
	public static int g_settei_cv = 1;						//CV
	/// <summary>
	/// Start reads this and then resets it to 0, so a nonzero value opens the select panel only
	/// once.
	/// </summary>
	public static short g_info_prestg = 0; //前回ステージ（ゲームが始まっていればシーンを選択後ただちに遊べる）

	void Start () {
		WarnText.text = string.Empty;
		warnPanel.transform.localPosition = new Vector3(5000,-5000, 0);

		timer = 0;
		loadTimer = 0;

		//データ取得
		g_info_gameStage = PlayerPrefs.GetInt("Stage",0);
		// A missing key falls back to its default: no stages unlocked and 1 for each setting, the
		// same as the static initial values.
		g_info_selectStage = PlayerPrefs.GetInt("Select",0);
		g_settei_viewSpeed = PlayerPrefs.GetInt("View",1);
		g_settei_bgm = PlayerPrefs.GetInt("BGM",1);
		g_settei_se = PlayerPrefs.GetInt("SE",1);
		g_settei_cv = PlayerPrefs.GetInt("CV", 1);

		//ゲームが始まっていればシーンを選択後ただちに遊べる
		if (g_info_prestg == 0) {
			// Without a previous stage the select panel starts hidden; otherwise onClickSelect
			// opens it and repaints the unlocked buttons.
			selectPanel.transform.localPosition = new Vector3(5000,-5000, 0);
		} else {
			onClickSelect();
		}
		loadPanel.transform.localPosition = new Vector3(5000,-5000, 0);
		// Cleared so that a later return to the title shows the normal menu unless the value is
		// set again.
		g_info_prestg = 0;

		// A new AdMobControll is made and a banner is requested every time this scene starts.
		adMobObj = new AdMobControll();
		adMobObj.RequestBanner();
	}

	void Update() {
		// onClickNew starts the timer at 1.0. Frames change every 0.4 s: bat01 at 1.4, bat02 at
		// 1.8, and so on to bat05 at 3.0, then blank at 3.4, after which the timer jumps back to
		// 1.0. The cycle therefore repeats every 2.4 s while the next scene loads, and between 1.0
		// and 1.4 the last sprite stays shown.
		if (loadTimer > 0) {
			loadTimer += Time.deltaTime;

			if (loadTimer >= 3.4f) {
				loadImage.sprite = blankSprite;

				// Resetting to 1 instead of 0 keeps loadTimer positive, so the buttons stay locked
				// while the animation loops.
				loadTimer = 1f;

			} else if (loadTimer >= 3f) {
				loadImage.sprite = bat05Sprite;
			} else if (loadTimer >= 2.6f) {
				loadImage.sprite = bat04Sprite;
			} else if (loadTimer >= 2.2f) {
				loadImage.sprite = bat03Sprite;
			} else if (loadTimer >= 1.8f) {
				loadImage.sprite = bat02Sprite;
			} else if (loadTimer >= 1.4f) {
				loadImage.sprite = bat01Sprite;
			}

		}
	} //Update()
	

	/// <summary>
	/// Passes an empty text and URL, so only the image is shared.
	/// </summary>
	public void onClickShare(){
		StartCoroutine (Share (string.Empty, string.Empty, Application.streamingAssetsPath + "/share.jpg"));
	}

	/// <summary>
	/// The image is read through WWW because on Android a streaming-assets path points inside the
	/// package, not to a plain file. The bytes are copied to the temporary cache so the share call
	/// gets a real file path, and that copy is overwritten on every share.
	/// </summary>
	private IEnumerator Share(string text, string url, string streamAssetsImagePath)
	{
		var www = new WWW (streamAssetsImagePath);
		yield return www;
		var imagePath = Application.temporaryCachePath + "/" + "shareimage.jpg";
		System.IO.File.WriteAllBytes (imagePath, www.bytes);
		SocialConnector.SocialConnector.Share (text, url, imagePath);
	}

	/// <summary>
	/// Continues from the saved g_info_gameStage and leaves g_info_gameStep unchanged, unlike the
	/// select and new paths, which reset it to 0.
	/// </summary>
	public void onClickStart(){
		if (loadTimer > 0) return;
		if (!isObbInit) return;
		if (g_settei_se == 1) startSnd.Play();
		SceneManager.LoadSceneAsync("LoadScene");
	}

	/// <summary>
	/// Swaps the button of each unlocked stage to its stgNNeSprite; locked buttons keep the sprite
	/// set in the scene, and nothing here swaps one back.
	/// </summary>
	public void onClickSelect(){
		if (loadTimer > 0) return;
		if (!isObbInit) return;
		if (g_settei_se == 1) startSnd.Play();
		selectPanel.transform.localPosition = new Vector3(0,0, 0);
		if ((g_info_selectStage & 1 )!= 0) stg02btn.sprite = stg02eSprite;
		if ((g_info_selectStage & 2 )!= 0) stg03btn.sprite = stg03eSprite;
		if ((g_info_selectStage & 4 )!= 0) stg04btn.sprite = stg04eSprite;
		if ((g_info_selectStage & 8 )!= 0) stg05btn.sprite = stg05eSprite;
		if ((g_info_selectStage & 16 )!= 0) stg06btn.sprite = stg06eSprite;
		if ((g_info_selectStage & 32 )!= 0) stg07btn.sprite = stg07eSprite;
		if ((g_info_selectStage & 64 )!= 0) stg08btn.sprite = stg08eSprite;
		if ((g_info_selectStage & 128 )!= 0) stg09btn.sprite = stg09eSprite;
		if ((g_info_selectStage & 256 )!= 0) stg10btn.sprite = stg10eSprite;
	}
	/// <summary>
	/// Stage 1 needs no unlock bit. Each selectStageN below does nothing unless bit value 2^(N-2)
	/// is set in g_info_selectStage. Stages are stored 0-based, so button N sets g_info_gameStage
	/// to N-1 and restarts at step 0.
	/// </summary>
	public void selectStage1(){
		if (loadTimer > 0) return;
		if (g_settei_se == 1) selectSnd.Play();
		g_info_gameStage = 0;
		g_info_gameStep = 0;
		SceneManager.LoadSceneAsync("LoadScene");
	}
	public void selectStage2(){
		if (loadTimer > 0) return;
		if ((g_info_selectStage & 1 )== 0) return;
		if (g_settei_se == 1) selectSnd.Play();
		g_info_gameStage = 1;
		g_info_gameStep = 0;
		SceneManager.LoadSceneAsync("LoadScene");
	}
	public void selectStage3(){
		if (loadTimer > 0) return;
		if ((g_info_selectStage & 2 )== 0) return;
		if (g_settei_se == 1) selectSnd.Play();
		g_info_gameStage = 2;
		g_info_gameStep = 0;
		SceneManager.LoadSceneAsync("LoadScene");
	}

	public void selectStage4(){
		if (loadTimer > 0) return;
		if ((g_info_selectStage & 4 )== 0) return;
		if (g_settei_se == 1) selectSnd.Play();
		g_info_gameStage = 3;
		g_info_gameStep = 0;
		SceneManager.LoadSceneAsync("LoadScene");
	}

	public void selectStage5(){
		if (loadTimer > 0) return;
		if ((g_info_selectStage & 8 )== 0) return;
		if (g_settei_se == 1) selectSnd.Play();
		g_info_gameStage = 4;
		g_info_gameStep = 0;
		SceneManager.LoadSceneAsync("LoadScene");
	}
	public void selectStage6(){
		if (loadTimer > 0) return;
		if ((g_info_selectStage & 16 )== 0) return;
		if (g_settei_se == 1) selectSnd.Play();
		g_info_gameStage = 5;
		g_info_gameStep = 0;
		SceneManager.LoadSceneAsync("LoadScene");
	}
	public void selectStage7(){
		if (loadTimer > 0) return;
		if ((g_info_selectStage & 32 )== 0) return;
		if (g_settei_se == 1) selectSnd.Play();
		g_info_gameStage = 6;
		g_info_gameStep = 0;
		SceneManager.LoadSceneAsync("LoadScene");
	}
	public void selectStage8(){
		if (loadTimer > 0) return;
		if ((g_info_selectStage & 64 )== 0) return;
		if (g_settei_se == 1) selectSnd.Play();
		g_info_gameStage = 7;
		g_info_gameStep = 0;
		SceneManager.LoadSceneAsync("LoadScene");
	}
	public void selectStage9(){
		if (loadTimer > 0) return;
		if ((g_info_selectStage & 128 )== 0) return;
		if (g_settei_se == 1) selectSnd.Play();
		g_info_gameStage = 8;
		g_info_gameStep = 0;
		SceneManager.LoadSceneAsync("LoadScene");
	}
	public void selectStage10(){
		if (loadTimer > 0) return;
		if ((g_info_selectStage & 256 )== 0) return;
		if (g_settei_se == 1) selectSnd.Play();
		g_info_gameStage = 9;
		g_info_gameStep = 0;
		SceneManager.LoadSceneAsync("LoadScene");
	}

	public void selectRet()
	{
		if (loadTimer > 0) return;
		if (g_settei_se == 1) backSnd.Play();
		selectPanel.transform.localPosition = new Vector3(5000,-5000, 0);
	}

	// New Geneから開始
	public void onClickNew(){
		// Steps run in order: the banner is destroyed, then loadTimer is made positive and the
		// load panel is shown, so Update animates the panel and every guarded button ignores
		// further taps while OpeningScene loads.
		if (loadTimer > 0) return;
		if (!isObbInit) return;
		adMobObj.DestoroyBanner();
		if (g_settei_se == 1) startSnd.Play();
		g_info_gameStage = 0;
		g_info_gameStep = 0;
		loadTimer = 1.0f;
		loadPanel.transform.localPosition = new Vector3(0,0, 0);
		SceneManager.LoadSceneAsync("OpeningScene");
	}

	// ### ステージ攻略のヒント ###

	public static string hint1Get(int stage){
		// Stages run 0 to 9 and any other value returns an empty string; hint2Get to hint4Get
		// follow the same pattern with further hints for the same stage.
		string sRet = string.Empty;
		if (stage == 0)				sRet = "妹を探しに校内へ入りたいけど、ゾンビが邪魔ね";
		else if (stage == 1)	sRet = "教室に入りたいけど、カギがかかっているわ";
		else if (stage == 2)	sRet = "教室から出たいけど、ゾンビが邪魔ね";
		else if (stage == 3)	sRet = "トイレに閉じ込められてしまった、どこかから脱出できないかしら";
		else if (stage == 4)	sRet = "渡り廊下を通って隣の校舎に行きたいけど、カギがかかっているわ";
		else if (stage == 5)	sRet = "保健室から出たいけど、悪霊が邪魔ね";
		else if (stage == 6)	sRet = "隣の校舎に行きたいけど、カギがかかっているわ";
		else if (stage == 7)	sRet = "体育館の中に入りたいけど、カギがかかっているわ";
		else if (stage == 8)	sRet = "悪霊に効くアイテムを探しましょう";
		else if (stage == 9)	sRet = "お札を装備して悪霊を攻撃よ";

		return sRet;
	}

	public static string hint2Get(int stage){
		string sRet = string.Empty;
		if (stage == 0)				sRet = "弾丸を探してね";
		else if (stage == 1)	sRet = "ロッカーの中に4つのヒントが隠されているよ";
		else if (stage == 2)	sRet = "天井の方も探してみてね";
		else if (stage == 3)	sRet = "明るくないと見えないものがあるよ";
		else if (stage == 4)	sRet = "貼紙のヒントから数字を求めよう";
		else if (stage == 5)	sRet = "視力検査は大事だね";
		else if (stage == 6)	sRet = "上の方にもヒントがあるよ";
		else if (stage == 7)	sRet = "隠しスイッチを見つけてね";
		else if (stage == 8)	sRet = "ツートンといえばモールス信号かな";
		else if (stage == 9)	sRet = "攻撃する場所で色が違うね";

		return sRet;
	}

	public static string hint3Get(int stage){
		string sRet = string.Empty;
		if (stage == 0)				sRet = "木の周辺が怪しいなぁ";
		else if (stage == 1)	sRet = "ひらがなで考えた方が分かりやすいよ";
		else if (stage == 2)	sRet = "動物を英語になおしてみてね";
		else if (stage == 3)	sRet = "暗くないと見えないものがあるよ";
		else if (stage == 4)	sRet = "和風のポスターが多いけど、数字の順番に関係ありそうだね";
		else if (stage == 5)	sRet = "輪の切れ目の方向が数字を示唆してそうだけど…";
		else if (stage == 6)	sRet = "茂みの中にもヒントがあるよ";
		else if (stage == 7)	sRet = "隠しスイッチは色のついていないものが4つあるよ";
		else if (stage == 8)	sRet = "壁を正しい順番で調べよう、数字は単なる語呂合わせかも";
		else if (stage == 9)	sRet = "正しい順番で攻撃すると倒せるよ";

		return sRet;
	}

	public static string hint4Get(int stage){
		string sRet = string.Empty;
		if (stage == 0)				sRet = "見つけたアイテムはタップしてセットしないと使えないよ";
		else if (stage == 1)	sRet = "あ=11だよ";
		else if (stage == 2)	sRet = "豚=PIGだよ";
		else if (stage == 3)	sRet = "溶剤を特定の順番で使うとサビがとれるよ";
		else if (stage == 4)	sRet = "「あいうえお」を昔風に言ってみて";
		else if (stage == 5)	sRet = "弾丸は敵を倒す以外にも使用できるよ";
		else if (stage == 6)	sRet = "漢字の形に注目してね";
		else if (stage == 7)	sRet = "最後の隠しスイッチは下駄箱以外の場所だよ";
		else if (stage == 8)	sRet = "色ボタンをどこかで見たね、他のステージにもヒントがあるよ";
		else if (stage == 9)	sRet = "校歌を思い出して！";

		return sRet;
	}

	/// <summary>
	/// Appends at index g_info_itemCnt and drops the item without notice when all 8 slots are full;
	/// for example, with 3 items held, kind 5 goes to index 3 and the count becomes 4.
	/// </summary>
	public static void itemAdd(short kind)
	{
		if (g_info_itemCnt < 8) {
			g_info_item [g_info_itemCnt] = kind;
			g_info_itemCnt++;
		}
	}

	/// <summary>
	/// Takes a 1-based slot: 0 returns 0 for no item, 1 returns g_info_item[0], and values above 8
	/// would index past the array.
	/// </summary>
	public static int getSelectItem(int select)
	{
		int iRet = 0;
		//1オリジン
		if (select > 0) iRet = g_info_item [select-1];
		return iRet;
	}

	/// <summary>
	/// Returns the 1-based slot of the first match, or 0 when there is none. Empty slots hold 0, so
	/// searchItem(0) with 3 items held returns 4, the first free slot.
	/// </summary>
	public static int searchItem(int kind)
	{
		int iRet = 0;
		for(int index = 0 ; index < 8 ; index++){
			if (g_info_item[index] == kind) {
				iRet = index + 1;
				break;
			}
		}
		return iRet;
	}

	/// <summary>
	/// Takes a 0-based index, whereas getSelectItem and searchItem use 1-based slots. It clears the
	/// slot, shifts later slots down and zeroes the last one; for example, [3,5,7] with itemUse(1)
	/// becomes [3,7] with a count of 2. The selection is always reset.
	/// </summary>
	public static void itemUse(int num)
	{
		if (num >= 8) return;
		g_info_item [num] = 0;
		// Guarded so the count never drops below 0 when an already empty slot is used.
		if (g_info_itemCnt > 0) g_info_itemCnt--;

		for (int index = num; index < 8; index++) {
			if (index >= 7) {
				g_info_item [index] = 0;
			} else {
				g_info_item [index] = g_info_item [index + 1];
			}
		}
		g_info_selectItem = 0;

	}

	/// <summary>
	/// Returns the inventory to its starting state: every slot 0, count 0 and no selection.
	/// </summary>
	public static void itemClear()
	{
		for (int index = 0; index < 8; index++) {
			g_info_item [index] = 0;
		}
		g_info_itemCnt = 0;
		g_info_selectItem = 0;

	}

	/// <summary>
	/// Stores 0 to 8 as a 1-based slot with 0 meaning none; larger values are ignored and the
	/// previous selection is kept.
	/// </summary>
	public static void selectItem(short num)
	{
		if (num > 8) return;
		g_info_selectItem = num;
	}

	/// <summary>
	/// Returns text only when set is 1: kinds 1 to 8 name the item just set and kinds 10 to 19 show
	/// a note's text. Kind 9, kind 0, any other kind or any other set value gives an empty string.
	/// </summary>
	public static string getItemInfo(int kind, short set)
	{
		string sRet = string.Empty;
		//弾丸
		if (kind == 1 && set == 1) sRet = "弾丸をセットした";
		else if (kind == 2 && set == 1) sRet = "カギをセットした";
		else if (kind == 3 && set == 1) sRet = "お札をセットした";
		else if (kind == 4 && set == 1) sRet = "モップをセットした";
		else if (kind == 5 && set == 1) sRet = "溶剤１をセットした";
		else if (kind == 6 && set == 1) sRet = "溶剤２をセットした";
		else if (kind == 7 && set == 1) sRet = "溶剤３をセットした";
		else if (kind == 8 && set == 1) sRet = "塩をセットした";

		else if (kind == 10 && set == 1) sRet = "メモを読んだ\n春=6193";
		else if (kind == 11 && set == 1) sRet = "メモを読んだ\n夏=5143";
		else if (kind == 12 && set == 1) sRet = "メモを読んだ\n秋=1122";
		else if (kind == 13 && set == 1) sRet = "メモを読んだ\n冬=????";
		else if (kind == 14 && set == 1) sRet = "メモを読んだ\n猫=3120";
		else if (kind == 15 && set == 1) sRet = "メモを読んだ\nこうもり=????";
		else if (kind == 16 && set == 1) sRet = "メモを読んだ\n時計回りに加算";
		else if (kind == 17 && set == 1) sRet = "メモを読んだ\n0.11  0.54  0.25  0.33";
		else if (kind == 18 && set == 1) sRet = "メモを読んだ\n右下が0";
		else if (kind == 19 && set == 1) sRet = "メモを読んだ\n豊臣秀吉は????";
	
		return sRet;
	}

	/// <summary>
	/// Waits for the whole check coroutine to finish, then waits one more frame.
	/// </summary>
	private IEnumerator ObbStart() {
		yield return StartCoroutine(CheckAndDownLoadOBBCoroutine());
		yield return 0;
	}

	/// <summary>
	/// Has three outcomes: no expansion path shows a storage warning and stops; a path without the
	/// main data shows a loading message and starts FetchOBB; otherwise isObbInit becomes true.
	/// Neither warning branch changes isObbInit.
	/// </summary>
	private IEnumerator CheckAndDownLoadOBBCoroutine() {
		expansionFilePath = GooglePlayDownloader.GetExpansionFilePath();
		if (expansionFilePath == null) {
			WarnText.text = "SDカードを確認してください";
			warnPanel.transform.localPosition = new Vector3(0,0, 0);
			yield break;
		}
		string mainPath = GooglePlayDownloader.GetMainOBBPath(expansionFilePath);
		if (mainPath == null) {
			WarnText.text = "データロード中です";
			warnPanel.transform.localPosition = new Vector3(0,0, 0);
			GooglePlayDownloader.FetchOBB();
			yield break;
		}
		else {
			isObbInit = true;
		}
	}

	/// <summary>
	/// Only moves the warning panel off screen; WarnText keeps its message.
	/// </summary>
	public void PushWarnOk()
	{
		warnPanel.transform.localPosition = new Vector3(5000,-5000, 0);
	}
}
