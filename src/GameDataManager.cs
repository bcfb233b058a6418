/*
 * Loads each XML table asset once in Awake and turns every record into an object stored on another
 * manager. Bullets stay here. Planes replace PCManager.Instance.pcList. Items, gifts, talks,
 * leaderboards, payment logs and daily rewards are appended to static lists on their managers.
 * Each reader parses one TextAsset, selects the record nodes with a path and copies attributes or
 * child text into fields. Records keep file order. Items must be loaded before gifts and daily
 * rewards, because those look up item names by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDataManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it holds the last GameDataManager that woke.
	/// </summary>
	public static GameDataManager Instance;
	
	public TextAsset CharacterAsset, BulletAsset, PlaneAsset, ItemAsset, GiftAsset, TalkAsset, TalkLevelAsset;
	public TextAsset LeaderboardAsset, LeaderboardNameAsset, PaymentLogAsset, DailyRewardAsset;
	
	public List<Bullet> bulletList { get; private set; }
	
	/// <summary>
	/// The call order matters: readItemAssetData must run before readGiftAssetData and
	/// readDailyRewardAssetData, because both call ItemManager.GetItemsNameById, which scans
	/// ItemManager.items. readPlaneAssetData needs PCManager.Instance to be assigned already.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		readCharacterAssetData();
		readBulletAssetData ();
		readPlaneAssetData ();
		readItemAssetData ();
		readGiftAssetData ();
		readTalkAssetData();
		readTalkLevelAssetData();
		readLeaderboardAssetData();
		readLeaderboardNameAssetData();
		readPaymentLogAssetData(); 
		readDailyRewardAssetData();
	}
	
	private void readCharacterAssetData()
	{		
	}
	
	private void readBulletAssetData()
	{		
		XMLParser parser = new XMLParser();
		XMLNode tmpNode = parser.Parse(BulletAsset.text);
		
		// The path picks the first Bullets element and then all of its Bullet children. bulletList
		// is rebuilt from scratch on each call, unlike the static lists filled below.
		XMLNodeList nodeList = tmpNode.GetNodeList("Bullets>0>Bullet");
		bulletList = new List<Bullet>();
		for(int i = 0; i < nodeList.Count; i++)
		{
			XMLNode node = nodeList[i] as XMLNode;
			Bullet bullet = new Bullet(node);
			bulletList.Add(bullet);
		}
	}
	
	private void readPlaneAssetData()
	{	
		XMLParser parser = new XMLParser();
		XMLNode tmpNode = parser.Parse(PlaneAsset.text);
		
		XMLNodeList nodeList = tmpNode.GetNodeList("Planes>0>Plane");
		// Replaces the plane list on PCManager, so earlier contents are dropped. Each Plane node
		// builds one PC.
		PCManager.Instance.pcList = new List<PC>();
		for(int i = 0; i < nodeList.Count; i++)
		{
			XMLNode node = nodeList[i] as XMLNode;
			PC playerPlane = new PC(node);
			PCManager.Instance.pcList.Add(playerPlane);
		}
	}
	
	private void readItemAssetData()
	{	
		XMLParser parser = new XMLParser();
		XMLNode tmpNode = parser.Parse(ItemAsset.text);
		
		// Item fields come from the text of child elements (the _text entries), not from
		// attributes. A non-numeric itemId makes Convert.ToInt32 throw FormatException.
		XMLNodeList nodeList = tmpNode.GetNodeList("item>0>Item");
		for(int i = 0; i < nodeList.Count; i++)
		{
			XMLNode node = nodeList[i] as XMLNode;
			
			Items item = new Items();
			item.itemId = System.Convert.ToInt32(node.GetValue("itemId>0>_text"));
			item.name = node.GetValue("name>0>_text");
			item.id  = node.GetValue("id>0>_text");
			
			// Appended to the static list without clearing it first, so each load adds to whatever
			// is already there.
			ItemManager.items.Add(item);
		}
	}
	
	private void readGiftAssetData()
	{		
		XMLParser parser = new XMLParser();
		XMLNode tmpNode = parser.Parse(GiftAsset.text);
		
		XMLNodeList nodeList = tmpNode.GetNodeList("Gifts>0>Gift");
		for(int i = 0; i < nodeList.Count; i++)
		{
			XMLNode node = nodeList[i] as XMLNode;
			
			Gifts gift = new Gifts();
			gift.id = System.Convert.ToInt32(node.GetValue("@id"));
			gift.chargeID = System.Convert.ToInt32(node.GetValue("@chargeID"));
			gift.name = node.GetValue("@name");
			gift.itemID = System.Convert.ToInt32(node.GetValue("@itemID"));
			gift.nameSprite = node.GetValue("@nameSprite");
			gift.showChooseSprite = node.GetValue("@showChooseSprite");
			gift.valueStr = node.GetValue("@valueStr");
			gift.bgSprite = node.GetValue("@bgSprite");
			gift.showSprite = node.GetValue("@showSprite");
			
			// The reward attribute is a comma-separated list of id:count pairs. For example,
			// "gold:500,bomb:2" yields two Items: gold with num 500 and bomb with num 2. The
			// attribute is fetched and split again on every access. A pair without a colon throws
			// IndexOutOfRangeException at index [1].
			for(int j = 0; j < node.GetValue("@reward").Split (new char[1]{','}).Length; j++)
			{
				Items item = new Items();
				item.id = node.GetValue("@reward").Split (new char[1]{','})[j].Split (new char[1]{':'})[0];
				// The display name comes from the item table loaded earlier. An id not found there
				// gives null.
				item.name = ItemManager.GetItemsNameById(item.id);
				item.num = System.Convert.ToInt32(node.GetValue("@reward").Split (new char[1]{','})[j].Split (new char[1]{':'})[1]);
				gift.reward.Add(item);
			}
			// Each comma-separated entry is split on the colon and passed to Currency. buyCost is
			// reassigned on every pass, so when there are several entries only the last one is
			// kept.
			for(int j = 0; j < node.GetValue("@buyCost").Split (new char[1]{','}).Length; j++)
			{
				gift.buyCost = new Currency(node.GetValue("@buyCost").Split (new char[1]{','})[j].Split(new char[1]{':'}));
			}
			gift.buyButton1 = node.GetValue("@buyButton1");
			gift.buyButton2 = node.GetValue("@buyButton2");
			
			GiftManager.gifts.Add(gift);
		}
	}
	
	private void readTalkAssetData()
	{		
		XMLParser parser = new XMLParser();
		XMLNode tmpNode = parser.Parse(TalkAsset.text);
		
		XMLNodeList nodeList = tmpNode.GetNodeList("Talks>0>Talk");
		for(int i = 0; i < nodeList.Count; i++)
		{
			XMLNode node = nodeList[i] as XMLNode;
			
			Talk talk = new Talk();
			talk.id = System.Convert.ToInt32(node.GetValue("@id"));
			talk.name = node.GetValue("@name");
			talk.icon = node.GetValue("@icon");
			talk.content = node.GetValue("@content");
						
			TalkManager.talk.Add(talk);
		}
	}
	
	private void readTalkLevelAssetData()
	{		
		XMLParser parser = new XMLParser();
		XMLNode tmpNode = parser.Parse(TalkLevelAsset.text);
		
		XMLNodeList nodeList = tmpNode.GetNodeList("TalkLevels>0>TalkLevel");
		for(int i = 0; i < nodeList.Count; i++)
		{
			XMLNode node = nodeList[i] as XMLNode;
			
			TalkLevel talkLevel = new TalkLevel();
			talkLevel.id = System.Convert.ToInt32(node.GetValue("@id"));
			// Content is kept as an array split on commas, so one TalkLevel holds several pieces
			// of text.
			talkLevel.content = node.GetValue("@content").Split (new char[1]{','});
						
			TalkManager.talkLevel.Add(talkLevel);
		}
	}
	
	private void readLeaderboardAssetData()
	{		
		XMLParser parser = new XMLParser();
		XMLNode tmpNode = parser.Parse(LeaderboardAsset.text);
		
		XMLNodeList nodeList = tmpNode.GetNodeList("Leaderboards>0>Leaderboard");
		for(int i = 0; i < nodeList.Count; i++)
		{
			XMLNode node = nodeList[i] as XMLNode;
			
			LeaderboardInfo leaderboard = new LeaderboardInfo();
			leaderboard.id = System.Convert.ToInt32(node.GetValue("@id"));
			leaderboard.name = node.GetValue("@name");
			leaderboard.country = System.Convert.ToInt32(node.GetValue("@country"));
			leaderboard.icon = node.GetValue("@icon");
			leaderboard.score = System.Convert.ToInt32(node.GetValue("@score"));
						
			LeaderboardManager.leaderboard.Add(leaderboard);
		}
	}
	
	private void readLeaderboardNameAssetData()
	{		
		XMLParser parser = new XMLParser();
		XMLNode tmpNode = parser.Parse(LeaderboardNameAsset.text);
		
		// Names with country codes form a pool. LeaderboardManager.getOtherLeaderboard picks one
		// at random when a score is below every ranked entry.
		XMLNodeList nodeList = tmpNode.GetNodeList("LeaderboardNames>0>LeaderboardName");
		for(int i = 0; i < nodeList.Count; i++)
		{
			XMLNode node = nodeList[i] as XMLNode;
			
			LeaderboardName leaderboarName = new LeaderboardName();
			leaderboarName.name = node.GetValue("@name");
			leaderboarName.country = System.Convert.ToInt32(node.GetValue("@country"));
						
			LeaderboardManager.leaderboardName.Add(leaderboarName);
		}
	}
	
	private void readPaymentLogAssetData()
	{		
		XMLParser parser = new XMLParser();
		XMLNode tmpNode = parser.Parse(PaymentLogAsset.text);
		
		// Every payment log field is parsed as an integer. A missing or non-numeric attribute
		// fails the whole load at that record.
		XMLNodeList nodeList = tmpNode.GetNodeList("PaymentLogs>0>PaymentLog");
		for(int i = 0; i < nodeList.Count; i++)
		{
			XMLNode node = nodeList[i] as XMLNode;
			
			PaymentLog paymentLog = new PaymentLog();
			paymentLog.id = System.Convert.ToInt32(node.GetValue("@id"));
			paymentLog.price = System.Convert.ToInt32(node.GetValue("@price"));
			paymentLog.type = System.Convert.ToInt32(node.GetValue("@type"));
			paymentLog.itemId = System.Convert.ToInt32(node.GetValue("@itemId"));
			paymentLog.pageId = System.Convert.ToInt32(node.GetValue("@pageId"));			
						
			PaymentUnityManager.paymentLog.Add(paymentLog);
		}
	}
	
	private void readDailyRewardAssetData()
	{		
		XMLParser parser = new XMLParser();
		XMLNode tmpNode = parser.Parse(DailyRewardAsset.text);
		
		XMLNodeList nodeList = tmpNode.GetNodeList("DailyRewards>0>DailyReward");
		for(int i = 0; i < nodeList.Count; i++)
		{
			XMLNode node = nodeList[i] as XMLNode;
			
			DailyReward dailyReward = new DailyReward();
			dailyReward.id = System.Convert.ToInt32(node.GetValue("@id"));
			for(int j = 0; j < node.GetValue("@reward").Split (new char[1]{','}).Length; j++)
			{
				Items item = new Items();
				item.id = node.GetValue("@reward").Split (new char[1]{','})[j].Split (new char[1]{':'})[0];
				item.name = ItemManager.GetItemsNameById(item.id);
				item.num = System.Convert.ToInt32(node.GetValue("@reward").Split (new char[1]{','})[j].Split (new char[1]{':'})[1]);
				dailyReward.reward.Add(item);
			}
			dailyReward.icon  = node.GetValue("@icon");
			dailyReward.des  = node.GetValue("@des");
			// The XML writes line breaks as a backslash followed by n. Replace turns them into
			// real newlines for display. des2 is stored without this conversion, while message is
			// converted below.
			dailyReward.des = dailyReward.des.Replace("\\n","\n");			
			dailyReward.des2 = node.GetValue("@des2");
			dailyReward.message = node.GetValue("@message");
			dailyReward.message = dailyReward.message.Replace("\\n","\n");			
			
			DailyRewardManager.dailyReward.Add(dailyReward);
		}
	}
	
}
