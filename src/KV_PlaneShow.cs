/*
 * Builds a preview copy of a plane inside planeContainer. Setup picks the plane's PC record and
 * shows this panel only when the plane's full-level state matches planeLevelFull. It then rebuilds
 * the model and sets its fire level. The copy is moved to the UI layer, its particles are shrunk
 * and its root scripts are disabled, so it only displays.
 */
using UnityEngine;
using System.Collections;

public class KV_PlaneShow : MonoBehaviour {
	
	public Transform planeContainer;
	public int nextLevelAdd;//当前预览面板炮的级别 =0 当前解锁，=1 下一级别
	public bool planeLevelFull = false;//预览面板是否满5级	
	public bool isParticleSort = true;
	
	private int _curPlane;
	private PC _curPc ;
	private bool _fulllv ;
	private GameObject planeObj;
	private PlaneCtrl planeCtrl;
	
	void Start () {
	}
	void OnDestroy() {
	}
	
	public void Setup(int planeIndex) {
		_curPlane = planeIndex;
		_curPc = PCManager.Instance.pcList[_curPlane];
		// A plane counts as full at pcLevel 5 or more: panels with planeLevelFull true show only
		// such planes, and the others show only planes below 5.
		_fulllv = (_curPc.pcLevel >= 5);
        gameObject.SetActive(planeLevelFull == _fulllv);
		InstantiatePlane ();
		PCManager.Instance.CloseFire (planeCtrl);
		// Fire level is pcLevel + nextLevelAdd - 1, so pcLevel 3 gives 2 on the current-level
		// panel and 3 on the next-level panel.
		PCManager.Instance.ChangeFireLevel(planeCtrl, _curPc.pcLevel + nextLevelAdd - 1,_curPc.fireType);
	}
	private void InstantiatePlane() {
		if(planeObj != null) {
			Destroy(planeObj);
			planeObj = null;
		}
		// A hidden panel keeps no model, since any old one was already destroyed above.
		if (planeLevelFull != _fulllv) {
			return;
		}
		if(_curPc.prefab != null) {
			planeObj = (GameObject)Instantiate(_curPc.prefab);
			planeObj.transform.parent = planeContainer.transform;
			planeObj.transform.localPosition = Vector3.zero;
			planeObj.transform.localRotation = Quaternion.identity;
			planeObj.transform.localScale= Vector3.one;
			
			planeCtrl = planeObj.GetComponent<PlaneCtrl>();
			planeCtrl.SetModelType(PlaneModelType.Preview);
			//negative UIDrawCalles
			MeshRenderer[] meshsC = planeObj.transform.GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer mesh in meshsC) {
				mesh.gameObject.layer = LayerMask.NameToLayer("UI");
			}
			
			SkinnedMeshRenderer[] meshs = planeObj.GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach(SkinnedMeshRenderer mesh in meshs) {
				mesh.gameObject.layer = LayerMask.NameToLayer("UI");
			}
             ParticleSystem[] partis = planeObj.GetComponentsInChildren<ParticleSystem>();
			 foreach(ParticleSystem part in partis) {
				// Each particle system's speed and size are divided by 30, so size 3 becomes 0.1;
				// its layer switches to UI 0.1 seconds later.
				StartCoroutine(setParticleScale(part ,30f));
			 }
			
			// Only components on the root object are disabled, including PlaneCtrl after its model
			// type is set; child scripts stay enabled.
			MonoBehaviour[] monos = planeObj.GetComponents<MonoBehaviour>();
			foreach(MonoBehaviour mono in monos) {
				mono.enabled =false;
			}
			
			if (isParticleSort) {
				
				PlaneParticleSort[] planeParticles = planeObj.GetComponentsInChildren<PlaneParticleSort>();
				 foreach(PlaneParticleSort part in planeParticles) {
	            	part.curDialog = SelectPlane.Instance.GetComponent<SVDialog>();
	           	}
			}
		}
			
	}
    IEnumerator setParticleScale(ParticleSystem particle ,float scale)
    {
        particle.startSpeed  /= scale;
        particle.startSize  /= scale;
        yield return new WaitForSeconds(0.1f);
        particle.gameObject.layer = LayerMask.NameToLayer("UI");
    }
	
	//销毁预览飞机
	public void DestoryPlane()
	{
		if(planeObj != null) {
			Destroy(planeObj);
			planeObj = null;
		}	
	}
}
