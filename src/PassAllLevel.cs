/*
 * End-of-levels screen. Return loads the "Null" scene and reopens the main menu, and Next loads
 * the following level scene in mode 2 and reopens GameRun. Both close this dialog only after the
 * scene load finishes, then reset the level id.
 */
using UnityEngine;
using System.Collections;

public class PassAllLevel : MonoBehaviour {

    AsyncOperation async;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ButtonMessage(string buttonName)
	{
		if(buttonName.Equals("Return"))
		{
			StartCoroutine(Return());
		}
		else if(buttonName.Equals("Next"))
		{
            StartCoroutine(load());
		}
	}
	
	IEnumerator load()
	{
        UIManager.curGameMode = 2;
        // The scene name comes from the next level number, so curLevelID 3 gives "GameScene04".
        AsyncOperation async = Application.LoadLevelAsync("GameScene0" + (UIManager.curLevelID + 1));
        yield return async;
        Time.timeScale = 1;
        UIManager.Instance.Init();
        SelectLevels.SetData();
        SVUIManager.Instance.CloseDialog(gameObject, false);
        // If a GameWin dialog exists, it is closed as well.
        if (GameWin.Instance)
        {
            SVUIManager.Instance.CloseDialog(GameWin.Instance.gameObject, false);
        }
        SVUIManager.Instance.OpenDialogByName("GameRun", string.Empty);
        // Level 8 passes true to ResetLevelId, and every other level passes false.
        if (UIManager.curLevelID == 8)
        {
            UIManager.Instance.ResetLevelId(true);
        }
        else
        {
            UIManager.Instance.ResetLevelId(false);
        }
	}
	
	IEnumerator Return()
	{
        async = Application.LoadLevelAsync("Null");
        yield return async;
        UIManager.IsGameWin = false;

        if (GameRun.Instance != null)
        {
            SVUIManager.Instance.CloseDialog(GameRun.Instance.gameObject, false);
        }
        SVUIManager.Instance.CloseDialog(gameObject, false);
        SVUIManager.Instance.OpenDialogByName("MainMenu", string.Empty);
        if (UIManager.curLevelID == 8)
        {
            UIManager.Instance.ResetLevelId(true);
        }
        else
        {
            UIManager.Instance.ResetLevelId(false);
        }
	}
}
