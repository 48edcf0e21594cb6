/*
 * Holds the scene object configuration data. ObjectConfig is one CSV row: scene asset path, object
 * and buff IDs, name, position and rotation. The lazily created ObjectConfigManager singleton
 * keeps every loaded row and the subset for the current scene, plus '#'-separated header lines
 * naming the columns.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectConfig:MonoBehaviour
{
    public int ID;
    /// <summary>
    /// Compared against "Assets/tu_scene/&lt;level&gt;.unity" when selecting rows for the current
    /// scene.
    /// </summary>
    public string scene;
    public int ObjID;
    public int BuffID;
    public string name;
    public Vector3 pos;
    public Vector3 rotation;
}

/// <summary>
/// 场景物体数据保存加载
/// </summary>
public class ObjectConfigManager
{
    #region 窗体状态
    public WindowCondition Condition;
    public enum WindowCondition
    {
        /// <summary>
        /// 设置ID重复
        /// </summary>
        IDSame,
        /// <summary>
        /// 没有直接管理
        /// </summary>
        NoManager,
        /// <summary>
        /// 没有配置ID
        /// </summary>
        NoConfig,
        /// <summary>
        /// 已经配置
        /// </summary>
        Loaded
    }
    #endregion
    #region 单例
    private static ObjectConfigManager m_instance;
    private static readonly object lockHelper = new object();

    public static ObjectConfigManager Instance
    {
        get
        {
            // Double-checked locking: the outer check skips the lock once the instance exists, and
            // the inner check stops a thread that waited on the lock from creating a second
            // instance.
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new ObjectConfigManager();
                    }
                }
            }
            return m_instance;
        }
    }
    #endregion
    #region 数据列表
    /// <summary>
    /// Both lists are refilled by DestructableManager on each load: ObjConfigs with every row,
    /// CurrentConfigs with the current scene's rows.
    /// </summary>
    public List<ObjectConfig> ObjConfigs = new List<ObjectConfig>();
    public List<ObjectConfig> CurrentConfigs = new List<ObjectConfig>();
    #endregion
    public string HeadLine1 = "ID#场景名称#物品ID#BuffID#物品名称#X坐标#Y坐标#Z坐标#X旋转#Y旋转#Z旋转";
	/// <summary>
	/// HeadLine2 holds the column keys the loader reads, and HeadLine1 gives the same columns as
	/// Chinese labels in the same order.
	/// </summary>
	public string HeadLine2 = "ID#Scene#ObjID#BuffID#Name#PosX#PosY#PosZ#RotaX#RotaY#RotaZ";
}
