/*
 * Throws a volley of enemy grenades at the point in shared "SetTheCover". Each update reads the
 * current skill's grenade count and interval and loads item data whose ID is the skill's "param_4"
 * value. It then scales that data's damage by the model's Item_power, spawns the grenades at
 * alternating hand bones, and schedules each throw. The task succeeds at once, while the throws
 * happen later.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
    using System;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;
    using CodeStage.AntiCheat.ObscuredTypes;

    [TaskCategory("Enemy/Spider")]
    class AICMP_ShootBullet : Action
    {
        private EnemyModel model;
        public string effectName;
        public string countName;
        public string timeName;
        SharedString skillID;
        int count;
        float t;
        Vector3 target;
        Transform rHand;
        Transform lHand;
        public override void OnAwake()
        {
            base.OnAwake();
            model = GetComponent<EnemyModel>();
            // The hand bones are found once by a recursive name search; a missing bone leaves its
            // field null.
            rHand = GetHangPoint(model.transform, "hand_R");
            lHand = GetHangPoint(model.transform, "hand_L");


        }
        public override TaskStatus OnUpdate()
        {
            skillID = Owner.GetVariable("m_curSkillId") as SharedString;
            count = (int)model.GetSkillFloatValue(skillID.Value, countName);
            t = model.GetSkillFloatValue(skillID.Value, timeName);
            target = (Owner.GetVariable("SetTheCover") as SharedVector3).Value;
            ItemUseData data = new ItemUseData();
            float skillid = model.GetSkillFloatValue(skillID.Value, "param_4");
            // The numeric ID becomes a string key; for example, 1001 becomes "1001".
            data.LoadDataById(skillid.ToString());

			// The damage range is multiplied in place; for example, 10 to 20 with power 1.5
			// becomes 15 to 30.
			data.Item_damage_lower = data.Item_damage_lower* model.Item_power;
			data.Item_damage_upper = data.Item_damage_upper* model.Item_power;
			for (int i=0;i<count;i++)
            {
                GameObject go;
                // Even indexes spawn at the left hand and odd ones at the right, and throw i fires
                // after (i+1)*t seconds. For example, count 3 with t 0.5 throws left, right, left
                // at 0.5, 1.0 and 1.5 seconds.
                if(i%2==0)
                {

                    go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMYGRENADE, lHand.transform.position,Quaternion.identity);
                    var m_gren = go.GetComponent<Grenades>();
                    m_gren.initGrenades(lHand.gameObject, DamageInfo.DamageType.EnemyExplosion, data, model);
                    TimerUtil.In((i+1) * t, () => { CreateEffect(m_gren); });

                }else
                {
                    go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMYGRENADE, rHand.transform.position, Quaternion.identity);
                    var m_gren = go.GetComponent<Grenades>();
                    m_gren.initGrenades(rHand.gameObject, DamageInfo.DamageType.EnemyExplosion, data, model);
                    TimerUtil.In((i + 1) * t, () => { CreateEffect(m_gren); });
                }

            }
            return TaskStatus.Success;
        }

        /// <summary>
        /// Reads the target field when the timer fires, so a newer update changes the aim of throws
        /// that are still pending.
        /// </summary>
        public void CreateEffect(Grenades gren)
        {
            gren.ThrowGrenades(target);
        }

        /// <summary>
        /// A depth-first search that returns the first descendant with exactly this name, or null
        /// if none matches.
        /// </summary>
        Transform GetHangPoint(Transform root, string handName)
        {
            int count = root.childCount;
            for (int i = 0; i < count; ++i)
            {
                Transform tr = root.GetChild(i);
                if (string.Equals(handName, tr.name))
                {
                    return tr;
                }
                Transform hand = GetHangPoint(tr, handName);
                if (hand != null)
                {
                    return hand;
                }
            }
            return null;
        }
    }
}
