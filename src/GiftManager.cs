/*
 * Holds the static gift table and runs gift purchases. The Open methods record the gift index,
 * source page and result callback, open one of three dialog prefabs and wire its confirm button to
 * BuyGift. BuyGift charges gold or diamonds through UIManager, or starts a real-money payment that
 * reports back to BuyPositive. BuyPositive grants rewards, saves, closes the dialog and reports to
 * payCallback. giftIndex, fromPage and payCallback describe one purchase at a time, so opening
 * another gift overwrites them.
 */
using UnityEngine;  
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes; 

/// <summary>
/// One gift record filled by GameDataManager from XML attributes. reward starts empty and receives
/// one Items per reward pair.
/// </summary>
public class Gifts {
	public int id;
	public int chargeID;
	public string name;
	public int itemID;
	public string nameSprite;
	public string showChooseSprite;
	public string valueStr;
	public string bgSprite;
	public string showSprite;
	public List<Items> reward = new List<Items>();
	public Currency buyCost;  
	public string buyButton1;
	public string buyButton2;
}

public class GiftManager : MonoBehaviour
{ 
	public static GiftManager Instance;
	
	/// <summary>
	/// Static, so it can be filled before any GiftManager exists. Gift indices used across the game
	/// are positions in this list.
	/// </summary>
	public static List<Gifts> gifts = new List<Gifts>();		
	
	[HideInInspector]
	public Action<bool> payCallback;
	[HideInInspector]
	public int giftIndex;
	[HideInInspector]
	public GameObject giftDialog;
	
	/// <summary>
	/// Passed as the last argument of PaymentUnityManager.Buy for real-money purchases.
	/// </summary>
	private int fromPage = 1;
	
	void Awake ()
    {
        Instance = this;
    }
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// callback becomes payCallback and later receives true or false from BuyPositive. callback2
	/// goes to the dialog as its cancel action. The log uses curOpenDialog as it stands after the
	/// dialog opens.
	/// </summary>
	public GameObject OpenGiftDialog(int index, int fromPage, Action<bool> callback = null,Action callback2=null)
	{
		giftIndex = index;	
		this.fromPage = fromPage;
		this.payCallback =  callback;
		Gifts gift = gifts[giftIndex];		
		
		giftDialog = SVUIManager.Instance.OpenDialogByName("GiftDialog", string.Empty);
		giftDialog = giftDialog.GetComponent<GiftDialog>().SetUp(gift, this.BuyGift, callback2);
		GameCenter.Instance.SendPageTypeLog(1,SVUIManager.Instance.curOpenDialog,gift.name,string.Empty);
		
		return giftDialog;
	}
	
	/// <summary>
	/// Copy of giftIndex taken before LessGold or LessDiamonds is called. Their callbacks set
	/// giftIndex back to this value.
	/// </summary>
	private int preGiftIndex;
	public GameObject OpenGiftDialogNormal(int index, int fromPage, Action<bool> callback = null,Action callback2=null)
	{
		giftIndex = index;	
		this.fromPage = fromPage;
		this.payCallback =  callback;
		Gifts gift = gifts[giftIndex];
		
		giftDialog = SVUIManager.Instance.OpenDialogByName("GiftDialogNormal", string.Empty);
		giftDialog = giftDialog.GetComponent<GiftDialog>().SetUp(gift, this.BuyGift, callback2);
		GameCenter.Instance.SendPageTypeLog(1,SVUIManager.Instance.curOpenDialog,gift.name,string.Empty);
		
		return giftDialog;
	}
	
	public GameObject OpenSmallGiftDialog(int index, int page, Action<bool> callback = null,Action callback2=null)
	{
		giftIndex = index;	
		this.fromPage = page;
		this.payCallback =  callback;
		Gifts gift = gifts[giftIndex];
		
		giftDialog = SVUIManager.Instance.OpenDialogByName("GiftDialogSmall", string.Empty);
		giftDialog = giftDialog.GetComponent<GiftDialog>().SetUp(gift, this.BuyGift, callback2);
		// Page 8 logs a fixed page name instead of the current dialog name.
		GameCenter.Instance.SendPageTypeLog(1, page == 8 ? "商城顶部" : SVUIManager.Instance.curOpenDialog,gift.name,string.Empty);
		
		return giftDialog;
	}	
	
	/// <summary>
	/// Buys without opening a dialog. It sets index and page and then runs the same path;
	/// payCallback keeps whatever an earlier Open call stored.
	/// </summary>
	public void BuyGift(int index, int page)
	{
		this.giftIndex = index;	
		this.fromPage = page;			
		BuyGift();
	}
	
	private void BuyGift()
	{	
		Currency buyCost = gifts[giftIndex].buyCost;
		
		if(buyCost.type.Equals("gold"))
		{
			preGiftIndex = giftIndex;		
			Action callback2 = delegate() {
				this.giftIndex = preGiftIndex;
			};
			
			Action<bool> callback3 = delegate(bool success) {
				if(success){
					this.giftIndex = preGiftIndex;
				}else{
					this.giftIndex = preGiftIndex;
				}
			};
			
			// Rewards are granted at once only when LessGold returns true. Otherwise nothing more
			// happens here, and both callbacks just reset giftIndex. The 5 or 1 argument depends
			// on whether a GameRun instance exists.
			if(UIManager.Instance.LessGold((ObscuredInt)(int)buyCost.value,gifts[giftIndex].itemID,1,gifts[giftIndex].itemID,0, GameRun.Instance != null ? 5 : 1,callback3,callback2))
			{
				BuyPositive("Positive");
			}
		}
		else if(buyCost.type.Equals("diamond"))
		{		
			preGiftIndex = giftIndex;		
			Action callback2 = delegate() {
				this.giftIndex = preGiftIndex;
			};
			
			Action<bool> callback3 = delegate(bool success) {
				if(success){
					this.giftIndex = preGiftIndex;
				}else{
					this.giftIndex = preGiftIndex;
				}
			};
			
			if(UIManager.Instance.LessDiamonds((ObscuredInt)(int)buyCost.value,gifts[giftIndex].itemID,1,gifts[giftIndex].itemID,0, GameRun.Instance != null ? 5 : 1,callback3,callback2))
			{
				BuyPositive("Positive");
            }
        }
		else
		{
			// Any cost type other than gold or diamond is treated as real money. This object and
			// the method name BuyPositive are handed to PaymentUnityManager.Buy for the result.
			PaymentUnityManager.Buy(gifts[giftIndex].chargeID,Instance.gameObject,"BuyPositive",fromPage);	
			Debug.Log("人民币支付" + buyCost.value + "元");
		}	
	}
	
	private void CancelBuy()
	{
		if (payCallback != null)
            payCallback(false);
	}
	
	private void BuyPositive(string result)
	{		
		// Only the exact string "Positive" counts as success. Any other result skips granting and
		// reports false.
		if(result == "Positive")	
		{			
			// Buying the gift at index 0 sets isBuyNewbieGift and saves at once.
			if(giftIndex == 0){
				UIManager.isBuyNewbieGift = 1;	
				UIManager.Instance.SaveData();
			}
			
			for(int i=0; i < gifts[giftIndex].reward.Count; i++)
			{
				Items tmpItems = gifts[giftIndex].reward[i];				
				// Reward ids map to effects: gold and diamond add currency; bomb and shield add to
				// skillNum at their SkillID slot; planeN sets planeUnlock[N] to 1; characterN sets
				// characterLevel[N] to 0. For example, "plane3" unlocks index 3. Other ids are
				// ignored.
				if(tmpItems.id.Equals("gold")){
					UIManager.AddGold(tmpItems.num);	
				}else if(tmpItems.id.Equals("diamond")){	
					UIManager.AddDiamond(tmpItems.num);					
				}else if(tmpItems.id.Equals("bomb")){					
					UIManager.skillNum[(int)ItemManager.SkillID.Bomb] += tmpItems.num;					
				}else if(tmpItems.id.Equals("shield")){
					UIManager.skillNum[(int)ItemManager.SkillID.Shield] += tmpItems.num;
				}else if(tmpItems.id.StartsWith("plane")){
					int index = Convert.ToInt32(tmpItems.id.Replace("plane",string.Empty));
					UIManager.planeUnlock[index] = 1;
				}else if(tmpItems.id.StartsWith("character")){
					int index = Convert.ToInt32(tmpItems.id.Replace("character",string.Empty));
					UIManager.characterLevel[index] = 0;
				}
			}	
			UIManager.Instance.SaveData();
			UIManager.SetMessage("购买成功");
			if(giftDialog != null)
			{
				SVUIManager.Instance.CloseDialog(giftDialog, false);
				giftDialog = null;
			}
			SoundManager.mInstance.PlaySound(SoundManager.mInstance.upAudio);
		}
		
		// Runs on failure as well, so the caller always hears the outcome. On success it runs
		// after the dialog has been closed.
		if (payCallback != null)
            payCallback(result == "Positive");			
	}
}
