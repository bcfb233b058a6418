/*
 * Shows a loading screen with a gift offer while a game scene, or an empty scene for returning,
 * loads in the background. Start fills the offer from gift 20 and, after one second, runs Load or
 * Return. Both coroutines set the static loadSuccend and reveal the start and back buttons.
 * ButtonMessage then either starts the run or goes back to the menu. While it waits, game time is
 * held at 0 and progress comes from ObjectBuffer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Loading : MonoBehaviour
{
    public Transform load;

    /// <summary>
    /// Static, so other code can tell whether loading has finished; it gates the start button and
    /// the Escape key.
    /// </summary>
    public static bool loadSuccend;

    public GameObject backObj;

    public GameObject startObj;

    public GameObject[] BuyObjs;

    public GameObject GiftObj;

    public UILabel buyButtonLabel;

    public UISprite[] rewardSprite;

    public UILabel[] rewardLabel;

    public UILabel costLabel;

    public UISlider progressBar;

    private float curTime;

    private float deltaTime;

    private float lastFrameTime;

    public Animation animation;

    private void Awake()
    {
        this.progressBar.sliderValue = 0f;
    }

    private IEnumerator Start()
    {
        base.StartCoroutine(this.animation.Play("idle01", false, delegate()
        {
            Debug.Log("onComplete");
        }));
        NGUITools.SetActive(this.startObj, false);
        NGUITools.SetActive(this.backObj, false);
        UIManager.UIFocus = string.Empty;
        Loading.loadSuccend = false;
        // The reward arrays are filled index by index from gift 20, so that gift needs at least as
        // many rewards as there are sprites.
        Gifts gift = GiftManager.gifts[20];
        for (int i = 0; i < this.rewardSprite.Length; i++)
        {
            this.rewardSprite[i].spriteName = gift.reward[i].id;
            this.rewardLabel[i].text = gift.reward[i].num.ToString();
        }

        this.costLabel.text = "优惠5折！[00ff00]仅需[-]" + gift.buyCost.value + "元";
        this.buyButtonLabel.text = ((GameCenter.buyButton == 1) ? gift.buyButton1 : gift.buyButton2);
        yield return new WaitForSeconds(1f);
        UIManager.isClickButton = false;
        // A level number above 9 goes back through Return instead of loading a game scene.
        if (UIManager.curLevelID + 1 > 9)
        {
            base.StartCoroutine(this.Return());
        }
        else
        {
            base.StartCoroutine(this.Load());
        }

        yield break;
    }

    private void ButtonMessage(string name)
    {
        switch (name)
        {
            case "BackButton":
                base.StartCoroutine(this.Return());
                break;
            case "StartButton":
                // Ignored until loading has finished and no other dialog holds focus; it is
                // cleared first so repeated presses act only once.
                if (UIManager.UIFocus == string.Empty && Loading.loadSuccend)
                {
                    Loading.loadSuccend = false;
                    if (UIManager.curLevelID + 1 > 9)
                    {
                        UnityEngine.Object.Destroy(base.gameObject);
                        Transform cameraTransform = GameObject.FindGameObjectWithTag("uiAnimaCameraTag").transform;
                        // Puts the menu camera back at a fixed pose before the main menu opens.
                        cameraTransform.position = new Vector3(-342.4666f, -303.0403f, -1037.841f);
                        cameraTransform.rotation = Quaternion.Euler(334.1082f, 9.640488f, 4.180994f);
                        SVUIManager.Instance.OpenDialogByName("MainMenu", string.Empty);
                    }
                    else
                    {
                        UIManager.Instance.Init();
                        Loading.loadSuccend = false;
                        SVUIManager.Instance.CloseDialog(base.gameObject, false);
                        SVUIManager.Instance.OpenDialogByName("GameRun", string.Empty);
                    }

                    // Undoes the freeze that Load applied while waiting for the buffer.
                    Time.timeScale = 1f;
                    UIManager.stopMove = false;
                }

                break;
            case "BuyButton":
                GiftManager.Instance.BuyGift(20, 6);
                break;
        }
    }

    private void Update()
    {
        this.curTime = Time.realtimeSinceStartup;
        this.deltaTime = this.curTime - this.lastFrameTime;
        this.lastFrameTime = this.curTime;
        // Real time is used so the spinner keeps turning while timeScale is 0; it stops once
        // loading has finished.
        if (!Loading.loadSuccend)
        {
            this.load.Rotate(-Vector3.forward * this.deltaTime * 500f);
        }

        this.progressBar.sliderValue = ObjectBuffer.progress;
        if (Input.GetKeyUp(KeyCode.Escape) && Loading.loadSuccend)
        {
            this.ButtonMessage("BackButton");
        }
    }

    private IEnumerator Load()
    {
        // Game mode 2 always loads scene 9; otherwise, for example, curLevelID 4 loads
        // "GameScene05".
        int level = (UIManager.curGameMode != 2) ? (UIManager.curLevelID + 1) : 9;
        AsyncOperation async = Application.LoadLevelAsync("GameScene0" + level);
        yield return async;
        // Game time is frozen until ObjectBuffer has finished; the start button later sets it back
        // to 1.
        Time.timeScale = 0f;
        while (!ObjectBuffer.initBufferEnd)
        {
            yield return null;
        }

        Loading.loadSuccend = true;
        this.BuyObjs[0].SetActive(true);
        NGUITools.SetActive(this.startObj, true);
        NGUITools.SetActive(this.backObj, true);
        NGUITools.SetActive(this.progressBar.gameObject, false);
        // Resets the shared progress so the next loading screen's bar starts empty.
        ObjectBuffer.progress = 0f;
        yield break;
    }

    private IEnumerator Return()
    {
        // Loads the "Null" scene, restores normal time and opens plane selection.
        AsyncOperation async = Application.LoadLevelAsync("Null");
        yield return async;
        Loading.loadSuccend = true;
        Time.timeScale = 1f;
        this.BuyObjs[0].SetActive(true);
        NGUITools.SetActive(this.startObj, true);
        NGUITools.SetActive(this.backObj, true);
        NGUITools.SetActive(this.progressBar.gameObject, false);
        SVUIManager.Instance.CloseDialog(base.gameObject, false);
        SVUIManager.Instance.OpenDialogByName("SelectPlane", string.Empty);
        ObjectBuffer.progress = 0f;
        yield break;
    }
}
