/*
 * Moves the player's bullet forward and, each frame, casts a ray from the game camera through the
 * bullet against the Enemy layer. A hit sends ApplyDamage with damage scaled once by fire
 * attribute, adds combo and effects, and returns the bullet to the pool. A repeating check also
 * returns it once it leaves the screen, and a separate slow path serves preview mode.
 */
using UnityEngine;

public class PCBullet01 : MonoBehaviour {
    public float speed;
    public int damage;
	public GameObject BulletHitParticle;

    private int curDamage;
    protected Transform thisTrans;
    private Vector3 pos;
    private RaycastHit hit;
    private LayerMask layer;
    private float HitY;
    private float iHitScale;

	// Use this for initialization
	void Start () {
        thisTrans = transform;
        layer = 1 << LayerMask.NameToLayer("Enemy");
        // For example damage 10 with fireAtt 3 gives ratio 0.4, 14, then 12 after the reduction;
        // results of 0 or below are raised to 1.
        float ratio = (PCManager.Instance.fireAtt - 1) / 5f;
        curDamage = (int)(damage + ratio * damage);
        curDamage = curDamage - 2;//对子弹伤害稍微做削弱
        if (curDamage <= 0)
        {
            curDamage = 1;
        }
	}
    void OnEnable()
    {

        if (ObjectBuffer.IsPreview())
        {
            // In preview the bullet is handed to ObjectBuffer's timed destruction and skips the
            // off-screen check.
            StartCoroutine( ObjectBuffer.waitforDestroy(gameObject));
            return ;
        }
       // The check first runs 1 second after enabling, then every second; OnDisable cancels it so
       // a reused bullet does not stack repeats.
       InvokeRepeating("OutScreen",1,1);
    }
    void OnDisable()
    {
        CancelInvoke("OutScreen");
    }
    void OutScreen()
    {
        pos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTrans.position);
        if ((pos.y >= Screen.height) || (pos.y < 0) || (pos.x < 0) || (pos.x > Screen.width))
        {
            ObjectBuffer.DestroyBufferObject(gameObject);
        }
    }
	// Update is called once per frame
	void Update () {
        if ((GameRun.GameState == GameRun.GAMESTATE.GameSplash) || (GameRun.GameState == GameRun.GAMESTATE.GameRun))
        {
            thisTrans.Translate(Vector3.forward * Time.deltaTime * speed);
            rayTest();
        }
        else if (ObjectBuffer.IsPreview() && gameObject.layer == LayerMask.NameToLayer("UI") )
        {
            // In preview the bullet moves at one sixtieth of its speed and tests hits with a short
            // forward ray.
            thisTrans.Translate(Vector3.forward * Time.deltaTime * speed/60);
            rayTestForPreview();
        }
	}
    private void rayTest()
    {
        Vector3 origin = UIManager.Instance.gameCameraTrans.position;
        Vector3 direction = thisTrans.position - UIManager.Instance.gameCameraTrans.position;
        // The ray goes from the camera through the bullet, so an enemy anywhere along that line
        // within 230 units counts as hit, as seen on screen.
        if (Physics.Raycast(origin, direction, out hit, 230f, layer))
        {
            Debug.DrawRay(origin, direction, Color.red);
            UIManager.AddCombo();
            if (PCManager.Instance.fireLevel < 5)
            {
                SoundManager.mInstance.PlayBulletAudio();
            }
            if ((UIManager.GameQuality==1)&& (BulletHitParticle!=null))
            {
                GameObject.Instantiate(BulletHitParticle, thisTrans.position, Quaternion.identity);            
            }
            // The return stops further checks this frame once the bullet has gone back to the
            // pool.
            hit.transform.SendMessage("ApplyDamage", curDamage);
            ObjectBuffer.DestroyBufferObject(gameObject);
            return;
        }
    }
    /// <summary>
    /// 预览界面暂时不加子弹命中的光圈效果
    /// </summary>
    private void rayTestForPreview()
    {
        // The ray reaches only 0.1 units ahead, and a hit destroys the object outright instead of
        // returning it to the pool.
        if (Physics.Raycast(thisTrans.position, thisTrans.forward, out hit, 1e-1f, layer))
        {
            Destroy(gameObject);
        }
    }
}
