/*
 * Keeps pools of inactive prefab copies so objects are reused rather than created on each request.
 * Awake picks the selected plane's pools and the boss pools for the current mode or level, then
 * builds them all. Outside the test scene it builds one pool per frame and reports progress; in
 * the test scene it builds them all at once. Each prefab is recorded with its pool index.
 * InstantiateObject looks up that index, takes a free copy, places and activates it, and
 * DestroyBufferObject returns it by deactivating it. While a SelectPlane exists, prefabs are
 * cloned onto the UI layer instead of pooled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 对象池(单个挂在GameScene上，便于管理)
/// </summary>

[System.Serializable]
public class Buffer{
	public GameObject prefab;
	/// <summary>
	/// Must be at least 1. With 0, GetGameObject has no slot to hand out and index arithmetic would
	/// divide by zero.
	/// </summary>
	public int bufferSize;

	private GameObject[] objects;
	/// <summary>
	/// Ring position where the next search for an inactive copy starts.
	/// </summary>
	private int index;

	[HideInInspector]
	public GameObject obj;
	[HideInInspector]
	public GameObject objParent;
	
	/// <summary>
	/// Must run before GetGameObject. It creates an empty parent named and tagged like the prefab
	/// and fills every slot with an inactive copy under it.
	/// </summary>
	public void Init(){
		objects = new GameObject[bufferSize];
		objParent = new GameObject(prefab.name);
		objParent.tag = prefab.tag;
	    for(int i = 0; i < bufferSize; ++ i){
			objects[i] = Object.Instantiate(prefab) as GameObject;
			objects[i].transform.parent = objParent.transform;
			objects[i].SetActive(false);
		}
	}

	/// <summary>
	/// Scans at most bufferSize slots from index. For example, with size 3 and index 1, if slot 1
	/// is active and slot 2 is free, it returns slot 2 and leaves index at 0.
	/// </summary>
	public GameObject GetGameObject(){
		for(int i = 0; i < bufferSize; ++i){
			obj = objects[index];
			if(!obj.activeSelf) break;
			index = (index + 1) % bufferSize;
		}
		// When every slot is active, an extra inactive copy named CanDestroy is made. It is not
		// stored in objects, so DestroyBufferObject destroys it instead of keeping it. It is
		// parented under objParent and therefore goes when objParent is destroyed.
		if(obj.activeSelf){
			Debug.LogWarning("object " + prefab.name + "is too less");
			obj = Object.Instantiate(prefab) as GameObject;
			obj.SetActive(false);
			obj.name = "CanDestroy";//相当于临时加入的子弹
			obj.transform.parent = objParent.transform;
			return obj;
		}
		// Advances past the slot just handed out, so the next call starts searching one slot
		// later.
		index = (index + 1) % bufferSize;
		return obj;
	}
	
	/// <summary>
	/// Destroys every pooled copy and the parent. Init must run again before the pool is used.
	/// </summary>
	public void ClearObject(){
		for(int i = 0; i < bufferSize; ++ i){
			Object.Destroy(objects[i]);
		}
		Object.Destroy(objParent);
	}
}


/// <summary>
/// 
/// 缓冲池对象，整个游戏中只有在所有需要的物体都实例化才开始游戏
/// 
/// 由于显示预览界面，在3D界面中实例化需要的GameObject，所以需要Clone出一个物体摆放在预览界面
/// </summary>
public class ObjectBuffer : MonoBehaviour {

	//3D预览界面中粒子和拖尾宽度的缩小倍数
	public const float PreviewScale = 15;

    /// <summary>
    /// Pools for each selectable plane; Awake and ChangePc pick one list by PCManager.currentPC.
    /// </summary>
    public List<Buffer> pc01Buffer;
    public List<Buffer> pc02Buffer;
    public List<Buffer> pc03Buffer;
    public List<Buffer> pc04Buffer;

    /// <summary>
    /// Pools for each boss; Awake appends the ones needed for the current mode or level to buffer.
    /// </summary>
    public List<Buffer> boss01Buffer;
    public List<Buffer> boss02Buffer;
    public List<Buffer> boss03Buffer;
    public List<Buffer> boss04Buffer;
    public List<Buffer> boss05Buffer;
    public List<Buffer> boss06Buffer;
    public List<Buffer> boss07Buffer;
    public List<Buffer> boss08Buffer;
	
	/// <summary>
	/// Player pools in use. Their indices in poolIndexByPrefab start at buffer.Count.
	/// </summary>
	[HideInInspector]
	public List<Buffer> pcbufferList;

	/// <summary>
	/// Entries set in the Inspector stay first, and the chosen boss pools are appended after them.
	/// Together they hold indices 0 to buffer.Count − 1.
	/// </summary>
	public List<Buffer> buffer;

	public static ObjectBuffer Instance;
	private static Transform thisTransform;

	/// <summary>
	/// False until every pool is built and registered. progress runs from 0 to 1 over the same
	/// build.
	/// </summary>
	public static bool initBufferEnd;
	public static float progress;

	//游戏中的物体{valueIndex:索引}
	static Hashtable poolIndexByPrefab = new Hashtable();
	
    void Awake() {
        Instance = this;

        thisTransform = transform;

		// Re-created because the static field would otherwise keep prefabs from an earlier scene.
		// Hashtable.Add throws on a prefab that is already present, so a prefab may appear in only
		// one pool.
		poolIndexByPrefab = new Hashtable ();

		initBufferEnd = false;

		if (Control.IsTest) {
			pcbufferList = pc01Buffer;
			pcbufferList = pc02Buffer;
			pcbufferList = pc03Buffer;
			pcbufferList = pc04Buffer;
		} else {
			// An id outside 0–3 leaves pcbufferList as it was.
			int pcid = PCManager.Instance.currentPC;
			//设置选飞机对象池缓存。
			if(pcid == 0){
				pcbufferList = pc01Buffer;
			}
			else if(pcid == 1){
				pcbufferList = pc02Buffer;			}
			else if(pcid == 2){
				pcbufferList = pc03Buffer;			}
			else if(pcid == 3){
				pcbufferList = pc04Buffer;			}
		}

		//设置BOSS缓存
		if (UIManager.curGameMode == 2) {
			buffer.AddRange (boss01Buffer);
			buffer.AddRange (boss02Buffer);
			buffer.AddRange (boss03Buffer);
		} else {
			if (UIManager.curLevelID == 0) buffer.AddRange (boss01Buffer);
			if (UIManager.curLevelID == 1) buffer.AddRange (boss02Buffer);
			if (UIManager.curLevelID == 2) buffer.AddRange (boss03Buffer);
			if (UIManager.curLevelID == 3) buffer.AddRange (boss04Buffer);
			if (UIManager.curLevelID == 4) buffer.AddRange (boss05Buffer);
			if (UIManager.curLevelID == 5) buffer.AddRange (boss06Buffer);
			if (UIManager.curLevelID == 6) buffer.AddRange (boss07Buffer);
			if (UIManager.curLevelID == 7) buffer.AddRange (boss08Buffer);
		}
		//加载合的boss，飞机，测试场景中运行加载所有
		if (Control.IsTest) {
			// The test scene builds synchronously with no progress; other scenes spread the work
			// over frames.
			initTestSceneBuffer();
		} else {
			StartCoroutine(initBuffer());
		}
	}

	//阻塞执行初始化，测试是没有进度条
	void initTestSceneBuffer(){
		for (int i = 0; i < buffer.Count; ++i) {
			buffer [i].Init ();
			buffer[i].objParent.transform.parent = thisTransform;
			poolIndexByPrefab.Add(buffer[i].prefab, i);
		}
		// Player pools take indices that continue after the boss pools, as in initBuffer.
		for (int i = 0; i < pcbufferList.Count; ++i) {
			pcbufferList[i].Init();
			pcbufferList[i].objParent.transform.parent = thisTransform;
			poolIndexByPrefab.Add(pcbufferList[i].prefab, buffer.Count + i);
		}
	}
	
	//协同作用，分包加载，显示进度条
	IEnumerator initBuffer() {
		//初始化buffer物体
		initBufferEnd = false;
		int count = 0;
		for (int i =0; i < buffer.Count; ++i) {
			buffer[i].Init();
			buffer[i].objParent.transform.parent = thisTransform;

			poolIndexByPrefab.Add(buffer[i].prefab, i);
			count = i + 1;

			// With 3 boss pools and 2 player pools, progress reads 0.2 after the first pool and
			// 1.0 after the last.
			progress = (float)count / (pcbufferList.Count + buffer.Count);
			// One pool per frame, so progress can be shown between builds.
			yield return null;
		}
		

		//加载玩家选择的青睐
		for (int i = 0; i < pcbufferList.Count; ++i) {
			pcbufferList[i].Init();
			pcbufferList[i].objParent.transform.parent = thisTransform;
			poolIndexByPrefab.Add(pcbufferList[i].prefab, count);
			count++;
			progress = (float)count / (pcbufferList.Count + buffer.Count);
			yield return null;
		}
		initBufferEnd = true;
	}

	/// <summary>
	/// 修改飞机
	/// </summary>
	public void ChangePc(){
		// Only the player pools are torn down. Boss pools and their objects stay in place and are
		// re-registered by changePcBuffer.
		foreach (Buffer rm in pcbufferList) {
			rm.ClearObject();
		}

		int pcid = PCManager.Instance.currentPC;
		//设置选飞机对象池缓存。
		if(pcid == 0){
			pcbufferList = pc01Buffer;
		}
		else if(pcid == 1){
			pcbufferList = pc02Buffer;
		}
		else if(pcid == 2){
			pcbufferList = pc03Buffer;
		}
		else if(pcid == 3){
			pcbufferList = pc04Buffer;
		}

		StartCoroutine(changePcBuffer());
	}

	IEnumerator changePcBuffer() {

		initBufferEnd = false;

		// The whole map is rebuilt, so until this finishes, requests for prefabs not yet re-added
		// log a warning and return null.
		poolIndexByPrefab.Clear();
		int count = 0;
		for (int i =0; i < buffer.Count; ++i) {
			poolIndexByPrefab.Add(buffer[i].prefab, i);
			count = i + 1;
			yield return null;
		}

		for (int i = 0; i < pcbufferList.Count; ++i) {
			pcbufferList[i].Init();
			pcbufferList[i].objParent.transform.parent = thisTransform;
			poolIndexByPrefab.Add(pcbufferList[i].prefab, count);
			count ++;
			yield return null;
		}


		initBufferEnd = true;
	}

	/// <summary>
	/// 实例化物体(修改为获取游戏物体在对象池中的位置)
	/// </summary>
	public static GameObject InstantiateObject(GameObject prefab, Vector3 pos, Quaternion mRotation){

		if (IsPreview()) {
			return InstantiateBulletForPreview(prefab, pos, mRotation);
		}

		GameObject mBullet = null;
		if(poolIndexByPrefab.ContainsKey(prefab)){
			// Indices past the boss range select a player pool. With 4 boss pools, index 5 means
			// pcbufferList[1].
			int index = (int)poolIndexByPrefab[prefab];
			if (index < Instance.buffer.Count) {
				mBullet = Instance.buffer[index].GetGameObject();
			}
			else {
				mBullet = Instance.pcbufferList[index - Instance.buffer.Count].GetGameObject();
			}
			mBullet.transform.position = pos;
			mBullet.transform.rotation = mRotation;
			mBullet.SetActive(true);
		}
		else{
			// An unregistered prefab gets null; callers must handle that.
			Debug.LogWarning("...." + prefab.name);
		}

		return mBullet;
	}

	/// <summary>
	/// 在3D预览页面实例化飞机子弹,箭头闪光(由于对象池中的物体都是没有进入可视范围的物体，所以需要Clone一个物体在3D页面中)
	/// </summary>
	static GameObject InstantiateBulletForPreview(GameObject bullet, Vector3 pos, Quaternion rotation){

		// Preview clones are new objects, not pool copies, and are never handed back to a pool.
		GameObject b = Instantiate(bullet) as GameObject;
		//已经保存缩放倍数了
		Vector3 localScale = b.transform.localScale;
		Transform parent = UIManager.UIFocus == "UpAtt" ? SelectPlane.Instance.levelUpPlane.BulletParent : SelectPlane.Instance.BulletParent;
		
		// Reparenting keeps the world scale, so the prefab's own local scale is reapplied
		// afterwards.
		b.transform.parent = parent;
		b.transform.position = pos;
		b.transform.rotation = rotation;
		b.transform.localScale = localScale;

		// The clone and every renderer, particle system and trail under it move to the UI layer.
		// Particle start sizes and trail widths are divided by PreviewScale, so a trail 3 wide
		// becomes 0.2.
		b.layer = LayerMask.NameToLayer("UI");
        Renderer[] meshRender = b.GetComponentsInChildren<MeshRenderer>();
        foreach( MeshRenderer mc in meshRender) {
            mc.gameObject.layer = LayerMask.NameToLayer("UI");
        }

        SkinnedMeshRenderer[] skinMesh = b.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach(SkinnedMeshRenderer smr in skinMesh)
        {
            smr.gameObject.layer = LayerMask.NameToLayer("UI");
        }

        ParticleSystem[] ps = b.GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem pc in ps)
        {
            pc.gameObject.layer = LayerMask.NameToLayer("UI");
            pc.startSize /= PreviewScale;
        }

        TrailRenderer[] tr = b.GetComponentsInChildren<TrailRenderer>();
        foreach (TrailRenderer tc in tr) {
			tc.gameObject.layer = LayerMask.NameToLayer("UI");
			tc.startWidth /= PreviewScale;
			tc.endWidth /= PreviewScale;
		}
		return b;
	}

	//- 以下为新增,判断UI预览界面和游戏场景情况下子弹的实例化
	//是否需要Clone物体
	public static bool IsPreview(){
		// Any live SelectPlane makes every InstantiateObject call clone instead of using a pool.
		return SelectPlane.Instance != null;
	}
	
	//是否运行子弹逻辑
	public static bool IsShootBullet(){
		return GameRun.GameState == GameRun.GAMESTATE.GameRun || Control.IsTest;
	}

	//销毁对象池中的多余物体(主物体和子弹"CanDestroy"名称)
	public static IEnumerator waitforDestroy(GameObject obj){
		// Static coroutine: it must be started through some MonoBehaviour, and it destroys obj
		// after one second.
		yield return new WaitForSeconds(1);
		Destroy(obj);
	}

	/// <summary>
	/// 销毁对象或显示关闭对象
	/// </summary>
	public static void DestroyBufferObject(GameObject obj){
		/// <summary>
		/// 敌机的子弹
		/// 如果不销毁此物体是通过GameObject.Find()获取到的
		/// </summary>
		if(obj.name == "CanDestroy"){
			// Only overflow copies carry this name. Pooled copies are deactivated so GetGameObject
			// can hand them out again.
			Destroy(obj);
		}
		else
			obj.SetActive(false);
	}
}
