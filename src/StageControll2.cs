/*
 * Runs one escape-room stage in Unity: a timed opening, taps on doors and lockers that open
 * close-up views, locker searches that give memo items, a four-digit keypad that unlocks a key,
 * and a door that ends the stage once that key is the selected item. Update plays the opening: the
 * start image fades, and on the first visit a walk-in and a dialogue line follow. A tap goes to
 * touchObject, which turns the hit collider into objectNo. selectObject then acts on that number,
 * and msgPushNext moves the dialogue on or closes the view. The keypad methods build inpNum, and
 * pushM checks it. objectNo, zoomCnt and nextEvt are shared by these methods and must be set in
 * that order. Progress is kept in TitleControll.g_info_gameStep as bit flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageControll2 : MonoBehaviour
{
	/// <summary>
	/// Shared game controller. Every sound, character expression, state change and held-item action
	/// in this stage goes through it.
	/// </summary>
	public GameControll      gcObject;
	public GameObject        mainCamera;
	/// <summary>
	/// subCamera is moved to a fixed pose in front of the tapped object for a close-up. It and
	/// subsubCamera are always switched on and off together.
	/// </summary>
	public GameObject        subCamera;
	public GameObject        subsubCamera;
	/// <summary>
	/// Panels and the next button are never deactivated. They are hidden by moving them to (5000,
	/// -5000) and shown by moving them back on screen.
	/// </summary>
	public GameObject        nextButton;
	public GameObject        door01, door02;
	/// <summary>
	/// Forty locker colliders in five banks of eight. Slots 1 to 4 are the upper row and 5 to 8 the
	/// lower row, and each maps to objectNo 3 + (bank - 1) * 8 + (slot - 1).
	/// </summary>
	public GameObject        locker01_1, locker01_2, locker01_3, locker01_4, locker01_5, locker01_6, locker01_7, locker01_8;
	public GameObject        locker02_1, locker02_2, locker02_3, locker02_4, locker02_5, locker02_6, locker02_7, locker02_8;
	public GameObject        locker03_1, locker03_2, locker03_3, locker03_4, locker03_5, locker03_6, locker03_7, locker03_8;
	public GameObject        locker04_1, locker04_2, locker04_3, locker04_4, locker04_5, locker04_6, locker04_7, locker04_8;
	public GameObject        locker05_1, locker05_2, locker05_3, locker05_4, locker05_5, locker05_6, locker05_7, locker05_8;
	/// <summary>
	/// Character placed by Start and walked across the room by Update during the first-visit
	/// opening.
	/// </summary>
	public GameObject        person01;
	/// <summary>
	/// srfText shows dialogue lines, and while the keypad is in use it also echoes the digits typed
	/// so far.
	/// </summary>
	public Text              stageText, srfText;
	public GameObject        infoPanel;
	/// <summary>
	/// Keypad panel. selectObject shows it for locker objectNo 35, and every reset path hides it.
	/// </summary>
	public GameObject        inpPanel;
	public GameObject        startPanel;
	public Image             startImage, stageImage;
	public Sprite            startSprite, stageSprite;
	public AudioSource       bgm02;

	/// <summary>
	/// The object currently in focus: 0 for none, 1 and 2 for the doors, 3 to 42 for lockers.
	/// Update also sets it to 36 for the opening dialogue, so the next press of the next button
	/// closes that dialogue through the default reset path.
	/// </summary>
	private short            objectNo;
	/// <summary>
	/// Per-object step counter. For memo lockers, 1 means the memo was just found in this view. For
	/// locker 35 it runs 0 (closed), 1 (keypad shown), 2 (code accepted), 3 (lock opened), then
	/// back to 0.
	/// </summary>
	private short            zoomCnt;
	/// <summary>
	/// Seconds since the stage started. It drives the start-panel fade and the four-second
	/// hand-off.
	/// </summary>
	private float            timer;
	/// <summary>
	/// Stays 0 until the opening walk starts at 1.0. It then grows with frame time, and it is reset
	/// to 0 once the dialogue is shown at 5.0.
	/// </summary>
	private float            noticeTimer;
	/// <summary>
	/// nextEvt steps the front-door ending: 1 after unlocking, then 2 and 3 on later next presses,
	/// and the scene load happens at 3.
	/// </summary>
	private short            timerEvt, nextEvt;
	/// <summary>
	/// Digits typed on the keypad, at most four characters.
	/// </summary>
	private string           inpNum;
	/// <summary>
	/// Counts every digit press, including presses beyond the fourth. A digit is appended only
	/// while the count is below 5.
	/// </summary>
	private short            inpKeta;

    /// <summary>
    /// Resets the stage state, places the character according to whether the opening walk will
    /// play, shows the start panel, blanks both character portraits and turns the close-up cameras
    /// off.
    /// </summary>
    void Start()
	{
		Screen.orientation = ScreenOrientation.Portrait;
		// Marks the current stage index in the shared title state. msgPushNext sets it to 2 when
		// the stage is cleared.
		TitleControll.g_info_gameStage = 1;

		stageText.text = string.Empty;
		objectNo  = 0;
		zoomCnt   = 0;
		timer     = 0.0f;
		timerEvt  = 0;
		nextEvt   = 0;
		inpNum      = string.Empty;
		inpKeta   = 0;
		srfText.text = string.Empty;
		// Hides the info panel by moving it off screen.
		infoPanel.transform.localPosition   = new Vector3(5000, -5000, 0);

		// When g_info_prestg is 1 the character starts at x = -12.24, where the walk begins.
		// Otherwise it is placed at -24.24, the point the walk ends at, so later visits skip
		// straight to the final pose.
		if(TitleControll.g_info_prestg == 1)
		{
			person01.transform.localPosition = new Vector3(-12.24f, 0.869f, 0.131f);
		}
		else
		{
			person01.transform.localPosition = new Vector3(-24.24f, 0.869f, 0.131f);
		}

		inpPanel.transform.localPosition = new Vector3(5000, -5000, 0);
		nextButton.transform.localPosition = new Vector3(5000, -5000, 0);
		// The start panel covers the screen until Update moves it away after four seconds or after
		// the walk.
		startPanel.transform.localPosition = new Vector3(0.0f, 0.0f, 0);
		startImage.sprite = startSprite;
		stageImage.sprite = stageSprite;
		gcObject.setCharaBlank();
		gcObject.setChara2Blank();
		subCamera.SetActive(false);
		subsubCamera.SetActive(false);
		// The stage music only plays when the title screen's BGM setting is 1.
		if(TitleControll.g_settei_bgm == 1)
		{
			bgm02.Play();
		}
	}

	/// <summary>
	/// Drives the opening from the running timer. Between 2 and 4 seconds the start image fades.
	/// After 4 seconds a first visit (g_info_prestg == 1) starts the walk-in, and any other visit
	/// removes the start panel and hands control to gcObject.endStart.
	/// </summary>
	void Update()
	{
		timer += Time.deltaTime;
		if(timer > 2.0f)
		{
			// The alpha falls linearly. At timer 2.5 it is 1 - 0.5 / 2 = 0.75, and it reaches 0 at
			// timer 4.0.
			startImage.color = new Color(255, 255, 255, 1.0f - (timer - 2.0f) / 2.0f);
		}
		if(timer > 4.0f)
		{
			// On a first visit the start panel stays up, and only the walk timer is started. The
			// check for 0.0 makes the start happen once, because noticeTimer is only 0.0 before
			// the walk and after it ends.
			if(TitleControll.g_info_prestg == 1)
			{
				if(noticeTimer == 0.0f) { noticeTimer = 1.0f; }
			}
			else
			{
				// Once g_info_prestg is 2, this branch is taken on every frame after the
				// four-second mark.
				startPanel.transform.localPosition = new Vector3(5000, -5000, 0);
				gcObject.endStart();
				TitleControll.g_info_prestg = 2;
			}
		}
		// Walk-in phase. On the frame the walk starts, this block also adds that frame's
		// deltaTime.
		if(noticeTimer > 0.0f)
		{
			noticeTimer += Time.deltaTime;
			if(noticeTimer <= 5.0f)
			{
				// The x position slides 3 units per second. At noticeTimer 3.0 it is -12.24 - 2 *
				// 3 = -18.24, and at 5.0 it reaches -24.24, which is the position Start uses for
				// later visits.
				person01.transform.localPosition = new Vector3(-12.24f - (noticeTimer - 1.0f) * 3.0f, 0.869f, 0.131f);
			}
			else
			{
				// After four seconds of walking, the character's line is shown with a sad
				// expression. The select and then talk states are entered, and the next button
				// appears.
				objectNo = 36;
				srfText.text = "　　　　　　りな\n　　　　　　どこにいるの";
				gcObject.SndCvPlay("MainChar/add/add_02");
				gcObject.setCharaSad();
				gcObject.setStateSelect();
				gcObject.setStateTalk();
				nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0);
				noticeTimer = 0.0f;
				// Setting g_info_prestg to 2 makes later frames take the non-first-visit branch
				// above. The walk therefore never repeats, and the start panel is removed here as
				// well.
				TitleControll.g_info_prestg = 2;

				startPanel.transform.localPosition = new Vector3(5000, -5000, 0);
				gcObject.endStart();
			}
		}
	}

    // タッチチェック
	public void touchObject()
	{
		// Casts a ray through the main camera at gcObject.touchPos and compares the first collider
		// hit with each door and locker in turn. The first match moves subCamera to that object's
		// close-up pose, switches both close-up cameras on and records objectNo.
		Camera cam = mainCamera.GetComponent<Camera>();
		Ray ray = cam.ScreenPointToRay(gcObject.touchPos);
		RaycastHit hit = new RaycastHit();
		// If nothing is hit, the method does nothing. If something is hit that matches no listed
		// object, objectNo keeps its previous value.
		if(Physics.Raycast(ray, out hit))
		{
			// The doors are viewed straight on with zero rotation, from x = -28 (objectNo 1) or x
			// = -20 (objectNo 2).
			if(hit.collider.gameObject == door01.gameObject)
			{
				subCamera.transform.position = new Vector3(-28.0f, 1.0f, -1.0f);
				subCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 1;
			}
			else if(hit.collider.gameObject == door02.gameObject)
			{
				subCamera.transform.position = new Vector3(-20.0f, 1.0f, -1.0f);
				subCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 2;
			}

			else if(hit.collider.gameObject == locker01_1.gameObject)
			{
				// Bank 1 faces along yaw -90 from x = -28.7. The slots step along z (0.4, 0.73,
				// 1.0, 1.35), with height 0.75 for the upper row and 0.35 for the lower row.
				subCamera.transform.position = new Vector3(-28.7f, 0.75f, 0.4f);
				subCamera.transform.localEulerAngles = new Vector3(0, -90.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 3;
			}
			else if(hit.collider.gameObject == locker01_2.gameObject)
			{
				subCamera.transform.position = new Vector3(-28.7f, 0.75f, 0.73f);
				subCamera.transform.localEulerAngles = new Vector3(0, -90.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 4;
			}
			else if(hit.collider.gameObject == locker01_3.gameObject)
			{
				subCamera.transform.position = new Vector3(-28.7f, 0.75f, 1.0f);
				subCamera.transform.localEulerAngles = new Vector3(0, -90.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 5;
			}
			else if(hit.collider.gameObject == locker01_4.gameObject)
			{
				subCamera.transform.position = new Vector3(-28.7f, 0.75f, 1.35f);
				subCamera.transform.localEulerAngles = new Vector3(0, -90.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 6;
			}
			else if(hit.collider.gameObject == locker01_5.gameObject)
			{
				subCamera.transform.position = new Vector3(-28.7f, 0.35f, 0.4f);
				subCamera.transform.localEulerAngles = new Vector3(0, -90.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 7;
			}
			else if(hit.collider.gameObject == locker01_6.gameObject)
			{
				subCamera.transform.position = new Vector3(-28.7f, 0.35f, 0.73f);
				subCamera.transform.localEulerAngles = new Vector3(0, -90.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 8;
			}
			else if(hit.collider.gameObject == locker01_7.gameObject)
			{
				subCamera.transform.position = new Vector3(-28.7f, 0.35f, 1.0f);
				subCamera.transform.localEulerAngles = new Vector3(0, -90.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 9;
				// Memo lockers (objectNo 9, 13, 23, 31) and the keypad locker 35 reset zoomCnt on
				// every new tap. This lets selectObject tell a fresh look apart from a repeat
				// within the same view.
				zoomCnt = 0;
			}
			else if(hit.collider.gameObject == locker01_8.gameObject)
			{
				subCamera.transform.position = new Vector3(-28.7f, 0.35f, 1.35f);
				subCamera.transform.localEulerAngles = new Vector3(0, -90.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 10;
			}

			else if(hit.collider.gameObject == locker02_1.gameObject)
			{
				// Banks 2 to 5 are viewed with yaw 180 from z = -0.48. Each slot moves 0.3 further
				// along -x, with height 0.75 for the upper row and 0.33 for the lower row. For
				// bank 2, slot 2 is at -26.8 - 0.3 = -27.1.
				subCamera.transform.position = new Vector3(-26.8f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 11;
			}
			else if(hit.collider.gameObject == locker02_2.gameObject)
			{
				subCamera.transform.position = new Vector3(-27.1f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 12;
			}
			else if(hit.collider.gameObject == locker02_3.gameObject)
			{
				subCamera.transform.position = new Vector3(-27.4f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 13;
				zoomCnt = 0;
			}
			else if(hit.collider.gameObject == locker02_4.gameObject)
			{
				subCamera.transform.position = new Vector3(-27.7f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 14;
			}
			else if(hit.collider.gameObject == locker02_5.gameObject)
			{
				subCamera.transform.position = new Vector3(-26.8f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 15;
			}
			else if(hit.collider.gameObject == locker02_6.gameObject)
			{
				subCamera.transform.position = new Vector3(-27.1f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 16;
			}
			else if(hit.collider.gameObject == locker02_7.gameObject)
			{
				subCamera.transform.position = new Vector3(-27.4f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 17;
			}
			else if(hit.collider.gameObject == locker02_8.gameObject)
			{
				subCamera.transform.position = new Vector3(-27.7f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 18;
			}

			else if(hit.collider.gameObject == locker03_1.gameObject)
			{
				// Bank 3 starts at x = -25.55, so slot 3 is at -25.55 - 0.6 = -26.15.
				subCamera.transform.position = new Vector3(-25.55f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 19;
			}
			else if(hit.collider.gameObject == locker03_2.gameObject)
			{
				subCamera.transform.position = new Vector3(-25.85f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 20;
			}
			else if(hit.collider.gameObject == locker03_3.gameObject)
			{
				subCamera.transform.position = new Vector3(-26.15f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 21;
			}
			else if(hit.collider.gameObject == locker03_4.gameObject)
			{
				subCamera.transform.position = new Vector3(-26.45f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 22;
			}
			else if(hit.collider.gameObject == locker03_5.gameObject)
			{
				subCamera.transform.position = new Vector3(-25.55f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 23;
				zoomCnt = 0;
			}
			else if(hit.collider.gameObject == locker03_6.gameObject)
			{
				subCamera.transform.position = new Vector3(-25.85f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 24;
			}
			else if(hit.collider.gameObject == locker03_7.gameObject)
			{
				subCamera.transform.position = new Vector3(-26.15f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 25;
			}
			else if(hit.collider.gameObject == locker03_8.gameObject)
			{
				subCamera.transform.position = new Vector3(-26.45f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 26;
			}

			else if(hit.collider.gameObject == locker04_1.gameObject)
			{
				// Bank 4 starts at x = -21.88.
				subCamera.transform.position = new Vector3(-21.88f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 27;
			}
			else if(hit.collider.gameObject == locker04_2.gameObject)
			{
				subCamera.transform.position = new Vector3(-22.18f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 28;
			}
			else if(hit.collider.gameObject == locker04_3.gameObject)
			{
				subCamera.transform.position = new Vector3(-22.48f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 29;
			}
			else if(hit.collider.gameObject == locker04_4.gameObject)
			{
				subCamera.transform.position = new Vector3(-22.78f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 30;
			}
			else if(hit.collider.gameObject == locker04_5.gameObject)
			{
				subCamera.transform.position = new Vector3(-21.88f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 31;
				zoomCnt = 0;
			}
			else if(hit.collider.gameObject == locker04_6.gameObject)
			{
				subCamera.transform.position = new Vector3(-22.18f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 32;
			}
			else if(hit.collider.gameObject == locker04_7.gameObject)
			{
				subCamera.transform.position = new Vector3(-22.48f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 33;
			}
			else if(hit.collider.gameObject == locker04_8.gameObject)
			{
				subCamera.transform.position = new Vector3(-22.78f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 34;
			}

			else if(hit.collider.gameObject == locker05_1.gameObject)
			{
				// Bank 5 starts at x = -20.65. Its first slot, objectNo 35 = 3 + 4 * 8 + 0, is the
				// keypad locker.
				subCamera.transform.position = new Vector3(-20.65f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 35;
				zoomCnt = 0;
			}
			else if(hit.collider.gameObject == locker05_2.gameObject)
			{
				subCamera.transform.position = new Vector3(-20.95f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 36;
			}
			else if(hit.collider.gameObject == locker05_3.gameObject)
			{
				subCamera.transform.position = new Vector3(-21.25f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 37;
			}
			else if(hit.collider.gameObject == locker05_4.gameObject)
			{
				subCamera.transform.position = new Vector3(-21.55f, 0.75f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 38;
			}
			else if(hit.collider.gameObject == locker05_5.gameObject)
			{
				subCamera.transform.position = new Vector3(-20.65f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 39;
			}
			else if(hit.collider.gameObject == locker05_6.gameObject)
			{
				subCamera.transform.position = new Vector3(-20.95f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 40;
			}
			else if(hit.collider.gameObject == locker05_7.gameObject)
			{
				subCamera.transform.position = new Vector3(-21.25f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 41;
			}
			else if(hit.collider.gameObject == locker05_8.gameObject)
			{
				subCamera.transform.position = new Vector3(-21.55f, 0.33f, -0.48f);
				subCamera.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
				subCamera.SetActive(true);
				subsubCamera.SetActive(true);
				objectNo = 42;
			}

			// The select state is entered whenever objectNo is above zero, which includes a value
			// kept from an earlier tap.
			if(objectNo > 0)
			{
				gcObject.setStateSelect();
			}
		}
	}

    // 対象で選択
	public void selectObject()
	{
		// パネルは正面ドア
		if(objectNo == 1)
		{
			// selectObject acts on the object chosen by the last touchObject. The front door opens
			// only when the selected item id is 2, the key that locker 35 gives out, and nextEvt =
			// 1 hands the rest of the sequence to msgPushNext.
			if(TitleControll.getSelectItem(TitleControll.g_info_selectItem) == 2)
			{
				gcObject.startAnim();
				srfText.text = "カギを開けた";
				gcObject.SndCvPlay("MainChar/common/common_02");
				nextEvt = 1;
			}
			else
			{
				// Without the key, a locked-door line plays and the door state does not change.
				srfText.text = "　　　　　　カギがかかっていて\n　　　　　　開かないわ";
				gcObject.SndCvPlay("MainChar/stage2/stg02_01");
				gcObject.setCharaSad();
			}
		}

		// パネルは後ろドア
		else if(objectNo == 2)
		{
			srfText.text = "　　　　　　カギがかかっていて\n　　　　　　開かないわ";
			gcObject.SndCvPlay("MainChar/stage2/stg02_01");
			gcObject.setCharaSad();
		}

		// パネルはロッカー
		else if(objectNo == 3)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			// For an empty locker, mouseMoveStart(1) is called and the close-up camera is pulled
			// back from the locker face. For bank 1 it moves from x = -28.7 to -29.0, and for the
			// other banks from z = -0.48 to -0.8.
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-29.0f, 0.75f, 0.4f);
		}
		else if(objectNo == 4)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-29.0f, 0.75f, 0.73f);
		}
		else if(objectNo == 5)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-29.0f, 0.75f, 1.0f);
		}
		else if(objectNo == 6)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-29.0f, 0.75f, 1.35f);
		}
		else if(objectNo == 7)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-29.0f, 0.35f, 0.4f);
		}
		else if(objectNo == 8)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-29.0f, 0.35f, 0.73f);
		}
		else if(objectNo == 9)
		{
			// Memo locker. Bit 0x01 of g_info_gameStep records that its memo was taken, and
			// lockers 13, 23 and 31 use bits 0x02, 0x04 and 0x08 in the same way.
			if((TitleControll.g_info_gameStep & 0x01) == 0)
			{
				gcObject.SndSePlay("warn");
				subCamera.transform.position = new Vector3(-29.0f, 0.35f, 1.0f);
				gcObject.setObject(10);
				srfText.text = "　　　　　　メモを見つけた";
				gcObject.SndCvPlay("MainChar/common/common_01");
				gcObject.setCharaJoy();
				// The memo becomes inventory item 10. msgItemUpdate is sent through SendMessage to
				// components on this same GameObject so they can refresh their display of the
				// items.
				TitleControll.itemAdd(10);
				SendMessage("msgItemUpdate");
				TitleControll.g_info_gameStep |= 0x01;
				// zoomCnt = 1 stops the else branch from showing the empty-locker line when the
				// same view is selected again. A new tap on the locker resets it to 0.
				zoomCnt = 1;
			}
			else if(zoomCnt == 0)
			{
				srfText.text = "　　　　　　何もないわね";
				gcObject.SndCvPlay("MainChar/stage2/stg02_02");
				gcObject.setCharaNormal();
				subCamera.transform.position = new Vector3(-29.0f, 0.35f, 1.0f);
			}
		}
		else if(objectNo == 10)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-29.0f, 0.35f, 1.35f);
		}
		else if(objectNo == 11)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-26.8f, 0.75f, -0.8f);
		}
		else if(objectNo == 12)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-27.1f, 0.75f, -0.8f);
		}
		else if(objectNo == 13)
		{
			if((TitleControll.g_info_gameStep & 0x02) == 0)
			{
				gcObject.SndSePlay("warn");
				subCamera.transform.position = new Vector3(-27.4f, 0.75f, -0.8f);
				gcObject.setObject(11);
				srfText.text = "　　　　　　メモを見つけた";
				gcObject.SndCvPlay("MainChar/common/common_01");
				gcObject.setCharaJoy();
				TitleControll.itemAdd(11);
				SendMessage("msgItemUpdate");
				TitleControll.g_info_gameStep |= 0x02;
				zoomCnt = 1;
			}
			else if(zoomCnt == 0)
			{
				srfText.text = "　　　　　　何もないわね";
				gcObject.SndCvPlay("MainChar/stage2/stg02_02");
				gcObject.setCharaNormal();
				gcObject.mouseMoveStart(1);
				subCamera.transform.position = new Vector3(-27.4f, 0.75f, -0.8f);
			}
		}
		else if(objectNo == 14)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-27.7f, 0.75f, -0.8f);
		}
		else if(objectNo == 15)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-26.8f, 0.33f, -0.8f);
		}
		else if(objectNo == 16)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-27.1f, 0.33f, -0.8f);
		}
		else if(objectNo == 17)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-27.4f, 0.33f, -0.8f);
		}
		else if(objectNo == 18)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-27.7f, 0.33f, -0.8f);
		}
		else if(objectNo == 19)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-25.55f, 0.75f, -0.8f);
		}
		else if(objectNo == 20)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-25.85f, 0.75f, -0.8f);
		}
		else if(objectNo == 21)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-26.15f, 0.75f, -0.8f);
		}
		else if(objectNo == 22)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-26.45f, 0.75f, -0.8f);
		}
		else if(objectNo == 23)
		{
			if((TitleControll.g_info_gameStep & 0x04) == 0)
			{
				gcObject.SndSePlay("warn");
				subCamera.transform.position = new Vector3(-25.55f, 0.33f, -0.8f);
				gcObject.setObject(12);
				srfText.text = "　　　　　　メモを見つけた";
				gcObject.SndCvPlay("MainChar/common/common_01");
				gcObject.setCharaJoy();
				TitleControll.itemAdd(12);
				SendMessage("msgItemUpdate");
				TitleControll.g_info_gameStep |= 0x04;
				zoomCnt = 1;
			}
			else if(zoomCnt == 0)
			{
				srfText.text = "　　　　　　何もないわね";
				gcObject.SndCvPlay("MainChar/stage2/stg02_02");
				gcObject.setCharaNormal();
				gcObject.mouseMoveStart(1);
				subCamera.transform.position = new Vector3(-25.55f, 0.33f, -0.8f);
			}
		}
		else if(objectNo == 24)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-25.85f, 0.33f, -0.8f);
		}
		else if(objectNo == 25)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-26.15f, 0.33f, -0.8f);
		}
		else if(objectNo == 26)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-26.45f, 0.33f, -0.8f);
		}
		else if(objectNo == 27)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-21.88f, 0.75f, -0.8f);
		}
		else if(objectNo == 28)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-22.18f, 0.75f, -0.8f);
		}
		else if(objectNo == 29)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-22.48f, 0.75f, -0.8f);
		}
		else if(objectNo == 30)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-22.78f, 0.75f, -0.8f);
		}
		else if(objectNo == 31)
		{
			if((TitleControll.g_info_gameStep & 0x08) == 0)
			{
				gcObject.SndSePlay("warn");
				subCamera.transform.position = new Vector3(-21.88f, 0.33f, -0.8f);
				gcObject.setObject(13);
				srfText.text = "　　　　　　メモを見つけた";
				gcObject.SndCvPlay("MainChar/common/common_01");
				gcObject.setCharaJoy();
				TitleControll.itemAdd(13);
				SendMessage("msgItemUpdate");
				TitleControll.g_info_gameStep |= 0x08;
				zoomCnt = 1;
			}
			else if(zoomCnt == 0)
			{
				srfText.text = "　　　　　　何もないわね";
				gcObject.SndCvPlay("MainChar/stage2/stg02_02");
				gcObject.setCharaNormal();
				gcObject.mouseMoveStart(1);
				subCamera.transform.position = new Vector3(-21.88f, 0.33f, -0.8f);
			}
		}
		else if(objectNo == 32)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-22.18f, 0.33f, -0.8f);
		}
		else if(objectNo == 33)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-22.48f, 0.33f, -0.8f);
		}
		else if(objectNo == 34)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-22.78f, 0.33f, -0.8f);
		}
		else if(objectNo == 35)
		{
            // The password hint is shown only while g_info_gameStep is exactly 0. Once any flag is
            // set, including a memo bit or the key bit 0x20, the keypad is offered instead.
            if(TitleControll.g_info_gameStep == 0)
            {
                srfText.text = "　　　　　　パスワード？\n　　　　　　何かヒントはないかしら";
				gcObject.SndCvPlay("MainChar/common/common_03");
				gcObject.setCharaNotice();
            }
			else if((TitleControll.g_info_gameStep & 0x10) == 0)
			{
				// zoomCnt == 0 keeps a repeat selection from reopening the keypad while it is
				// already up.
				if(zoomCnt == 0)
				{
					gcObject.SndSePlay("warn");
					zoomCnt = 1;
					srfText.text = "パスワードでロックされている\n4桁の数値を入力するみたいね\n（M:確定　C:クリア）";
					// Moving the panel on screen is what makes the keypad usable. The push methods
					// themselves do not check objectNo.
					inpPanel.transform.localPosition = new Vector3(0.0f, 210.0f, 0);
				}
			}
		}
		else if(objectNo == 36)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-20.95f, 0.75f, -0.8f);
		}
		else if(objectNo == 37)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-21.25f, 0.75f, -0.8f);
		}
		else if(objectNo == 38)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-21.55f, 0.75f, -0.8f);
		}
		else if(objectNo == 39)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-20.65f, 0.33f, -0.8f);
		}
		else if(objectNo == 40)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-20.95f, 0.33f, -0.8f);
		}
		else if(objectNo == 41)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-21.25f, 0.33f, -0.8f);
		}
		else if(objectNo == 42)
		{
			srfText.text = "　　　　　　何もないわね";
			gcObject.SndCvPlay("MainChar/stage2/stg02_02");
			gcObject.setCharaNormal();
			gcObject.mouseMoveStart(1);
			subCamera.transform.position = new Vector3(-21.55f, 0.33f, -0.8f);
		}

		// Every branch ends in the talk state with the next button shown. This also happens when
		// objectNo matches no case.
		gcObject.setStateTalk();
		nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0);
	}

    // メッセージ送る
	public void msgPushNext()
	{
		// flag is set for any case that has no further dialogue step. At the end, it runs the
		// close-up reset.
		bool flag = false;
		if(objectNo == 1)
		{
			// Front-door ending sequence: 1 plays the clear sound and the unlocked line, 2 shows
			// the follow-up line, 3 leaves the stage. Any other value closes the view.
			if(nextEvt == 1)
			{
				// The inventory is emptied before the follow-up lines, and msgItemUpdate refreshes
				// its display.
				TitleControll.itemClear();
				SendMessage("msgItemUpdate");
				bgm02.Stop();
				gcObject.SndSePlay("clear");
				srfText.text = "カギが開いたわ";
				gcObject.SndCvPlay("MainChar/add/add_01");
				gcObject.setChara2Joy();
				nextEvt = 2;
			}
			else if(nextEvt == 2)
			{
				srfText.text = "これで教室に入れるわ";
				gcObject.SndCvPlay("MainChar/stage2/stg02_03");
				gcObject.setChara2Joy();
				nextEvt = 3;
			}
			else if(nextEvt == 3)
			{
				// Advances the shared progress: stage index 2, progress bits cleared, and bit 2
				// added to the stage-select mask.
				gcObject.SndCvStop();
				TitleControll.itemClear();
				TitleControll.g_info_gameStage = 2;
				TitleControll.g_info_gameStep = 0;
				TitleControll.g_info_selectStage |= 2;
				gcObject.endAnim();
				nextButton.transform.localPosition = new Vector3(5000, -5000, 0);
				// The stage-select mask is written to PlayerPrefs key "Select" and saved to disk
				// before the scene changes, so the unlock survives a restart.
				PlayerPrefs.SetInt("Select", TitleControll.g_info_selectStage);
				PlayerPrefs.Save();
				gcObject.endGameControll();
				// gcObject is told to end first, then the async load of "LoadScene" starts. The
				// stage is left behind when that load completes.
				SceneManager.LoadSceneAsync("LoadScene");
			}
			else
			{
				flag = true;
			}
		}
		else if(objectNo == 35)
		{
			// zoomCnt 2 is only reached through pushM accepting the code. The keypad is hidden
			// here, and zoomCnt becomes 3 for the next press.
			if(zoomCnt == 2)
			{
				srfText.text = "これで開けるわね";
				gcObject.SndCvPlay("MainChar/common/common_06");
				inpPanel.transform.localPosition = new Vector3(5000, -5000, 0);
				nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0);
				zoomCnt = 3;
			}
			else if(zoomCnt == 3)
			{
				// Bit 0x20 marks the key as taken. The first time through, it adds item 2, the one
				// the front door checks for, and shows it. Later openings only show the
				// empty-locker line.
				if((TitleControll.g_info_gameStep & 0x20) == 0)
				{
					gcObject.SndSePlay("item");
					srfText.text = "　　　　　　カギを見つけた";
					gcObject.SndCvPlay("MainChar/common/common_01");
					gcObject.setCharaJoy();
					gcObject.setObject(2);
					subCamera.transform.position = new Vector3(-20.65f, 0.75f, -0.8f);
					TitleControll.itemAdd(2);
					SendMessage("msgItemUpdate");
					// Masking with 0xFFEF clears bit 0x10 and keeps the other low 16 bits. With a
					// step value of 0x1F, for example, the result is 0x0F, and OR-ing 0x20 gives
					// 0x2F.
					TitleControll.g_info_gameStep &= 0xFFEF;
					TitleControll.g_info_gameStep |= 0x0020;
					zoomCnt = 0;
				}
				else
				{
					srfText.text = "　　　　　　何もないわね";
					gcObject.SndCvPlay("MainChar/stage2/stg02_02");
					gcObject.setCharaNormal();
					gcObject.mouseMoveStart(1);
					subCamera.transform.position = new Vector3(-20.65f, 0.75f, -0.8f);
					zoomCnt = 0;
				}
			}
			else
			{
				flag = true;
			}
		}
		else
		{
			flag = true;
		}

		// Full close: the held object is released, the portrait blanked, the close-up cameras
		// switched off, focus and keypad input cleared, the per-view code bit 0x10 dropped, and
		// the next button hidden.
		if(flag == true)
		{
			gcObject.releaseObject();
			gcObject.setCharaBlank();
			subCamera.SetActive(false);
			subsubCamera.SetActive(false);
			srfText.text = string.Empty;
			objectNo  = 0;
			inpPanel.transform.localPosition = new Vector3(5000, -5000, 0);
			inpKeta   = 0;
			inpNum    = string.Empty;
			TitleControll.g_info_gameStep &= 0xFFEF;
			nextButton.transform.localPosition = new Vector3(5000, -5000, 0);
		}
	}

    // 詳細画面解除
	public void removeObject()
	{
		// Leaves the close-up with the same reset as msgPushNext's close path. It does not blank
		// the character portrait or hide the next button.
		gcObject.releaseObject();
		subCamera.SetActive(false);
		subsubCamera.SetActive(false);
		srfText.text = string.Empty;
		objectNo  = 0;
		inpPanel.transform.localPosition = new Vector3(5000, -5000, 0);
		inpKeta   = 0;
		inpNum    = string.Empty;
		TitleControll.g_info_gameStep &= 0xFFEF;
	}

    // [1]
	public void push1()
	{
		// Each digit method increments inpKeta first and appends only while it is below 5, so at
		// most four digits are kept. A fifth press raises inpKeta to 5 and leaves inpNum
		// unchanged, but the current text is still shown and the key sound still plays.
		++inpKeta;
		if(inpKeta < 5)
		{
			inpNum += "1";
		}
		// The display is refreshed on every press, so the digits replace whatever message srfText
		// showed before.
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

    // [2]
	public void push2()
	{
		// Same pattern as push1, appending "2". After "12", a press gives inpKeta 3 and inpNum
		// "122".
		++inpKeta;
		if(inpKeta < 5)
		{
			inpNum += "2";
		}
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

    // [3]
	public void push3()
	{
		// Same pattern as push1, appending "3".
		++inpKeta;
		if(inpKeta < 5)
		{
			inpNum += "3";
		}
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

    // [4]
	public void push4()
	{
		// Same pattern as push1, appending "4".
		++inpKeta;
		if(inpKeta < 5)
		{
			inpNum += "4";
		}
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

    // [5]
	public void push5()
	{
		// Same pattern as push1, appending "5".
		++inpKeta;
		if(inpKeta < 5)
		{
			inpNum += "5";
		}
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

    // [6]
	public void push6()
	{
		// Same pattern as push1, appending "6".
		++inpKeta;
		if(inpKeta < 5)
		{
			inpNum += "6";
		}
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

    // [7]
	public void push7()
	{
		// Same pattern as push1, appending "7".
		++inpKeta;
		if(inpKeta < 5)
		{
			inpNum += "7";
		}
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

    // [8]
	public void push8()
	{
		// Same pattern as push1, appending "8".
		++inpKeta;
		if(inpKeta < 5)
		{
			inpNum += "8";
		}
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

    // [9]
	public void push9()
	{
		// Same pattern as push1, appending "9".
		++inpKeta;
		if(inpKeta < 5)
		{
			inpNum += "9";
		}
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

    // [0]
	public void push0()
	{
		// Same pattern as push1, appending "0". Leading zeros are kept, because inpNum is compared
		// as text.
		++inpKeta;
		if(inpKeta < 5)
		{
			inpNum += "0";
		}
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

    // [M]
	public void pushM()
	{
		// Confirms the entry by exact string comparison, so a partial entry never matches. On a
		// match, zoomCnt = 2 and bit 0x10 are set, and the next button lets msgPushNext open the
		// lock.
		if(inpNum == "6383")
		{
			zoomCnt  = 2;
			srfText.text = "ロックが解除された";
			TitleControll.g_info_gameStep |= 0x0010;
			nextButton.transform.localPosition = new Vector3(0.0f, -120.0f, 0);
			gcObject.SndSePlay("correct");
		}
		else
		{
			// On a mismatch the error line and sounds play, and zoomCnt stays at 1, so the keypad
			// remains open for another try.
			srfText.text = "間違い";
			gcObject.SndCvPlay("MainChar/common/common_05");
			gcObject.SndSePlay("blip");
		}
		// The input is cleared after either outcome, but srfText keeps the result message until
		// the next key press.
		inpKeta  = 0;
		inpNum   = string.Empty;
	}

    // [C]
	public void pushC()
	{
		// Clears the entry and the displayed digits without touching zoomCnt or the progress
		// flags.
		inpKeta  = 0;
		inpNum   = string.Empty;
		srfText.text = inpNum;
		gcObject.SndSePlay("push");
	}

	// BGM Stop
	public void msgBgmOff()
	{
		// Stops the stage music on request.
		bgm02.Stop();
	}

	// BGM Restart
	public void msgBgmOn()
	{
		// Starts the stage music again. After Stop, the clip plays from its beginning.
		bgm02.Play();
	}
}
