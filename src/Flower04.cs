/*
 * Fires enemy bullets from the children of parent, turning parent's yaw toward the player at the
 * start of each cycle so the whole point pattern faces them. Volleys, numTime and intervalTime
 * work as in the basic emitter, with bullets spawned at CountTarget positions.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 挂点配置射击子弹
/// </summary>
public class Flower04 : FlowerAttribute {
    public Transform parent;
    private Quaternion angle;
	// Use this for initialization
	void Start () {
        Init();
        // Emit points are rebuilt from parent's children, replacing the inspector array.
        int pointCount = parent.childCount;
        bulletPos = new Transform[pointCount];
        for (int i = 0; i < pointCount; i++)
        {
            bulletPos[i] = parent.GetChild(i);
        }
	}
    public void Update()
    {
        if (isShoot)
        {
            isShoot = false;
            //播放发射子弹延时效果
            StartCoroutine(Flower());
        }
    }
    private IEnumerator Flower()
    {
        yield return new WaitForSeconds(0);
        // The aim starts at parent's projected point; in test mode a child named PC of Control
        // overrides the player, and with neither the last angle is kept.
        if ((PCManager.Instance != null) && PCManager.Instance.pcObj)
        {
            angle = Quaternion.LookRotation(PCManager.Instance.pcObj.position - CountTarget(parent));
        }
        if (Control.IsTest)
        {
            Transform testPc = Control.Instance.transform.FindChild("PC");
            if (testPc != null)
            {
                angle = Quaternion.LookRotation(testPc.position - CountTarget(parent));
            }
        }
        // Only yaw is applied, and the child points turn with parent, so their own yaws already
        // include the aim.
        parent.eulerAngles = new Vector3(0, angle.eulerAngles.y, 0);
        for (int i = 0; i < num; i++)
        {   
            foreach (Transform tra in bulletPos)
            {
                if (enabled && IsInScreen() && ObjectBuffer.IsShootBullet())
                {
                    ObjectBuffer.InstantiateObject(bullet, CountTarget(tra), Quaternion.Euler(0, tra.eulerAngles.y, 0));
                }
            }
            yield return new WaitForSeconds(numTime);
        }
        yield return new WaitForSeconds(intervalTime);
        isShoot = true;
    }
}
