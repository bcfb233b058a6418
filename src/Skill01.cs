/*
 * Moves a skill sweep forward at 35 units per second and, each frame, casts rays from the game
 * camera across a band around it. Each ray sends ApplyDamage 80 to the first layer-8 collider it
 * hits within 230 units. Once a second it checks whether it has passed the top of the screen and,
 * if so, deactivates itself.
 */
using UnityEngine;

public class Skill01 : MonoBehaviour {
    void Start()
    {
        thisTransform = transform;
    }
    void OnEnable()
    {
        InvokeRepeating("OutScreen", 1f, 1f);
    }

    void OutScreen()
    {
        if (UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position).y >= Screen.height)
        {
            this.gameObject.SetActiveRecursively(false);
        }
    }

    Transform thisTransform;
    RaycastHit hit;
    LayerMask layer;

    // Update is called once per frame
    void Update()
{
thisTransform.Translate(Vector3.forward * Time.deltaTime * 35f);
// 25 points 2 units apart cover x-25 to x+23; a target wide enough to be hit by several rays takes
// 80 from each, every frame.
for (int i = 0; i < 25; i++)
{
    rayTest(new Vector3(thisTransform.position.x- 25f + i*2, thisTransform.position.y, thisTransform.position.z));
}
}

 void rayTest(Vector3 pos){
    if (Physics.Raycast(UIManager.Instance.gameCameraTrans.position, pos-UIManager.Instance.gameCameraTrans.position, out hit, 230, 1 << 8))
    {
        print(hit.collider.gameObject);
        hit.transform.SendMessage("ApplyDamage", 80);
    }
 }
}
