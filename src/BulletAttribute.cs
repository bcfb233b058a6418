using UnityEngine;

/// <summary>
/// Base class for enemy bullets: lifetime, damage on touching the player and pooled destruction.
/// </summary>
public class BulletAttribute : MonoBehaviour {
    /// <summary>
    /// 速度
    /// </summary>
    public float speed;
    /// <summary>
    /// 伤害
    /// </summary>
    public int damage;
    /// <summary>
    /// 经过一定时间销毁子弹
    /// </summary>
    public float destroyTime;
    /// <summary>
    /// Bullet被摧毁后效果
    /// </summary>
    public GameObject destroyParticle;
    protected float t;
    protected Transform thisTrans;

    private float curDestroyTime;//销毁计时
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        if (UIManager.gameFacilityValue == 2)//手机
        {
            // Normal-difficulty damage is scaled once per Start, for example 10 becomes 15; a pooled
            // object keeps the scaled value.
            damage = (int)(damage*1.5f);
        }        
        thisTrans = transform;
    }
    public virtual void OnEnable()
    {
        t = 0;
        curDestroyTime = 0;
        // Counts live bullets; OnDisable must undo it, so every enable needs a matching disable.
        UIManager.ScreenBulletNum++;
    }
    public virtual void OnDisable()
    {
        // A negative timer stops updateDestroy from firing again while the object sits in the
        // pool.
        curDestroyTime = -1;
        UIManager.ScreenBulletNum--;
    }
    public void Update()
    {
        updateDestroy();
        updateTeach();
    }
    //更新销毁计时
    private void updateDestroy()
    {
        // The lifetime only advances while the game is running, so pauses do not use it up.
        if ((GameRun.GameState != GameRun.GAMESTATE.GameRun) || (curDestroyTime < 0))
        {
            return;
        }
        curDestroyTime += Time.deltaTime;
        if (curDestroyTime >= destroyTime)
        {
            DestroyObj();
        }
    }

    //更新教学
    private void updateTeach()
    {
        if ((PCManager.Instance != null) && (PCManager.Instance.pcObj != null))
        {
            // Within 4 units of the player the tutorial hook fires every frame.
            if (Vector3.Distance(PCManager.Instance.pcObj.position, thisTrans.position) < 4)
            {
                GameRun.Instance.OnBulletNear();
            }
        }
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public virtual void DestroyObj()
    {
        // Returns the object to the pool; the particle still uses thisTrans, which stays valid
        // after pooling.
        ObjectBuffer.DestroyBufferObject(gameObject);
        if (destroyParticle)
        {
            Instantiate(destroyParticle, thisTrans.position, thisTrans.rotation);
        }
    }
    /// <summary>
    /// 碰撞处理方法
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PCTag")
        {
            PCManager.Instance.PCApplyDamage(damage);
            DestroyObj();
        }
    }
}
