/*
 * Static lookup tables mapping effect IDs to Resources paths, each built lazily on its first read
 * and then returned as the same shared instance. EnemyEffctSheet and BossEffctSheet are ordered
 * lists of Id and Path items, while EffectSheet is a dictionary keyed by ID alone.
 */
using System.Collections.Generic;

/// <summary>
/// 敌人特效表
/// </summary>
internal static class EnemyEffectSheet
{
    private static IList<EnemyEffectItem> m_enemyeffectSheet;

    public static IList<EnemyEffectItem> EnemyEffctSheet
    {
        get
        {
            // Built only while the field is null; later reads reuse the list, so changes made
            // through the returned IList are seen by every caller.
            if (m_enemyeffectSheet == null)
            {
                m_enemyeffectSheet = new List<EnemyEffectItem>();
                // EffectOnEnemy looks this entry up by the Id "wudi"; if it is renamed, SetEff
                // finds no match and the invincibility effect is never shown.
                m_enemyeffectSheet.Add(new EnemyEffectItem { Id = "wudi", Path = "effect/ef_Wudi" });
            }
            return m_enemyeffectSheet;
        }
    }

    private static IList<EnemyEffectItem> m_bosseffectSheet;

    public static IList<EnemyEffectItem> BossEffctSheet
    {
        get
        {
            if (m_bosseffectSheet == null)
            {
                // The dust, shield and warn entries use the same paths as the matching keys in
                // EffectSheet.
                m_bosseffectSheet = new List<EnemyEffectItem>();
                m_bosseffectSheet.Add(new EnemyEffectItem { Id = "dust", Path = "effect/ef_King_shieldatk555" });
                m_bosseffectSheet.Add(new EnemyEffectItem { Id = "shield", Path = "effect/ef_King_Down_idle" });
                m_bosseffectSheet.Add(new EnemyEffectItem { Id = "warn", Path = "effect/ef_King_Axe_Warn" });
            }
            return m_bosseffectSheet;
        }
    }

    private static IDictionary<string, string> m_effectSheet;

    public static IDictionary<string, string> EffectSheet
    {
        get
        {
            if (m_effectSheet == null)
            {
                // Dictionary.Add throws on a duplicate key during the first read, so every key
                // added below must be distinct.
                m_effectSheet = new Dictionary<string, string>();
                #region king 特效
                m_effectSheet.Add("shieldatk", "effect/ef_King_shieldatk");
                m_effectSheet.Add("shieldatkwarn", "effect/ef_shoulei_yujing_lvse");
                #endregion
                #region cowboy
                m_effectSheet.Add("cowboyranshaoping", "effect/ef_Cowboy_ranshaoping");
                m_effectSheet.Add("warn", "effect/ef_King_Axe_Warn");
                m_effectSheet.Add("cowboyzadi", "effect/ef_cowboy_zadiyanwu");
                m_effectSheet.Add("zombiehit02", "effect/ef_M_zombie_sheild@hit02");
                #endregion
                m_effectSheet.Add("dust", "effect/ef_King_shieldatk555");
                m_effectSheet.Add("shield", "effect/ef_King_Down_idle");
                m_effectSheet.Add("laser", "effect/ef_jiguang_qiang_tanke");
                m_effectSheet.Add("charge", "effect/ef_juli_tanke");

                m_effectSheet.Add("shanxian", "effect/ef_ninaji_shanxian");
                m_effectSheet.Add("shanhui", "effect/ef_ninaji_shanhui");
                m_effectSheet.Add("xuanfeng", "effect/ef_ninaji_xuanfeng");
                m_effectSheet.Add("daoguang", "effect/ef_wushi_boss_daoguang");

                m_effectSheet.Add("dici", "effect/ef_Spider_dici");
                m_effectSheet.Add("spiderChuChang", "effect/ef_Spider_chuchang");

                m_effectSheet.Add("baojun_dici", "effect/ef_M_baojun_skill01_dici");
                m_effectSheet.Add("baojun_atk", "effect/ef_M_baojun_atk01_kaihuo");
            }
            return m_effectSheet;
        }
    }
}
