/*
 * Shows two pages of five achievements each, marking the earned ones and sliding the rows in and
 * out. Start toggles the panel tweens with curButton set to init. AnimaFinish then slides the
 * first page in and, on its next call, releases the shared input lock. Next slides the current
 * page out, flips curPage and refreshes the new page; AnimaFinish then swaps the page objects and
 * slides the new rows in.
 */
using UnityEngine;

public class Achievement : MonoBehaviour
{
    public UITweener[] tween;

    public Group[] group;

    public UISprite[] button;

    /// <summary>
    /// Page shown before the last Next, kept so that AnimaFinish can hide its object.
    /// </summary>
    private int prePage;

    private int curPage;

    private string curButton = "init";

    private void Start()
    {
        Change();
        UIManager.isClickButton = true;
        for (int i = 0; i < tween.Length; i++)
        {
            tween[i].Toggle();
        }
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ButtonMessage("Return");
        }
    }

    /// <summary>
    /// With inv false, a page's rows slide in from x -450 to 0; with inv true, they slide out from
    /// 0 to 450. Row i sits at y 200 - 100i, so rows 0 to 4 land at 200, 100, 0, -100 and -200.
    /// </summary>
    private void PlayTP(bool inv, int page)
    {
        if (!inv)
        {
            for (int i = 0; i < group[page].itemTP.Length; i++)
            {
                group[page].itemTP[i].from = new Vector3(-450f, -i * 100 + 200, 0f);
                group[page].itemTP[i].to = new Vector3(0f, -i * 100 + 200, 0f);
                group[page].itemTP[i].Reset();
                group[page].itemTP[i].enabled = true;
            }
            return;
        }
        for (int j = 0; j < group[page].itemTP.Length; j++)
        {
            group[page].itemTP[j].from = new Vector3(0f, -j * 100 + 200, 0f);
            group[page].itemTP[j].to = new Vector3(450f, -j * 100 + 200, 0f);
            group[page].itemTP[j].Reset();
            group[page].itemTP[j].enabled = true;
        }
    }

    private void Change()
    {
        if (curPage == 0)
        {
            button[0].ChangeSprite("down", new Vector3(96f, 36f, 1f));
        }
        else
        {
            button[0].ChangeSprite("up", new Vector3(96f, 36f, 1f));
        }
        // Achievement flags are stored flat, five per page, so on page 1 row 2 reads
        // GameAchievement[7]. Earned rows show the star at full alpha and hide the coin. The
        // others hide the star, dim to half alpha and show the coin.
        for (int i = 0; i < group[curPage].starSprite.Length; i++)
        {
            if (UIManager.GameAchievement[i + curPage * 5] == 1)
            {
                group[curPage].starSprite[i].enabled = true;
                group[curPage].bgSprite[i].alpha = 1f;
                group[curPage].CoinObj[i].SetActive(false);
            }
            else
            {
                group[curPage].starSprite[i].enabled = false;
                group[curPage].bgSprite[i].alpha = 0.5f;
                group[curPage].CoinObj[i].SetActive(true);
            }
        }
    }

    private void AnimaFinish()
    {
        switch (curButton)
        {
            case "init":
                PlayTP(false, curPage);
                curButton = "playOver";
                break;
            case "playOver":
                UIManager.isClickButton = false;
                curButton = string.Empty;
                break;
            case "play":
                NGUITools.SetActive(group[prePage].obj, false);
                NGUITools.SetActive(group[curPage].obj, true);
                PlayTP(false, curPage);
                curButton = "playOver";
                break;
            case "Return":
                SVUIManager.Instance.OpenDialogByName("MainMenu", string.Empty);
                SVUIManager.Instance.CloseDialog(gameObject, false);
                break;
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
                for (int j = 0; j < tween.Length; j++)
                {
                    tween[j].Toggle();
                }
                break;
            case "Next":
                UIManager.isClickButton = true;
                prePage = curPage;
                if (curPage == 0)
                {
                    PlayTP(true, curPage);
                    curButton = "play";
                    curPage = 1;
                }
                else
                {
                    PlayTP(true, curPage);
                    curButton = "play";
                    curPage = 0;
                }
                // Refreshes the new page while its object is still inactive, before AnimaFinish
                // shows it.
                Change();
                break;
        }
    }
}
