/*
 * Runs tutorial steps by showing one TeachObjs entry at a time while Start pauses the game with
 * timeScale 0. NextTeach advances the index. Reaching 3, 5 or 7 ends a section: it resumes time,
 * sets that section's UIManager done flag, saves, and destroys the tutorial.
 */
using UnityEngine;

public class KV_Teach : MonoBehaviour {
	
		
    public GameObject[] TeachObjs;
	
    public int TeachI { get; private set; }

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 0;
        Show();
    }


    public void Show()
    {
        for (int i = 0; i < TeachObjs.Length; i++)
        {
            TeachObjs[i].SetActive(i == TeachI);
        }
    }

    /// <summary>
    /// Lets a later section start: setting 3 runs steps 3 and 4 and ends at 5. The display changes
    /// only on the next Show.
    /// </summary>
    public void SetTeachIndex(int teachIndex)
    {
        TeachI = teachIndex;
    }

    public void NextTeach()
    {
        TeachI++;
        Show();
        if (TeachI == 3)
        {
            Time.timeScale = 1;
            UIManager.IntTeach = 1;
            UIManager.Instance.SaveData();
            UIManager.IsTeach = false;
            Destroy(gameObject);
        }
        else if (TeachI == 5)
        {
            Time.timeScale = 1;
            UIManager.LevelUpTeach = 1;
            UIManager.Instance.SaveData();
            UIManager.IsTeach = false;
            Destroy(gameObject);
        }
		 else if (TeachI == 7)
        {
            Time.timeScale = 1;
            UIManager.Mode2Teach = 1;
            UIManager.Instance.SaveData();
            UIManager.IsTeach = false;
            Destroy(gameObject);
        }
    }
	
}
