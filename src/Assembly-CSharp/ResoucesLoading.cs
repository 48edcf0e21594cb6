/*
 * Preloads prefabs, object pools and per-type AI and animator data, and hands out enemy objects
 * from one shared spawn pool. Awake sets the static instance and fetches the "MyGame" pool that
 * all spawns and despawns go through. LoadPre and LoadEnemy run coroutines that yield frames
 * between steps and report progress through LoadedEffect and Loaded. Built enemies go into
 * m_modelCache, where GetAndSetEnemy can reuse matching ones. RemoveEnemy and ClearCacheInPool
 * drop cached models together with their pooled objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResoucesLoading : MonoBehaviour {
    /// <summary>
    /// GetEnemyIdxConfig turns one of these indices into a config table name, and RemoveEnemy
    /// leaves the NORMAL_IDX models in place.
    /// </summary>
    public const int NORMAL_IDX = 1;
    public const int ZOMBIE_IDX = 2;
    public const int TOWN_IDX = 3;

    protected static ResoucesLoading instance;

    public PathologicalGames.SpawnPool m_spawnPool;

    /// <summary>
    /// Built enemies waiting for reuse. GetAndSetEnemy takes matching entries out, and
    /// AddModelCache adds entries without duplicates.
    /// </summary>
    public List<EnemyModel> m_modelCache = new List<EnemyModel>();
    /// <summary>
    /// Set to 4, the number of coroutines LoadPre starts. Each of them increments LoadedEffect once
    /// when it finishes.
    /// </summary>
    public int EffectCount = 4;

    private int m_loadedEffect = 0;
    /// <summary>
    /// Set to 0 while the enemy prefabs load, and to 1 once they have all been pooled.
    /// </summary>
    private int m_loaded = 0;
    private int m_preLoadIdx = NORMAL_IDX;

    // more than this number of items in a pool will flag a cache clean
    private readonly int _spawnThreshold = 15;

    public static ResoucesLoading Instance {
        get {
            return instance;
        }
    }

    public int LoadedEffect {
        get { return m_loadedEffect; }
    }

    public int Loaded {
        get { return m_loaded; }
        set { m_loaded = value; }
    }

    public int PreLoadIdx {
        get { return m_preLoadIdx; }
        set { m_preLoadIdx = value; }
    }

    /// <summary>
    /// prefebs path.
    /// </summary>
    public static string ENEMY_BULLET = "EnemyGunBullet";
    public static string PLAYER_BULLET = "PlayerGunBullet";
    public static string ENEMYFIREBOMB = "FireBomb";
    public static string ENEMYFIREGROUND = "FireGround";
    public static string PLAYERGRENADE = "PlayerGrenade";
    public static string ENEMYGRENADE = "EnemyGrenade";
    public static string SHRAPNEL_ENEMY = "Shrapnel_enemy";
    public static string RPG_PRO = "RP_projectile";
    public static string RPG_PRO_ENEMY = "RP_projectile_enemy";
    public static string AXE_KINGSHIELD_BOSS = "KingShieldAxe";
    public static string DIREN_YUJING_HONG = "ef_direnyujing_hong";
    public static string DIREN_YUJING_HUANG = "ef_direnyujing_huang";
    public static string GRENADE_WARNING_RED = "ef_shoulei_yujing";
    public static string GRENADE_WARNING_GREEN = "ef_shoulei_yujing_lvse";
    public static string SKILL_WARNNING = "ef_Skill_warnning";
    public static string GRENADELINE = "line";
    public static string WARNLINE = "WarnLine";
    public static string LASER1 = "Laser1";
    public static string LASER2 = "Laser2";
    public static string EF_DIMIAN = "ef_dimian_bao";
    public static string EF_SHADAI = "ef_dimian_bao_shadai";
    public static string EF_DIREN = "ef_shouji_diren_hongse";
    public static string EF_JIANGSHI = "ef_shouji_jiangshi_lvse";
    public static string EF_UAVHURT = "ef_wurenji_shouji";
    public static string ROCKET_FIREEF = "ef_huojiantong_qiangkou01";
    public static string EF_DROPDOWNHURT = "ef_boradHurt";
    public static string EF_DIREN_GONGJI = "ef_diren_gongji";
	public static string EF_GUNFIRE = "ef_gunfire";
	public static string EF_BARRET_HOLE = "A_Weapon_Barret_lightning_BulletHole";

    public static string ENEMY_BLOOD = "EnemyBlood";
    public static string ENEMY_SCANE_PLATE = "EnemyScanPlane";
    public static string ENEMY_SCORE = "EnemyScore";
    public static string SCORE_DES = "ScoreDes";
    public static string GoldEffect3D = "GoldEffect3D";
    public static string GoldEffect2D = "GoldEffect2D";
    public static string DiamondEffect3D = "DiamondEffect3D";
    public static string DiamondEffect2D = "DiamondEffect2D";

    public static string ENEMYZOMBIEBOMB = "ZombieBomb";
    public static string RPG_BOMB = "ef_huojiantong_baozha";
    public static string RPG_BOMB_BLUE = "ef_lanse_baozha";
    public static string OIL_BOMB = "ef_Youqitong_baozha";
    public static string AVATAR_BOMBEFFECT = "ef_quanpingbaozha";
    public static string AVATAR_BOMB = "AvatarBomb";
    public static string SPRAYVENOM = "SprayVenom";
    public static string SMOGBOMB = "ef_yanwu_dan";
    public static string EF_BUGG_ATTACK = "ef_daoguang_jianying";
    public static string EF_BAOJUN_DUYEQIU = "ef_M_baojun_duyeqiu";
    public static string EF_BAOJUN_DUYE = "ef_M_baojun_skill02_duye";
    public static string EF_BAOJUN_DICI = "ef_M_baojun_skill01_dici";
    public static string EF_BAOJUN_ATK = "ef_M_baojun_atk01_kaihuo";
	public static string EF_BAOJUN_SKILL_ATK = "M_baojun_skill02_kaihuo";

    public static string SHBOSSHiTBOMB = "ef_M_zombie_boss1@hit";
    public static string SKILLBULLET = "SkillBullet";
    public static string REALBULLET = "RealBullet";

    //气球子弹
    public static string NORMAL_BALLON = "NormalBallon";
    public static string HOMEWORK_BALLON = "HomeWorkBallon";
    public static string SHENGDAN_BALLON = "shendanBallon";
    public static string BALLOON_EXPLOSION = "ef_qiqiu_jisui";

    //蜘蛛子弹
    public static string SPIDER_SPRAYVENON = "SpiderSprayVenom";
    public static string SPIDER_BOMB = "SpiderBomb";
    public static string SPIDER_SUMMON_EFFECT = "ef_Spider_zhaohuan";
	
    /// <summary>
    /// The pool is looked up once here and reused by every spawn and despawn call.
    /// </summary>
    void Awake() {
        instance = this;
        instance.m_spawnPool = PathologicalGames.PoolManager.Pools["MyGame"];
    }

    /// <summary>
    /// The four loaders run side by side rather than one after another. LoadedEffect reaches 4 once
    /// all of them have finished.
    /// </summary>
    public void LoadPre() {
        StartCoroutine(AniInit());
        StartCoroutine(AiInit());
        StartCoroutine(LoadEffects("PREFEB_CONFIG1"));
        StartCoroutine(LoadEffects("PREFEB_CONFIG2"));
    }

    public void LoadEnemy(int loadenemy) {
        StartCoroutine(LoadEnemyIdxConfig(loadenemy));
    }

    /// <summary>
    /// Creates one cached behaviour tree per enemy type, one type per frame, so the work is spread
    /// over frames.
    /// </summary>
    IEnumerator AiInit() {
        System.Type dictType = typeof(EnemyModel.E_ENEMY_TYPE);
        foreach (int type in System.Enum.GetValues(dictType)) {
            NS_AI.AIBehaviorTreeCache.Instance.CreateOneType(type);
            yield return new WaitForEndOfFrame();
        }

        m_loadedEffect++;
        yield return new WaitForEndOfFrame();
    }

    IEnumerator AniInit() {
        System.Type dictType = typeof(EnemyModel.E_ENEMY_TYPE);
        foreach (int type in System.Enum.GetValues(dictType)) {
            AnimatorCommon.Instance.CreateOneType(type);
            yield return new WaitForEndOfFrame();
        }
        m_loadedEffect++;
        yield return new WaitForEndOfFrame();
    }

    IEnumerator LoadEnemyIdxConfig(int loadEnemy) {
        m_loaded = 0;
        yield return StartCoroutine(LoadAllEnemys(loadEnemy));
        m_loaded = 1;
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Loads the rows one at a time, waiting for each row's coroutine to finish before starting the
    /// next.
    /// </summary>
    IEnumerator LoadEffects(string s) {
        CSVReader precsv = ConfigManager.GetCsvData(s);
        for (int i = 0; i < precsv.num(); i++) {
            yield return StartCoroutine(CreatePrebab(precsv, i));
        }
        m_loadedEffect++;
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 加载所有敌人入口
    /// </summary>
    IEnumerator LoadAllEnemys(int loadEnemy) {
        CSVReader m_precsv = GlobalLevelData.Instance.GetEnemyCsv();
        int num = m_precsv.num();

        yield return new WaitForEndOfFrame();
        for (int i = 0; i < num; i++) {
            yield return StartCoroutine(CreatePrebab(m_precsv, i));
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Caches the prefab found at path plus name under its name. A pool is built only if none
    /// exists under that name yet. The pool preloads count instances and culls despawned ones above
    /// count after a delay of 2. For example, count 5 preloads 5 and trims extra despawned copies
    /// back to 5.
    /// </summary>
    private IEnumerator CreatePrebab(CSVReader m_precsv, int i) {
        string name = m_precsv.get(i, "name");
        string path = m_precsv.get(i, "path");
        PrefabCache.Instance.CreateOne(path + name, name);
        yield return new WaitForEndOfFrame();
        //加载prefab池，一次性加载
        int count = m_precsv.getInt(i, "count");

        if (!m_spawnPool.prefabPools.ContainsKey(name)) {
            PathologicalGames.PrefabPool prefabPool = new PathologicalGames.PrefabPool(PrefabCache.Instance.Get(name));
            prefabPool.preloadAmount = count;
            prefabPool.cullDespawned = true;
            prefabPool.cullAbove = count;
            prefabPool.cullDelay = 2;
            m_spawnPool.CreatePrefabPool(prefabPool);
        }
        yield return new WaitForEndOfFrame();
    }


    /// <summary>
    /// Builds enemy_nub copies of the row's enemy, yielding a frame between creating, configuring
    /// and finishing each one.
    /// </summary>
    private IEnumerator CreateEnemy(CSVReader enemyCsv, int i) {
        string enemy_ID = enemyCsv.get(i, "enemy_ID");
        int enemy_nub = enemyCsv.getIntById(enemy_ID, "enemy_nub");

        for (int n = 0; n < enemy_nub; n++) {
            EnemyModel e = CreateEnemyObject(enemy_ID);
            yield return new WaitForEndOfFrame();
            SetEnemyData(enemy_ID, e);
            yield return new WaitForEndOfFrame();
            e.SetEnemyBehavior();
            AddModelCache(e);
            yield return new WaitForEndOfFrame();
        }
    }


    /// <summary>
    /// Null objects and objects this pool did not spawn are ignored. Spawned ones are moved out of
    /// view before they are despawned under the pool's transform.
    /// </summary>
    public void Remove(Transform t) {
        if (t == null) {
            return;
        }

        if (m_spawnPool != null && m_spawnPool.IsSpawned(t)) {
            InitDespawnedObject(t);
            m_spawnPool.Despawn(t, m_spawnPool.transform);
        }
    }

    public void RemoveAllDespawn() {
        if (m_spawnPool != null) {
            m_spawnPool.DespawnAll2();
        }
    }

    /// <summary>
    /// 把object 放到不宜见的位置
    /// </summary>
    /// <param name="prefab"></param>
    private void InitDespawnedObject(Transform prefab) {
        // Every axis is set to -500.
        prefab.position = Vector3.one * -500;
    }

    /// <summary>
    /// 实例化出物体
    /// </summary>
    public GameObject Instantiate(string key) {
        // This call resolves to the string overload below, so the object comes from the pool.
        var go = Instantiate(key, Vector3.zero, Quaternion.identity);
        return go;
    }

    /// <summary>
    /// 复原游戏物体的父结点
    /// </summary>
    /// <param name="t"></param>
    public void RestParent(Transform t) {
        t.SetParent(m_spawnPool.transform);
    }

    public GameObject Instantiate(string key, Vector3 pos) {
        return Instantiate(key, pos, Quaternion.identity);
    }

    public GameObject Instantiate(string key, Vector3 pos, Quaternion rotation) {
        // Spawns by prefab name and reparents the object under the pool's transform, the same
        // parent RestParent restores.
        var go = m_spawnPool.Spawn(key, pos, rotation).gameObject;
        go.transform.SetParent(m_spawnPool.transform);
        return go;
    }

    private EnemyModel CreateEnemy(string enemy_ID) {
        EnemyModel e = CreateEnemyObject(enemy_ID);
        SetEnemyData(enemy_ID, e);
        return e;
    }

    /// <summary>
    /// Robots keep their own animator controller, while other enemies get the shared one for their
    /// type. In both cases the animator and its object stay off until the enemy is used.
    /// </summary>
    private void SetEnemyData(string enemy_ID, EnemyModel e) {
        e.CreateEnemy(enemy_ID);
        if (!EnemyModel.isRobot(e.enemy_type)) {
            e.Animator.runtimeAnimatorController = AnimatorCommon.Instance.GetAnimator(e.enemy_type);
        }
        e.Animator.enabled = false;
        e.Animator.gameObject.SetActive(false);
    }

    /// <summary>
    /// An enemy_model of "-1" is logged, but the spawn still goes ahead with it.
    /// </summary>
    private EnemyModel CreateEnemyObject(string enemy_ID) {
        string enemy_model = enemy.Instance().getById(enemy_ID, "enemy_model");

        int i = 1;
        if (enemy_model.Equals("-1")) {
            LogSystem.Logger.LogError("can not find enemy enmey_ID=" + enemy_ID);
        }

        int type = enemy.Instance().getIntById(enemy_ID, "enemy_type");
        // PUBG robots use the chosen PUBG model and fall back to 1 outside 0 to 5. Other robots
        // draw a number from 0 to 90: 0–30 gives model 3, 31–60 gives 2, and 61–90 gives 1.
        if (EnemyModel.isRobot(type)) {
            if (EnemyModel.isPUBGRobot(type)) {
                i = PUBGDataMag.Instance.mPUBGRobotModel;
                if ((i < 0) || (i > 5)) {
                    i = 1;
                }
                enemy_model = i.ToString();
            } else {
                int num = Random.Range(0, 91);
                if (num > 60) {
                    enemy_model = (1).ToString();
                } else if (num <= 30) {
                    enemy_model = (3).ToString();
                } else {
                    enemy_model = (2).ToString();
                }
            }
        }
        // The key is "robot" or "enemy" plus the model, for example "robot2". The object is parked
        // at -255 on each axis.
        var re = EnemyModel.isRobot(type) ? "robot" : "enemy";
        var tran = Instance.Instantiate(re + enemy_model, Vector3.zero, Quaternion.identity).transform;
        tran.position = Vector3.one * -255;

        // Non-robots get gold and ticket targets. Robot types 29 and 35 get their partner
        // component, and other robot types, such as 30, get none.
        if (!EnemyModel.isRobot(type)) {
            tran.gameObject.AddComponent<GoldTarget>();
            tran.gameObject.AddComponent<TicketTarget>();
        } else {
            switch (type) {
                case 29:
                    tran.gameObject.AddComponent<Robot.PvePartner>();
                    break;
                case 30:
                    break;
                case 35:
                    tran.gameObject.AddComponent<Robot.BossCLGPartner>(); ;
                    break;
            }
        }

        var e = tran.GetComponent<EnemyModel>();
        return e;
    }

    /// <summary>
    /// Scans the cache in order for a non-robot with the same type and model, reactivates it, loads
    /// this ID's data and takes it out of the cache. If a robot entry comes first, that robot is
    /// removed from the cache and the scan stops. When the scan ends without a match, a new enemy
    /// is built and given its behaviour.
    /// </summary>
    public EnemyModel GetAndSetEnemy(string enemy_ID) {
        int type = enemy.Instance().getIntById(enemy_ID, "enemy_type");
        var enemy_model = enemy.Instance().getById(enemy_ID, "enemy_model");
        if (type == -1) {
            LogSystem.Logger.LogError("can not find enemy enmey_ID=" + enemy_ID);
        }
        EnemyModel e = null;
        bool bNeedBuild = false;
        for (int i = 0; i < m_modelCache.Count; i++) {
            e = m_modelCache[i];
            if (EnemyModel.isRobot(e.enemy_type)) {
                m_modelCache.Remove(e);
                break;
            } else if (e.enemy_type == type && e.enemy_model == enemy_model && !EnemyModel.isRobot(e.enemy_type)) {
                if (!e.gameObject.activeSelf) {
                    e.gameObject.SetActive(true);
                }
                e.SetData(enemy_ID);
                bNeedBuild = true;
                break;
            }
        }
        if (bNeedBuild) {
            m_modelCache.Remove(e);
        } else {
            e = CreateEnemy(enemy_ID);
            e.SetEnemyBehavior();
        }
        return e;
    }

    public void AddModelCache(EnemyModel e) {
        if (!m_modelCache.Contains(e)) {
            m_modelCache.Add(e);
        }
    }

    /// <summary>
    /// For example, idx 2 gives "PREFEB_ENEMY2_CONFIG".
    /// </summary>
    private string GetEnemyIdxConfig(int idx) {
        return "PREFEB_ENEMY" + idx + "_CONFIG";
    }

    /// <summary>
    /// For indices other than NORMAL_IDX, each cached model whose "enemy" plus model name matches a
    /// row of that table is dropped from the cache and despawned. Walking the cache backwards keeps
    /// RemoveAt from skipping entries.
    /// </summary>
    public void RemoveEnemy(int idx) {
        if (idx == NORMAL_IDX) {
            return;
        }
        CSVReader cache = ConfigManager.GetCsvData(GetEnemyIdxConfig(idx));
        for (int i = 0; i < cache.num(); i++) {
            string name = cache.get(i, "name");
            for (int j = m_modelCache.Count - 1; j >= 0; j--) {
                EnemyModel e = m_modelCache[j];
                string prefab_name = "enemy" + e.enemy_model;
                if (prefab_name == name) {
                    m_modelCache.RemoveAt(j);
                    Remove(e.transform);
                }
            }
        }
    }

    /// <summary>
    /// Only when the pool holds more than 15 items are the pool and the model cache emptied
    /// together, since cached models are spawned from this pool.
    /// </summary>
    public void ClearCacheInPool() {
        if (m_spawnPool.Count > _spawnThreshold) {
            m_spawnPool.Clear();
            m_modelCache.Clear();
        }
    }
}
