/*
 * Drives item drops in the battle-royale style mode. Initialize reads up to three item groups from
 * the chiji_level table into weighted drop entries, and collects drop points from children of
 * "BattleDropPos". Update then launches a paradrop plane on a randomized interval, and Paradrop
 * builds a straight route over the next drop point in turn. The plane's Drop callback spawns an
 * item from the paradrop-only pool. Enemy deaths spawn an item from the full pool at the body, and
 * picked-up items are routed by BATTLE_DROP_ITEM_GET to the gun-change UI or to item events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BattleDropComp : ModeCompBase {

    private BattleDropMgr.DropItemData data = new BattleDropMgr.DropItemData();

    GameDefine.ObjectInfo goods = new GameDefine.ObjectInfo();

    private class GameplayDrop
    {
        public int type;
        public int exist; 
        public int id;
        public int time;
        public Vector2 intervalTime;

        /// <summary>
        /// Each entry takes the weight of its whole group, so every id in a group is equally likely
        /// within it.
        /// </summary>
        public int items_weight;    // 随机掉落概率
    }

    private List<GameplayDrop> droplist = new List<GameplayDrop>();
    private GameplayDrop drop;
    /// <summary>
    /// Parallel to droplist, one weight per entry in the same order.
    /// </summary>
    private List<int> probability = new List<int>();

    private readonly Dictionary<int, List<int>> DropObjID = new Dictionary<int, List<int>>();
    /// <summary>
    /// Unique object ids passed to BattleDropMgr.Cache, built from droplist with duplicates
    /// removed.
    /// </summary>
    private List<GameDefine.ObjectInfo> DropCacheID = new List<GameDefine.ObjectInfo>();

    private int MaxDrop;            // 最大掉落数量

    private List<Vector3> DropPointlist;        // 掉落空投坐标点
    private int curDropPoint;                   // 当前点编号

    private ParaDrop ParaDropAaircraft;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ParaDropAaircraftNum; // 空投飞机总个数
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ParaDropAaircraftTime;// 飞机空投间隔时间
    private float AaircraftTime;     // 当前运送空投时间

    private int curParaDropAaircraftNum;        // 当前空投飞机数量

    private List<Vector3> AerialRoute = new List<Vector3>();

    private Vector3 uppos = Vector3.up * 20;

    /// <summary>
    /// Static flag that lets the gun-change UI open at most once per paradrop cycle; Update sets it
    /// back to true after each plane.
    /// </summary>
    public static bool m_PUBGChangeGunBool = true;
    private void Init()
    {
        DropPointlist = new List<Vector3>();
        droplist = new List<GameplayDrop>();
        probability = new List<int>();
        // These defaults stand until Paradrop sets the interval from a random table range, and
        // until initDropPointData may disable planes.
        ParaDropAaircraftNum = 100;
        ParaDropAaircraftTime = 10;
        MaxDrop = 100;

        m_PUBGChangeGunBool = true;

        initItemdata();
        initDropPointData();

        vp_GlobalEvent<GameDefine.ObjectInfo>.Register(EventName.BATTLE_DROP_ITEM_GET, BattleGetPUBG);
    }

    private void BattleGetPUBG(GameDefine.ObjectInfo _objinfo)
    {
        if (_objinfo.objectType == GameDefine.EN_ObjectType.ObjectWeapen)
        {
            if (m_PUBGChangeGunBool)
            {
                PopUiManager.GetInstance().ShowPUBGChangeGunUI(_objinfo);
                m_PUBGChangeGunBool = false;
            }
        }
        else if (_objinfo.objectId == 403)
        {
            vp_GlobalEvent<int>.Send(EventName.ADDTEMPCURE, _objinfo.objectId);
        }
        else
        {
            vp_GlobalEvent<int>.Send(EventName.ADDTEMPITEM, _objinfo.objectId);
        }
    }

    public override void Initialize()
    {
        m_type = ModeComponentType.COMP_BattleDropComp;
        Init();
        
        // Init must run before the manager caches DropCacheID, because initItemdata is what fills
        // that list.
        vp_GlobalEvent<EnemyModel>.Register(EventName.PUBG_ENEMEYDIE, EnemyDieEvent);

        BattleDropMgr.Ins.Init();
        BattleDropMgr.Ins.Cache(DropCacheID);
        ParaDropAaircraft = BattleDropMgr.Ins.GetAaircraft();
    }

    public void initItemdata()
    {
        string Key = "1";
        // Reads groups 1 to 3 of row "1". Each group gives a type, an id list, a weight, a
        // lifetime and a refresh interval, which are copied onto every id in that group.
        for (int i = 1; i < 4; i++)
        {
            int drop_type = chiji_level.Instance().getIntById(Key, "items_type" + UIHelper.Num(i));
            string[] drop_id = chiji_level.Instance().getArrayById(Key, "itms_id" + UIHelper.Num(i));
            int exist_num = chiji_level.Instance().getIntById(Key, "items_" + UIHelper.Num(i) + "_weight");
            int all_time = chiji_level.Instance().getIntById(Key, "time");
            Vector2 intervalTime = chiji_level.Instance().GetVect2ById(Key, "refreshTime");
            for (int j = 0; j < drop_id.Length; j++)
            {
                GameplayDrop dropitem = new GameplayDrop();
                dropitem.id = int.Parse(drop_id[j]);
                dropitem.type = drop_type;
                dropitem.time = all_time;
                dropitem.intervalTime = intervalTime;
                dropitem.items_weight = exist_num;
                probability.Add(exist_num);
                droplist.Add(dropitem);

                bool isCache = false;
                // Linear search over DropCacheID, so an id listed in several groups is cached only
                // once.
                for (int k = 0; k < DropCacheID.Count; k++)
                {
                    GameDefine.ObjectInfo tmodel = DropCacheID[k];
                    if (tmodel.objectId == dropitem.id)
                    {
                        isCache = true;
                        break;
                    }
                }

                if (!isCache)
                {
                    goods = new GameDefine.ObjectInfo();
                    goods.objectId = dropitem.id;
                    goods.goType = dropitem.type;
                    DropCacheID.Add(goods);
                }
            }
        }
    }

    public void initDropPointData()
    {
        GameObject dropObj = GameObject.Find("BattleDropPos");
        if (dropObj)
        {
            Transform[] dropTrans = dropObj.GetComponentsInChildren<Transform>();
            for (int i = 0; i < dropTrans.Length; i++)
            {
                // GetComponentsInChildren includes the root itself, so it is skipped to keep only
                // child positions.
                if (dropTrans[i] == dropObj.transform)
                {
                    continue;
                }
                DropPointlist.Add(dropTrans[i].position);
            }
        }
        else
        {
            // With no drop-point object, a negative plane count keeps Update's condition false (0
            // < -10), so no plane launches and DropPointlist is never indexed while empty.
            ParaDropAaircraftNum = -10;
        }
    }

    public override void Uninitialize()
    {
        vp_GlobalEvent<EnemyModel>.Unregister(EventName.PUBG_ENEMEYDIE, EnemyDieEvent);
        vp_GlobalEvent<GameDefine.ObjectInfo>.Unregister(EventName.BATTLE_DROP_ITEM_GET, BattleGetPUBG);
        BattleDropMgr.Ins.Close();

        // Pushing the current count past the limit stops Update from launching further planes
        // after teardown.
        curParaDropAaircraftNum = (int)ParaDropAaircraftNum + 1;
    }

    public override void Update()
    {
        if (curParaDropAaircraftNum < ParaDropAaircraftNum)
        {
            AaircraftTime += Time.deltaTime;

            // The time accumulates only while planes remain; it resets to zero on launch, so the
            // next interval starts fresh.
            if (AaircraftTime >= ParaDropAaircraftTime)
            {
                AaircraftTime = 0;
                curParaDropAaircraftNum++;
                Paradrop();
                m_PUBGChangeGunBool = true;
            }
        }
    }

    private void CreationDrop(bool isExercise, Vector3 strpos, Vector3 endpos, int Number = 0)
    {
        List<GameplayDrop> gameplay = new List<GameplayDrop>();
        List<int> probability = new List<int>();
        // Paradrops (isExercise) draw only from type 3 entries, while enemy drops draw from every
        // entry; a local weight list is rebuilt to match the chosen subset.
        if (isExercise)
        {
            for (int i = 0; i < droplist.Count; i++)
            {
                if (droplist[i].type == 3)
                {
                    gameplay.Add(droplist[i]);
                    probability.Add(droplist[i].items_weight);
                }
            }
        }
        else
        {
            for (int i = 0; i < droplist.Count; i++)
            {
                gameplay.Add(droplist[i]);
                probability.Add(droplist[i].items_weight);
            }
        }
        drop = gameplay[UIHelper.WeightedRandom(probability)];
        goods = new GameDefine.ObjectInfo();
        goods.objectId = drop.id;
        if (goods.objectId == 0)
        {
            // An entry whose id is 0 yields no drop.
            return;
        }
        goods.goType = drop.type;
        goods.objectNum = Number;
        data = new BattleDropMgr.DropItemData();
        data.m_Type = goods.objectType;
        data.m_Attribute = goods;
        data.time = drop.time;
        data.isExercise = isExercise;
        data.setPos = strpos;
        data.endPos = endpos;
        data.toward = Vector3.zero;
        data.scaling = Vector3.one;
        data.isPickup = drop.exist == 1;
        data.Initkey();
        BattleDropMgr.Ins.ShowDropItem(data);
    }

    #region Event

    private void EnemyDieEvent(EnemyModel model)
    {
        // Enemy drops stop while the pool parent holds more than MaxDrop (100) children.
        if (BattleDropMgr.Ins.UsePonl.transform.childCount <= MaxDrop)
        {
            CreationDrop(false, Vector3.zero,model.transform.position + Vector3.up * 0.5f);
        }
    }

    #endregion

    public int GetParadropTime()
    {
        // The remaining seconds are truncated: an interval of 10 with 3.7 elapsed gives (int)6.3 =
        // 6.
        return (int)((int)ParaDropAaircraftTime - AaircraftTime);
    }
    // 空投 获取当前的循环点，设定飞行移动路径
    public void Paradrop()
    {
        // The plane passes 20 units above the current drop point, and the points are used
        // round-robin.
        Vector3 center = DropPointlist[curDropPoint] + uppos;
        Vector2 interval = UIHelper.Random<GameplayDrop>(droplist).intervalTime;
        // The next launch interval comes from the refresh range of a randomly chosen entry,
        // truncated to whole seconds.
        ParaDropAaircraftTime = (int)UnityEngine.Random.Range(interval.x, interval.y);
        curDropPoint++;
        if (curDropPoint == DropPointlist.Count)
        {
            curDropPoint = 0;
        }

        // The route runs through the centre along the horizontal direction from the world origin
        // to it. Zeroing y after normalizing means the ends sit closer than 100 units when the
        // point is high or near the origin: a centre at (3,20,4) gives a start of about
        // (14.7,20,19.6).
        Vector3 cen = center.normalized;
        cen.y = 0;
        Vector3 str = cen * 100 + uppos;
        Vector3 end = cen * 100 * -1 + uppos;
        AerialRoute.Clear();
        AerialRoute.Add(str);
        AerialRoute.Add(center);
        AerialRoute.Add(end);
        
        Paradrop(AerialRoute,Drop);
    }

    public void Paradrop(List<Vector3> Aerial, Action<Vector3> _Drop)
    {
        // The callback is set before the plane starts moving, so Drop is in place when the plane
        // reaches its release point.
        ParaDropAaircraft.Drop = _Drop;
        ParaDropAaircraft.GetMoving(Aerial);
    }

    private void Drop(Vector3 pos)
    {
        vp_GlobalEvent.Send(EventName.BATTLE_PARA_DROP_AAIRCRAFT);
        // The crate falls from the release position to 20 units below it, matching the uppos
        // offset used for the route.
        CreationDrop(true, pos, pos - uppos, 0);
        float k = 3;
        TimerUtil.Callback callback = () =>
        {
            vp_GlobalEvent.Send(EventName.BATTLE_PUBG_DIAPPER);
        };
        // BATTLE_PUBG_DIAPPER is broadcast 3 seconds after each paradrop.
        TimerUtil.In(k, callback);
    }
}
