/*
 * Shows a level's earned stars. The GameObject's name must parse as the level index, and its count
 * in UIManager.LevelStars must not exceed the length of Stars.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using LT.Zdk;
using UnityEngine;

public class HideLevelStars : MonoBehaviour {

	public GameObject[] Stars;
	
	int starNum;
	
    void Start()
    {
        HideStars();
        
    }

    void Update()
    {
        
    }
    
    void HideStars()
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(false);
        }
        int levelIndex = int.Parse(gameObject.name);
		starNum = UIManager.LevelStars[levelIndex];
		for (int i = 0; i < starNum; i ++)
		{
			Stars[i].SetActive(true);
		}
    }
    
}
