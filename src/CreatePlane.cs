/*
 * Spawns one enemy plane from this spawner after createTime seconds. It links the plane to the
 * spawner's PlanePath and its optional FlowerAttribute, then removes this component.
 */
using UnityEngine;
using System.Collections;

public class CreatePlane : MonoBehaviour
{

    public Transform planePrefab;
    public float createTime;
    public PlanePath path;
    /// <summary>
    /// 对准主机
    /// </summary>
    public bool IsLookAt;

    IEnumerator Start()
    {
        Transform thisTransform = transform;

        yield return new WaitForSeconds(createTime);

        Transform tempPlane = Instantiate(planePrefab, thisTransform.position, thisTransform.rotation) as Transform;
        tempPlane.parent = thisTransform;
        // Setup has to read thisTransform.parent before the next step moves the spawner under
        // UIManager.npcPlanes. Otherwise the group and the name would come from the new parent.
        tempPlane.gameObject.GetComponent<Enemy>().Setup(thisTransform.parent.GetComponent<PlaneGroup>(), thisTransform.parent.name);
        if (UIManager.Instance != null)
        {
            thisTransform.parent = UIManager.Instance.npcPlanes;
        }
        NpcPlane01 tempNpcPlane = tempPlane.GetComponent<NpcPlane01>();
        tempNpcPlane.IsLookAt = IsLookAt;
        flower = thisTransform.GetComponent<FlowerAttribute>();
        if (flower != null)
        {
            flower.bullet = tempNpcPlane.bullet;
            flower.bulletPos = tempNpcPlane.bulletPos;

            tempNpcPlane.flower = flower;
            flower.enabled = true;
        }
        // The spawner must carry a PlanePath component. It is enabled only after the new plane has
        // been given a reference to it.
        path = thisTransform.GetComponent<PlanePath>();
        tempNpcPlane.path = path;
        path.enabled = true;

        // Destroy takes effect at the end of the frame, so the score-count line below still runs.
        Destroy(this);

        UIManager.AddCurLevelSocreCount(EnemyScore.Plane);
    }

    private FlowerAttribute flower;
}
