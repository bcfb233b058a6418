/*
 * Base class for enemy planes. It tracks whether the plane is counted as on screen, takes bullet
 * damage, flashes when hit, and on death spawns an explosion and rewards. Init must run first: it
 * caches the transform, sets state to "move" and starts polling CheckInScreen, which hands over to
 * CheckOutScreen once the plane is visible. The inScreen flag guards UIManager.ScreenNpcNum, so
 * each increment is undone at most once, whether by leaving the screen, dying or being destroyed.
 * ApplyDamage only sets state to "dead"; subclasses read state to play out the rest.
 */
using UnityEngine;
using System.Collections;

//NCP飞机基类
public class NpcPlane : Enemy
{
    //属性;
    public int id;
    public MeshRenderer[] myRender;
    /// <summary>
    /// Read by index: 0 is the normal material, 1 the hit flash and 2 the dead look.
    /// </summary>
    public Material[] mat;

    protected GameObject smokeObj;
    protected float moveSpeed;
    protected float rotateSpeed;
    protected string state;
    protected float t;
    public GameObject explosion;
    public Transform  explosionPos;
    public GameObject smoke;
    public Transform gunAxis;
    public Transform[] bulletPos;
    protected Transform thisTransform;

    public GameObject obsoluteReward;
    public GameObject randomReward;
    public GameObject[] quantityReward;
    public int[] quantityRewardNum;
    [HideInInspector]
    public FlowerAttribute flower;

    bool isFlash;
    bool inScreen;
    Ray ray;
    float angleFromDown;


    //初始化
    public void Init()
    {
        if (thisTransform == null)
        {
            thisTransform = transform;
        }
        state = "move";
        if (explosionPos == null)
        {
            explosionPos = thisTransform;
        }
        // Polls every 0.5 s after a 1 s delay instead of every frame.
        InvokeRepeating("CheckInScreen", 1f, 0.5f);
    }

    /// <summary>
    /// 销毁对象
    /// </summary>
    public void OnDestroy() {
        if (inScreen) {
            inScreen = false;
            UIManager.ScreenNpcNum--;
        }
    }

    /// <summary>
    /// 检测是否在屏幕内
    /// </summary>
    void CheckInScreen()
    {
        if (UIManager.Instance == null)
        {
            return;
        }
        Vector3 screenPos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position);
        // The bounds are strict, so a point exactly on an edge does not count as visible.
        if (screenPos.x > 0 && screenPos.x < Screen.width && screenPos.y > 0 && screenPos.y < Screen.height)
        {
            inScreen = true;
            UIManager.ScreenNpcNum ++ ;
            CancelInvoke("CheckInScreen");
            InvokeRepeating("CheckOutScreen", 1f, 0.5f);
        }
    }

    /// <summary>
    /// 检测是否脱离屏幕
    /// </summary>
    void CheckOutScreen()
    {
        if(inScreen){
            Vector3 screenPos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position);
            if (screenPos.x < 0 || screenPos.x > Screen.width || screenPos.y < 0 || screenPos.y > Screen.height)
            {
                UIManager.ScreenNpcNum--;
                inScreen = false;
            }
        }
        if (!inScreen)
        {
            CancelInvoke("CheckOutScreen");
        }
    }

    //行为

    /// <summary>
    /// 接受到伤害(来自于子弹)
    /// </summary>
    /// <param name="damage"></param>
    public void ApplyDamage(float damage)
    {
        // Only a living plane flashes and loses health. The death block below still runs for a
        // plane already at zero.
        if (curBlood > 0)
        {
            Flash();
            curBlood -= damage;
        }
        if (curBlood <= 0)
        {
            if (thisTransform)
            {
                // Layer 0 marks a plane already handled as dead, since the end of this block sets
                // it. Later hits therefore return here, as does a call made before Init has cached
                // the transform.
                if (thisTransform.gameObject.layer == 0)
                {
                    return;
                }
            }
            else
            {
                return;
            }
            UIManager.AddEnemy(id);
            // Stops a pending flash so it cannot restore mat[0] over the dead material set below.
            StopCoroutine("FlashChange");


            UIManager.AddScore(EnemyScore.Plane);

            //爆炸
            if (explosion)
            {
                Instantiate(explosion, explosionPos.position, Quaternion.identity);
            }

            //奖励
            if (obsoluteReward != null)
            {
                // Rewards in order of priority: a fixed reward, else a random reward, else the
                // quantity lists. Entry i of those lists spawns quantityRewardNum[i] copies, so
                // quantityRewardNum needs at least as many entries as quantityReward.
                ObjectBuffer.InstantiateObject(obsoluteReward, Perspective(thisTransform.position), Quaternion.identity);
            }
            else if (randomReward != null)
            {
                Instantiate(randomReward, Perspective(thisTransform.position), Quaternion.identity);
            }
            else
            {
                for (int i = 0; i < quantityReward.Length; i++)
                {
                    for (int j = 0; j < quantityRewardNum[i]; j++)
                    {
                        if (quantityReward[i] != null)
                        {
                            ObjectBuffer.InstantiateObject(quantityReward[i], Perspective(thisTransform.position), Quaternion.identity);
                        }
                    }
                }
            }
            for (int i = 0; i < myRender.Length; i++)
            {
                myRender[i].material = mat[2];
            }
            // Detaches the plane's parent from its own parent, taking that pair out of whatever
            // held it.
            thisTransform.parent.parent = null;
            state = "dead";
            thisTransform.gameObject.layer = 0;
            if (inScreen)
            {
                inScreen = false;
                UIManager.ScreenNpcNum--;
            }
        }
    }

    /// <summary>
    /// 炮管旋转
    /// </summary>
    public void GunRotate()
    {
        if (PCManager.Instance.pcState != PCManager.PCSTATE.death && PCManager.Instance.pcObj)
        {
            //将炮管的方向向量转换为四元数
            Quaternion quagunAxis = Quaternion.LookRotation(PCManager.Instance.pcObj.position - Perspective(thisTransform.position));
            //炮管从当前的四元数逐渐旋转目前的向量(方向向量/四元数)
            thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, Quaternion.Euler(0f, quagunAxis.eulerAngles.y, 0f), Time.deltaTime * 5f);
        }
    }

    /// <summary>
    /// 透视效果
    /// </summary>
    public Vector3 Perspective(Vector3 targetPos)
    {
        ray = new Ray(UIManager.Instance.gameCameraTrans.position, targetPos - UIManager.Instance.gameCameraTrans.position);
        angleFromDown = Vector3.Angle(ray.direction, Vector3.down);
        // Returns the point where the camera-to-target ray has dropped UIManager.h below the
        // camera. With θ the ray's angle from straight down, the distance along the ray is h / cos
        // θ. Example: h 100 and θ 60° give 200 along the ray, which is 100 down.
        return ray.GetPoint(UIManager.h / Mathf.Cos(angleFromDown / 180 * Mathf.PI));
    }

    private void Flash() {
        // isFlash keeps a second hit from starting an overlapping flash.
        if (!isFlash) {
            isFlash = true;
            StartCoroutine("FlashChange");
        }
    }

    private IEnumerator FlashChange() {
        for (var i = 0; i < myRender.Length; i++)
        {
            myRender[i].material = mat[1];
        }
        yield return new WaitForSeconds(0.1f);
        for (var i = 0; i < myRender.Length; i++)
        {
            myRender[i].material = mat[0];
        }
        isFlash = false;
    }
}
