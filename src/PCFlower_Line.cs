/*
 * Creates one beam object per mount point when enabled and keeps them in bulletList, so
 * re-enabling only fills empty slots. Outside preview, each beam keeps the prefab's local pose
 * under its mount. In preview, it takes the mount's rotation, moves to the UI layer with smaller
 * particles and gets a PlaneParticleSort tied to the SelectPlane dialog.
 */
using UnityEngine;

public class PCFlower_Line : MonoBehaviour
{
	public GameObject bullet;
	public Transform[] bulletPos;
	
	GameObject[] bulletList;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnEnable()
	{
		if (bulletList == null){
			// Sized once from bulletPos on the first enable.
			bulletList = new GameObject[bulletPos.Length];
		}
		
		for (int i = 0; i < bulletPos.Length; i++){
			if (enabled && bulletList[i] == null){
				GameObject newLineObj = null;
				if (!ObjectBuffer.IsPreview()){
					newLineObj = instantiateLine(bulletPos[i]);
				}
				else{
					Quaternion rot = bulletPos[i].rotation;
					newLineObj = instantiateLineForPreview(bulletPos[i], rot);
				}
				
				bulletList[i] = newLineObj;
			}
		}
	}
	
	GameObject instantiateLine(Transform parent)
	{
		GameObject lineObj = Instantiate(bullet) as GameObject;
		Vector3 size = lineObj.transform.localScale;
		Quaternion rot = lineObj.transform.localRotation;
		// Setting the parent keeps the world pose, so the prefab's local rotation and scale saved
		// above are reapplied relative to the mount.
		lineObj.transform.parent = parent;
		lineObj.transform.localPosition = Vector3.zero;
		lineObj.transform.localRotation = rot;
		lineObj.transform.localScale = size;
		return lineObj;
	}
	
	GameObject instantiateLineForPreview(Transform parent, Quaternion quaternion)
	{
		GameObject lineObj = Instantiate(bullet) as GameObject;
		Vector3 size = lineObj.transform.localScale;
		lineObj.transform.parent = parent;
		lineObj.transform.localPosition = Vector3.zero;
		lineObj.transform.rotation = quaternion;
		lineObj.transform.localScale = size;
		
		// The root and every mesh, skinned-mesh and particle child are moved to the UI layer.
		lineObj.layer = LayerMask.NameToLayer("UI");
		MeshRenderer[] meshs = lineObj.GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer m in meshs){
			m.gameObject.layer = LayerMask.NameToLayer("UI");
		}
		
		SkinnedMeshRenderer[] smeshs = lineObj.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer sm in smeshs){
			sm.gameObject.layer = LayerMask.NameToLayer("UI");
		}
		
		ParticleSystem[] parts = lineObj.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem pa in parts){
			pa.gameObject.layer = LayerMask.NameToLayer("UI");
			pa.startSize /= 15f;
		}
		
		PlaneParticleSort pps = lineObj.AddComponent<PlaneParticleSort>();
		pps.curDialog = SelectPlane.Instance.GetComponent<SVDialog>();
		pps.particle = lineObj;
		
		return lineObj;
	}
}
