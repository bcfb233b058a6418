/*
 * Spawns one random drop at its own position and then destroys itself, all in Start. Level holds
 * per-level percentage weights. They are summed into rising thresholds in AddChance, and a roll
 * from 0 to 100 picks the first threshold it falls under. Fire and gift weights switch from the
 * Before to the After value once the spawn count reaches the level's Fire1Number or GiftNumber.
 */
using UnityEngine;

[System.Serializable]
public class Level {
    public float Fire1Before;
    public float Fire1After;
    public int Fire1Number;
    public float FireS;
    public float Blood;
    public float Shield;
    public float Bomb;
    public float Diamond;
    public float GiftBefore;
    public float GiftAfter;
    public int GiftNumber;
}

public class RandomProps : MonoBehaviour {
    public GameObject[] propObj;
    GameObject propTemp;
    float RandomTemp;
    float[] AddChance;
    public Level[] Level;
    int curLevel;

	void Start () {
        // Sized by propObj, which needs at least eight entries: 0-6 are weighted and 7 is the
        // fallback.
        AddChance = new float[propObj.Length];
        // curLevelID indexes Level directly, so Level needs an entry for each level id.
        curLevel = UIManager.curLevelID;
        if (UIManager.Fire1Number >= Level[curLevel].Fire1Number)
        {
            AddChance[0] = Level[curLevel].Fire1After;
        }
        else
        {
            AddChance[0] = Level[curLevel].Fire1Before;
        }
        AddChance[1] = AddChance[0] + Level[curLevel].FireS;
        AddChance[2] = AddChance[1] + Level[curLevel].Blood;
        AddChance[3] = AddChance[2] + Level[curLevel].Shield;
        AddChance[4] = AddChance[3] + Level[curLevel].Bomb;
        AddChance[5] = AddChance[4] + Level[curLevel].Diamond;
        if (UIManager.GiftNumber >= Level[curLevel].GiftNumber)
        {
            AddChance[6] = AddChance[5] + Level[curLevel].GiftAfter;
        }
        else
        {
            AddChance[6] = AddChance[5] + Level[curLevel].GiftBefore;
        }
            

        // Example: weights 10, 5, 5, 5, 5, 5, 5 give thresholds 10, 15, 20, 25, 30, 35, 40. A roll
        // of 22 spawns propObj[3], and rolls of 40 or more spawn propObj[7].
        RandomTemp = Random.value * 100;

        if (RandomTemp < AddChance[0])
        {
            ObjectBuffer.InstantiateObject(propObj[0], transform.position, Quaternion.identity);
            UIManager.Fire1Number++;
        }
        else if (RandomTemp < AddChance[1])
        {
            ObjectBuffer.InstantiateObject(propObj[1], transform.position, Quaternion.identity);
        }
        else if (RandomTemp < AddChance[2])
        {
            ObjectBuffer.InstantiateObject(propObj[2], transform.position, Quaternion.identity);
        }
        else if (RandomTemp < AddChance[3])
        {
            ObjectBuffer.InstantiateObject(propObj[3], transform.position, Quaternion.identity);
        }
        else if (RandomTemp < AddChance[4])
        {
            ObjectBuffer.InstantiateObject(propObj[4], transform.position, Quaternion.identity);
        }
        else if (RandomTemp < AddChance[5])
        {
            ObjectBuffer.InstantiateObject(propObj[5], transform.position, Quaternion.identity);
        }
        else if (RandomTemp < AddChance[6])
        {
            // Only one gift may be on screen, and none while GameCenter.buyButton is 1; otherwise
            // the fallback prop drops instead.
            if (UIManager.GiftNumberInScreen == 0 && GameCenter.buyButton != 1)
            {
                ObjectBuffer.InstantiateObject(propObj[6], transform.position, Quaternion.identity);
                UIManager.GiftNumber++;
                UIManager.GiftNumberInScreen++;
            }
            else
                ObjectBuffer.InstantiateObject(propObj[7], transform.position, Quaternion.identity);
        }
        else
        {
            ObjectBuffer.InstantiateObject(propObj[7], transform.position, Quaternion.identity);
        }
        // The spawner is used once and is destroyed, not pooled.
        Destroy(gameObject);
	}
}
