/*
 * Finds the scene's battleground center points and answers a global request for the current
 * level's center. On Awake it collects every scene GameObject whose name contains "CenterPoint_"
 * into a table keyed by name, and it registers a returning-event handler and a new-level handler.
 * The current level's "BattleGroundCenter" config value picks the key, and the transform of the
 * matching object is cached. On a new level the center is reloaded and a rotate-to-center event is
 * broadcast with 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class BattleGroundCenter : MonoBehaviour {
	Transform m_TargetTransform;
	GameObject m_TargetGameObject;

	StringBuilder m_CenterID;
	Hashtable m_pointTables = new Hashtable();
	/// <summary>场地中心点集合　</summary>
	static Dictionary<string,GameObject> m_CentersList = new Dictionary<string, GameObject>();


	// Use this for initialization
	void Awake () {
		vp_GlobalEventReturn<Transform>.Register (EventName.BATTLEGROUNDCENTER, GetCenter);
		vp_GlobalEvent.Register (EventName.NEWLEVEL, EventNextlevel);
		InitAllPoints ();

	}

	void OnDestroy()
	{
		vp_GlobalEventReturn<Transform>.Unregister (EventName.BATTLEGROUNDCENTER, GetCenter);
		vp_GlobalEvent.Unregister (EventName.NEWLEVEL, EventNextlevel);
	}

	void Start () {
	}

	Transform GetCenter()
	{
		// The center is resolved lazily on first request; if no point matches, the result stays
		// null and the lookup runs again on each request.
		if (m_TargetTransform == null) {
			ReloadBylevel (EnemyBornManager.Instance.GetLevelConfigId ());
		}
		return m_TargetTransform;
	}

	public void ReloadBylevel(string id)
	{
		CSVReader levelConfig = GlobalLevelData.Instance.GetLevelConfigData ();
		float centerID = levelConfig.getFloatById (id, "BattleGroundCenter");
		if (m_CenterID == null) {
			m_CenterID = new StringBuilder ();
		}
		// A zero or negative config value leaves the previous target unchanged. For example, a
		// value of 3 builds the key "CenterPoint_3", and that key is looked up in the table.
		if(centerID>0){
			m_CenterID.Remove(0,m_CenterID.Length);
			m_CenterID.AppendFormat("{0}{1}","CenterPoint_",centerID);
			if(m_pointTables.ContainsKey(m_CenterID.ToString())){
				m_TargetGameObject = (GameObject)m_pointTables[m_CenterID.ToString()];
				if(m_TargetGameObject){
					m_TargetTransform = m_TargetGameObject.transform;
				}
			}
		}
	}

    void EventNextlevel()
    {
        ReloadBylevel(EnemyBornManager.Instance.GetLevelConfigId());
        vp_GlobalEvent<int>.Send(EventName.ROTATETOCENTER, 0);
    }
    
    void InitAllPoints()
	{
		GetObjectByContainStr ("CenterPoint_");
	}

	void GetObjectByContainStr(string _str)
	{
		// Both collections are keyed by object name, so two matching scene objects with the same
		// name make Add throw.
		m_CentersList.Clear ();
		// Unity's FindObjectsOfType returns only active objects, so a center point that is
		// inactive during Awake is never registered.
		Object[] SceneObjects = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		
		for(int i=0;i<SceneObjects.Length;i++)
		{
			if(SceneObjects[i].name.Contains(_str.ToString()))
			{
				m_CentersList.Add(SceneObjects[i].name,(GameObject)SceneObjects[i]);
				m_pointTables.Add(SceneObjects[i].name,(GameObject)SceneObjects[i]);
			}
		}
	}

}
