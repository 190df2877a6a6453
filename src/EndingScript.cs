/*
 * Plays the ending one stage at a time. Update reads a timer that keeps running, adds story lines
 * at 5, 10, 13 and 20 seconds, then shows a closing message with a sound. From 25 seconds it shows
 * the buttons, fades in the final image and, if the BGM setting allows, starts music and
 * particles. A panel slides across the screen over the first 16 seconds. The share button copies
 * an image from streaming assets into the cache and hands that file to SocialConnector.
 */
using System.Collections;
using System.IO;
using SocialConnector;
using UnityEngine;
using UnityEngine.UI;

public class EndingScript : MonoBehaviour
{
    public GameObject panel;
    public Text endingText;
    public GameObject endButton;
    public GameObject shareButton;
    public GameObject finPanel;
    public Image finImage;
    public AudioSource sndEnding;
    public AudioSource sndStory07;
    public AudioSource sndShare;
    public ParticleSystem ps01;

    private short sceneNo;
    private float timer;
    private Vector3 pos;
    private bool isBgmPlay = false;
    private void Start()
    {
        // The buttons and the final panel sit far off screen until the last stage moves them into
        // view.
        endButton.transform.localPosition = new Vector3(5000, 5000, 0);
        shareButton.transform.localPosition = new Vector3(5000, 5000, 0);
        finPanel.transform.localPosition = new Vector3(5000, 5000, 0);
        endingText.text = string.Empty;
        sceneNo = 0;
        timer = 0;
        pos.x = -633.5f;
        pos.y = 300;
        pos.z = 0;
        panel.transform.localPosition = new Vector3(300, -576, 0);
        sndStory07.Play();
    }

    private void Update()
    {
        // The panel slides from -633.5 to 633.5 over 16 seconds; for example, a timer of 8 gives
        // 0, and after 16 seconds it stays at the right edge.
        pos.x = (timer * 633.5f * 2 / 16.0f) - 633.5f;
        if (pos.x> 633.5f)
        {
            pos.x = 633.5f;
        }
        panel.transform.localPosition = pos;

        if (sceneNo == 0)
        {
            timer +=  Time.deltaTime;
            endingText.text = "悪霊のボスを倒し、学校は元の姿に戻った";
            if(timer > 5)
            {
                // The timer is never reset, so each stage's limit counts the total time since the
                // ending began.
                sceneNo++;
            }
        }
        else if (sceneNo == 1)
        {
            timer += Time.deltaTime;
            endingText.text = "悪霊のボスを倒し、学校は元の姿に戻った\n「わたし」は妹との再会を心から喜んだ";
            if (timer > 10)
            {
                sceneNo++;
            }
        }
        else if (sceneNo == 2)
        {
            timer += Time.deltaTime;
            endingText.text = "悪霊のボスを倒し、学校は元の姿に戻った\n「わたし」は妹との再会を心から喜んだ\n無事で本当によかった...";
            if (timer > 13)
            {
                sceneNo++;
            }
        }
        else if (sceneNo == 3)
        {
            timer += Time.deltaTime;
            endingText.text = "悪霊のボスを倒し、学校は元の姿に戻った\n「わたし」は妹との再会を心から喜んだ\n無事で本当によかった...\n学校、そして最愛の妹は救われた";
            if (timer > 20)
            {
                sceneNo++;
            }
        }
        else if (sceneNo == 4)
        {
            // This stage lasts one frame: the sound plays once and the stage moves on without
            // adding time.
            endingText.text = "評判が良ければ、続編もリリースします\nレビュー、シェアもよろしくね";
            sndShare.Play();
            sceneNo ++;
        }
        else if (sceneNo == 5)
        {
            timer += Time.deltaTime;
            if (timer > 25)
            {
                // isBgmPlay lets this block run only once, even when BGM is off, so the music and
                // particles are not restarted every frame.
                if(false == isBgmPlay)
                {
                    if (TitleControll.g_settei_bgm == 1)
                    {
                        sndEnding.Play();
                        ps01.Play();
                    }
                    isBgmPlay = true;
                }
                endButton.transform.localPosition = new Vector3(300, -600, 0);
                shareButton.transform.localPosition = new Vector3(-100, -600, 0);
                finPanel.transform.localPosition = new Vector3(0, 0, 0);

                // The alpha rises from 0 at 25 seconds to 1 at 27; for example, a timer of 26
                // gives 0.5.
                finImage.color = new Color(255, 255, 255, (timer - 25)/ 2.0f);
            }
        }
    }

    public void PushEndButton()
    {
        Application.Quit();
    }

    public void onClickShare()
    {
        StartCoroutine(Share(string.Empty, string.Empty, Application.streamingAssetsPath + "/share.jpg"));
    }

    private IEnumerator Share(string text, string url, string streamAssetsImagePath)
    {
        WWW www = new WWW(streamAssetsImagePath);

        // Waits for the read to finish before its bytes are used.
        yield return www;

        string imagePath = Application.temporaryCachePath + "/shareimage.jpg";
        // Writes the image as a file in the cache folder, replacing any earlier copy, because the
        // share call takes a file path.
        File.WriteAllBytes(imagePath, www.bytes);

        SocialConnector.SocialConnector.Share(text, url, imagePath);
    }
}
