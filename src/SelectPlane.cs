/*
 * Drives the plane selection and upgrade screen. It shows one entry of PCManager.Instance.pcList
 * at a time and lets the player step through them with arrow buttons, tabs or a horizontal drag.
 * Every button goes through ButtonMessage. Finalize rebuilds labels, stat bars, the buy or
 * level-up panel and a UI-layer copy of the plane model for the plane whose index is held in the
 * static curPlane. Locked planes go through BuyPlaneByIndex, which charges gold or diamonds or
 * calls the payment service, and gets its answer through a BuyPlaneCallback message that unlocks
 * the plane, saves and runs a stored continuation. After a win or loss the screen opens on the
 * upgrade panel, and it also handles returning, restarting and paid or free revival.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Random = UnityEngine.Random;

/// <summary>
/// Instance and curPlane are static, so the chosen plane index outlives this object between
/// openings of the dialog; Instance is set in Start and cleared in OnDestroy.
/// </summary>
[Serializable]
public class SelectPlane : MonoBehaviour
{
    public UILabel label_coin;
    public UILabel label_diamond;
    public UISprite sprite_planeName;
    public UILabel label_mode;
    public UISprite sprite_grade;
    public UISprite sprite_planeLevel;
    /// <summary>
    /// One tab per plane, indexed like pcList. Each tab's Selected event sets curPlane and
    /// refreshes, and changeTab lights the tab whose index equals curPlane.
    /// </summary>
    public SVTab[] selectPlaneTabs;

    /// <summary>
    /// Each stat pairs a fill sprite (current bonus over that stat's max) with a label of current
    /// over full value; Finalize writes all three pairs.
    /// </summary>
    public UISprite sprite_lifeAdd;
    public UILabel label_lifeAdd;
    public UISprite sprite_goldAdd;
    public UILabel label_goldAdd;
    public UISprite sprite_scoreAdd;
    public UILabel label_scoreAdd;

    /// <summary>
    /// Index 0 is the left arrow, shown when curPlane &gt; 0; index 1 is the right arrow, shown
    /// when curPlane &lt; 3, matching the fixed range 0 to 3 the arrow buttons step through.
    /// </summary>
    public GameObject[] arrowObjs;
    public TweenPosition[] arrowTweens;
    public GameObject confirmAni_Down;
    public GameObject confirmAni_Up;
    public GameObject confirmAni_Shu;
    public GameObject confirmAni_Dixia;

    public GameObject giftObj;

    public Transform planeContainer;
    /// <summary>
    /// attPanel toggles both tweens together to swap the selection panel and the upgrade panel; the
    /// black sprite and collider are enabled only while the upgrade panel is up.
    /// </summary>
    public TweenPosition attPanelTween;
    public TweenPosition selectPlaneTween;
    public UISprite attBlackSprite;
    public BoxCollider attBlockCollider;

    public GameObject buyPanel;
    public GameObject levelupPanel;
    /// <summary>
    /// finalizeBuyPanel shows exactly one of these icons (0 gold, 1 diamond, 2 the third cost type)
    /// and moves label_buyAmount onto container 0 or 1.
    /// </summary>
    public UISprite[] sprite_buyIcons;
    public UILabel label_buyAmount;
    public Transform[] buyAmountLabelContainers;

    public GameObject levelMaxObj;
    public GameObject levelupBtn;
    public UILabel label_canUpAmount;

    public static SelectPlane Instance;
    /// <summary>
    /// Index into PCManager.Instance.pcList and UIManager.planeUnlock for the plane on screen.
    /// </summary>
    public static int curPlane;

    public LevelUpPlane levelUpPlane;

    public KV_PlaneShow planeShow;

    public Transform BulletParent;
    /// <summary>
    /// Levels left below the cap of 5, recomputed by every Finalize; a level 2 plane gives 3.
    /// </summary>
    public static int CanUpIndex;

    public UISprite mode2LockSprite;
    public KV_Teach teach;

    /// <summary>
    /// Per plane, whether its gift offer has already been shown by this object; BuyPlane offers the
    /// gift on the first press for a locked plane and goes straight to purchase after that.
    /// </summary>
    private bool[] isTipGiftList;
    private GameObject planeObj;
    /// <summary>
    /// Continuation stored by BuyPlaneByIndex and run once by BuyPlaneCallback after a successful
    /// purchase, then cleared.
    /// </summary>
    private Action buyPlaneHandler;
    public int buyPlaneIndex { get; private set; }

    public ButtonAction dragPlane;
    /// <summary>
    /// Horizontal drag summed since the last press; checkDrag allows at most one plane change per
    /// press.
    /// </summary>
    private float dragOffset;
    private bool checkDrag;

    /// <summary>
    /// Last button name passed to ButtonMessage; read only by its own switch.
    /// </summary>
    private string curButton = "init";
	// Use this for initialization

    void Start()
	{
        SoundManager.mInstance.PlayMusic(SoundManager.mInstance.selectCharacterMusic,true);
        // Each subscription here is removed in OnDestroy; the two lists must stay in step or a
        // destroyed dialog keeps receiving events.
        UIManager.ResourceChanged += OnResourceChanged;
        dragPlane.PressHandler += OnPressPlane;
        dragPlane.DragHandler += OnDragPlane;
        Instance = this;
        UIManager.isClickButton = false;
	    // Sized from pcList so any curPlane index is valid; every entry starts false, so each
	    // locked plane gets one gift offer.
	    isTipGiftList = new bool[PCManager.Instance.pcList.Count];
	    for (var i = 0; i < isTipGiftList.Length; i++)
	    {
	        isTipGiftList[i] = false;
        }
	    if (selectPlaneTabs != null)
	    {
            foreach (var svTab in selectPlaneTabs)
            {
                // Each tab reports its own index. The handler does the same refresh as the arrow
                // buttons but does not check UIFocus.
                svTab.Selected += index =>
                {
                    curPlane = index;
                    changePlane();
                    SoundManager.mInstance.PlaySound(SoundManager.mInstance.selectCharacterAudio[curPlane], 1.0f, true);
                };
            }
	    }
	    // Only has an effect after a lost game, because SetResurgenceFree returns early otherwise.
	    SetResurgenceFree(GameFail.IsResurgenceFree);
	    mode2LockSprite.gameObject.SetActive(UIManager.isMode2Locked);

        // Coming back from a finished game opens straight on the upgrade panel. UIFocus is set to
        // "UpAtt" before attPanel, so attPanel takes its show-upgrade branch.
        if (UIManager.IsGameWin || UIManager.isGameFail)
        {
            GameCenter.Instance.SendPageTypeLog(1, UIManager.IsGameWin ? "胜利界面" : "失败界面", "飞机升级界面", string.Empty);
            SVUIManager.Instance.curOpenDialog = "飞机升级界面";
            UIManager.UIFocus = "UpAtt";
            attPanel();
            return;
        }
	    // During the first teaching pass the screen starts teach step 6, which the StartGame2
	    // button later advances.
	    if (UIManager.IsTeach && UIManager.Mode2Teach == 0)
	    {
	        UIManager.Instance.ResetLevelId(UIManager.curLevelID == 8);
            UIManager.UIFocus = "selectPlane";
            SetTeach();
            changePlane();
	    }
		else if (UIManager.UIFocus == "mainmenu")
        {
            UIManager.UIFocus = "selectPlane";
            changePlane();
        }
        else
        {
            // Any other entry picks a random locked plane, or index 3 when all are unlocked,
            // before showing it.
            UIManager.UIFocus = "selectPlane";
            selectPlane();
            changePlane();
        }
        
	}

    /// <summary>
    /// Updates only the two currency labels; Finalize refreshes the rest of the view.
    /// </summary>
    private void OnResourceChanged()
    {
        label_coin.text = UIManager.golds.ToString();
        label_diamond.text = UIManager.diamonds.ToString();
    }

	// Update is called once per frame
	void Update ()
	{
	    // Escape acts as the Return button, except during teaching at any step other than 4, while
	    // a gift dialog is open, or while the upgrade panel is loading.
	    if (Input.GetKeyUp(KeyCode.Escape))//返回
	    {
            if(UIManager.IsTeach && levelUpPlane.teach.TeachI != 4)//教学时屏蔽
                return;
            if(GiftManager.Instance.giftDialog == null && !levelUpPlane.isLoading)
                ButtonMessage("Return");
	    }
	}

    void OnDestroy()
    {
        Instance = null;
        UIManager.ResourceChanged -= OnResourceChanged;
        dragPlane.PressHandler -= OnPressPlane;
        dragPlane.DragHandler -= OnDragPlane;
    }

    //选择飞机
	private void selectPlane()
	{
		var lockPlaneList = getLockedPlaneList();
		// Random.Range with ints excludes its upper bound. Example: planeUnlock {1,0,1,0} gives 1
		// or 3 at random, and with all planes unlocked the result is 3.
		curPlane = lockPlaneList.Count > 0 ? lockPlaneList[ Random.Range(0, lockPlaneList.Count) ]: 3;
		UIManager.isGameBegin = false;
	}

    /// <summary>
    /// Does nothing when no teach object is assigned, so IsTeach is set only when the tutorial can
    /// show.
    /// </summary>
    public void SetTeach()
    {
        if (teach != null)
        {
            teach.gameObject.SetActive(true);
            teach.SetTeachIndex(6);
            UIManager.IsTeach = true;
        }
    }


    //飞机选取和升级界面的切换
    private void attPanel()
    {

        // Both tweens toggle in either branch, so every call flips the screen. The branch only
        // decides the overlay state and which plane the upgrade panel shows. UIFocus must already
        // name the target screen when this is called.
        if (UIManager.UIFocus == "selectPlane")
        {
            selectPlaneTween.Toggle();
            attPanelTween.Toggle();
            attBlackSprite.enabled = false;
            attBlockCollider.enabled = false;
            levelUpPlane.Hide();
		}
		else
		{
            selectPlaneTween.Toggle();
			attPanelTween.Toggle();
			attBlackSprite.enabled = true;
			attBlockCollider.enabled = true;

            // The first level-up tutorial runs only if it has not been seen, a game has just ended
            // and plane 0 is still level 1. It always shows plane 0, whatever curPlane is.
            if (UIManager.LevelUpTeach == 0 && (UIManager.IsGameWin || UIManager.isGameFail) && PCManager.Instance.pcList[0].pcLevel == 1)
            {
                levelUpPlane.Show(0);
                levelUpPlane.SetTeach();
            }
            else
            {
                // After a win or loss the upgrade panel switches to the best-ranked plane from
                // bestRankedPlane, which favours locked ones; otherwise it keeps the current
                // selection.
                curPlane = (UIManager.IsGameWin || UIManager.isGameFail) ? bestRankedPlane() : curPlane;
                levelUpPlane.Show(curPlane);
            }

        }

    }

    /// <summary>
    /// Rebuilds the whole view for planeIndex, or for curPlane when planeIndex is negative. The tab
    /// highlight always follows curPlane, so another index shows that plane's data with curPlane's
    /// tab lit.
    /// </summary>
    public void Finalize(int planeIndex = -1) //update ui resource
    {
        int index = planeIndex < 0 ? curPlane : planeIndex;
        var pc = PCManager.Instance.pcList[index];

        CanUpIndex = 5 - pc.pcLevel;//计算还可以升几级

        label_coin.text = UIManager.golds.ToString();
        label_diamond.text = UIManager.diamonds.ToString();


        // Any mode other than GameMode1 gets the second label.
        label_mode.text = UIManager.curGameMode == (int)UIManager.GameMode.GameMode1 ? "关卡模式" : "无尽模式";

        // Sprite names are 1-based: index 0 uses "PC01Name" and "grade_1".
        sprite_planeName.spriteName = string.Format("PC0{0}Name", index + 1);
        sprite_planeName.MakePixelPerfect();

        sprite_grade.spriteName = string.Format("grade_{0}", index + 1);

		changeTab();

        sprite_planeLevel.spriteName = string.Format("lv_{0}", pc.pcLevel);
        sprite_planeLevel.MakePixelPerfect();

		// The ints are cast to float so the ratio is not truncated. Example: curArmorAdd 30 and
		// armorMax 120 give a fill of 0.25.
		sprite_lifeAdd.fillAmount = (float)pc.curArmorAdd / (float)pc.armorMax;
		label_lifeAdd.text = string.Format("{0} [00ff00]/[-] {1}", pc.curArmorAdd, pc.armorAddFull);

		sprite_goldAdd.fillAmount = (float)pc.curGoldAdd / (float)pc.goldMax;
		label_goldAdd.text = string.Format("{0}% [00ff00]/[-] {1}%", pc.curGoldAdd, pc.goldAddFull);

		sprite_scoreAdd.fillAmount = (float)pc.curScoreAdd / (float)pc.scoreMax;
		label_scoreAdd.text = string.Format("{0}% [00ff00]/[-] {1}%", pc.curScoreAdd, pc.scoreAddFull);

        // Only a planeUnlock value of exactly 1 counts as unlocked; any other value shows the
        // price and hides both level-up controls.
        if (UIManager.planeUnlock[index] == 1)
        {
            buyPanel.SetActive(false);
            finalizeLevelUpPanel(pc);
        }
        else
        {
            buyPanel.SetActive(true);
            levelMaxObj.SetActive(false);
            levelupBtn.SetActive(false);
            finalizeBuyPanel(pc);
        }

        // A new model replaces the old one on every refresh. planeShow learns whether the plane is
        // at the level cap of 5 before Setup runs.
        instancePlane(pc);
        if (pc.pcLevel == 5)
        {
            planeShow.planeLevelFull = true;
        }
        else
        {
            planeShow.planeLevelFull = false;
        }
        planeShow.Setup(index);
    }



    private void finalizeBuyPanel(PC pc)
    {
        // Shows only icon showIndex and moves the amount label onto the given container's
        // position.
        Action<int, int> fillSprite = (showIndex, containerIndex) =>
        {
            for (int i = 0; i < sprite_buyIcons.Length; i++)
            {
                sprite_buyIcons[i].gameObject.SetActive(i == showIndex);
            }
            label_buyAmount.transform.position = buyAmountLabelContainers[containerIndex].position;
        };
        // A cost type outside these three leaves the label, icons and position as the previous
        // plane set them.
        switch (pc.buyCost.type)
        {
            case "gold":
                label_buyAmount.text = pc.buyCost.value.ToString();
                fillSprite(0, 0);
                break;
            case "diamond":
                label_buyAmount.text = pc.buyCost.value.ToString();
                fillSprite(1,0);
                break;
            case "rmb":
                label_buyAmount.text = string.Format("{0}元", pc.buyCost.value);
                fillSprite(2,1);
                break;
        }

    }

    private void finalizeLevelUpPanel(PC pc)
    {

        // The level cap is 5, and the label shows the levels still to go; level 3 shows 2.
        if (pc.pcLevel < 5)
        {
            levelMaxObj.SetActive(false);
            levelupBtn.SetActive(true);
            label_canUpAmount.text = (5 - pc.pcLevel).ToString();
        }
        else
        {
            levelMaxObj.SetActive(true);
            levelupBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the previous model before creating the next. The copy sits at the container's
    /// origin at unit scale and is switched to its UI model type. Its renderers and particles move
    /// to the UI layer, and every MonoBehaviour on its root is disabled; scripts on child objects
    /// are not touched.
    /// </summary>
    private void instancePlane(PC pc)
    {
        if (planeObj != null)
        {
            Destroy(planeObj);
            planeObj = null;
        }
        if (pc != null && pc.prefab != null)
        {
            planeObj = (GameObject)Instantiate(pc.prefab);
            planeObj.transform.parent = planeContainer.transform;
            planeObj.transform.localPosition = Vector3.zero;
            planeObj.transform.localRotation = Quaternion.identity;
            planeObj.transform.localScale = Vector3.one;
            var planeController = planeObj.GetComponent<PlaneCtrl>();

            planeController.SetModelType(PlaneModelType.UI);

            var renders = planeObj.GetComponentsInChildren<MeshRenderer>();
            foreach (var render in renders)
            {
                // Only objects that carry these renderers or particle systems change layer; other
                // children keep their layer.
                render.gameObject.layer = LayerMask.NameToLayer("UI");
            }

            var skinnedrenders = planeObj.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var render in skinnedrenders)
            {
                render.gameObject.layer = LayerMask.NameToLayer("UI");
            }

            var particles = planeObj.GetComponentsInChildren<ParticleSystem>();
            foreach (var particle in particles)
            {
                particle.gameObject.layer = LayerMask.NameToLayer("UI");
            }

            var scripts = planeObj.GetComponents<MonoBehaviour>();
            foreach (var script in scripts)
            {
                script.enabled = false;
            }

            var pps = planeObj.GetComponentsInChildren<PlaneParticleSort>();
            foreach (var pp in pps) {
                // Each particle sorter on the copy is handed this dialog's SVDialog.
                pp.curDialog = gameObject.GetComponent<SVDialog>();
            }

        }
    }

    private void changeTab()
    {
        if(selectPlaneTabs == null)
            return;
        for (var i = 0; i < selectPlaneTabs.Length; i++)
        {
            selectPlaneTabs[i].SetStatus(i == curPlane);
        }
    }
    
    


    /// <summary>
    /// Shared refresh after any change to curPlane: Finalize for curPlane, then arrow visibility.
    /// </summary>
    private void changePlane()
    {
        Finalize(-1);
        changeArrow();
    }

    private void changeArrow()
    {
        arrowObjs[0].SetActive(curPlane > 0);
        arrowTweens[0].Reset();
        arrowObjs[1].SetActive(curPlane < 3);
        arrowTweens[1].Reset();
    }

    /// <summary>
    /// Scores each plane 1 + level when unlocked and 100 + level otherwise, and keeps the first
    /// highest. Example: plane 0 unlocked at level 3, plane 1 unlocked at level 5, and planes 2 and
    /// 3 locked at level 1 give scores {4,6,101,101}, so it returns 2. With every plane unlocked it
    /// returns the highest level, and ties go to the lowest index.
    /// </summary>
    private int bestRankedPlane()
    {
        var bestPlane = 0;
        int bestScore = 0;

	    for (var i = 0; i < PCManager.Instance.pcList.Count; i++)
	    {
	        var pc = PCManager.Instance.pcList[i];
	        var score = (int)UIManager.planeUnlock[i] == 1 ? 1 + pc.pcLevel : 100 + pc.pcLevel;
	        if (score > bestScore)
	        {
	            bestScore = score;
	            bestPlane = i;
	        }
	    }
	    return bestPlane;
    }

    /// <summary>
    /// Collects the indices whose planeUnlock entry is exactly 0.
    /// </summary>
    private List<int> getLockedPlaneList()
    {
        var list = new List<int>();
	    for (var i = 0; i < PCManager.Instance.pcList.Count; i++)
	    {
            if( UIManager.planeUnlock[ i ] == 0)
                list.Add(i);
        }
        return list;
    }

    /// <summary>
    /// Same filter as getLockedPlaneList, returning one index at random, or -1 when none are
    /// locked; the Gift button passes that -1 straight on to GetGiftIdByPlaneId.
    /// </summary>
    private int getLockPlaneId()
    {

        var list = new List<int>();
        for (var i = 0; i < PCManager.Instance.pcList.Count; i++)
        {
            if (UIManager.planeUnlock[i] == 0)
                list.Add(i);
        }
        return list.Count > 0 ? list[Random.Range(0, list.Count)] : -1;
    }

    /// <summary>
    /// Matches reward item ids against "plane" followed by the index, so index 2 matches "plane2".
    /// A gift listing the plane twice is added twice and so has double weight in the random pick.
    /// Returns -1 when no gift matches.
    /// </summary>
    public int GetGiftIdByPlaneId(int id)
    {
        var list = new List<int>();
        foreach (var gift in GiftManager.gifts)
        {
            foreach (var item in gift.reward)
            {
                if (item.id.Equals(string.Format("plane{0}",id)))
                {
                    list.Add(gift.id);
                }
            }
        }
        return list.Count>0 ? list[Random.Range(0,list.Count)] : -1;
    }

    /// <summary>
    /// isPressed is ignored, so both press and release reset the drag sum and re-arm the check.
    /// </summary>
    public void OnPressPlane(bool isPressed)
    {
        dragOffset = 0;
        checkDrag = true;
    }

    public void OnDragPlane(Vector2 delta)
    {
        if(!checkDrag)
            return;
        dragOffset += delta.x;
        // Dragging right past 100 acts as the left arrow (previous plane), and dragging left acts
        // as the right arrow. Example: deltas of 40, 40 and 30 sum to 110 and fire HintArrowsL
        // once.
        if (dragOffset > 100.0f)
        {
            ButtonMessage("HintArrowsL");
            checkDrag = false;
        }
        else if (dragOffset < -100.0f)
        {
            ButtonMessage("HintArrowsR");
            checkDrag = false;
        }
    }

    /// <summary>
    /// Entry point for every button on this dialog. All presses are ignored while
    /// UIManager.isClickButton is set; the start-game and shop paths set that flag, and purchase
    /// replies and end-of-range arrow presses clear it.
    /// </summary>
    public void ButtonMessage(string name)
    {
        if(UIManager.isClickButton)
            return;
        curButton = name;
        switch (curButton)
        {
            case "HintArrowsR":
                if (UIManager.UIFocus == "selectPlane")
                {
                    // The upper bound 3 is fixed here and in changeArrow and does not follow
                    // pcList.Count.
                    if (curPlane < 3)
                    {
                        curPlane++;
                        changePlane();
                        SoundManager.mInstance.PlaySound(SoundManager.mInstance.selectCharacterAudio[curPlane], 1.0f, true);
                    }
                    else UIManager.isClickButton = false;
                }
                break;
            case "HintArrowsL":
                if (UIManager.UIFocus == "selectPlane")
                {
                    if (curPlane > 0)
                    {
                        curPlane--;
                        changePlane();
                        SoundManager.mInstance.PlaySound(SoundManager.mInstance.selectCharacterAudio[curPlane], 1.0f, true);
                    }
                    else
                        UIManager.isClickButton = false;
                }
                break;
            case "Return1":
                break;
            // Priority order: after a win, reload and go to the main menu; after a loss, reopen
            // the fail dialog; on the selection panel, go to the main menu; on the upgrade panel,
            // slide back to selection.
            case "Return":
                if (UIManager.IsGameWin)
                {
                    StartCoroutine(Return());
                }
                else if (UIManager.isGameFail)
                {
                    SVUIManager.Instance.CloseDialog(gameObject);
                    SVUIManager.Instance.OpenDialogByName("GameFail");
                }
                else if (UIManager.UIFocus == "selectPlane")
                {
                    SVUIManager.Instance.CloseDialog(gameObject);
                    SVUIManager.Instance.OpenDialogByName("MainMenu");
                }
                else
                {
                    if (UIManager.UIFocus == "UpAtt")
                    {
                        GameCenter.Instance.SendPageTypeLog(1, "飞机升级界面", "选择飞机界面", string.Empty);
                        SVUIManager.Instance.curOpenDialog = "选择飞机界面";
                        UIManager.UIFocus = "selectPlane";
                        attPanel();
                        changePlane();
                    }
                }
                break;
            // The mode is set before focus is checked, so it changes even when the press comes
            // outside the selection panel.
            case "Confirm":
                UIManager.curGameMode = (int)UIManager.GameMode.GameMode1;
                if (UIManager.UIFocus == "selectPlane")
                {
                    // Runs at once for an unlocked plane. For a locked plane it becomes the
                    // purchase continuation and runs only after a successful purchase.
                    Action startGame = () =>
                    {
                        UIManager.isClickButton = true;
                        PCManager.Instance.currentPC = curPlane;
                        // With level selection enabled, the level dialog opens over this one;
                        // otherwise this dialog closes and loading starts at once.
                        if (UIManager.canSelectLevel == 1)
                        {
                            SVUIManager.Instance.OpenDialogByName("SelectLevels");
                        }
                        else
                        {
                            SVUIManager.Instance.CloseDialog(gameObject);
                            SVUIManager.Instance.OpenDialogByName("Loading");
                            SelectLevels.SetData();
                        }
                    };
                    if (UIManager.planeUnlock[curPlane] == 1)
                    {
                        startGame();
                    }
                    else
                    {
                        BuyPlaneByIndex(gameObject, curPlane, startGame);
                    }
                }
                break;
            case "StartGame2":
                
                // The mode becomes 2 even when endless mode is locked and only the message is
                // shown.
                UIManager.curGameMode = 2;
                if (UIManager.isMode2Locked)
                {
                    UIManager.SetMessage("无尽模式未解锁，完成关卡3解锁无尽模式");
                }
                else if (UIManager.UIFocus == "selectPlane")
                {
                    if (UIManager.IsTeach && teach.TeachI == 6)
                    {
                        teach.NextTeach();
                    }

                    Action startGame = () =>
                    {
                        UIManager.isClickButton = true;
                        PCManager.Instance.currentPC = curPlane;
                        if (UIManager.canSelectLevel == 1)
                        {
                            SVUIManager.Instance.OpenDialogByName("SelectLevels");
                        }
                        else
                        {
                            SVUIManager.Instance.CloseDialog(gameObject);
                            SVUIManager.Instance.OpenDialogByName("Loading");
                            SelectLevels.SetData();
                        }
                    };
                    if (UIManager.planeUnlock[curPlane] == 1)
                    {
                        startGame();
                    }
                    else
                    {
                        BuyPlaneByIndex(gameObject, curPlane, startGame);
                    }
                }

                break;
            // Buy, Levelup and Lock all go to BuyPlane, which opens the upgrade panel for an
            // unlocked plane and a purchase path otherwise.
            case "Buy":
                BuyPlane();
                break;
            case "Levelup":
                BuyPlane();
                break;
            case "Gift":
                int pid = getLockPlaneId();
                int giftId = GetGiftIdByPlaneId(pid);
                GiftManager.Instance.OpenGiftDialog(giftId, 4, null, null);
                break;
			case "Lock":
				BuyPlane();
				break;
			case "Shop":
				UIManager.isClickButton=true;
				SVUIManager.Instance.OpenDialogByName("Shop");
				SVUIManager.Instance.CloseDialog(gameObject);
				break;
            case "AddGolds":
                BuyDiamondOrGold(12);
                break;
            case "AddDiamonds":
                BuyDiamondOrGold(14);
                break;
            case "Restart":
                StartCoroutine(Restart());
                break;
            // Paid revival; the payment call answers by sending ResurgenceMessage to this object,
            // while ConfirmFree calls that handler directly with a positive result.
            case "Resurgence":
                PaymentUnityManager.Buy(20, gameObject, "ResurgenceMessage",3);
                break;
            case "ConfirmFree":
                ResurgenceMessage("Positive");
                break;
        }
    }

    private void BuyDiamondOrGold(int index)
    {
        GiftManager.Instance.OpenSmallGiftDialog(index, 8, null, null);
    }

    private void PlayAnim01()
    {
    }
    private void PlayAnim02()
    {
    }
    /// <summary>
    /// Acts only on the selection panel. On the first press for a locked plane (unless
    /// GameCenter.buyButton is 1), the plane is marked as offered and its gift dialog opens.
    /// Success refreshes the view, and failure moves to the highest-index unlocked plane. Later
    /// presses buy directly.
    /// </summary>
    private void BuyPlane()
    {
        if (UIManager.UIFocus == "selectPlane")
        {
            if (UIManager.planeUnlock[curPlane] == 1)
            {
                UIManager.UIFocus = "UpAtt";
                attPanel();
                GameCenter.Instance.SendPageTypeLog(1, "选择飞机界面", "飞机升级界面", string.Empty);
                SVUIManager.Instance.curOpenDialog = "飞机升级界面";
            }
            else if (isTipGiftList[curPlane] || GameCenter.buyButton == 1)
            {
                BuyPlaneByIndex(gameObject, curPlane);
            }
            else
            {
                isTipGiftList[curPlane] = true;
                Action onFailAction = () =>
                {
                    curPlane = getUnlockBestPlane();
                    changePlane();
                };
                var giftId = GetGiftIdByPlaneId(curPlane);
                GiftManager.Instance.OpenGiftDialog(giftId, 4, success =>
                {
                    if (success)
                    {
                        Finalize();
                    }
                }, onFailAction);

            }
            
        }
    }
    
    /// <summary>
    /// Returns at once for an unlocked plane, leaving action unrun and any earlier handler in
    /// place. Otherwise it stores the continuation and index and charges by cost type. For gold and
    /// diamonds, a true result from LessGold or LessDiamonds is treated as paid, and
    /// BuyPlaneCallback is sent to obj at once. The third type goes through PaymentUnityManager,
    /// which names BuyPlaneCallback as its reply.
    /// </summary>
    public void BuyPlaneByIndex(GameObject obj, int planeIndex, Action action = null)
    {
        if(UIManager.planeUnlock[planeIndex]==1)
			return;
        buyPlaneHandler = action;
        buyPlaneIndex = planeIndex;
	    Action onFailAction = () =>
	    {
            // A declined purchase moves the view only while the selection panel is showing.
            if (UIManager.UIFocus == "selectPlane")
            {
                curPlane = getUnlockBestPlane();
                changePlane();
            }
	    };
        // Ignores its argument; the outcome arrives through the return value or onFailAction.
        Action<bool> resultAction = success => { };
        var cost = PCManager.Instance.pcList[planeIndex].buyCost;
	    switch (cost.type)
	    {
			case "gold":
                // The last argument is 4 on the selection panel and 3 elsewhere, the same choice
                // passed to the payment call.
                if (UIManager.Instance.LessGold((ObscuredInt)(int)cost.value, 5 + planeIndex, 1, 5 + planeIndex, PCManager.Instance.pcList[planeIndex].pcLevel, UIManager.UIFocus == "selectPlane" ? 4 : 3, resultAction,onFailAction))
                {
                    obj.SendMessage("BuyPlaneCallback", "Positive");
                }
			    break;

			case "diamond":
                if (UIManager.Instance.LessDiamonds((ObscuredInt)(int)cost.value, 5 + planeIndex, 1, 5 + planeIndex, PCManager.Instance.pcList[planeIndex].pcLevel, UIManager.UIFocus == "selectPlane" ? 4 : 3, resultAction,onFailAction))
                {
					obj.SendMessage("BuyPlaneCallback", "Positive");
                }
			    break;

			case "rmb":
                // Indexed by planeIndex, so it covers planes 0 to 3, and only plane 3 has a
                // non-zero entry.
                var prices = new int[] { 0, 0, 0, 5};
			    PaymentUnityManager.Buy(prices[planeIndex],obj, "BuyPlaneCallback", UIManager.UIFocus == "selectPlane" ? 4 : 3);
			    break;
	    }
    }

    /// <summary>
    /// Reply for every purchase path. On "Positive" it counts an achievement, unlocks and saves,
    /// refreshes curPlane's view, runs and clears the continuation, and marks revival free if a
    /// game was lost. Any other result moves the selection to the highest-index unlocked plane, and
    /// the click lock is released either way.
    /// </summary>
    private void BuyPlaneCallback(string result)
    {
        if (result == "Positive")
        {
            UIManager.ChangeAchievement(Achievement_Type.PcLevelUpTimes);
            // The plane unlocked is the one the purchase began with, even if another plane is
            // shown by the time the payment answers.
            UIManager.planeUnlock[buyPlaneIndex] = 1;
            UIManager.Instance.SaveData();
            SoundManager.mInstance.PlaySound(SoundManager.mInstance.upAudio, 1.0f, false);
			Finalize();
            if (buyPlaneHandler != null)
            {
                buyPlaneHandler();
                buyPlaneHandler = null;
            }
            SetResurgenceFree(true);
        }
        // ReSharper disable once RedundantIfElseBlock
        else
        {
            if (UIManager.UIFocus == "selectPlane")
            {
                curPlane = getUnlockBestPlane();
                changePlane();
            }
        }
        UIManager.isClickButton = false;
    }

    /// <summary>
    /// The scene named "Null" must finish loading before win and fail state is cleared and the
    /// dialogs change. ResetLevelId gets true only when curLevelID is 8.
    /// </summary>
    private IEnumerator Return()
    {

        AsyncOperation async = Application.LoadLevelAsync("Null");
        yield return async;
        UIManager.IsGameWin = false;
        UIManager.Instance.SetGameFail(false);
        if (GameRun.Instance != null)
        {
            SVUIManager.Instance.CloseDialog(GameRun.Instance.gameObject);
        }
        SVUIManager.Instance.CloseDialog(gameObject);
        if (GameWin.Instance != null)
        {
            SVUIManager.Instance.CloseDialog(GameWin.Instance.gameObject);
        }
        SVUIManager.Instance.OpenDialogByName("MainMenu");
        UIManager.Instance.ResetLevelId(UIManager.curLevelID == 8);
    }


    /// <summary>
    /// Reloads the current level's scene, named "GameScene0" plus curLevelID + 1, so level 0 loads
    /// GameScene01. After the load it reinitialises UIManager and level data and removes the old
    /// GameRun dialog. It waits frame by frame until GameRun.Instance is null before opening a new
    /// one.
    /// </summary>
    private IEnumerator Restart()
    {

        AsyncOperation async = Application.LoadLevelAsync("GameScene0"+(UIManager.curLevelID+1));
        yield return async;

        UIManager.Instance.Init();

        SelectLevels.SetData();

        if (GameRun.Instance != null)
        {
            SVUIManager.Instance.RemoveDialog(GameRun.Instance.GetComponent<SVDialog>());
        }

        while (GameRun.Instance != null)
        {
            yield return null;
        }

        SVUIManager.Instance.CloseDialog(gameObject);
        SVUIManager.Instance.OpenDialogByName("GameRun");
    }

    /// <summary>
    /// Acts on a positive result only. It counts the revival, clears the fail state, finishes a
    /// boss already flagged over, fires a skill, clears bullets, restores lives and grants 3
    /// seconds of invulnerability.
    /// </summary>
    private void ResurgenceMessage(string result)
    {
        if (result == "Positive")
        {
            UIManager.RebirthNumber += 1;
            UIManager.Instance.SetGameFail(false);
            if (UIManager.bossOver)
            {
                UIManager.Instance.BossDead();
            }
            UIManager.ChangeAchievement(Achievement_Type.ResurgenceTimes);
            PCManager.Instance.Skill();
            PCManager.Instance.DestroyBullet();

            PCManager.life = PCManager.Instance.LifeCount;
            UIManager.Instance.SaveData();
            PCManager.Instance.SetInvincibleTime(3f);

            GameRun.Instance.skill01Color.Reset();
            GameRun.Instance.skill01Scale.Reset();
            // A curPlane that is still locked is swapped for the highest-index unlocked plane, so
            // the revived player never flies a locked plane.
            if (UIManager.planeUnlock[curPlane] != 1)
            {
                curPlane = getUnlockBestPlane();
            }

            // If the chosen plane differs from the one in play, its resources reload before play
            // resumes; otherwise play resumes at once.
            if (PCManager.Instance.currentPC != curPlane)
            {
                PCManager.Instance.currentPC = curPlane;
                StartCoroutine(waitloadPcBuffer());
            }
            else
            {
                PCManager.Instance.InitPcProperty();
                GameRun.GameState = GameRun.GAMESTATE.GameRun;
                PCManager.Instance.pcState = PCManager.PCSTATE.birth;
                SVUIManager.Instance.CloseDialog(gameObject);
            }
            GameCenter.Instance.SendPageTypeLog(1, "飞机升级界面", "游戏界面", string.Empty);
            SVUIManager.Instance.curOpenDialog = "游戏界面";
        }
    }

    private IEnumerator waitloadPcBuffer()
    {
        levelUpPlane.loadPanel.SetActive(true);

        ObjectBuffer.Instance.ChangePc();

        // Polls once per frame until ObjectBuffer reports its buffers ready; only then are plane
        // properties set and the game state set to running.
        while (!ObjectBuffer.initBufferEnd)
        {
            yield return null;
        }

		PCManager.Instance.InitPcProperty();

        GameRun.GameState = GameRun.GAMESTATE.GameRun;
        PCManager.Instance.pcState = PCManager.PCSTATE.birth;
        SVUIManager.Instance.CloseDialog(gameObject);
    }

    /// <summary>
    /// Scans from the last index down and returns the first unlocked plane, which is the highest
    /// unlocked index, or 0 when none is unlocked. Example: planeUnlock {1,1,0,0} gives 1.
    /// </summary>
    public int getUnlockBestPlane()
    {
        for (int i = PCManager.Instance.pcList.Count - 1; i >= 0; i--)
        {
            if (UIManager.planeUnlock[i] == 1)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// No effect unless a game was lost. A true argument sets the static GameFail.IsResurgenceFree,
    /// and false never clears it. The button is shown either way, with its label taken from that
    /// flag.
    /// </summary>
    public void SetResurgenceFree(bool free)
    {
        if (!UIManager.isGameFail)
            return;
        if (free)
        {
            GameFail.IsResurgenceFree = true;
        }
        levelUpPlane.confirmFreeBtn.SetActive(true);
        levelUpPlane.confirmFreeLabel.text = GameFail.IsResurgenceFree ? "免费" : "2元";
    }
}
