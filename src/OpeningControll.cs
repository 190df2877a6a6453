/*
 * Plays the story intro as five timed sections, each sliding or fading one picture panel while
 * narration text, voice clips and particle effects start at set times. sceneNo picks the section
 * and subNo the next pending step within it. timer counts seconds since the section began, and
 * both are reset at each hand-over. A hand-over also moves pos to the next panel's start point,
 * places that panel and sends the previous one off screen to (5000, -5000). After the last
 * section, or on skip, it sets the game stage to 0 and loads LoadScene, where LoadScript then
 * takes its default download path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AssetBundles;

public class OpeningControll : MonoBehaviour {

	//物語テキスト
	public Text openingText;
	public GameObject talkPanel;

	public GameObject panel1;		//紹介
	public Image image1;

	public GameObject panel2;		//事件の発生
	public Image image2;

	public GameObject panel3;		//悪霊出現
	public Image image3;

	public GameObject panel4;		//妹がさらわれた
	public Image image4;

	public GameObject panel5;		//悪霊との戦い
	public Image image5;

	public GameObject panel6;		//銃を拾う
	public Image image6;

	public GameObject panel7;		//黒背景落チバ
	public Image image7;

    public GameObject loadPanel;	//読み込みパネル
    public Image loadImage;

    public ParticleSystem ps01;	//アニメーションパーティクル（盛土）
	public ParticleSystem ps02;	//アニメーションパーティクル（箱）
	public ParticleSystem ps03;	//アニメーションパーティクル（銃）
    public ParticleSystem ps04;	//アニメーションパーティクル（雷）
	public AudioSource sndThunder;	//アニメーションSE（雷）

    //サウンドファイル
	public AudioSource sndOpening;
	public AudioSource sndStory01;
	public AudioSource sndStory02;
	public AudioSource sndStory03;
	public AudioSource sndStory04;
	public AudioSource sndStory05;
	public AudioSource sndStory06;

    //UI画像ファイル
    public Sprite blankSprite;
    public Sprite bat01Sprite;
    public Sprite bat02Sprite;
    public Sprite bat03Sprite;
    public Sprite bat04Sprite;
    public Sprite bat05Sprite;

    //シーン制御
    private short sceneNo;
	private short subNo;
	/// <summary>
	/// Seconds since the current section started; every step threshold below is compared against
	/// it.
	/// </summary>
	private float timer;

	/// <summary>
	/// Position applied to the current panel each frame. It is recomputed after being applied, so a
	/// panel trails the formula by one frame.
	/// </summary>
	private Vector3 pos;

	/// <summary>
	/// Each flag makes its particle effect start once, instead of on every frame its time window is
	/// open.
	/// </summary>
	private bool ps01st;
	private bool ps02st;
	private bool ps03st;
	private bool ps04st;

    private float loadTimer;		//経過時間計測用
    /// <summary>
    /// Set once the final scene load has been requested, so the request is not repeated on later
    /// frames.
    /// </summary>
    private bool isLoad;

    // Use this for initialization
    void Start()
    {
        TitleControll.g_info_prestg = 11;

        openingText.text = string.Empty;

		sceneNo = 0;
		subNo = 0;
		timer = 0;
        loadTimer = 0;

		// Start point of panel1's slide, matching where Start places panel1.
		pos.x = 420;
		pos.y = 600;
		pos.z = 0;

		//introPanel初期化
		panel1.transform.localPosition = new Vector3(420, 600, 0);

		//placePanel初期化
		panel2.transform.localPosition = new Vector3(5000, -5000, 0);

		//instancePanel初期化
		panel3.transform.localPosition = new Vector3(5000, -5000, 0);

        //nobitaPanel初期化
        panel4.transform.localPosition = new Vector3(5000, -5000, 0);

        //battlePanel初期化
        panel5.transform.localPosition = new Vector3(5000, -5000, 0);

        //spentPanel初期化
        panel6.transform.localPosition = new Vector3(5000, -5000, 0);

        //blackbgPanel初期化
        panel7.transform.localPosition = new Vector3(5000, -5000, 0);

        loadPanel.transform.localPosition = new Vector3(5000, -5000, 0);

		//サウンドをオープニング初期化
		if (TitleControll.g_settei_bgm == 1)
		{
			sndOpening.Play();
		}
    }

    // Update is called once per frame
    void Update()
    {
        //ロード中はストップ
        if (loadTimer > 0f)
        {
            loadTimer += Time.deltaTime;

            if (loadTimer >= 3.4)
            {
                loadImage.sprite = blankSprite;
                loadTimer = 1f;
            }
            else if (loadTimer >= 3.0)
            {
                loadImage.sprite = bat05Sprite;
            }
            else if (loadTimer >= 2.6)
            {
                loadImage.sprite = bat04Sprite;
            }
            else if (loadTimer >= 2.2)
            {
                loadImage.sprite = bat03Sprite;
            }
            else if (loadTimer >= 1.8)
            {
                loadImage.sprite = bat02Sprite;
            }
            else if (loadTimer >= 1.4)
            {
                loadImage.sprite = bat01Sprite;
            }

            return;
        }

        //易者の紹介
        if (sceneNo == 0)
		{
			panel1.transform.localPosition = pos;
			timer += Time.deltaTime;
			// Slides left at 84 units per second: x is 420 at 0 s and reaches the -420 clamp at 10
			// s.
			pos.x = (-timer * 840 / 10) + 420;
			if (pos.x < -420)
			{
				pos.x = -420;
			}

			// Each step waits for its time, acts once and advances subNo, so it is not repeated.
			if (subNo == 0)
			{
				if (timer > 1.0)
				{
					openingText.text = "「わたし」は小さいころから霊感が強く\n幽霊が見えてしまう";
					sndStory01.Play();
					subNo++;
				}
			}
			else if (subNo == 1)
			{
				if (timer > 7.0)
				{
					// The text is rebuilt in full, with each new line appended to the earlier
					// ones.
					openingText.text = "「わたし」は小さいころから霊感が強く\n幽霊が見えてしまう\n普段は面倒なので気付かないふりをして\n生活している";
					subNo++;
				}
			}
			else if (subNo == 2)
			{
                // Conditions run from the latest time down. At 9 s the effect starts; from 13 to
                // 15 s image1 fades and panel2 is shown beneath it; after 15 s the next section is
                // set up.
                if (timer > 15.0)
                {
                    sceneNo++;
                    timer = 0;
                    subNo = 0;
                    pos.x = 633.5f;
                    pos.y = 300;
                    pos.z = 0;
                    openingText.text = string.Empty;

                    panel2.transform.localPosition = new Vector3(633.5f, 300, 0);
                    panel1.transform.localPosition = new Vector3(5000, -5000, 0);
                }
                else if (timer > 13.0)
                {
                    // Alpha falls linearly from 1 at 13 s to 0 at 15 s; for example, at 14 s it is
                    // 0.5.
                    image1.color = new Color(255, 255, 255, 1 - ((timer - 13) / 2));
                    panel2.transform.localPosition = new Vector3(633.5f, 300, 0);
                }
                else if (timer > 9.0)
                {
                    if (!ps01st)
                    {
                        ps01.Play();
                        ps01st = true;
                    }
                }
            }
		}
		//事件の発生
		else if (sceneNo == 1)
		{
            panel2.transform.localPosition = pos;
            timer += Time.deltaTime;
			// 1267 / 10 gives 126.7 units per second, so x runs from 633.5 to -633.5 in 10 s.
			pos.x = (-timer * 1267 / 10) + 633.5f;
			if (pos.x < -633.5f)
			{
				pos.x = -633.5f;
			}
			if (subNo == 0)
			{
				if (timer > 1.0)
				{
					openingText.text = "ある日の夜、妹と一緒に忘れ物を取りに\n学校へ";
					sndStory02.Play();
					subNo++;
				}
			}
			else if (subNo == 1)
			{
				if (timer > 6.0)
				{
					openingText.text = "ある日の夜、妹と一緒に忘れ物を取りに\n学校へ\nすると校庭の隅に怪しい箱を発見";
					subNo++;
				}
			}
			else if (subNo == 2)
			{
				if (timer > 12.0)
				{
					openingText.text = "ある日の夜、妹と一緒に忘れ物を取りに\n学校へ\nすると校庭の隅に怪しい箱を発見\nおそるおそる開けてみると...";
					subNo++;
				}
			}
			else if (subNo == 3)
			{
                // At 13 s the box effect starts, from 15 to 17 s image2 fades over panel3, and at
                // 17 s the hand-over happens.
                if (timer > 17.0)
                {
                    sceneNo++;
                    timer = 0;
                    subNo = 0;
                    pos.x = 1806.5f;
                    pos.y = 300;
                    pos.z = 0;
                    openingText.text = string.Empty;

                    panel3.transform.localPosition = new Vector3(1806.5f, 300, 0);
                    panel2.transform.localPosition = new Vector3(5000, -5000, 0);
                }
                else if (timer > 15.0)
                {
                    image2.color = new Color(255, 255, 255, 1 - ((timer - 15) / 2));
                    panel3.transform.localPosition = new Vector3(1806.5f, 300, 0);
                }
                else if (timer > 13.0)
                {
                    if (!ps02st)
                    {
                        ps02.Play();
                        ps02st = true;
                    }
                }
            }
		}
		//悪霊出没
		else if (sceneNo == 2)
		{
            panel3.transform.localPosition = pos;
            timer += Time.deltaTime;
			// 3613 / 20 gives 180.65 units per second, so x runs from 1806.5 to -1806.5 over 20 s.
			pos.x = 1806.5f -((timer * 3613) / 20);
			if (pos.x < -1806.5f)
			{
				pos.x = -1806.5f;
			}
			if (subNo == 0)
			{
				if (timer > 2.0)
				{
					openingText.text = "中から大量の悪霊とゾンビが飛び出して\nきた！";
					sndStory03.Play();
					subNo++;
				}
			}
			else if (subNo == 1)
			{
				if (timer > 6.0)
				{
					openingText.text = "中から大量の悪霊とゾンビが飛び出して\nきた！\n悪霊たちは瞬く間に学校へとりつき";
					subNo++;
				}
			}
			else if (subNo == 2)
			{
				if (timer > 10.0)
				{
					openingText.text = "中から大量の悪霊とゾンビが飛び出して\nきた！\n悪霊たちは瞬く間に学校へとりつき\nそのうち１体はなんと妹を連れ去って\nしまった";
					subNo++;
				}
			}
			else if (subNo == 3)
			{
				// Steps 3 to 7 flash panel4 on and off every 0.2 s from 21 s, ending with it
				// shown.
				if (timer > 21.0)
				{
					sndStory04.Play();
					panel4.transform.localPosition = new Vector3(0, 0, 0);
					subNo++;
				}
			}
			else if (subNo == 4)
			{
				if (timer > 21.2)
				{
					panel4.transform.localPosition = new Vector3(5000, -5000, 0);
					subNo++;
				}
			}
			else if (subNo == 5)
			{
				if (timer > 21.4)
				{
					panel4.transform.localPosition = new Vector3(0, 0, 0);
					subNo++;
				}
			}
			else if (subNo == 6)
			{
				if (timer > 21.6)
				{
					panel4.transform.localPosition = new Vector3(5000, -5000, 0);
					subNo++;
				}
			}
			else if (subNo == 7)
			{
				if (timer > 21.8)
				{
					panel4.transform.localPosition = new Vector3(0, 0, 0);
					subNo++;
				}
			}
			else if (subNo == 8)
			{
                // After 24 s images 3 and 4 fade together over 2 s while panel5 appears. At 26 s
                // both old panels are cleared.
                if (timer > 26.0)
                {
                    sceneNo++;
                    timer = 0;
                    subNo = 0;
                    pos.x = 0;
                    pos.y = 300;
                    pos.z = 0;
                    openingText.text = string.Empty;

                    panel5.transform.localPosition = new Vector3(0, 300, 0);
                    panel3.transform.localPosition = new Vector3(5000, -5000, 0);
                    panel4.transform.localPosition = new Vector3(5000, -5000, 0);
                }
                else if (timer > 24.0)
                {
                    image3.color = new Color(255, 255, 255, 1 - ((timer - 24) / 2));
                    image4.color = new Color(255, 255, 255, 1 - ((timer - 24) / 2));
                    panel5.transform.localPosition = new Vector3(0, 300, 0);
                }
            }
		}
		//妹がさらわれた
		else if (sceneNo == 3)
		{
			// This section has no slide; panel5 stays where the previous hand-over placed it.
			timer += Time.deltaTime;
			if (subNo == 0)
			{
				if (timer > 1.0)
				{
					openingText.text = "１人ぼうぜんと取り残されたわたしが\nふと箱の中を見ると";
					sndStory05.Play();
					subNo++;
				}
			}
			else if (subNo == 1)
			{
				if (timer > 7.0)
				{
					openingText.text = "１人ぼうぜんと取り残されたわたしが\nふと箱の中を見ると\nぽつんと一丁の銃が置かれている";
					subNo++;
				}
			}
			else if (subNo == 2)
			{
                // At 10 s the gun effect starts, from 12 to 14 s image5 fades, and at 14 s the
                // hand-over happens.
                if (timer > 14.0)
                {
                    sceneNo++;
                    timer = 0;
                    subNo = 0;
                    pos.x = 120;
                    pos.y = 600;
                    pos.z = 0;
                    openingText.text = string.Empty;

                    panel6.transform.localPosition = new Vector3(120, 600, 0);
                    panel5.transform.localPosition = new Vector3(5000, -5000, 0);
                }
                else if (timer > 12.0)
                {
                    image5.color = new Color(255, 255, 255, 1 - ((timer - 12) / 2));
                    panel6.transform.localPosition = new Vector3(120, 600, 0);
                }
                else if (timer > 10.0)
                {
                    if (!ps03st)
                    {
                        ps03.Play();
                        ps03st = true;
                    }
                }
            }
		}

		//悪霊＆ゾンビとの戦いを宣言
		if (sceneNo == 4)
		{
			panel6.transform.localPosition = pos;
			timer += Time.deltaTime;
			// Drops at 100 units per second, from y 600 to the 0 clamp at 6 s.
			pos.y = 600 - ((timer * 600) / 6);
			if (pos.y < 0)
			{
				pos.y = 0;
			}
			if (subNo == 0)
			{
				if (timer > 1.0)
				{
					openingText.text = "この銃でゾンビと悪霊を倒すしかない...";
					sndStory06.Play();
					subNo++;
				}
			}
			else if (subNo == 1)
			{
				if (timer > 5.0)
				{
					openingText.text = "この銃でゾンビと悪霊を倒すしかない...\n「わたし」は妹を連れ戻すため、悪霊たちと戦うことを決めた";
					subNo++;
				}
			}
			else if (subNo == 2)
			{
                // After 15 s loadScene runs exactly once, guarded by isLoad.
                if (timer > 15.0)
                {
                    if (!isLoad)
                    {
                        loadScene();
                        isLoad = true;
                    }
                }
                else if (timer > 13.0)
                {
                    // Between 13 and 15 s the black panel fades in while the music fades out, both
                    // by (timer - 13) / 2; at 14 s alpha is 0.5 and volume is 0.5.
                    image7.color = new Color(255, 255, 255, (timer - 13) / 2);
                    panel7.transform.localPosition = new Vector3(0, 0, 0);
					sndOpening.volume = 1 - ((timer - 13) / 2);
                }
                else if (timer > 9.0)
                {
                    if (!ps04st)
                    {
                        ps04.Play();
                        ps04st = true;
						sndThunder.Play();
                    }
                }
                else if (timer > 8.0)
                {
                    // Clearing the flag between 8 and 9 s lets the thunder effect and sound play a
                    // second time at 9 s, after the first strike at 7 s.
                    ps04st = false;
                }
                else if (timer > 7.0)
                {
                    if (!ps04st)
                    {
                        ps04.Play();
                        ps04st = true;
						sndThunder.Play();
                    }
                }
            }
		}
        
	}

    /// <summary>
    /// Stage 0 falls through to LoadScript's default branch, which runs StartLoadStage1.
    /// </summary>
    private void loadScene()
    {
        TitleControll.g_info_gameStage = 0;
        loadTimer = 1f;
        loadPanel.transform.localPosition = new Vector3(0, 0, 0);

        SceneManager.LoadSceneAsync("LoadScene");
    }

    /// <summary>
    /// Button handler that jumps straight to loadScene from any point in the story, unless the
    /// loading indicator is running.
    /// </summary>
    public void skipButton()
    {
        if (loadTimer > 0f)
        {
            return;
        }

        loadScene();
    }

}
