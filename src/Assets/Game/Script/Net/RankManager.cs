/*
 * Holds the leaderboard record for the local player and the wave-based reward track of the endless
 * mode, plus a row view that renders one leaderboard entry. RankData turns itself into one
 * comma-separated line with URL-escaped names and parses such a split line back. RankManager is a
 * lazily created singleton: Init loads the player record and the stage array from SaveManager,
 * gives the player a random name if none is stored, then saves both. Stages move from NotReach to
 * CanGet as waves are reached and from CanGet to Geted when claimed, and the methods that make
 * those two moves write the array back through SaveManager.
 */
using System ;
using System.Collections.Generic ;
using System.Text ;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜数据
/// </summary>
public class RankData
{
    /// <summary>
    /// 排行榜索引
    /// </summary>
    public Int32 m_id;

    /// <summary>
    /// 获得奖励状态
    /// </summary>
    public Boolean m_isGetAward;

    /// <summary>
    /// 玩家昵称
    /// </summary>
    public String m_nikeName = String.Empty;

    /// <summary>
    /// 排行榜分数
    /// </summary>
    public ObscuredInt m_netScore = -1;

    /// <summary>
    /// 排行榜名次
    /// </summary>
    public ObscuredInt m_netRank = -1;

    /// <summary>
    /// 备用昵称
    /// </summary>
    public String m_bakName = String.Empty;

    /// <summary>
    /// Writes seven fields in this order: id, escaped nickname, a constant 0, score, rank, award
    /// flag, escaped backup name. Escaping keeps a comma inside a name from splitting the line.
    /// </summary>
    public override String ToString()
    {
        return String.Format( "{0},{1},{2},{3},{4},{5},{6}" , this.m_id , WWW.EscapeURL( this.m_nikeName ) , 0 , this.m_netScore , this.m_netRank , this.m_isGetAward , WWW.EscapeURL( this.m_bakName ) );
    }

    /// <summary>
    /// Expects the array from splitting a ToString line on commas. Reads only indices 0, 1 and 5,
    /// plus 6 when present, so older six-field lines still parse. Indices 2 to 4 are skipped, so
    /// score and rank keep whatever the object already held (-1 for a new one). Int32.Parse and
    /// Boolean.Parse throw on malformed text.
    /// </summary>
    public void StringToData( String[] file )
    {
        this.m_id = Int32.Parse( file [ 0 ] );
        this.m_nikeName = WWW.UnEscapeURL( file [ 1 ] );
        this.m_isGetAward = Boolean.Parse( file [ 5 ] );

        if ( file.Length > 6 )
        {
            this.m_bakName = WWW.UnEscapeURL( file [ 6 ] );
        }
    }
}

/// <summary>
/// 排行榜每个元素
/// </summary>
public class RankItem : MonoBehaviour
{
    private Transform m_trans;
    private GameObject m_playerBg;
    private Text m_rankText;
    private Image m_rankIcon;
    private Text m_nameText;
    private Text m_scoreText;
    public RankUI m_parentUI;
    private EN_AWARDSTATE m_state;

    public Sprite [] m_rankIcons;


    #region MonoBehaviour methods

    /// <summary>
    /// Caches child widgets by exact child name. If a child is renamed or missing, Find returns
    /// null and the chained call throws here.
    /// </summary>
    void Awake()
    {
        this.m_trans = this.transform;
        this.m_rankText = this.m_trans.Find( "rankText" ).GetComponent<Text>();
        this.m_nameText = this.m_trans.Find( "nameText" ).GetComponent<Text>();
        this.m_scoreText = this.m_trans.Find( "scoreText" ).GetComponent<Text>();
        this.m_rankIcon = this.m_trans.Find( "rankIcon" ).GetComponent<Image>();
        this.m_playerBg = this.m_trans.Find( "PlayerBg" ).gameObject;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Rank rules traced through the three conditions: rank 7 shows the text "7" and no icon; rank
    /// 2 hides the text and shows m_rankIcons[1]; rank -1 shows 未上榜; rank 0 shows neither text nor
    /// icon. m_rankIcons therefore needs at least three sprites. The player background is always
    /// hidden by this call.
    /// </summary>
    public void UpdateUI( RankData data )
    {
        this.m_playerBg.SetActive( false );

        this.m_rankText.gameObject.SetActive( data.m_netRank > 3 || data.m_netRank < 0 );
        this.m_rankText.text = data.m_netRank >= 0 ? data.m_netRank.ToString() : "未上榜" ;
        this.m_rankIcon.gameObject.SetActive( data.m_netRank > 0 && data.m_netRank <= 3 );
        if ( data.m_netRank > 0 && data.m_netRank <= 3 )
        {
            this.m_rankIcon.sprite = this.m_rankIcons[ ( data.m_netRank - 1 ) ];
        }
        this.m_nameText.text = data.m_nikeName;
        this.m_scoreText.text = data.m_netScore.ToString();
    }

    #endregion
}
#region 声望关卡数据
/// <summary>
/// 排行榜BL层
/// </summary>
public class RankManager
{
    private static RankManager m_instance ;
    private Int32[] m_arrayMinScore;

    private Int32[] m_arrayMaxScore;
    public RankData PlayerRankData;
    public List<RankData> EnemyRankDatas;
    /// <summary>
    /// One entry per reward stage. ResetPowerStage maps array index i to config row i+1, while
    /// SpecialProccess looks rows up by each stage's m_id.
    /// </summary>
    public ST_POWERSTAGE[] PowerStages;
    public List<ST_NETRANKAWARD> m_netRankAwards;
    /// <summary>
    /// Double-checked locking. The outer null test skips the lock once the instance exists. The
    /// inner test stops two threads that both saw null from creating two managers.
    /// </summary>
    public static RankManager Instance
    {
        get
        {
            if ( m_instance == null )
            {
                lock ( lockHelper )
                {
                    if ( m_instance == null )
                        m_instance = new RankManager();
                }
            }
            return m_instance;
        }
    }

    private static readonly object lockHelper = new object();

    /// <summary>
    /// Order matters: RandomBuildName reads PlayerRankData, which exists only after Load, and Save
    /// then persists any name just generated.
    /// </summary>
    public void Init()
    {
        this.Load();
        this.RandomBuildName();
        this.Save();
    }

    public void Load()
    {
        this.PlayerRankData = SaveManager.Instance.LoadRankData();

        // The enemy list and the award list are recreated empty on every Load.
        this.EnemyRankDatas = new List<RankData>();

        this.PowerStages = SaveManager.Instance.LoadPowerStage();

        this.m_netRankAwards = new List<ST_NETRANKAWARD>();

        // Runs the unlock pass against the highest stored endless wave, so stages earned in
        // earlier sessions are claimable right after loading.
        this.RefreshPowerStage( SaveManager.Instance.GetMaxScrollLevel( "maxInfinite" ) );
    }

    /// <summary>
    /// 提交分数
    /// </summary>
    public void CommitScore()
    {
        SaveManager.Instance.SaveMaxScrollLevelScore( "maxInfinite" , true );
    }

    public void UploadScore()
    {
        SaveManager.Instance.SaveMaxScrollLevelScore( "maxInfinite" , true );
    }

    /// <summary>
    /// 弹出玩家昵称注册UI
    /// </summary>
    public void PopSignName()
    {
        PopUiManager.GetInstance().ShowPopUI( PopUiManager.EN_PopType.e_NikeName , true );
    }

    /// <summary>
    /// 连接失败
    /// </summary>
    public void PopConnenctionFailure()
    {
        PopUiManager.GetInstance().ShowPresentPopUI( PopUiManager.EN_PopType.e_CustomDialog , "网络连接错误！" , false , 0 );
    }

    /// <summary>
    /// 随机生成玩家昵称
    /// </summary>
    public void RandomBuildName()
    {
        // Fills the name only when it is empty, so a stored name survives Init. BuildAnotherName
        // overwrites it without this check.
        if ( String.IsNullOrEmpty( this.PlayerRankData.m_nikeName ) )
        {
            this.PlayerRankData.m_nikeName = this.ComposeName().ToString();
        }
    }

    public void BuildAnotherName()
    {
        this.PlayerRankData.m_nikeName = this.ComposeName().ToString();
    }

    public void Save()
    {
        SaveManager.Instance.SaveRankData( this.PlayerRankData );
        SaveManager.Instance.SavePowerStage( this.PowerStages );
    }

    /// <summary>
    /// 回复出厂设置
    /// </summary>
    public void Reset()
    {
        // Clears nothing; it only writes the current player record and stages back to storage.
        this.Save();
    }

    /// <summary>
    /// 随机生成的名字长度
    /// </summary>
    /// <returns>The name count.</returns>
    public Int32 RandomNameCount()
    {
        Int32[] rndCount = new Int32[] { 2 , 3 , 4 };
        Single[] weights = new Single[] { 30 , 40 , 30 }; // 概率根据这个储存数组的数值计算得出 

        Single sum = 0; // 概率的总和，一般都为100，但可以为其它值 
        Int32 i; // 遍历储存概率的数组用 

        // 计算出总概率，如果 weights 总和不为 100，就可以用这个方法计算出总和
        for ( i = 0 ; i < weights.Length ; i ++ )
        {
            sum += weights [ i ] ;
        }

        Single randomValue;
        // Random.value lies in [0,1], so randomValue lies in [0,sum]. The loop subtracts each
        // weight until the remainder falls under one. For example, 55 gives 55<30 false, leaves
        // 25, then 25<40 true and returns 3. So 2, 3 and 4 come out 30%, 40% and 30% of the time.
        randomValue = UnityEngine.Random.value * sum;

        for ( Int32 j = 0 ; j < weights.Length ; j ++ )
        {
            if ( randomValue < weights [ j ] )
            {
                return rndCount [ j ];
            }

            randomValue = randomValue - weights [ j ] ;
        }

        // Reached only when randomValue equals sum exactly (Random.value of 1). Then 100 leaves 30
        // at the last step, 30<30 fails, and 4 is returned.
        return rndCount [ rndCount.Length - 1 ];
    }

    /// <summary>
    /// 获取单个姓氏
    /// </summary>
    /// <returns>The single surname.</returns>
    /// <param name="builder">Builder.</param>
    public void GetSingleSurname( StringBuilder builder )
    {
        // The int overload of Random.Range excludes its maximum, so id runs from 1 to num()-2. It
        // is used as a string row key in the named column. The other three pickers work the same
        // way on their own columns.
        Int32 id = UnityEngine.Random.Range( 1 , name.Instance().num() - 1 ) ;
        builder.Append( name.Instance().getById( id.ToString() , "surname_single" ) );
    }

    /// <summary>
    /// 获取双姓氏
    /// </summary>
    /// <returns>The double surname.</returns>
    /// <param name="builder">Builder.</param>
    public void GetDoubleSurname( StringBuilder builder )
    {
        Int32 id = UnityEngine.Random.Range( 1 , name.Instance().num() - 1 ) ;
        builder.Append( name.Instance().getById( id.ToString() , "surname_double" ) );
    }

    /// <summary>
    /// 是否随机男姓名
    /// </summary>
    public Boolean RandomPassHalf()
    {
        // Returns true and false about half the time each. ComposeName uses it to choose the
        // surname kind and the gender.
        return UnityEngine.Random.value >= 0.5f;
    }

    /// <summary>
    /// 获取男姓名
    /// </summary>
    /// <returns>The man name.</returns>
    /// <param name="builder">Builder.</param>
    public void GetManName( StringBuilder builder )
    {
        Int32 id = UnityEngine.Random.Range( 1 , name.Instance().num() - 1 ) ;
        builder.Append( name.Instance().getById( id.ToString() , "name_man" ) );
    }

    /// <summary>
    /// 获取女姓名
    /// </summary>
    /// <returns>The woman name.</returns>
    /// <param name="builder">Builder.</param>
    public void GetWomanName( StringBuilder builder )
    {
        Int32 id = UnityEngine.Random.Range( 1 , name.Instance().num() - 1 ) ;
        builder.Append( name.Instance().getById( id.ToString() , "name_woman" ) );
    }

    /// <summary>
    /// 组合名字
    /// </summary>
    /// <returns>The name.</returns>
    public StringBuilder ComposeName()
    {
        Int32 count = this.RandomNameCount();
        StringBuilder builder = new StringBuilder() ;

        // Count 2 gives a single surname plus one given name. Count 3 splits evenly between a
        // double surname plus one given name and a single surname plus two given names. Count 4
        // gives a double surname plus two given names. Two given names always share one gender.
        switch ( count )
        {
            case 2:
                {
                    //单姓
                    this.GetSingleSurname( builder ) ;
                    //男姓名
                    if ( this.RandomPassHalf() )
                    {
                        this.GetManName( builder );
                    }
                    else
                    {
                        this.GetWomanName( builder );
                    }
                }
                break;
            case 3:
                {
                    //双姓
                    if ( this.RandomPassHalf() )
                    {
                        this.GetDoubleSurname( builder ) ;
                        //男姓名
                        if ( this.RandomPassHalf() )
                        {
                            this.GetManName( builder );
                        }
                        else
                        {
                            this.GetWomanName( builder );
                        }
                    }
                    else
                    {
                        //单姓
                        this.GetSingleSurname( builder ) ;
                        //双名
                        //男双名
                        if ( this.RandomPassHalf() )
                        {
                            this.GetManName( builder );
                            this.GetManName( builder );
                        }
                        else
                        {
                            //女双名
                            this.GetWomanName( builder );
                            this.GetWomanName( builder );
                        }
                    }
                }
                break;
            case 4:
                {
                    //双姓
                    this.GetDoubleSurname( builder ) ;
                    //双名
                    //男双名
                    if ( this.RandomPassHalf() )
                    {
                        this.GetManName( builder );
                        this.GetManName( builder );
                    }
                    else
                    {
                        //女双名
                        this.GetWomanName( builder );
                        this.GetWomanName( builder );
                    }
                }
                break;
        }
        return builder;
    }

    public GameDefine.ObjectInfo[] GetReward( Int32 confID )
    {
        return RewardManager.GetReward( confID );
    }

    public List<GameDefine.ObjectInfo> GetRewardByID( Int32 id )
    {
        // Returns null for negative or out-of-range ids. Since Load empties m_netRankAwards, every
        // id yields null until entries are added to that list.
        if ( id < this.m_netRankAwards.Count && id >= 0 )
        {
            return this.m_netRankAwards[ id ].awards;
        }

        return null;
    }

    /// <summary>
    /// 重置声望传送带状态
    /// </summary>
    public void ResetPowerStage()
    {
        // Puts every stage back to NotReach and draws a new reward; stage i reads row i+1 of
        // endless_reward. Nothing is saved here; Save or a later RefreshPowerStage persists the
        // result.
        for ( Int32 i = 0 ; i < this.PowerStages.Length ; i ++ )
        {
            this.PowerStages [ i ].m_state = ( Int32 )PowerStageState.NotReach;

            //随机选择奖励
            Int32 start = endless_reward.Instance().getIntById( ( i + 1 ).ToString() , "reward_ID1" );

            // A reward_ID1 of -1 marks a stage without a reward and is stored unchanged.
            if ( start == -1 )
            {
                this.PowerStages [ i ].m_rewardID = -1;
            }
            else
            {
                Int32 end = endless_reward.Instance().getIntById( ( i + 1 ).ToString() , "reward_ID2" ) ;

                // Adds 1 because int Random.Range excludes its maximum: start 5 and end 8 pick 5,
                // 6, 7 or 8.
                this.PowerStages [ i ].m_rewardID = UnityEngine.Random.Range( start , end + 1 );
            }
        }
    }

    /// <summary>
    /// 更新声望传送带状态
    /// </summary>
    public void RefreshPowerStage( Int32 wave )
    {
        for ( Int32 i = 0 ; i < this.PowerStages.Length ; i ++ )
        {
            // Only NotReach stages are promoted, so claimed stages stay claimed. With stage waves
            // 5, 10 and 20 and a wave of 12, the first two become CanGet.
            if ( this.PowerStages [ i ].m_wave <= wave && this.PowerStages [ i ].m_state == ( Int32 )PowerStageState.NotReach )
            {
                this.PowerStages [ i ].m_state = ( Int32 )PowerStageState.CanGet;
            }
        }
        // The weapon pass runs before the save so that its changes are persisted in the same
        // write.
        this.SpecialProccess();
        SaveManager.Instance.SavePowerStage( this.PowerStages );
    }

    /// <summary>
    /// Counts the stages whose wave threshold has been reached; it does not return the position of
    /// a match and does not depend on array order. With waves 5, 10 and 20, a wave of 12 gives 2,
    /// and any wave below 5 gives 0.
    /// </summary>
    public Int32 GetIndex( Int32 wave )
    {
        Int32 i = 0;
        for ( Int32 index = 0 ; index < this.PowerStages.Length ; index ++ )
        {
            if ( this.PowerStages [ index ].m_wave <= wave )
            {
                i ++;
            }
        }
        return i;
    }

    /// <summary>
    /// 关卡奖励是枪枝 但是玩家已有枪械
    /// </summary>
    public void SpecialProccess()
    {
        // Checks each stage against WeaponDataManager in one of two ways. A claimed stage whose
        // reward holds a gun the player does not own is reopened as CanGet. An unclaimed stage
        // whose reward holds a gun the player already owns has its reward id replaced by
        // reward_ID2 from endless_level_reward, keyed by the stage's m_id. The replacement happens
        // only when that value is positive.
        for ( Int32 i = 0 ; i < PowerStages.Length ; i ++ )
        {
            //如果武器已经领取了  并且是枪械
            if ( this.PowerStages [ i ].m_state == ( Int32 )PowerStageState.Geted )
            {
                GameDefine.ObjectInfo[] arrObjects = this.GetReward( this.PowerStages [ i ].m_rewardID );

                for ( Int32 j = 0 ; j < arrObjects.Length ; j ++ )
                {
                    if ( arrObjects [ j ].objectType == GameDefine.EN_ObjectType.ObjectWeapen && WeaponDataManager.instance.IsNoHaveGunById( arrObjects [ j ].objectId ) )
                    {
                        this.PowerStages [ i ].m_state = ( Int32 )PowerStageState.CanGet;
                    }
                }
            }
            else if ( this.PowerStages [ i ].m_state != ( Int32 )PowerStageState.Geted )
            {
                GameDefine.ObjectInfo[] arrObjects = this.GetReward( this.PowerStages [ i ].m_rewardID );

                for ( Int32 j = 0 ; j < arrObjects.Length ; j ++ )
                {
                    if ( arrObjects [ j ].objectType == GameDefine.EN_ObjectType.ObjectWeapen && WeaponDataManager.instance.IsNoHaveGunById( arrObjects [ j ].objectId ) == false )
                    {
                        ObscuredInt changeReward = endless_level_reward.Instance().getIntById( this.PowerStages [ i ].m_id.ToString() , "reward_ID2" );

                        if ( changeReward > 0 )
                        {
                            this.PowerStages [ i ].m_rewardID = changeReward;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Matches on m_wave, not m_id, so the caller passes the stage's wave threshold. Only a CanGet
    /// stage becomes Geted, so a second claim, or a claim before the wave is reached, changes
    /// nothing. The array is saved either way.
    /// </summary>
    public void GetPowerStage( Int32 id )
    {
        for ( Int32 i = 0 ; i < this.PowerStages.Length ; i ++ )
        {
            if ( this.PowerStages [ i ].m_wave == id && this.PowerStages [ i ].m_state == ( Int32 )PowerStageState.CanGet )
            {
                this.PowerStages [ i ].m_state = ( Int32 )PowerStageState.Geted;
            }
        }
        SaveManager.Instance.SavePowerStage( this.PowerStages );
    }
}

#endregion
