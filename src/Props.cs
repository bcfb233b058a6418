/*
 * Drives a pooled pick-up. Each enable gives it a lifetime (15 s for types 6 and 10, 20 s
 * otherwise) after which it hides itself; meanwhile it spins its parts by type and moves along its
 * forward axis relative to 70% of the screen height. Everything pauses outside GameRun.
 * DestroyThis applies the effect for the type, shows a floating text and returns the object to
 * ObjectBuffer; type 11 pauses the game and opens a gift dialog, which resumes through
 * ResumeIfSuccess or ResumeGame.
 */
using UnityEngine;

public class Props : MonoBehaviour {
    /// <summary>
    /// Used only for types other than 6, 8 and 10.
    /// </summary>
    public int moveSpeed = 9;
    public Transform[] textEffect;
    public MeshRenderer[] fireRender;
    public Transform[] props;
    public int type;
    public bool startMove;
    Transform thisTransform;
    int RandomAngle;
    float destroyTime, curDestroyTime;
    Transform effect;

    void Awake()
    {
        thisTransform = transform;
        // -1 means no timer is running; OnEnable sets it to 0 to start one.
        curDestroyTime = -1;
    }

    void Start()
    {
        // Type 2 shows a one-time tutorial at the prop's position, mapped from game camera to UI
        // camera space; the flag is saved so it is shown only once.
        if (type == 2 && UIManager.isFirstFire && GameRun.Instance != null)
        {
            Vector3 fireObjPos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position);
            Vector3 fireUIObjPos = UIManager.Instance.uiCamera.ScreenToWorldPoint(fireObjPos);

            GameRun.Instance.SetTeach4(fireUIObjPos);

            UIManager.isFirstFire = false;
            UIManager.Instance.SaveData();
        }
    }

    /// <summary>
    /// Runs on every reuse from the pool and resets the timer; coins and diamonds also hop to a
    /// random nearby spot.
    /// </summary>
    void OnEnable()
    {
        if (type==6 || type==10)
        {
            destroyTime = 15;
            GoldBounce();
        }
        else
        {
            destroyTime = 20;
        }
        curDestroyTime = 0;
    }

    void Update()
    {
        if (GameRun.GameState != GameRun.GAMESTATE.GameRun)
            return;

        updateDestroy();
        updateMove();
    }

    void updateDestroy()
    {
        if (GameRun.GameState != GameRun.GAMESTATE.GameRun)
            return;

        if (curDestroyTime < 0)
            return;

        curDestroyTime += Time.deltaTime;
        if (curDestroyTime >= destroyTime)
        {
            gameObject.SetActive(false);
            // A gift that expires frees its slot, so RandomProps can spawn another.
            if (type == 11)
                UIManager.GiftNumberInScreen--;
        }
    }

    void updateMove()
    {
        if (type == 6 || type == 10)
        {
            PropMove2();
        }
        else if (type == 2 || type == 3 || type == 7)
        {
            PropMove3();
        }
        else if (type == 11)
        {
            PropMove4();
        }
        else
        {
            PropMove1();
        }
        // Types 6, 8 and 10 skip this movement; 6 and 10 move in PropMove2 instead.
        if (type != 6 && type!=8 && type!=10)
        {
            // At or below 70% of the screen height the prop moves forward at moveSpeed; above it,
            // it moves back at 6 only when Control.Instance.moveSpeed is zero. These checks use
            // Camera.main, not the game camera.
            if (Camera.main.WorldToScreenPoint(thisTransform.position).y == Screen.height * 0.7f)
            {
                thisTransform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
            }
            else if (Camera.main.WorldToScreenPoint(thisTransform.position).y < Screen.height * 0.7f)
            {
                thisTransform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
            }
            else if (Camera.main.WorldToScreenPoint(thisTransform.position).y > Screen.height * 0.7f && Control.Instance.moveSpeed == 0)
            {
                thisTransform.Translate(Vector3.back * 6f * Time.deltaTime);
            }
        }
    }

    void PropMove1()
    {
        // Needs at least five parts; index 0 is not rotated.
        if (props.Length >= 5)
        {
            props[1].Rotate(Vector3.forward * Time.deltaTime * 150.0f);
            props[2].Rotate(Vector3.right * Time.deltaTime * 150.0f);
            props[3].Rotate(Vector3.up * Time.deltaTime * 150.0f);
            props[4].Rotate(Vector3.forward * Time.deltaTime * -150.0f);
        }
    }

    /// <summary>
    /// Coins and diamonds slide along local -z at 10 units per second.
    /// </summary>
    void PropMove2()
    {
        props[0].Rotate(Vector3.forward * Time.deltaTime * -150.0f);
        thisTransform.localPosition -= new Vector3(0, 0, Time.deltaTime * 10f);
    }

    void PropMove3()
    {
        props[0].Rotate(Vector3.forward * Time.deltaTime * 150.0f);
        props[1].Rotate(Vector3.right * Time.deltaTime * 150.0f);
        props[2].Rotate(Vector3.up * Time.deltaTime * 150.0f);
    }

    void PropMove4()
    {
        props[0].Rotate(Vector3.up * Time.deltaTime * 150.0f);
    }

    void PropMove8()
    {
        thisTransform.Translate(Vector3.forward * 6f * Time.deltaTime);
    }

    /// <summary>
    /// Pick-up (RandomPropsTrans): applies the prop's effect by type, shows its text and returns it
    /// to the pool.
    /// </summary>
    public void DestroyThis()
    {
        switch (type)
        {
            case 0://炸弹
                UIManager.skillNum[(int)ItemManager.SkillID.Bomb] += 1;
                UIManager.Instance.SaveData();
                break;
            case 1://护盾
                PCManager.Instance.AddShield(1);
                break;
            case 2://火力
                PCManager.Instance.FireUp();
                break;
            case 3://火力全开
                PCManager.Instance.FireFull();
                break;
            case 4://加血
                // Heals by the plane's armorAtt value.
                PCManager.Instance.AddBlood(PCManager.Instance.armorAtt);
                break;
            case 5://加命
                PCManager.AddLife(1);
                break;
            case 6://金币
                UIManager.AddGoldTemp(10);
                break;
            case 10://钻石
                UIManager.AddDiamodTemp(1);
                break;
            case 11://礼包: the game pauses until the dialog is bought or closed
                UIManager.GiftNumberInScreen--;
                UIManager.isClickButton = true;
                GameRun.GameState = GameRun.GAMESTATE.GamePause;
                SVUIManager.Instance.OpenDialogByName("GiftDialogProp").GetComponent<GiftDialogProp>().SetUp(1, ResumeIfSuccess, ResumeGame);
                break;
        }
        // Text effects are spawned before pooling because they read the prop's position.
        ShowTextEffect();
        // A pooled prop comes back still, not already pulled to the player.
        startMove = false;
        ObjectBuffer.DestroyBufferObject(gameObject);
    }

    void ShowTextEffect()
    {
        if (type == 6 || type == 10)
        {
            return;
        }
        Vector3 screenPos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position);
        Vector3 uiPos = UIManager.Instance.uiCamera.ScreenToWorldPoint(screenPos);
        // Max-fire text shows once per canFireMaxEffect: for type 2 only at fire level 5, for type
        // 3 whenever the flag is set, and both clear it. Type 2 is placed at the parent's origin;
        // every other type uses the prop's UI position.
        if (type == 2 && PCManager.Instance.fireLevel == 5 && PCManager.canFireMaxEffect == true)
        {
            PCManager.canFireMaxEffect = false;
            effect = Instantiate(textEffect[1]) as Transform;
            effect.parent = UIManager.Instance.texEffectsParent;
            effect.localPosition = new Vector3(0, 0, 0);
        }
        else if (type == 3)
        {
            if (PCManager.canFireMaxEffect == true)
            {
                PCManager.canFireMaxEffect = false;
                effect = Instantiate(textEffect[0]) as Transform;
                effect.parent = UIManager.Instance.texEffectsParent;
            }
            else
                return;
        }
        else if(textEffect[0] != null)
        {
            effect = Instantiate(textEffect[0]) as Transform;
            // z is zeroed so the text sits on the UI plane.
            effect.position = new Vector3(uiPos.x, uiPos.y, 0);
            effect.parent = UIManager.Instance.texEffectsParent;
        }
    }

    void GoldBounce()
    {
        // The hop lasts 0.15-0.2 s. Random.Range with ints excludes its upper bound, so each
        // offset runs from -8 to 7.
        float MoveTime = Random.Range(0.15f, 0.2f);
        TweenPosition.Begin(this.gameObject, MoveTime, new Vector3(thisTransform.localPosition.x + Random.Range(-8, 8), thisTransform.localPosition.y, thisTransform.localPosition.z + Random.Range(-8, 8)));
    }
	
	/// <summary>
	/// A failed purchase leaves the game paused and the time scale unchanged.
	/// </summary>
	static void ResumeIfSuccess(bool success){
		if(success){
			GameRun.GameState = GameRun.GAMESTATE.GameRun;
			Time.timeScale=1.0f;	
		}
	}
	
	static void ResumeGame(){
		GameRun.GameState = GameRun.GAMESTATE.GameRun;
		Time.timeScale=1.0f;
	}
}
