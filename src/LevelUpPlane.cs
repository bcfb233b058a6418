/*
 * Drives the plane upgrade screen for one of four planes (indexes 0 to 3). Show reads the plane's
 * PC record, unlock flag and next-level cost, then finalize fills either the level-up panel or the
 * full-level panel and builds the plane preview. Swipes, arrow buttons and payment callbacks all
 * end in Show(curPlane), so every change in level, unlock state or selected plane redraws the
 * screen. The Continue path loads the game scene in a coroutine and switches the UI to the run
 * dialog once the object buffer reports it is ready.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelUpPlane : MonoBehaviour
{
    public GameObject planeShowPrefab;

    public GameObject[] arrowObj;

    public GameObject levelUpBtn;

    public GameObject levelupFullBtn;

    public UISprite[] upSprites;

    public UILabel label_levelupCost;

    public UISprite sprite_curLevel;

    public UISprite sprite_curLifeAdd;

    public UILabel label_curLifeAdd;

    public UISprite sprite_curGoldAdd;

    public UILabel label_curGoldAdd;

    public UISprite sprite_curScoreAdd;

    public UILabel label_curScoreAdd;

    public UISprite sprite_nextLevel;

    public UISprite sprite_nextLifeAdd;

    public UILabel label_nextLifeAdd;

    public UISprite sprite_nextGoldAdd;

    public UILabel label_nextGoldAdd;

    public UISprite sprite_nextScoreAdd;

    public UILabel label_nextScoreAdd;

    public SelectPlane selectPlane;

    public GameObject buyPlaneBtn;

    public GameObject levelUpPanel;

    public GameObject levelFullPanel;

    public UISprite[] sprite_buyIcons;

    public UILabel label_buyAmount;

    public UISprite sprite_lifeAddFull;

    public UILabel label_lifeAddFull;

    public UISprite sprite_goldAddFull;

    public UILabel label_goldAddFull;

    public UISprite sprite_scoreAddFull;

    public UILabel label_scoreAddFull;

    public GameObject continuePanel;

    public KV_Teach teach;

    public GameObject confirmFreeBtn;

    public UILabel confirmFreeLabel;

    public UILabel label_canUpAmount;

    public ButtonAction dragPlane;

    public GameObject loadPanel;

    public GameObject loadObj;

    /// <summary>
    /// Child named "bullets" under the current preview instance; updatePlaneShow empties it on
    /// every refresh.
    /// </summary>
    private Transform bulletParentPanel;

    /// <summary>
    /// Selected plane index, kept between 0 and 3 by changePlane and by which arrows finalize
    /// shows.
    /// </summary>
    private int curPlane;

    private PC curPc;

    /// <summary>
    /// Both flags and currency are recomputed by Show and are only valid after it has run.
    /// </summary>
    private bool unlock;

    private bool fulllv;

    /// <summary>
    /// Cost of the next level-up for the current plane, or null when the plane is at full level;
    /// only the non-full path reads it.
    /// </summary>
    private Currency currency;

    private KV_PlaneShow[] planeShowList;

    /// <summary>
    /// Horizontal drag distance summed since the last press; checkDrag makes sure one press
    /// switches plane at most once.
    /// </summary>
    private float dragOffset;

    private bool checkDrag;

    /// <summary>
    /// Frame timing from real time, used only to spin the loading icon.
    /// </summary>
    private float curTime;

    private float deltaTime;

    private float lastFrameTime;

    public Transform BulletParent
    {
        get
        {
            return this.bulletParentPanel;
        }
    }

    public GameObject planeShowObj { get; private set; }

    public bool isLoading { get; private set; }

    private void Start()
    {
        // These subscriptions are removed in OnDestroy, so the ButtonAction does not keep calling
        // into a destroyed panel.
        this.dragPlane.PressHandler += this.OnPressPlane;
        this.dragPlane.DragHandler += this.OnDragPlane;
        this.loadPanel.SetActive(false);
        this.isLoading = false;
    }

    private void Update()
    {
        // Uses realtimeSinceStartup rather than Time.deltaTime because load() sets timeScale to 0
        // while waiting, and the spinner must keep turning then; at 500 degrees per second, a 0.02
        // s frame turns it 10 degrees.
        this.curTime = Time.realtimeSinceStartup;
        this.deltaTime = this.curTime - this.lastFrameTime;
        this.lastFrameTime = this.curTime;
        this.loadObj.transform.Rotate(-Vector3.forward * this.deltaTime * 500f);
    }

    private void OnDestroy()
    {
        this.dragPlane.PressHandler -= this.OnPressPlane;
        this.dragPlane.DragHandler -= this.OnDragPlane;
        // Clears the global tutorial flag so a tutorial started here does not stay active after
        // the panel is gone.
        if (UIManager.IsTeach)
        {
            UIManager.IsTeach = false;
        }
    }

    /// <summary>
    /// Needs an earlier Show on a plane below full level, because it writes to currency, which Show
    /// sets and leaves null at full level. Zeroing the cost makes the cost label show the free text
    /// instead of a number.
    /// </summary>
    public void SetTeach()
    {
        if (this.teach != null)
        {
            this.teach.gameObject.SetActive(true);
            this.teach.SetTeachIndex(3);
            UIManager.IsTeach = true;
            this.currency.value = 0f;
            this.finalize();
        }
    }

    /// <summary>
    /// Rebuilds the preview from the prefab under this transform and caches its KV_PlaneShow
    /// components and bullet container, which Hide and updatePlaneShow use later.
    /// </summary>
    private void InstantiatePlaneShow()
    {
        if (this.planeShowObj != null)
        {
            UnityEngine.Object.Destroy(this.planeShowObj);
            this.planeShowObj = null;
        }

        this.planeShowObj = (GameObject)UnityEngine.Object.Instantiate(this.planeShowPrefab);
        this.planeShowObj.transform.parent = base.transform;
        this.planeShowObj.transform.localPosition = Vector3.zero;
        this.planeShowObj.transform.localScale = Vector3.one;
        this.planeShowList = this.planeShowObj.GetComponentsInChildren<KV_PlaneShow>();
        this.bulletParentPanel = this.planeShowObj.transform.FindChild("bullets");
    }

    /// <summary>
    /// Example: at pcLevel 2 the cost is attUpCosts[1]; at pcLevel 5 or above fulllv is true and
    /// currency stays null. The preview is only created the first time, and later calls reuse it.
    /// </summary>
    public void Show(int planeIndex)
    {
        this.curPlane = planeIndex;
        this.curPc = PCManager.Instance.pcList[this.curPlane];
        this.unlock = UIManager.planeUnlock[this.curPlane] == 1;
        this.fulllv = this.curPc.pcLevel >= 5;
        this.currency = ((!this.fulllv) ? this.curPc.attUpCosts[this.curPc.pcLevel - 1] : null);
        if (this.planeShowObj == null)
        {
            this.InstantiatePlaneShow();
        }

        this.finalize();
    }

    /// <summary>
    /// Asks each cached preview to remove its plane; it does nothing if no preview was ever built.
    /// </summary>
    public void Hide()
    {
        if (this.planeShowList != null)
        {
            foreach (KV_PlaneShow planeShow in this.planeShowList)
            {
                planeShow.DestoryPlane();
            }
        }
    }

    /// <summary>
    /// Fills the labels first and then shows exactly one of the two panels. The left arrow is
    /// hidden on plane 0 and the right one on plane 3.
    /// </summary>
    private void finalize()
    {
        this.selectPlane.Finalize(this.curPlane);
        this.updatePlaneShow();
        this.continuePanel.SetActive(UIManager.IsGameWin);
        if (!this.fulllv)
        {
            this.finalizeLevelup();
        }
        else
        {
            this.finalizeLevelFull();
        }

        this.levelUpPanel.SetActive(!this.fulllv);
        this.levelFullPanel.SetActive(this.fulllv);
        this.arrowObj[0].SetActive(this.curPlane > 0);
        this.arrowObj[1].SetActive(this.curPlane < 3);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount does not shrink during the loop
    /// and every old bullet is removed.
    /// </summary>
    private void updatePlaneShow()
    {
        for (int i = 0; i < this.bulletParentPanel.childCount; i++)
        {
            UnityEngine.Object.Destroy(this.bulletParentPanel.GetChild(i).gameObject);
        }

        if (this.planeShowList != null)
        {
            foreach (KV_PlaneShow planeShow in this.planeShowList)
            {
                planeShow.Setup(this.curPlane);
            }
        }
    }

    /// <summary>
    /// Each bar fills as a fraction of the stat's maximum. For example, curArmorAdd 30 with
    /// armorMax 100 gives a fillAmount of 0.3. The label shows the current value against the
    /// full-level value.
    /// </summary>
    private void finalizeLevelup()
    {
        this.sprite_curLevel.spriteName = string.Format("lv_{0}", this.curPc.pcLevel);
        this.sprite_curLevel.MakePixelPerfect();
        this.sprite_curLifeAdd.fillAmount = (float)this.curPc.curArmorAdd / (float)this.curPc.armorMax;
        this.label_curLifeAdd.text = string.Format("{0} [00ff00]/[-] {1}", this.curPc.curArmorAdd, this.curPc.armorAddFull);
        this.sprite_curGoldAdd.fillAmount = (float)this.curPc.curGoldAdd / (float)this.curPc.goldMax;
        this.label_curGoldAdd.text = string.Format("{0}% [00ff00]/[-] {1}%", this.curPc.curGoldAdd, this.curPc.goldAddFull);
        this.sprite_curScoreAdd.fillAmount = (float)this.curPc.curScoreAdd / (float)this.curPc.scoreMax;
        this.label_curScoreAdd.text = string.Format("{0}% [00ff00]/[-] {1}%", this.curPc.curScoreAdd, this.curPc.scoreAddFull);
        this.sprite_nextLevel.spriteName = string.Format("lv_{0}", this.curPc.pcLevel + 1);
        this.sprite_nextLevel.MakePixelPerfect();
        this.sprite_nextLifeAdd.fillAmount = (float)this.curPc.nextArmorAdd / (float)this.curPc.armorMax;
        this.label_nextLifeAdd.text = string.Format("{0} [00ff00]/[-] {1}", this.curPc.nextArmorAdd, this.curPc.armorAddFull);
        this.sprite_nextGoldAdd.fillAmount = (float)this.curPc.nextGoldAdd / (float)this.curPc.goldMax;
        this.label_nextGoldAdd.text = string.Format("{0}% [00ff00]/[-] {1}%", this.curPc.nextGoldAdd, this.curPc.goldAddFull);
        this.sprite_nextScoreAdd.fillAmount = (float)this.curPc.nextScoreAdd / (float)this.curPc.scoreMax;
        this.label_nextScoreAdd.text = string.Format("{0}% [00ff00]/[-] {1}%", this.curPc.nextScoreAdd, this.curPc.scoreAddFull);
        // Shows only the cost icon at showIndex (0 gold, 1 diamond, 2 rmb) and hides the rest.
        Action<int> showCostIcon = delegate(int showIndex)
        {
            for (int i = 0; i < this.upSprites.Length; i++)
            {
                this.upSprites[i].gameObject.SetActive(i == showIndex);
            }
        };
        // A zero cost shows fixed text instead of the number. If the type is none of the three,
        // the label and icons keep their previous state.
        switch (this.currency.type)
        {
            case "gold":
                this.label_levelupCost.text = ((this.currency.value != 0f) ? this.currency.value.ToString() : "免费");
                showCostIcon(0);
                break;
            case "diamond":
                this.label_levelupCost.text = ((this.currency.value != 0f) ? this.currency.value.ToString() : "免费");
                showCostIcon(1);
                break;
            case "rmb":
                this.label_levelupCost.text = ((this.currency.value != 0f) ? string.Format("{0}元", this.currency.value) : "免费");
                showCostIcon(2);
                break;
        }

        // A locked plane offers the buy button in place of the level-up buttons.
        this.buyPlaneBtn.SetActive(!this.unlock);
        NGUITools.SetActive(this.levelUpBtn, !this.fulllv && this.unlock);
        NGUITools.SetActive(this.levelupFullBtn, !this.fulllv && this.unlock);
        // Remaining levels up to the cap of 5; for example, pcLevel 2 shows "3".
        this.label_canUpAmount.text = (5 - this.curPc.pcLevel).ToString();
        if (!this.unlock)
        {
            this.finalizeBuyPanel();
        }
    }

    private void finalizeLevelFull()
    {
        this.sprite_lifeAddFull.fillAmount = (float)this.curPc.curArmorAdd / (float)this.curPc.armorMax;
        this.label_lifeAddFull.text = string.Format("{0} [00ff00]/[-] {1}", this.curPc.curArmorAdd, this.curPc.armorAddFull);
        this.sprite_goldAddFull.fillAmount = (float)this.curPc.curGoldAdd / (float)this.curPc.goldMax;
        this.label_goldAddFull.text = string.Format("{0}% [00ff00]/[-] {1}%", this.curPc.curGoldAdd, this.curPc.goldAddFull);
        this.sprite_scoreAddFull.fillAmount = (float)this.curPc.curScoreAdd / (float)this.curPc.scoreMax;
        this.label_scoreAddFull.text = string.Format("{0}% [00ff00]/[-] {1}%", this.curPc.curScoreAdd, this.curPc.scoreAddFull);
    }

    /// <summary>
    /// Same icon scheme as the level-up cost. If the type is null or unmatched, the buy label is
    /// left as it was.
    /// </summary>
    private void finalizeBuyPanel()
    {
        Action<int> showBuyIcon = delegate(int showIndex)
        {
            for (int i = 0; i < this.sprite_buyIcons.Length; i++)
            {
                this.sprite_buyIcons[i].gameObject.SetActive(i == showIndex);
            }
        };
        string type = this.curPc.buyCost.type;
        if (type != null)
        {
            if (type == "gold")
            {
                this.label_buyAmount.text = this.curPc.buyCost.value.ToString();
                showBuyIcon(0);
            }
            else if (type == "diamond")
            {
                this.label_buyAmount.text = this.curPc.buyCost.value.ToString();
                showBuyIcon(1);
            }
            else if (type == "rmb")
            {
                this.label_buyAmount.text = string.Format("{0}元", this.curPc.buyCost.value);
                showBuyIcon(2);
            }
        }
    }

    /// <summary>
    /// A locked plane is routed to a purchase, either a direct buy or a gift dialog depending on
    /// GameCenter.buyButton, and the screen refreshes only on success. An unlocked plane starts
    /// loading only when UIManager.IsGameWin is set.
    /// </summary>
    private void continueGame()
    {
        if (!this.unlock)
        {
            if (GameCenter.buyButton == 1)
            {
                this.selectPlane.BuyPlaneByIndex(this.selectPlane.gameObject, this.curPlane, delegate
                {
                    this.Show(this.curPlane);
                });
            }
            else
            {
                GiftManager.Instance.OpenGiftDialog(this.selectPlane.GetGiftIdByPlaneId(this.curPlane), 3, delegate (bool success)
                {
                    if (success)
                    {
                        this.Show(this.curPlane);
                    }
                }, null);
            }

            return;
        }

        if (UIManager.IsGameWin)
        {
            if (UIManager.IsTeach && this.teach.TeachI == 4)
            {
                this.teach.NextTeach();
            }

            base.StartCoroutine(this.load());
        }
    }

    /// <summary>
    /// Stores the chosen plane in PCManager before loading, then loads the scene for the next
    /// level; for example, curLevelID 0 loads "GameScene01".
    /// </summary>
    private IEnumerator load()
    {
        this.loadPanel.SetActive(true);
        this.isLoading = true;
        PCManager.Instance.currentPC = this.curPlane;
        AsyncOperation async = Application.LoadLevelAsync("GameScene0" + (UIManager.curLevelID + 1));
        yield return async;
        // Game time is frozen until ObjectBuffer finishes its setup. The loop still runs each
        // frame because yielding null does not depend on timeScale.
        Time.timeScale = 0f;
        while (!ObjectBuffer.initBufferEnd)
        {
            yield return null;
        }

        // The old dialogs are closed and GameRun is opened only after time is restored and
        // UIManager is initialised.
        Time.timeScale = 1f;
        UIManager.Instance.Init();
        SelectLevels.SetData();
        SVUIManager.Instance.CloseDialog(this.selectPlane.gameObject, false);
        if (GameWin.Instance)
        {
            SVUIManager.Instance.CloseDialog(GameWin.Instance.gameObject, false);
        }

        SVUIManager.Instance.OpenDialogByName("GameRun", string.Empty);
        yield break;
    }

    /// <summary>
    /// Gold and diamond costs are charged through UIManager. When that call returns true, the
    /// level-up is applied at once with no achievement and no gold.
    /// </summary>
    private void levelUpCommon()
    {
        string type = this.currency.type;
        if (type != null)
        {
            if (type == "gold")
            {
                // For curPlane 2, the numeric arguments are 15 (the cost if currency.value is 15),
                // 11, 4, 7, the next level, and 4 or 3 depending on whether the focus is
                // "selectPlane".
                if (UIManager.Instance.LessGold((int)this.currency.value, 9 + this.curPlane, 4, 9 + this.curPlane - 4, this.curPc.pcLevel + 1, UIManager.UIFocus == "selectPlane" ? 4 : 3, null, null))
                {
                    this.payCallback_LevelUpCommon(0, 0);
                }
            }
            else if (type == "diamond")
            {
                if (UIManager.Instance.LessDiamonds((int)this.currency.value, 9 + this.curPlane, 4, 9 + this.curPlane - 4, this.curPc.pcLevel + 1, UIManager.UIFocus == "selectPlane" ? 4 : 3, null, null))
                {
                    this.payCallback_LevelUpCommon(0, 0);
                }
            }
            else if (type == "rmb")
            {
                int[] array = new int[5];
                string[] array2 = new string[]
                {
                    "UpCommonGold1",
                    "UpCommonGold2",
                    "UpCommon",
                    "UpCommon"
                };
                // The names in array2 match the callback methods UpCommonGold1, UpCommonGold2 and
                // UpCommon below, and they are chosen by pcLevel - 1.
                PaymentUnityManager.Buy(array[this.curPc.pcLevel - 1], base.gameObject, array2[this.curPc.pcLevel - 1], UIManager.UIFocus == "selectPlane" ? 4 : 3);
            }
        }

        // Moves the tutorial forward whatever the outcome of the payment.
        if (UIManager.IsTeach && this.teach.TeachI == 3)
        {
            this.teach.NextTeach();
        }
    }

    /// <summary>
    /// Clamps to 0 to 3; for example, plane 3 with dir +1 stays on 3. The static
    /// SelectPlane.curPlane is updated as well, so the plane selection screen shows the same plane.
    /// </summary>
    private void changePlane(int dir)
    {
        this.curPlane += dir;
        if (this.curPlane < 0)
        {
            this.curPlane = 0;
        }
        else if (this.curPlane > 3)
        {
            this.curPlane = 3;
        }

        SelectPlane.curPlane = this.curPlane;
        this.Show(this.curPlane);
    }

    /// <summary>
    /// Every press starts a new drag measurement, whether the pointer goes down or up.
    /// </summary>
    public void OnPressPlane(bool isPressed)
    {
        this.dragOffset = 0f;
        this.checkDrag = true;
    }

    /// <summary>
    /// Swiping right past 100 units (offset &gt; 100) goes to the previous plane, and swiping left
    /// past 100 goes to the next. After that, checkDrag stays off until the next press.
    /// </summary>
    public void OnDragPlane(Vector2 delta)
    {
        if (!this.checkDrag)
        {
            return;
        }

        this.dragOffset += delta.x;
        if (this.dragOffset > 100f)
        {
            this.ButtonMessage("HintArrowsL_AddAtt");
            this.checkDrag = false;
        }
        else if (this.dragOffset < -100f)
        {
            this.ButtonMessage("HintArrowsR_AddAtt");
            this.checkDrag = false;
        }
    }

    /// <summary>
    /// Button names come from the UI objects; the swipe reuses the two arrow names.
    /// </summary>
    private void ButtonMessage(string name)
    {
        switch (name)
        {
            case "HintArrowsL_AddAtt":
                this.changePlane(-1);
                break;
            case "HintArrowsR_AddAtt":
                this.changePlane(1);
                break;
            case "Levelup":
                this.levelUpCommon();
                break;
            case "LevelupFull":
                // The string matches the payCallback_LevelUpFull method below, which takes the
                // payment result.
                PaymentUnityManager.Buy(18, base.gameObject, "payCallback_LevelUpFull", 3);
                break;
            case "Buy":
                this.selectPlane.BuyPlaneByIndex(base.gameObject, this.curPlane, null);
                break;
            case "Continue":
                this.continueGame();
                break;
            case "ConfirmFree":
                if (UIManager.IsTeach && this.teach.TeachI == 4)
                {
                    this.teach.NextTeach();
                }

                this.ConfirmFree();
                break;
        }
    }

    /// <summary>
    /// For an unlocked plane the request goes to SelectPlane, as free or paid resurgence depending
    /// on GameFail.IsResurgenceFree. For a locked plane a confirm dialog offers to buy it.
    /// </summary>
    private void ConfirmFree()
    {
        if (this.unlock)
        {
            if (GameFail.IsResurgenceFree)
            {
                this.selectPlane.ButtonMessage("ConfirmFree");
            }
            else
            {
                this.selectPlane.ButtonMessage("Resurgence");
            }
        }
        else
        {
            // Declining, or cancelling the gift dialog, switches to the best unlocked plane that
            // SelectPlane reports.
            Action cancel = delegate
            {
                this.curPlane = this.selectPlane.getUnlockBestPlane();
                this.Show(this.curPlane);
            };
            SVUIManager.Instance.OpenDialogByName("ConfirmDialog", string.Empty).GetComponent<ConfirmDialog>().Setup("提示", "当前飞机未解锁，是否购买此飞机？", "购买", delegate
            {
                if (GameCenter.buyButton == 1)
                {
                    this.selectPlane.BuyPlaneByIndex(this.selectPlane.gameObject, this.curPlane, delegate
                    {
                        this.Show(this.curPlane);
                        this.selectPlane.SetResurgenceFree(true);
                    });
                }
                else
                {
                    GiftManager.Instance.OpenGiftDialog(this.selectPlane.GetGiftIdByPlaneId(this.curPlane), 3, delegate (bool success)
                    {
                        if (success)
                        {
                            this.Show(this.curPlane);
                            this.selectPlane.SetResurgenceFree(true);
                        }
                    }, cancel);
                }
            }, cancel);
        }
    }

    /// <summary>
    /// Only a "Positive" result applies the level-up, with achievement 4 and no gold; the same
    /// holds for the next two callbacks.
    /// </summary>
    private void UpCommonGold1(string result)
    {
        if (result == "Positive")
        {
            this.payCallback_LevelUpCommon(4, 0);
        }
    }

    private void UpCommonGold2(string result)
    {
        if (result == "Positive")
        {
            this.payCallback_LevelUpCommon(4, 0);
        }
    }

    private void UpCommon(string result)
    {
        if (result == "Positive")
        {
            this.payCallback_LevelUpCommon(4, 0);
        }
    }

    /// <summary>
    /// Unlocks selectPlane.buyPlaneIndex, which may differ from curPlane. The click lock is
    /// released whatever the result.
    /// </summary>
    private void BuyPlaneCallback(string result)
    {
        if (result == "Positive")
        {
            UIManager.ChangeAchievement(4);
            UIManager.planeUnlock[this.selectPlane.buyPlaneIndex] = 1;
            UIManager.Instance.SaveData();
            SoundManager.mInstance.PlaySound(SoundManager.mInstance.upAudio, 1f, false);
            this.Show(this.curPlane);
            this.selectPlane.SetResurgenceFree(true);
        }

        UIManager.isClickButton = false;
    }

    /// <summary>
    /// Raises each of the four stats by exactly one. For example, a plane going from level 4 to 5
    /// also triggers achievement 7. Saving before Show means the redraw reads the new level.
    /// </summary>
    private void payCallback_LevelUpCommon(int addAchievement, int addGold)
    {
        UIManager.ChangeAchievement(addAchievement);
        UIManager.AddGold(addGold);
        List<PC> pcList = PCManager.Instance.pcList;
        pcList[this.curPlane].pcLevel++;
        pcList[this.curPlane].fireLevel++;
        pcList[this.curPlane].fireAtt++;
        pcList[this.curPlane].dodgeAtt++;
        SoundManager.mInstance.PlaySound(SoundManager.mInstance.upgrandAudio, 1f, false);
        if (PCManager.Instance.pcList[this.curPlane].pcLevel >= 5)
        {
            UIManager.ChangeAchievement(7);
        }

        UIManager.Instance.SaveData();
        this.Show(this.curPlane);
        this.selectPlane.SetResurgenceFree(true);
    }

    /// <summary>
    /// Sets the level to 5 and fireLevel to 4 outright, but adds 4 to fireAtt and dodgeAtt whatever
    /// the starting level.
    /// </summary>
    private void payCallback_LevelUpFull(string result)
    {
        if (result == "Positive")
        {
            UIManager.ChangeAchievement(4);
            PCManager.Instance.pcList[this.curPlane].pcLevel = 5;
            PCManager.Instance.pcList[this.curPlane].fireLevel = 4;
            List<PC> pcList = PCManager.Instance.pcList;
            pcList[this.curPlane].fireAtt += 4;
            pcList[this.curPlane].dodgeAtt += 4;
            SoundManager.mInstance.PlaySound(SoundManager.mInstance.upgrandAudio, 1f, false);
            UIManager.ChangeAchievement(7);
            UIManager.Instance.SaveData();
            this.Show(this.curPlane);
            this.selectPlane.SetResurgenceFree(true);
        }
    }
}
