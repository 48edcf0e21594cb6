/*
 * Places pickup items midway between two neighbouring cover points, one for the player side and
 * one for the enemy side, and applies a picked item to the player or a robot. LoadConfigData must
 * run first, since it sets whether items are made, the delay range and the three weighted entries
 * Create uses. Global events drive the rest: a create event schedules each side's item through
 * TimerUtil, and destroy events give robots grenade or RPG counts for IDs 401 and 402. Enemy item
 * positions and a count serve behavior tree queries, and CreatRandomBox places a fixed PVE supply
 * box.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using BehaviorDesigner.Runtime;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 场景物品管理器
/// </summary>
public class SceneItemManager : SingletonCS<SceneItemManager>
{

    #region Public Methods
    /// <summary>
    /// 当前场景物品
    /// </summary>
    public SceneItem CurrentItem;

    #endregion

    #region Private Methods
    
    /// <summary>
    /// Entry used for the last player-side item, set by DelayCreate and read when that item is
    /// picked up.
    /// </summary>
    private SceneItemData mData;
    //玩家坐标中转
    private Vector2 _playerItemCoverIndex;

    /// <summary>
    ///  重生倒计时数据
    /// </summary>
    private UDSceneItemData udData;

    //判断是否需要创建物品
    private bool IsNeedCreate;

    /// <summary>
    /// 当前敌方的场景物品
    /// </summary>
    public SceneItem CurrentEnemyItem;

    /// <summary>
    /// Entry used for the last enemy-side item; AddEnemyItem reads it to decide which count to
    /// raise.
    /// </summary>
    private SceneItemData _enemyItemData;
    //敌方坐标中转
    private Vector2 _enemyItemCoverIndex;
    //敌方道具数量
    private int m_enemyItemCount = 0;
    //敌方道具方向 0=右 1=左 2以上两种情况都没有
    private int m_DirectionBoolint = 0;
    //当前方向最近堡垒下标
    private int m_index;

    private Transform m_ObjBox;

    //敌方两种物品的信息 
    struct ItemMessage
    {
        //coverindex的两个下标中间位置
        public Vector3 centerPosition;
        /// <summary>
        /// 401 or 402 while an item of that ID is in the scene, reset to 0 when an enemy picks it
        /// up.
        /// </summary>
        public int id;
    }

    /// <summary>
    /// Slot 0 is written for ID 401 and slot 1 for any other ID, recorded as 402;
    /// ReturnDirectionIndex reads both.
    /// </summary>
    private ItemMessage[] m_ItemMessageArray = new ItemMessage[2];

    

  

    /// <summary>
    /// Handlers are registered when the instance is built, so create and destroy events reach it
    /// only after construction.
    /// </summary>
    public SceneItemManager()
    {
        vp_GlobalEvent<SceneItemOption>.Register(EventName.SCENEITEMCREATE, new vp_GlobalCallback<SceneItemOption>(Create));
        vp_GlobalEvent<SceneItemOption, EnemyModel, bool>.Register(EventName.SCENEITEMDESTROY, new vp_GlobalCallback<SceneItemOption, EnemyModel, bool>(Destroy));
        vp_GlobalEvent<EnemyModel>.Register(EventName.SCENEITEMDESTROYPARTNER, new vp_GlobalCallback<EnemyModel>(DestroyByPartner));
        vp_GlobalEvent.Register(EventName.SCENEITEMDESTROY_PVE,new vp_GlobalCallback(PveDestory));
    }

    public Transform BoxObj
    {
        get { return m_ObjBox; }
        set { m_ObjBox = value; }
    }

    public enum SceneItemOption
    {
        Both,
        Player,
        Enemy
    }

    /// <summary>
    /// Default spawn point for CreatRandomBox; it can be replaced through m_BoxPos before the box
    /// is created.
    /// </summary>
    private Vector3 _BoxPos = new Vector3(-16, 0.6f, 24);

    public Vector3 m_BoxPos
    {
        get { return _BoxPos; }
        set { _BoxPos = value; }
    }

    #endregion

    /// <summary>
    /// 场景物品数据
    /// </summary>
    public class SceneItemData
    {
        public int ID;
        public int Weight;
        public string PrefabName;
    }

    public class UDSceneItemData
    {
        /// <summary>
        /// Lower and upper bound of the random delay passed to TimerUtil.In before an item appears.
        /// </summary>
        public float BeginRenewTime; //重生的开始时间
        public float EndRenewTime; //重生的结束时间

        /// <summary>
        /// Filled by LoadConfigData with exactly three entries.
        /// </summary>
        public List<SceneItemData> list = new List<SceneItemData>();
    }

    #region Public Methods

    public void LoadConfigData(CSVReader csvData, string id)
    {

        udData = new UDSceneItemData();

        // A renew value of -1 turns item creation off and leaves the list empty. Any other value
        // must be two numbers joined by '|', such as 5|12, which gives bounds 5 and 12.
        IsNeedCreate = csvData.getById(id, "renew").Equals("-1") ? false : true;
        if (IsNeedCreate)
        {
            udData.BeginRenewTime = float.Parse(csvData.getById(id, "renew").Split('|')[0]);
            udData.EndRenewTime = float.Parse(csvData.getById(id, "renew").Split('|')[1]);

            // Reads three item slots, taking each ID, its weight and a prefab path looked up in
            // the items table by that ID.
            for (int i = 1; i <= 3; i++)
            {
                SceneItemData data = new SceneItemData();
                data.ID = csvData.getIntById(id, "itms_" + i);
                data.Weight = csvData.getIntById(id, "items_" + i + "_weight");

                data.PrefabName = "items/scene_model/" + items.Instance().getById(data.ID.ToString(), "items_prefabs");;

                udData.list.Add(data);
            }
        }
    }

    #endregion


    #region Private Methods


    /// <summary>
    /// 得到随机重生时间
    /// </summary>
    /// <returns></returns>
    float RandomRenewTime()
    {
        // Float Random.Range includes both bounds, so the delay can equal either end.
        float randomTime = Random.Range(udData.BeginRenewTime, udData.EndRenewTime);
        return randomTime;
    }

    /// <summary>
    /// 随机数据
    /// </summary>
    /// <returns></returns>
    SceneItemData RandomData()
    {
        // Weighted pick: with weights 50, 30 and 20 the total is 100. A roll of 65 passes the
        // first entry (65 > 50, leaving 15) and lands on the second (15 <= 30). An empty list
        // returns null.
        int count = udData.list.Count;
        float totalWeight = 0;
        int index;
        for (index = 0; index < count; index++)
        {
            totalWeight += udData.list[index].Weight;
        }

        SceneItemData randomItemData = null;
        float randomValue = Random.value * totalWeight;
        for (int i = 0; i < count; i++)
        {
            if (randomValue <= udData.list[i].Weight)
            {
                randomItemData = udData.list[i];
                break;
            }

            randomValue -= udData.list[i].Weight;
        }

        return randomItemData;
    }

    SceneItem CreateSceneItem(SceneItemData data, Vector3 targetPos)
    {
        // Loads the prefab by path and spawns it at targetPos with no rotation. It stores the item
        // in CurrentItem as well as returning it, for player and enemy items alike.
        Object obj = Resources.Load(data.PrefabName);
        if (obj == null)
        {
            LogSystem.Logger.LogError("can not find the " + data.PrefabName);
        }
        GameObject go = Object.Instantiate(obj, targetPos, Quaternion.identity) as GameObject;
        CurrentItem = go.GetComponent<SceneItem>();
        return CurrentItem;
    }

    #region Event Methods

    void Create(SceneItemOption option)
    {
        // Nothing happens unless config turned creation on, a cover manager exists and the PVE
        // manager allows a new item. The enemy side is tried under the same conditions.
        if (IsNeedCreate && CoversManager.Instance != null && PveManager.Instance.m_ModeCreatPropItem)
        {
            if (CurrentItem == null)
            {
                if (option == SceneItemOption.Both || option == SceneItemOption.Player)
                {
                    int coverCount = CoversManager.Instance.GetPosListCount();
                    
                    // Needs at least two cover points to form a pair. The PVE flag is then cleared
                    // at once, so later create events do nothing until something sets it again,
                    // even while this item still waits on its timer.
                    if (coverCount > 1)
                    {
                        //物品是否交换（道具是否被销毁） 每次生成新的数据 且不在创建
                        PveManager.Instance.m_ModeCreatPropItem = false;
                        float reTime = RandomRenewTime();
                        int index = Random.Range(0, coverCount);
                        Vector2 coverIndex = new Vector2(index, index);

                        // The second point is the next cover if there is one, else the previous:
                        // with 4 covers, a roll of 3 pairs 3 with 2 and a roll of 1 pairs 1 with
                        // 2.
                        int firstIndex = 0;
                        int secondIndex = 0;
                        
                        //这里存储配给点的xy用于标记拾取动画播放
                        if (coverIndex.x + 1 < coverCount)
                        {
                            firstIndex = (int)coverIndex.x;
                            secondIndex =(int)( coverIndex.x + 1);
                        }
                        else if (coverIndex.x - 1 >= 0)
                        {
                            firstIndex = (int)coverIndex.x;
                            secondIndex = (int)( coverIndex.x - 1);

                        }
                        _playerItemCoverIndex.x = firstIndex;
                        _playerItemCoverIndex.y = secondIndex;

                        CoversManager.CoverPointEntry first = CoversManager.Instance.getItemByIndex(firstIndex);
                        CoversManager.CoverPointEntry second = CoversManager.Instance.getItemByIndex(secondIndex);

                        // The item spawns at the midpoint of the two covers' target positions.
                        var centerPointPos = (first.targetPosition + second.targetPosition) / 2;

                        // CurrentItem stays null until the timer fires, so the null check above
                        // does not count an item still waiting to spawn.
                        TimerUtil.In(reTime, () =>
                        {
                            DelayCreate(centerPointPos);
                        });
                    }
                }
            }

            TryCreateEnemyItem(option);
        }
    }

    void DelayCreate(Vector3 targetPos)
    {
        // The entry is chosen when the timer fires, not when it was scheduled.
        mData = RandomData();
        CurrentItem = CreateSceneItem(mData, targetPos);
    }

    void Destroy(SceneItemOption option, EnemyModel target, bool isPlayer)
    {
        // For the Player option, a player pickup sends the item ID as a temporary item and any
        // other picker is treated as a partner. Both matches neither branch and only clears
        // CurrentItem.
        if (option == SceneItemOption.Player)
        {
            if (isPlayer)
            {
                vp_GlobalEvent<int>.Send(EventName.ADDTEMPITEM,mData.ID);
            }
            else
            {
                AddPartnerItem(target);
            }

            CurrentItem = null;
        }
        else if (option == SceneItemOption.Enemy)
        {
            AddEnemyItem(target);
            CurrentEnemyItem = null;
        }

        CurrentItem = null;
    }

    //当敌方使用了玩家或者敌方的炸弹 就会添加道具
    void AddEnemyItem(EnemyModel target)
    {
        if (_enemyItemData == null)
        {
            Debug.LogWarning("Item data is null, role id " + target.ID);
            return;
        }

        // Only IDs 401 and 402 change anything. Each raises the robot's matching count and its
        // behavior tree variable, lowers the enemy item count and clears that item's slot.
        if (_enemyItemData.ID == 401)
        {
            target.RobotData.m_grenadeCount += 1;

            ReduceEnemyItemCount();

            m_ItemMessageArray[0].centerPosition = Vector3.zero;
            m_ItemMessageArray[0].id = 0;

            //BH使用
            SharedInt param = target.BehaviorTree.GetVariable("m_grenadeCount") as SharedInt;
            // The behavior tree variable is raised separately from RobotData, so the tree logic
            // sees the new count too.
            target.BehaviorTree.SetVariableValue("m_grenadeCount", param.Value + 1);
        }
        else if (_enemyItemData.ID == 402)
        {
            target.RobotData.m_rpgCount += 1;

            ReduceEnemyItemCount();

            m_ItemMessageArray[1].centerPosition = Vector3.zero;
            m_ItemMessageArray[1].id = 0;

            //BH使用
            SharedInt param = target.BehaviorTree.GetVariable("m_rpgCount") as SharedInt;
            target.BehaviorTree.SetVariableValue("m_rpgCount", param.Value + 1);
        }

        if (FunctionSwitch.m_isDebug)
        {
            vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVP_DEBUG, target.RobotData);
        }
    }

    void AddPartnerItem(EnemyModel target)
    {
        if (mData == null)
        {
            Debug.LogWarning("Item data is null, role id " + target.ID);
            return;
        }

        // Same grants as AddEnemyItem, but taken from the player-side entry and without touching
        // the enemy count or slots.
        if (mData.ID == 401)
        {
            target.RobotData.m_grenadeCount += 1;

            //BH使用
            SharedInt param = target.BehaviorTree.GetVariable("m_grenadeCount") as SharedInt;
            target.BehaviorTree.SetVariableValue("m_grenadeCount", param.Value + 1);
        }
        else if (mData.ID == 402)
        {
            target.RobotData.m_rpgCount += 1;

            //BH使用
            SharedInt param = target.BehaviorTree.GetVariable("m_rpgCount") as SharedInt;
            target.BehaviorTree.SetVariableValue("m_rpgCount", param.Value + 1);
        }

        if (FunctionSwitch.m_isDebug)
        {
            vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVP_DEBUG, target.RobotData);
        }
    }

    /// <summary>
    /// 定义全局变量在此处调用 
    /// </summary>
    /// <param name="option"></param>
    void TryCreateEnemyItem(SceneItemOption option)
    {
        // Skipped while an enemy item exists or the option is Player.
        if (CurrentEnemyItem == null)
        {
            if (option == SceneItemOption.Both || option == SceneItemOption.Enemy)
            {
                List<CoversManager.CoverPointEntry> entries = CoversManager.Instance.GetEnemyCoverList();

                if (entries.Count > 1)
                {
                    float reTime = RandomRenewTime();
                    int index = Random.Range(0, entries.Count);
                    Vector2 coverIndex = new Vector2(index, index);

                    int firstIndex = 0;
                    int secondIndex = 0;

                    // Pairs a random enemy cover with the next one, or with the previous one when
                    // it is last, as Create does.
                    if (coverIndex.x + 1 < entries.Count)
                    {
                        firstIndex = (int)coverIndex.x;
                        secondIndex = (int)(coverIndex.x + 1);
                    }
                    else if (coverIndex.x - 1 >= 0)
                    {
                        firstIndex = (int)coverIndex.x;
                        secondIndex = (int)(coverIndex.x - 1);
                    }
                    //给每一次的当前近点下标赋值;
                   
                    _enemyItemCoverIndex.x = firstIndex;
                    _enemyItemCoverIndex.y = secondIndex;

                    CoversManager.CoverPointEntry first = entries[firstIndex];
                    CoversManager.CoverPointEntry second = entries[secondIndex];

                    Vector3 centerPos = (first.targetPosition + second.targetPosition) / 2;
                    TimerUtil.In(reTime, () =>
                    {
                        _enemyItemData = RandomData();
                        CurrentEnemyItem = CreateSceneItem(_enemyItemData, centerPos);

                        // Counts enemy items in the scene. AddEnemyItem lowers it when a 401 or
                        // 402 item is picked up, and ReturnDirectionIndex reads it.
                        m_enemyItemCount++;
                        //数组里面存储创建出来的两个Item的中心位置和id
                        if (_enemyItemData.ID == 401)
                        {
                            m_ItemMessageArray[0].centerPosition = centerPos;
                            m_ItemMessageArray[0].id = 401;
                        }
                        else
                        {
                            m_ItemMessageArray[1].centerPosition = centerPos;
                            m_ItemMessageArray[1].id = 402;
                        }
                    });
                }
            }

        }
    }

   
    //BH 方法 获取当前下标
    public  int GetNeardisCover()
        
        {
        return m_index;
    }
    //每次拾取进行就减一
    public void ReduceEnemyItemCount()
    {
        m_enemyItemCount--;
    }
    public  int ReturnEnemyItemCount()
    {
        return m_enemyItemCount;
    }

    //传入要判断的道具Item 0 右侧 1左侧 2 没有 
    public int ReturnDirectionIndex(int _item)
    {


        //如果场景中两个东西都有
        if (m_enemyItemCount == 2)
        {
            // With two items, both slots are checked; a z above 0 gives 1, otherwise 0. If no slot
            // matches _item, the value from the previous call is returned.
            for (int i = 0; i < m_ItemMessageArray.Length; i++)
            {
                if (m_ItemMessageArray[i].id == _item)
                {

                    if (m_ItemMessageArray[i].centerPosition.z > 0)
                    {
                        m_DirectionBoolint = 1;
                    }

                    else
                    {
                        m_DirectionBoolint = 0;
                    }

                }
            }
        }
        //如果只有一个类型的东西
        else
        {
            // With any other count, slot 0 is checked before slot 1, and 2 is returned when
            // neither holds _item.
            if (m_ItemMessageArray[0].id == _item)
            {
                if (m_ItemMessageArray[0].centerPosition.z > 0)
                {
                    m_DirectionBoolint = 1;
                }

                else
                {
                    m_DirectionBoolint = 0;
                }
            }
            else if (m_ItemMessageArray[1].id == _item)
            {
                if (m_ItemMessageArray[1].centerPosition.z > 0)
                {
                    m_DirectionBoolint = 1;
                }

                else
                {
                    m_DirectionBoolint = 0;
                }
            }
            //两种物品都没有
            else
            {
                m_DirectionBoolint = 2;
            }
        }
  

        return m_DirectionBoolint;
    }

    void DestroyByPartner(EnemyModel target)
    {
        if (mData == null)
        {
            Debug.LogWarning("Item data is null, role id " + target.ID);
            return;
        }

        // Grants like AddPartnerItem but only to RobotData, not the behavior tree, and sends the
        // PVE debug refresh instead of the PVP one.
        if (mData.ID == 401)
        {
            target.RobotData.m_grenadeCount += 1;
        }
        else if (mData.ID == 402)
        {
            target.RobotData.m_rpgCount += 1;
        }

        if (FunctionSwitch.m_isDebug)
        {
            vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVE_DEBUG, target.RobotData);
        }

        CurrentItem = null;
    }
    void PveDestory()
    {
        
        // Clears the player item and passes the event on as SCENEITEMDESTROY_PVE1.
        CurrentItem = null;
        vp_GlobalEvent.Send(EventName.SCENEITEMDESTROY_PVE1);
    }
    #endregion

    /// <summary>
    /// PVE中常驻宝箱
    /// </summary>
    public void CreatRandomBox()
    {
       
        // Sets the saved box flag and spawns the box at m_BoxPos, turned 90 degrees about Y. It
        // then shows the on-screen notice and clears the level's random-box flag.
        SaveManager.Instance.SetBoxHp(true);
         Object obj = Resources.Load("items/scene_model/Random_Box");
        if (obj == null)
        {
            LogSystem.Logger.LogError("can not find theitems/scene_model/Random_Box");
        }
        GameObject go = Object.Instantiate(obj, m_BoxPos, Quaternion.identity) as GameObject;
        BoxObj = go.transform;
        Vector3 eulerAngles = BoxObj.localEulerAngles;

        eulerAngles.y = 90;
        BoxObj.localEulerAngles = eulerAngles;


        string str = "战场补给箱出现，击碎后可获得特殊buff";
        vp_GlobalEvent<ObscuredBool, ObscuredString>.Send(EventName.SHOW_DRONE_SKILL_TEXT, true, str); 
        GlobalLevelData.Instance.m_Randombool = false;
    }

    #endregion
}
