using UnityEngine;

/// <summary>
/// On an enemy spawn point, which carries its plane as a child. Enabled by CreatePlane once the
/// plane is spawned, it moves the point through the path's pivots in order (pivot objects outside the point);
/// NpcPlane01 disables it when the plane dies.
/// </summary>
public class PlanePath : MonoBehaviour
{
    public Transform[] pivots = new Transform[0];
    public float speed = 10f;
    private int index;

    void Update()
    {
        if (GameRun.GameState == GameRun.GAMESTATE.GameRun && index < pivots.Length)
        {
            Vector3 target = pivots[index].position;
            float step = speed * Time.deltaTime;
            if (Vector3.Distance(transform.position, target) <= step)
            {
                transform.position = target;
                index++;
            }
            else
            {
                transform.position += (target - transform.position).normalized * step;
            }
        }
    }
}
