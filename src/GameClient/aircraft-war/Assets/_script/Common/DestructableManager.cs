/*
 * Builds the placed scene objects for the loaded level. Awake reloads every row of the
 * "ObjectConfigData" CSV into the ObjectConfigManager singleton and keeps the rows whose scene
 * path matches the current level. It then instantiates each kept row's prefab from Resources
 * "items/barrier/<Name>" under this transform, copies its IDs into SceneObjConfig and applies the
 * row's position and Euler rotation.
 */
using UnityEngine;
using LogSystem;

public class DestructableManager : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// LoadConfig must run first because the loop reads CurrentConfigs, which it fills.
		LoadConfig();
		for(int i = 0;i < ObjectConfigManager.Instance.CurrentConfigs.Count;i++)
		{
            Object go = Resources.Load("items/barrier/" + ObjectConfigManager.Instance.CurrentConfigs[i].name);
			GameObject goInstance = Instantiate(go) as GameObject;
            goInstance.transform.SetParent(this.transform);
            // The prefab root must carry a SceneObjConfig component to receive the object and buff
            // IDs.
            goInstance.transform.GetComponent<SceneObjConfig>().SceneObjID = ObjectConfigManager.Instance.CurrentConfigs[i].ObjID;
            goInstance.transform.GetComponent<SceneObjConfig>().BuffID = ObjectConfigManager.Instance.CurrentConfigs[i].BuffID;
	        goInstance.transform.position = ObjectConfigManager.Instance.CurrentConfigs[i].pos;
	        goInstance.transform.eulerAngles = ObjectConfigManager.Instance.CurrentConfigs[i].rotation;
		}
	}

    void LoadConfig()
    {
        // Clearing first keeps a second load from appending duplicate rows to the shared singleton
        // lists.
        ObjectConfigManager.Instance.ObjConfigs.Clear();
        ConfigManager.Clear();
        CSVReader xDoc = ConfigManager.GetCsvData("ObjectConfigData");
        for (int i = 0; i < xDoc.num(); i++)
        {
            ObjectConfig item = new ObjectConfig();
            // Column keys follow ObjectConfigManager.HeadLine2.
            item.ID = xDoc.getInt(i, "ID");
            item.scene = xDoc.get(i, "Scene");
            item.ObjID = xDoc.getInt(i, "ObjID");
            item.name = xDoc.get(i, "Name");
            item.BuffID = xDoc.getInt(i, "BuffID");
            item.pos = new Vector3(xDoc.getFloat(i, "PosX"), xDoc.getFloat(i, "PosY"), xDoc.getFloat(i, "PosZ"));
            item.rotation = new Vector3(xDoc.getFloat(i, "RotaX"), xDoc.getFloat(i, "RotaY"), xDoc.getFloat(i, "RotaZ"));
            ObjectConfigManager.Instance.ObjConfigs.Add(item);
        }
        CurrentSceneConfig();
    }

    /// <summary>
    /// 挑出当前场景的配置信息
    /// </summary>
    void CurrentSceneConfig()
    {
        // Rows kept for a previous scene are dropped before filtering.
        ObjectConfigManager.Instance.CurrentConfigs.Clear();
        for (int i = 0; i < ObjectConfigManager.Instance.ObjConfigs.Count; i++)
        {
            // 资源路径，同AssetDataBase一致
            if (ObjectConfigManager.Instance.ObjConfigs[i].scene == "Assets/tu_scene/" + Application.loadedLevelName + ".unity")
            {
                ObjectConfigManager.Instance.CurrentConfigs.Add(ObjectConfigManager.Instance.ObjConfigs[i]);
            }
        }
    }
    
}
