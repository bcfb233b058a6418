/*
 * Persistent root object that survives scene loads. In Awake it creates two GameObjects carrying
 * PaymentUnityManager and GameCenter. It also keeps a name-keyed registry of IUserData components,
 * which GetDataFromStorage walks at Start.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameManager : MonoBehaviour {
	
	private Dictionary<string,IUserData> registeredForUserData = new Dictionary<string,IUserData>();
	
	void Awake()
	{		
		DontDestroyOnLoad(gameObject);
		
		new GameObject("JavaInterface").AddComponent("PaymentUnityManager");	
		new GameObject("SDKLinkUI").AddComponent("GameCenter");
	}
	
	void Start () 
	{	
		GetDataFromStorage();
	}
	
	void Update () 
	{
	}
	
	public void RegisterUserDataManager(Component component)
	{
		// Keyed by GameObject name, so registering a second component with the same name throws
		// ArgumentException.
		registeredForUserData.Add(component.name, component as IUserData);
	}
	
	public void GetDataFromStorage()
	{
		foreach(KeyValuePair<string,IUserData> entry in registeredForUserData)
		{
		}
	}
}
