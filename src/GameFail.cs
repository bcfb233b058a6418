/*
 * Drives the game-over panel. Start switches the game into the fail state, shows the panel and
 * moves play from a trial plane back to plane 0. The buttons then restart, return to the menu,
 * open upgrades or revive. UIManager.isClickButton locks input while a panel tween plays, and
 * curButton tells AnimaFinish which action to finish. UIManager.UIFocus tracks whether the fail
 * panel or the super-rebirth panel is active, and Restart and GoToBtn toggle the two tweens to
 * match. Reviving goes through ResurgenceMessage, called directly when it is free and otherwise
 * named as the purchase callback.
 */
using System.Collections;
using UnityEngine;

public class GameFail : IgnoreTimeScale
{
    public GameObject UpPromptDotObj;

    public UILabel UpPromptDotLable;

    public TweenPosition failTp;

    public TweenPosition superRebirthTp;

    public KV_Teach teach;

    public UILabel resurgenceLabel;

    public GameObject resurgenceBtn;

    public GameObject levelupBtn;

    private string curButton;

    private AsyncOperation async;

    public Animation animation;

    /// <summary>
    /// When true, Resurgence revives without calling the purchase, and the revive label shows the
    /// free text.
    /// </summary>
    public static bool IsResurgenceFree;

    private IEnumerator Start()
    {
        GameRun.GameState = GameRun.GAMESTATE.GameFail;
        UIManager.isGameFail = true;
        curButton = "init";
        UIManager.isClickButton = true;
        UIManager.UIFocus = "fail";
        SetUpGradeLabel();
        failTp.Toggle();
        StartCoroutine(AnimationExtensions.Play(animation, "fail", false, delegate
        {
            Debug.Log("onComplete");
        }));
        // The level-up teaching overlay appears only while UIManager.LevelUpTeach is 0 and the
        // first plane is at level 1.
        if (UIManager.LevelUpTeach == 0 && PCManager.Instance.pcList[0].pcLevel == 1)
        {
            SetTeach();
        }
        resurgenceLabel.text = (IsResurgenceFree ? "免费" : "2元");
        // If any plane has reached level 5, the revive button's tweens run; otherwise the level-up
        // button's tweens run. Only one of the two buttons is animated.
        bool fullLevel = hasPlaneFullLv();
        UITweener[] tweenList = resurgenceBtn.GetComponents<UITweener>();
        foreach (UITweener tweener in tweenList)
        {
            tweener.enabled = fullLevel;
        }
        tweenList = levelupBtn.GetComponents<UITweener>();
        foreach (UITweener tweener in tweenList)
        {
            tweener.enabled = !fullLevel;
        }
        // A plane that was only on trial is dropped here. The current PC switches to plane 0, and
        // the coroutine waits frame by frame until the object buffer has rebuilt. The trial
        // plane's trial and unlock flags are then cleared and its levels reset to 1.
        for (int i = 0; i < UIManager.planeTry.Length; i++)
        {
            if ((int)UIManager.planeTry[i] == 1 && SelectPlane.curPlane == i)
            {
                PCManager.Instance.currentPC = 0;
                ObjectBuffer.Instance.ChangePc();
                while (!ObjectBuffer.initBufferEnd)
                {
                    yield return null;
                }
                PCManager.Instance.InitPcProperty();
                UIManager.planeTry[i] = 0;
                UIManager.planeUnlock[i] = 0;
                PCManager.Instance.pcList[i].pcLevel = 1;
                PCManager.Instance.pcList[i].fireLevel = 1;
                PCManager.Instance.pcList[i].fireAtt = 1;
                PCManager.Instance.pcList[i].dodgeAtt = 1;
            }
        }
    }

    private bool hasPlaneFullLv()
    {
        for (int i = 0; i < PCManager.Instance.pcList.Count; i++)
        {
            if (PCManager.Instance.pcList[i].pcLevel >= 5)
            {
                return true;
            }
        }
        return false;
    }

    public void SetTeach()
    {
        if (teach != null)
        {
            teach.gameObject.SetActive(true);
            teach.SetTeachIndex(0);
            UIManager.IsTeach = true;
        }
    }

    private void SetUpGradeLabel()
    {
        if (SelectPlane.CanUpIndex > 0)
        {
            UpPromptDotObj.SetActive(true);
            UpPromptDotLable.text = SelectPlane.CanUpIndex.ToString();
        }
        else
        {
            UpPromptDotObj.SetActive(false);
        }
    }

    /// <summary>
    /// Only init, Restart and Return act here. curButton is cleared afterwards, so a repeated call
    /// does nothing.
    /// </summary>
    private void AnimaFinish()
    {
        switch (curButton)
        {
            case "init":
                UIManager.isClickButton = false;
                break;
            case "Restart":
                aniCallback_restart();
                break;
            case "Return":
                StartCoroutine(Return());
                break;
            case "Resurgence":
                break;
            case "GoToBtn":
                break;
            case "RebirthSp":
                break;
        }
        curButton = string.Empty;
    }

    /// <summary>
    /// Positive reverses the fail tween; any other result only releases the input lock.
    /// </summary>
    private void ContinueGame(string result)
    {
        if (result == "Positive")
        {
            failTp.Toggle();
        }
        else
        {
            UIManager.isClickButton = false;
        }
    }

    private void OnDestroy()
    {
        // Time scale is restored only if the fail flag is already cleared. The input lock is
        // always released.
        if (!UIManager.isGameFail)
        {
            Time.timeScale = 1f;
        }
        UIManager.isClickButton = false;
    }

    private void Update()
    {
        // Escape is ignored while the teaching overlay is up.
        if (Input.GetKeyUp(KeyCode.Escape) && !UIManager.IsTeach)
        {
            ButtonMessage("Restart");
        }
    }

    private void ButtonMessage(string name)
    {
        if (UIManager.isClickButton)
        {
            return;
        }
        curButton = name;
        switch (name)
        {
            case "Return":
                UIManager.isClickButton = true;
                failTp.Toggle();
                GameCenter.Instance.SendDeathTypeLog((int)UIManager.scoreTemp, 0, 0);
                break;
            case "Restart":
                UIManager.isClickButton = true;
                OnReStart();
                GameCenter.Instance.SendDeathTypeLog((int)UIManager.scoreTemp, 0, 0);
                break;
            case "Up":
                // Opens plane selection and closes this panel at once, with no tween.
                SVUIManager.Instance.OpenDialogByName("SelectPlane", string.Empty);
                SVUIManager.Instance.CloseDialog(gameObject, false);
                break;
            case "Resurgence":
                if (IsResurgenceFree)
                {
                    ResurgenceMessage("Positive");
                }
                else
                {
                    // The callback is named by a string, so renaming ResurgenceMessage would break
                    // this link.
                    PaymentUnityManager.Buy(20, gameObject, "ResurgenceMessage", 11);
                }
                break;
            case "GoToBtn":
                changePanel();
                break;
            case "RebirthSp":
                break;
        }
    }

    /// <summary>
    /// Loads the Null scene and waits for it to finish. Then the game panel and this panel close,
    /// and mode 2 shows the leaderboard with the score while any other mode shows plane selection.
    /// </summary>
    private IEnumerator Restart()
    {
        async = Application.LoadLevelAsync("Null");
        yield return async;
        UIManager.Instance.SetGameFail(false);
        if (GameRun.Instance != null)
        {
            SVUIManager.Instance.CloseDialog(GameRun.Instance.gameObject, false);
        }
        SVUIManager.Instance.CloseDialog(gameObject, false);
        if (UIManager.curGameMode == 2)
        {
            GameObject leaderboardObject = SVUIManager.Instance.OpenDialogByName("Leaderboard", string.Empty);
            leaderboardObject.GetComponent<Leaderboard>().Setup(UIManager.Instance.scoreAmount);
        }
        else
        {
            SVUIManager.Instance.OpenDialogByName("SelectPlane", string.Empty);
        }
    }

    /// <summary>
    /// Same sequence as Restart, but it ends at the main menu and resets the level id.
    /// </summary>
    private IEnumerator Return()
    {
        async = Application.LoadLevelAsync("Null");
        yield return async;
        UIManager.Instance.SetGameFail(false);
        if (GameRun.Instance != null)
        {
            SVUIManager.Instance.CloseDialog(GameRun.Instance.gameObject, false);
        }
        SVUIManager.Instance.CloseDialog(gameObject, false);
        SVUIManager.Instance.OpenDialogByName("MainMenu", string.Empty);
        UIManager.Instance.ResetLevelId(false);
    }

    private void SetEndlessRankData()
    {
        // Only levels above 7 keep an endless ranking. The run time in seconds is pushed into the
        // four-slot table, largest first, by swapping it down. With [50,40,30,20] and a time of
        // 35, slot 2 takes 35 and carries 30, then slot 3 takes 30 and carries 20, giving
        // [50,40,35,30].
        if (UIManager.curLevelID > 7)
        {
            UIManager.EndlessTime = (int)(Time.time - UIManager.GameRunStartTime);
            for (int i = 0; i < 4; i++)
            {
                int carried;
                if (UIManager.EndlessTime > UIManager.EndlessRank[i])
                {
                    carried = UIManager.EndlessRank[i];
                    UIManager.EndlessRank[i] = UIManager.EndlessTime;
                    UIManager.EndlessTime = carried;
                }
            }
            UIManager.Instance.SaveData();
        }
    }

    private void OnReStart()
    {
        // From the fail panel only its own tween reverses. From the super-rebirth panel both
        // tweens toggle.
        if (UIManager.UIFocus == "fail")
        {
            failTp.Toggle();
            return;
        }
        failTp.Toggle();
        superRebirthTp.Toggle();
    }

    private void aniCallback_restart()
    {
        // On the fail panel, the restart really happens. From the super-rebirth panel, the first
        // Restart only returns focus to the fail panel and unlocks input.
        if (UIManager.UIFocus == "fail")
        {
            SetEndlessRankData();
            StartCoroutine(Restart());
        }
        else
        {
            UIManager.UIFocus = "fail";
            UIManager.isClickButton = false;
        }
    }

    private void changePanel()
    {
        // Flips focus between the two panels and toggles both tweens to match.
        UIManager.UIFocus = ((!(UIManager.UIFocus == "superRebith")) ? "superRebith" : "fail");
        failTp.Toggle();
        superRebirthTp.Toggle();
    }

    private void ResurgenceMessage(string result)
    {
        // Any other result leaves the panel as it is. On Positive, lives, skills and a 3-second
        // invincibility are restored, time scale goes back to 1, and the game and PC states are
        // set to running and birth before the dialog closes.
        if (result == "Positive")
        {
            UIManager.RebirthNumber++;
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
            Time.timeScale = 1f;
            GameRun.Instance.skill01Color.Reset();
            GameRun.Instance.skill01Scale.Reset();
            PCManager.Instance.InitPcProperty();
            GameRun.GameState = GameRun.GAMESTATE.GameRun;
            PCManager.Instance.pcState = PCManager.PCSTATE.birth;
            SVUIManager.Instance.CloseDialog(base.gameObject, false);
            GameCenter.Instance.SendPageTypeLog(1, "失败界面", "游戏界面", string.Empty);
            SVUIManager.Instance.curOpenDialog = "游戏界面";
        }
    }

    private void ResurgenceMessageSp(string result)
    {
        if (result == "Positive")
        {
            // Super-rebirth variant. Besides reviving, it grants one bomb and shields, gives 5
            // seconds of invincibility and sets isSuperRebirth. It does not count the rebirth or
            // re-init the PC properties.
            UIManager.Instance.SetGameFail(false);
            if (UIManager.bossOver)
            {
                UIManager.Instance.BossDead();
            }
            UIManager.ChangeAchievement(Achievement_Type.ResurgenceTimes);
            PCManager.Instance.Skill();
            PCManager.Instance.DestroyBullet();
            PCManager.life = PCManager.Instance.LifeCount;
            UIManager.skillNum[(int)ItemManager.SkillID.Bomb]++;
            // Adds 3 shield charges when there are none, otherwise 2.
            if (UIManager.skillNum[(int)ItemManager.SkillID.Shield] == 0)
            {
                UIManager.skillNum[(int)ItemManager.SkillID.Shield] += 3;
            }
            else
            {
                UIManager.skillNum[(int)ItemManager.SkillID.Shield] += 2;
            }
            UIManager.Instance.SaveData();
            PCManager.Instance.isSuperRebirth = true;
            PCManager.Instance.SetInvincibleTime(5f);
            Time.timeScale = 1f;
            GameRun.Instance.skill01Color.Reset();
            GameRun.Instance.skill01Scale.Reset();
            GameRun.GameState = GameRun.GAMESTATE.GameRun;
            PCManager.Instance.pcState = PCManager.PCSTATE.birth;
            SVUIManager.Instance.CloseDialog(base.gameObject, false);
        }
    }
}
