/*
 * Popup that shows one gift. SetUp fills sprites and labels from a Gifts record and stores the
 * confirm and cancel actions; button messages or the Escape key then call those actions. Start
 * waits briefly, clears UIManager.isClickButton and sets timeScale to zero when a GameRun exists
 * and the game has not failed.
 */
using UnityEngine;  
using System.Collections;  
using System;
using CodeStage.AntiCheat.ObscuredTypes; 

public class GiftDialog : MonoBehaviour {  		
	
	public UISprite chooseSprite;
	public UISprite giftNameSprite;
	public UISprite giftBgSprite;	
	public UISprite giftShowSprite;	
	public UISprite[] giftRewardBgSprite;
	public UISprite[] giftRewardSprite;
	public UILabel[] giftRewardLabel;
	public GameObject reward1Obj;
	public GameObject[] reward1Pos;
	public UISprite giftCostSprite;
	public bool costShowYuan = false;
	public UILabel giftCostLabel;
	public UILabel buyButtonLabel;
	
	private Action confirmAction;
	private Action cancelAction;	
	
	public ShowOrHideUI showOrHideObj;

	IEnumerator Start()
	{
		yield return new WaitForSeconds(0.01f);
		UIManager.isClickButton = false;
		if(GameRun.Instance != null && !UIManager.isGameFail)
			Time.timeScale = 0.0f;
	}
	
	public GameObject SetUp(Gifts gift,Action onConfirm,Action onCancel)
	{				
		// showChooseSprite is read from the XML as text, and only the exact string "true" shows
		// the marker.
		if(chooseSprite != null)
			chooseSprite.gameObject.SetActive(gift.showChooseSprite.Equals("true"));
		
		confirmAction = onConfirm;
		cancelAction = onCancel;
		
		if(giftNameSprite != null){
			giftNameSprite.spriteName = gift.nameSprite;
			giftNameSprite.MakePixelPerfect();
		}
		
		if(giftBgSprite != null){
			// An empty bgSprite hides the background object rather than assigning an empty sprite
			// name. showSprite below follows the same rule.
			if(!gift.bgSprite.Equals(string.Empty)){
				giftBgSprite.spriteName = gift.bgSprite;
				giftBgSprite.MakePixelPerfect();
				giftBgSprite.gameObject.SetActive(true);
			}
			else{
				giftBgSprite.gameObject.SetActive(false);
			}
		}
						
		if(giftShowSprite != null){
			if(!gift.showSprite.Equals(string.Empty)){
				giftShowSprite.spriteName = gift.showSprite;
				giftShowSprite.MakePixelPerfect();
				giftShowSprite.gameObject.SetActive(true);
			}
			else{
				giftShowSprite.gameObject.SetActive(false);
			}
		}
		
		// Slots below the reward count get the reward id as sprite name and "X" plus the count.
		// The remaining slots are hidden. With 2 rewards and 4 slots, slots 0 and 1 are filled and
		// slots 2 and 3 hidden. giftRewardLabel and giftRewardBgSprite must be at least as long as
		// giftRewardSprite.
		for(int i = 0; i < giftRewardSprite.Length; i++){			
			if(i < gift.reward.Count){
				if(giftRewardSprite[i] != null){
					giftRewardSprite[i].spriteName = gift.reward[i].id;
				}
				
				if(giftRewardLabel[i] != null){
					giftRewardLabel[i].text = "X" + gift.reward[i].num;
				}
			}
			else{
				if(giftRewardBgSprite[i] != null){
					giftRewardBgSprite[i].gameObject.SetActive(false);
				}
				
				if(giftRewardSprite[i] != null){
					giftRewardSprite[i].gameObject.SetActive(false);
				}
				
				if(giftRewardLabel[i] != null){
					giftRewardLabel[i].gameObject.SetActive(false);
				}
			}
		}
		
		if(reward1Obj != null){
			// Position is chosen by reward count: one reward uses reward1Pos[0], three use
			// reward1Pos[2]. A gift with no rewards would index -1 and throw.
			reward1Obj.transform.localPosition = reward1Pos[gift.reward.Count - 1].transform.localPosition;
		}
		
		if(giftCostSprite != null){
			// The currency icon appears only for non-rmb costs, with the cost type as sprite name.
			// An rmb price is shown as text with the 元 suffix instead.
			giftCostSprite.gameObject.SetActive(!gift.buyCost.type.Equals("rmb"));
			giftCostSprite.spriteName = gift.buyCost.type;
		}
		
		if(giftCostLabel != null){
			// costShowYuan lets a layout add the suffix to the cost label too. The buy button
			// label below always gets it for rmb.
			giftCostLabel.text = costShowYuan && gift.buyCost.type.Equals("rmb") ? gift.buyCost.value.ToString() + "元" : gift.buyCost.value.ToString();
		}
		
		if(buyButtonLabel != null){
			buyButtonLabel.text = gift.buyCost.type.Equals("rmb") ? gift.buyCost.value.ToString() + "元" : gift.buyCost.value.ToString();
		}
		
		if(showOrHideObj != null && !gift.buyCost.type.Equals("rmb"))
		{
			showOrHideObj.Setup(2);
		}
		
		return this.gameObject;
	}
		
	void ButtonMessage(string buttonName)
	{  		  
		// Clicks are ignored while the shared click guard is set. Start clears it after its delay.
		if(UIManager.isClickButton)
			return;
		
		switch (buttonName) {
		case "BuyGiftButton":
			if (confirmAction != null)
                confirmAction();
			break;
		
		case "CloseButton":
			if (cancelAction != null)
                cancelAction();
			// Close calls the cancel action and then closes the dialog. Buy leaves closing to the
			// confirm action; GiftManager closes the dialog on success.
			SVUIManager.Instance.CloseDialog(this.gameObject, false);
			break;
		}
	}
	
	void Update()
	{
		// Escape goes through ButtonMessage, so it obeys the same click guard as the close button.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			ButtonMessage("CloseButton");
		}
	}
}
