/*
 * Spawns one chain effect from this object to each listed target with a clear line to it, then
 * removes itself. On a create-effect message it stores the SkillInfo and calls ShowEffect.
 * ShowEffect walks m_TargetTraList, resolves each target to its root and EnemyModel, and tests the
 * path to the first body point with CheckBarriers. Each target that passes gets a CreateEffect
 * call, which writes the target position and release transform into the SkillInfo and sends it to
 * the new effect as a single-light-chain message.
 */
using LogSystem;
using UnityEngine;

public class SplitChainsEffect : MonoBehaviour {

	private SkillInfo m_skillInfo;
	private Transform m_transform;

	void Awake () {
		m_transform = transform;
		RegisterAllMessage();
	}

	void RegisterAllMessage() {
		vp_TargetEvent<GameDefine.MessageType,object>.Register(gameObject,"TargetMessageType",EventMessageHandle);
	}

	void OnDestroy() {
		UnRegisterAllMessage();
	}

	void UnRegisterAllMessage() {
		vp_TargetEvent<GameDefine.MessageType,object>.Unregister(gameObject,"TargetMessageType",EventMessageHandle);
	}

	void Start () {
		if (!Init ()) {
			LogSystem.Logger.LogError ("Init failed !");
		}
	}

	bool Init() {
		return true;
	}
	
	void EventMessageHandle(GameDefine.MessageType _msgType,object _arg) {
		GameDefine.MessageType curMsgType = _msgType;
		switch (curMsgType) {
		case GameDefine.MessageType.MSG_CREAFESKILLEFFECT:		
			m_skillInfo = (SkillInfo)_arg;
			if (m_skillInfo == null) {
				Debug.Log("m_skillInfo is null");
			}
			ShowEffect();
			break;
		default:
			break;
		}
	}

	private void ShowEffect() {
		// Null entries are skipped, and so are targets whose root has no EnemyModel.
		for(int i=0;i<m_skillInfo.m_TargetTraList.Count;i++) {
			if(m_skillInfo.m_TargetTraList[i]!= null) {
				GameObject EnemyObj = ColliderCache.Instance.GetRootDamages(m_skillInfo.m_TargetTraList[i].gameObject);
				EnemyModel model = EnemyObj.GetComponent<EnemyModel>();
				if(model!= null) {
					if(CheckBarriers(m_transform.position,model.BodyPoint[0].transform.position) ) {
						CreateEffect(m_skillInfo,model.transform);
					}
				}
			}
		}
		// The object outlives the skill by one second; for example, a 2 s duration destroys it 3 s
		// after the message.
		TimerUtil.In (m_skillInfo.m_skill_duration+1f,RemoveSelf);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public GameObject CreateEffect(SkillInfo _efinfo,Transform _orgPt) {
		// An empty prefab name is only logged and the load still runs; a null load result ends the
		// call with null.
		if (_efinfo.mres_prefab_name.Equals (string.Empty)) {
			Debug.Log("prefab name is null !");
		}
		GameObject ef_res = Resources.Load ("effect/" + _efinfo.mres_prefab_name) as GameObject;
		if (ef_res == null) {
			Debug.Log("ef_res is null !");
			return null;
		}
		GameObject ef_Obj = Object.Instantiate (ef_res) as GameObject;
		if(ef_Obj == null) {
			Debug.Log("ef_Obj is null !");
			return null;
		}
		
		ef_Obj.transform.position = m_transform.position;;
		// The same SkillInfo object is changed for each target just before its send. After the
		// loop, its target position is that of the last target that passed.
		_efinfo.m_tarPosition = GetBodypoint(_orgPt.gameObject).transform.position;
		_efinfo.m_ReleaseTransform = m_transform;
		vp_TargetEvent<GameDefine.MessageType,object>.Send(ef_Obj.gameObject,"TargetMessageType",GameDefine.MessageType.MSG_SINGLELIGHTCHAIN,_efinfo,vp_TargetEventOptions.DontRequireReceiver);

		return ef_Obj;
	}

	private GameObject GetBodypoint(GameObject _Obj) {
		EnemyModel model = _Obj.GetComponent<EnemyModel> ();
		if (model != null) {
			return model.BodyPoint[0].gameObject;
		}
		return null;
	}

	private bool CheckBarriers(Vector3 _org, Vector3 _tar) {
		Vector3 dir = (_tar-_org).normalized;
		float dist = Vector3.Distance (_org, _tar);
		Ray ray = new Ray (_org, dir);
		// A sphere of radius 0.05 is cast from the origin toward the target, over exactly their
		// distance, against the bullet-blocker layers.
		RaycastHit[] hits = Physics.SphereCastAll (ray, 0.05f, dist,Layers.Mask.BulletBlockers);
		// The path counts as clear only if every hit resolves to a root with an EnemyModel. The
		// first hit with no root, or with a root that is not an enemy, returns false. No hits at
		// all returns true.
		for(int i=0;i<hits.Length;i++) {
			GameObject objModel = ColliderCache.Instance.GetRootDamages(hits[i].collider.gameObject);
			if(objModel != null) {
				EnemyModel model = objModel.GetComponent<EnemyModel>();
				if(model != null) {
					continue;
				}
				return false;
			} else {
				return false;
			}
		}
		return true;
	}

	private void RemoveSelf() {
		Destroy (gameObject);
	}
}
