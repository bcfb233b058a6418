/*
 * Help panel. Start plays the opening tweens with the click lock held, and AnimaFinish releases
 * the lock when they end. Return replays the tweens in reverse; when that animation finishes,
 * AnimaFinish opens MainMenu and closes this panel.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using LT.Zdk;
using UnityEngine;



public class Help : MonoBehaviour {
	
	string curButton= "init";
	public UITweener[] tween;
	
	// Use this for initialization
	void Start () {
		UIManager.isClickButton = true;
		for (int i = 0; i < tween.Length; i++)
		{
			tween[i].Toggle();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			ButtonMessage("Return");
		}
	}
	
	
	private void AnimaFinish()
	{
		switch(curButton)
		{
		case "init":
			UIManager.isClickButton = false;
			break;
		case "Return":
			SVUIManager.Instance.OpenDialogByName("MainMenu");
			SVUIManager.Instance.CloseDialog(gameObject);
			break;
		}
		
		
		curButton = string.Empty;
	}
	
	void ButtonMessage(string name)
	{
		if (UIManager.isClickButton)
			return;
		
		curButton = name;
		UIManager.isClickButton = true;
		
		switch (name)
		{
		case "Return":
			for (int i = 0; i < tween.Length; i++)
			{
				tween[i].Toggle();
			}
			break;
			
		}
	}
}
