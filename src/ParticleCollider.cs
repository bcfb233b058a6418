/*
 * Each frame, tests every particle of this object's legacy particle emitter against the player. It
 * casts a ray from the game camera through the particle, up to 1000 units, so overlap is judged
 * along the camera's line of sight. A first hit on a collider tagged PCTag damages the player by
 * Demage and kills that particle by setting its energy to 0.
 */
using UnityEngine;

public class ParticleCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
        _thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        rayTest();
	}
    private Transform _thisTransform;
    /// <summary>
    /// 粒子发射数组
    /// </summary>
    private Particle[] particle;
    private RaycastHit hit;

    /// <summary>
    /// 粒子伤害值
    /// </summary>
    public int Demage = 5;
    /// <summary>
    /// 射线碰撞检测
    /// </summary>
    private void rayTest()
    {
        particle = _thisTransform.particleEmitter.particles;
        for (var i = 0; i < particle.Length; i++)
        {
            if (Physics.Raycast(UIManager.Instance.gameCameraTrans.position, particle[i].position - UIManager.Instance.gameCameraTrans.position, out hit, 1000f))
            {
                if (hit.collider.tag == "PCTag")
                {
                    //碰撞到主机之后，应用伤害
                    PCManager.Instance.PCApplyDamage(Demage);
                    particle[i].energy = 0;
                    
                    // The energy change takes effect only once the array is assigned back to the
                    // emitter.
                    _thisTransform.particleEmitter.particles = particle;
                }
            }
        }
    }
}
