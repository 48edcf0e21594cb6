/*
 * Spawns a fire bomb at the enemy's hand bone and configures its damage and lifetime from
 * skill-table values. OnAwake caches the EnemyModel and searches the hierarchy once for the bone
 * named m_hangName. OnStart instantiates the bomb, keeps it on EnemyModel.m_FireBomb and
 * initializes it. OnUpdate succeeds at once. AcFireFireBomb throws whatever object is left in
 * m_FireBomb, so this task has to run before it in the tree.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{ 
	[TaskCategory("Enemy/CowBoy")]
    public class AcCreateFireBomb : Action
    {
        [SerializeField]
        private string m_itemParam;
        [SerializeField]
        private string m_param = "param_4";
        [SerializeField]
        private string m_hangName = "Bip001 R Hand";

        EnemyModel m_enemyModel;
        private FireBomb m_FireBomb;
        private Transform m_rhand;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            // OnStart positions the bomb here, so the hang point must exist under this object.
            m_rhand = GetHangPoint(transform);
        }

        public override void OnStart()
        {
            m_enemyModel.m_FireBomb = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMYFIREBOMB, m_rhand.position, Quaternion.identity);
            // The bomb spawns with identity rotation and is then turned to face the same way as
            // the enemy.
            m_enemyModel.m_FireBomb.transform.forward = m_enemyModel.transform.forward;
            // Reuses an existing FireBomb component or adds one, so initFireBomb always has a
            // component to call.
            m_FireBomb = m_enemyModel.m_FireBomb.GetComponent<FireBomb>();
            if (m_FireBomb == null)
            {
                m_FireBomb = m_enemyModel.m_FireBomb.AddComponent<FireBomb>();
            }
            ItemUseData itemData = new ItemUseData();

            SharedString skillId = Owner.GetVariable("m_curSkillId") as SharedString;
            // m_itemParam names the skill column that holds the item id. The float is turned into
            // text for the lookup, so 3005 becomes "3005".
            float itemId = m_enemyModel.GetSkillFloatValue(skillId.Value, m_itemParam);
            itemData.LoadDataById(itemId.ToString());
            // Both damage bounds are scaled by Item_power. For example, a range of 10–20 with
            // power 1.5 becomes 15–30.
            itemData.Item_damage_lower *= (float)m_enemyModel.Item_power;
            itemData.Item_damage_upper *= (float)m_enemyModel.Item_power;
            float itemLifeTime = m_enemyModel.GetSkillFloatValue(skillId.Value, m_param);
            m_FireBomb.initFireBomb(m_rhand.gameObject, DamageInfo.DamageType.EnemyFireGround, itemData, itemLifeTime);
        }

        public override TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }

        /// <summary>
        /// Depth-first search of the descendants of root, not root itself. It returns the first
        /// child whose name matches, checking each child's subtree before its later siblings, and
        /// returns null if nothing matches.
        /// </summary>
        private Transform GetHangPoint(Transform root)
        {
            int nChildCount = root.childCount;
            for (int i = 0; i < nChildCount; ++i)
            {
                Transform Child = root.GetChild(i);
                if (string.Equals(m_hangName, Child.name))
                    return Child;

                Transform ret = GetHangPoint(Child);
                if (ret != null)
                    return ret;
            }

            return null;
        }
    }
}
