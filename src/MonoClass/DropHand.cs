/*
 * Chooses and reports an enemy's loot. On SET_DROP_ITEM it picks a drop table ID for the level
 * from the level CSV and rolls one weighted entry into EDropItem. On NOTIFY_DROP it credits or
 * broadcasts that item according to the level mode, and for enemies flagged LimitDropNum it also
 * sends one fixed extra item chosen by how the enemy was killed. The roll has to happen first,
 * since NotifyDrop reads m_eDropItem without building it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DropHand : MonoBehaviour
{
    /// <summary>
    /// Fixed one-count extra items: m_headItem for kills with iscrit 2 or 3 by non-explosion
    /// damage, m_killItem for every other kill.
    /// </summary>
    DropItem m_killItem;
    DropItem m_headItem;

    string drop_ID;

    private DropItem m_eDropItem = null;
    private DropItem m_eDropLuckyBag = null;

    EnemyModel m_enemy;


    public string Drop_ID
    {
        get
        {
            return drop_ID;
        }

        set
        {
            drop_ID = value;
        }
    }

    public DropItem EDropItem
    {
        get
        {
            return m_eDropItem;
        }

        set
        {
            m_eDropItem = value;
        }
    }

    public DropItem EDropLuckyBag
    {
        get
        {
            return m_eDropLuckyBag;
        }

        set
        {
            m_eDropLuckyBag = value;
        }
    }

    void Awake()
    {
        m_killItem = new DropItem();
        m_killItem.itemId = 5001;
        m_killItem.itemCount = 1;

        m_headItem = new DropItem();
        m_headItem.itemId = 5002;
        m_headItem.itemCount = 1;

        m_enemy = GetComponent<EnemyModel>();

        //初始化掉落物品
        vp_TargetEvent.Register(m_enemy, EventName.SET_DROP_ITEM, SetDropHand);
        vp_TargetEvent<int, DamageInfo>.Register(m_enemy, EventName.NOTIFY_DROP, NotifyDrop);
    }

    void OnDisable()
    {
        vp_TargetEvent.Unregister(m_enemy, EventName.SET_DROP_ITEM, SetDropHand);
        vp_TargetEvent<int, DamageInfo>.Unregister(m_enemy, EventName.NOTIFY_DROP, NotifyDrop);
    }

    void SetDropHand()
    {
        SetDropItem();
    }

     /// <summary>
    /// 设置敌人掉落物品
    /// </summary>
    void SetDropItem()
    {
        CSVReader mReader = EnemyBornManager.Instance.LevelData;
        string levelId = (string)m_enemy.Level_ID;

        //读取是否收集活动期间
        bool mNowCollect = GlobalData.CollectActOpen || PopGiftManager.Internals.IsActiveShow(PopGiftManager.ActiveType.EnmActiveTypeChineseValentine) || PopGiftManager.Internals.IsActiveShow(PopGiftManager.ActiveType.EnmActiveTypeNewCollect);

        //设置不同掉落ID列表
        if (GlobalLevelData.Instance.IsGolden() && SaveManager.Instance.UseOldVersionCfg(SaveManager.Instance.LoadOldVersion()))
        {
            // Golden levels read the drop_id_old column when SaveManager reports the old config in
            // use; every other case reads drop_id.
            drop_ID = mReader.getById(levelId, "drop_id_old");
        }
        else
        {
            drop_ID = mReader.getById(levelId, "drop_id");
        }

        // Overrides either choice with drop_id_active in story levels while a collection event is
        // active and level 10 of mode group 1 is unlocked.
        if (GlobalLevelData.Instance.IsStory() && mNowCollect && SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(10))
        {
            drop_ID = mReader.getById(levelId, "drop_id_active");
        }

        m_eDropItem = new DropItem();

        // A table ID of "-1" means no drop: the item becomes 9999 with count 0 and no roll
        // happens.
        if (drop_ID == "-1")
        {
            m_eDropItem.itemId = 9999;
            m_eDropItem.itemCount = 0;
            return;
        }

        float weight_sum = 0;
        int j;
        // Sums up to ten drop_weightN columns, stopping at the first -1, which ends the row.
        for (j = 1; j <= 10; j++)
        {
            float temp = drop.Instance().getFloatById(drop_ID, "drop_weight" + j);
            if (temp == -1)
            {
                break;
            }
            weight_sum += temp;
        }
		
        float rand = Random.Range(0f, 1f);
        float temp_sum = 0;

        for (int i = 1; i <= 10; i++)
        {
            float temp = drop.Instance().getFloatById(drop_ID, "drop_weight" + i);
            if (temp == -1)
            {
                break;
            }

            // Each entry owns the band from the sum before it up to the sum including it, divided
            // by the total. With weights 2, 3 and 5 (total 10) the bands are [0, 0.2), [0.2, 0.5)
            // and [0.5, 1.0), so a roll of 0.45 picks entry 2 and copies its drop_IDN and
            // drop_nubN.
            if (rand >= temp_sum / weight_sum && rand < (temp_sum + temp) / weight_sum)
            {
                m_eDropItem.itemId = drop.Instance().getIntById(drop_ID, "drop_ID" + i);
                m_eDropItem.itemCount = drop.Instance().getIntById(drop_ID, "drop_nub" + i); ;
                // Counts of -1 or lower are stored as 0, so the entry is still chosen but yields
                // nothing.
                if (m_eDropItem.itemCount <= -1)
                {
                    m_eDropItem.itemCount = 0;
                }

				break;
            }

            temp_sum += temp;
        }
    }

    void SetDropLuckyBag()
    {
		m_eDropLuckyBag = new DropItem();
        m_eDropLuckyBag.itemId = drop_bless.Instance().getIntById("1", "drop_ID" + 1);
        m_eDropLuckyBag.itemCount = drop_bless.Instance().getIntById("1", "drop_nub" + 1);
		
		string luckBag_drop_ID = enemy.Instance().getById(m_enemy.enemy_ID, "drop_ID");
		if (luckBag_drop_ID == "-1")
        {
			m_eDropLuckyBag = new DropItem();
            m_eDropLuckyBag.itemId = 9999;
            m_eDropLuckyBag.itemCount = 0;
            return;
        }
		
		
		float weight_sum = 0;
        int j;
        for (j = 1; j <= 10; j++)
        {
            float temp = drop_bless.Instance().getFloatById(luckBag_drop_ID, "drop_weight" + j);
            if (temp == -1)
            {
                break;
            }
            weight_sum += temp;
        }
		
        float rand = Random.Range(0f, 1f);
        float temp_sum = 0;

        for (int i = 1; i <= 10; i++)
        {
            float temp = drop_bless.Instance().getFloatById(luckBag_drop_ID, "drop_weight" + i);
            if (temp == -1)
            {
                break;
            }

            if (rand >= temp_sum / weight_sum && rand < (temp_sum + temp) / weight_sum)
            {
                m_eDropLuckyBag.itemId = drop_bless.Instance().getIntById(luckBag_drop_ID, "drop_ID" + i);
                m_eDropLuckyBag.itemCount = drop_bless.Instance().getIntById(luckBag_drop_ID, "drop_nub" + i);
                if (m_eDropLuckyBag.itemCount <= -1)
                {
                    m_eDropLuckyBag.itemCount = 0;
                }
				break;
            }

            temp_sum += temp;
        }
    }

    /// <summary>
    /// Credits the rolled drop on death; iscrit and the damage Type together decide the extra item.
    /// </summary>
    void NotifyDrop(int iscrit, DamageInfo damage)//  2017/11/23 15:45:33 iscrit: 爆头 杀戮  damage:攻击类型
    {
        DropItemDataManger.EN_DropItemType mType = DropItemDataManger.EN_DropItemType.e_goldenGold;


        #region 1 处理正常掉落物品
        if ( GlobalLevelData.Instance.IsGolden() )
        {
            // Golden levels only credit the item and spawn a gold effect; no DROPITEM broadcast
            // and no extra drop follow.
            DropItemDataManger.Instance.AddDropRealItemNumByType( m_eDropItem.itemId, (int)m_eDropItem.itemCount );
            //金币特效
            vp_TargetEvent<int>.Send( gameObject, EventName.GOLDEFFECTCREATE, (int)m_eDropItem.itemCount, vp_TargetEventOptions.DontRequireReceiver );
        }
        else
        {
            DamageInfo.DamageType mDamageType = damage.Type;
            //1.1 PVP 金币，道具衰减
            if (GlobalLevelData.Instance.IsBase())
            {
                if (m_enemy.enemy_type == 24)
                {
                    // In base levels, type 24 enemies scale the rolled count by the Division_gold
                    // factor for the division of the current PVP attack score and credit it under
                    // ID 99999.
                    ObscuredFloat mMulFloat = PVP_points.Instance().getFloatById(PVP_PublicMethod.GetDivision(BaseData.Instance.PvpAttackInfo.score).ToString(), "Division_gold");
                    ObscuredInt mDropFloat = m_eDropItem.itemCount;
                    // Truncates after scaling: a factor of 0.75 on a count of 10 credits 7.
                    ObscuredInt mRealNum = (ObscuredInt)(int)(mMulFloat * (int)mDropFloat);
                    DropItemDataManger.Instance.AddDropRealItemNumByType(99999, mRealNum);
                    vp_TargetEvent<int>.Send(gameObject, EventName.GOLDEFFECTCREATE, (int)mRealNum, vp_TargetEventOptions.DontRequireReceiver);
                }
            }

            //1.3 处理收集活动道具特效
            if (CollectionManager.Instance.InDropIDRange(m_eDropItem.itemId))
            {
                // Collection items are scaled by the current role's drop factor and credited under
                // the save's collect drop ID; 3 items at a factor of 1.5 give (int)4.5 = 4.
                float mSingleMul = HeroData.GetHeroDropFactor(SaveManager.Instance.LoadRole());
                int mRealNum = (int)(((int)m_eDropItem.itemCount) * mSingleMul);
                vp_TargetEvent<int>.Send(gameObject, EventName.COLLECTITEMEFFECTCREATE, mRealNum, vp_TargetEventOptions.DontRequireReceiver);
                DropItemDataManger.Instance.AddDropRealItemNumByType(SaveManager.Instance.GetCollectDropID(), mRealNum);
            }

            //1.4 掉落物品
            vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, m_eDropItem);

            #region 2 处理一定掉落物品
            // The extra item goes out only while LimitDropNum is set; clearing the flag at the end
            // makes later notifications skip this block.
            if (m_enemy.LimitDropNum)
            {
                // For iscrit 2 or 3, oil or player explosion damage still gives the kill item and
                // any other damage gives the head item; every other iscrit gives the kill item.
                if (iscrit == 3 || iscrit == 2)
                {
                    //2.1 对生物根据伤害判断杀戮
                    if (mDamageType == DamageInfo.DamageType.OilExplosion || mDamageType == DamageInfo.DamageType.PlayerExplosion)
                    {
                        vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, m_killItem);
                    }
                    else
                    {
                        vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, m_headItem);
                    }
                }
                else
                {
                    //2.2 杀戮
                    vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, m_killItem);
                }
                
                m_enemy.LimitDropNum = false;
            }
            #endregion
        }
        #endregion
    }
}
