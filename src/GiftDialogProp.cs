/*
 * In-game popup that offers one of two fixed gifts by index, shown by activating only the matching
 * object in gift1Obj. Index 1 is paid with real money through PaymentUnityManager, and the result
 * comes back via GiftManager.payCallback. Any other index applies a shield directly and reports
 * success. Start waits 0.2 s, clears the click guard and pauses a running game.
 */
using UnityEngine;  
using System.Collections;  
using System;  
using CodeStage.AntiCheat.ObscuredTypes; 

public class GiftDialogProp : MonoBehaviour {  		
	
	private int giftIndex;
	private Action<bool> confirmAction;
	private Action cancelAction;	
	public GameObject[] gift1Obj;
	public UILabel OkLabel;
	
	IEnumerator Start(){
		yield return new WaitForSeconds(0.2f);
		UIManager.isClickButton = false;
		if(GameRun.Instance != null && !UIManager.isGameFail)
			Time.timeScale = 0.0f;
	}
	
	public GameObject SetUp(int index,Action<bool> onConfirm,Action onCancel)
	{						
		giftIndex = index;
		confirmAction = onConfirm;
		cancelAction = onCancel;	
		
		for(int i=0;i<gift1Obj.Length;i++)
			gift1Obj[i].SetActive(i == index);			
		
		GameCenter.Instance.SendPageTypeLog(1,"游戏界面",(index == 0 ? "无敌护盾" : "超级大礼包"),string.Empty);
		SVUIManager.Instance.curOpenDialog = "游戏界面";
		
		// The price reads buyCost.value from the gift at the same index in GiftManager.gifts, so
		// the dialog index must also be a valid gift index.
		OkLabel.text = GiftManager.gifts[giftIndex].buyCost.value + "元";
		
		return this.gameObject;
	}
		
	void ButtonMessage(string buttonName)
	{  		  
		if(UIManager.isClickButton)
			return;
		
		switch (buttonName) {
		case "BuyGiftButton":
			if(giftIndex == 1){
				GiftManager.Instance.giftIndex = giftIndex;
				// Payment is asynchronous. GiftManager.BuyPositive later calls this callback,
				// which closes the dialog only on success and always forwards the result.
				GiftManager.Instance.payCallback = delegate(bool success) {
					if(success && this.gameObject != null){
						SVUIManager.Instance.CloseDialog(this.gameObject, false);
					}
					if (confirmAction != null)
                		confirmAction(success);
				};
				PaymentUnityManager.Buy(GiftManager.gifts[giftIndex].chargeID,GiftManager.Instance.gameObject,"BuyPositive",5);
			}else{
				// The dialog closes and reports true whatever InsShield returns; only the sound
				// depends on it.
				if(PCManager.Instance.InsShield()){
					SoundManager.mInstance.PlaySound(SoundManager.mInstance.useShieldAudio);
				}				
				SVUIManager.Instance.CloseDialog(this.gameObject, false);
				if(confirmAction != null)
                	confirmAction(true);
			}
			break;
		
		case "CloseButton":
			if (cancelAction != null)
                cancelAction();
			SVUIManager.Instance.CloseDialog(this.gameObject, false);
			break;
		}
	}
	
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			ButtonMessage("CloseButton");
		}
	}
}
