/*
 * Caches behavior tree assets per enemy type through one shared instance. Get and CreateOneType
 * turn an integer into the enemy-type enum and use the enum member's name as the dictionary key.
 * On a miss they call CreateOne, which maps the type to a resource name and loads it with
 * Resources.Load. The first lookup of a type pays for the load, and later lookups return the
 * stored object until Clear empties the dictionary. CreateOneType can be called ahead of time to
 * preload a type, so a later Get finds it already stored.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;


namespace NS_AI
{
    public class AIBehaviorTreeCache
    {
        /// <summary>
        /// Private, so the only instance is the one created in m_instance when the class is first
        /// used.
        /// </summary>
        private AIBehaviorTreeCache()
        {

        }

        static AIBehaviorTreeCache m_instance = new AIBehaviorTreeCache();
        //类型，不同的类型都有自己的路径 

        Dictionary<string, ExternalBehaviorTree> m_dicTree = new Dictionary<string, ExternalBehaviorTree>();

        /// <summary>
        /// Exposes the cache dictionary itself; assigning a new dictionary replaces what Get and
        /// CreateOneType read and fill for every caller of Instance.
        /// </summary>
        public Dictionary<string, ExternalBehaviorTree> DicTree
        {
            get
            {
                return m_dicTree;
            }
            set
            {
                m_dicTree = value;
            }
        }

        public static AIBehaviorTreeCache Instance
        {
            get
            {
                return m_instance;
            }
        }

        /// <summary>
        /// After this, the next Get or CreateOneType for any type loads the resource again.
        /// </summary>
        public void Clear()
        {
            m_dicTree.Clear();
        }

        public ExternalBehaviorTree Get(int type)
        {
            ExternalBehaviorTree treeObj = null;
            // Keys use the enum member's name, so NORMAL is stored under the text NORMAL;
            // CreateOneType builds the same key, so both paths share one entry per type.
            var enumType = (EnemyModel.E_ENEMY_TYPE)type;
            // A stored null value still counts as a hit, so a type whose load returned null is not
            // loaded again until Clear.
            if (m_dicTree.TryGetValue(enumType.ToString(), out treeObj))
            {
                return treeObj;
            }

            treeObj = CreateOne(enumType);
            // Add throws on a duplicate key, but TryGetValue has just reported this key absent.
            m_dicTree.Add(enumType.ToString(), treeObj);

            return treeObj;
        }

        /// <summary>
        /// Maps each enemy type to a resource name loaded from a Resources folder. Several types
        /// can share one name: PVP_ROBOT and PUBG_ROBOT both load PvpAi, yet each still gets its
        /// own dictionary entry because keys are per type.
        /// </summary>
        private ExternalBehaviorTree CreateOne(EnemyModel.E_ENEMY_TYPE type)//namePath 类型Enemy.NORMAL  m_dicTree  --   类型（string， ExternalBehaviorTree)（Enemy.NORMAL)
        {
            string aiPath = string.Empty;

            switch (type)//类型
            {
                case EnemyModel.E_ENEMY_TYPE.NORMAL:
                    aiPath = "N_NormalAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.CURE:
                    aiPath = "N_CureAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.SNIPE:
                    aiPath = "N_SnipeAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.GRENADE:
                    aiPath = "N_GrendAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.MACHI:
                    aiPath = "N_MachiAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.RPG:
                    aiPath = "N_RocketAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.BUST:
                    aiPath = "BustAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.PEOPLE:
                    aiPath = "People1Ai";
                    break;
                case EnemyModel.E_ENEMY_TYPE.ESCAPEENMEY:
                    aiPath = "EscapeAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.FLEEPEOPLE:
                    aiPath = "FleePeopleAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.SURRENDERPEOPLE:
                    aiPath = "SurrenderPeopleAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.KIDNAP:
                    aiPath = "KidnapAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.ESCAPCOMMON:
                    aiPath = "EscapeModeAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER:
                    aiPath = "BossShooter";
                    break;
                case EnemyModel.E_ENEMY_TYPE.KINGSHIELD:
                    aiPath = "KingShield";
                    break;
                case EnemyModel.E_ENEMY_TYPE.COWBOY:
                    aiPath = "CowBoy";
                    break;
                case EnemyModel.E_ENEMY_TYPE.UAV:
                    aiPath = "UavCureAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.CANNON:
                    aiPath = "CannonAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.ZOMBIE_NF1:
                    aiPath = "N_zombie_nf1Ai";
                    break;
                case EnemyModel.E_ENEMY_TYPE.ZOMBIE_NM1:
                    aiPath = "N_zombie_nm1Ai";
                    break;
                case EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOMB:
                    aiPath = "N_zombie_bombAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.ZOMBIE_SHEILD:
                    aiPath = "N_zombie_sheildAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS1:
                    aiPath = "N_zombie_boss2Ai";
                    break;
                case EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS2:
                    aiPath = "N_zombie_boss1Ai";
                    break;
                case EnemyModel.E_ENEMY_TYPE.ZOMBIE_THROW:
                    aiPath = "N_zombie_throwAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.GOLDENENEMY:
                    aiPath = "N_GoldAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.TANK:
                    aiPath = "TankAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.HELICOPTER:
                    aiPath = "HelicopterAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.FORT:
                    aiPath = "FortAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.FORTRESS:
                    aiPath = "FortRessAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.PVE_ROBOT:
                    aiPath = "PveAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.PVP_ROBOT:
                    aiPath = "PvpAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.SPIDER:
                    aiPath = "SpiderAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.SPIDER_SMALL:
                    aiPath = "Spider_smallAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.PUBG_ROBOT:
                    aiPath = "PvpAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.Actor:
                    aiPath = "ActorAi";
                    break;
                case EnemyModel.E_ENEMY_TYPE.BaoJun:
                    aiPath = "N_boss_baojun";
                    break;
            }



            // No Instantiate is called here, so the cached value is the object Resources.Load
            // returns.
            ExternalBehaviorTree tempObj = Resources.Load<ExternalBehaviorTree>(aiPath);
            return tempObj;
        }

        /// <summary>
        /// Stores an instantiated copy keyed by the raw resource path rather than by an enum name,
        /// so Get does not find entries added here.
        /// </summary>
        private void CreateOne(string namePath)
        {
            var tempObj = (ExternalBehaviorTree)UnityEngine.Object.Instantiate(Resources.Load(namePath));

            m_dicTree.Add(namePath, tempObj);
        }

        public void CreateOneType(int type)
        {
            var enumType = (EnemyModel.E_ENEMY_TYPE)type;
            // Checking first avoids the exception Add throws on a duplicate key, so repeated calls
            // for one type load it only once.
            if (!m_dicTree.ContainsKey(enumType.ToString()))
            {
                var tempTree = CreateOne(enumType);

                m_dicTree.Add(enumType.ToString(), tempTree);
            }
        }

    }
}
