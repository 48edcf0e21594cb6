/*
 * Action that starts a tween moving the enemy along a three-point path to m_to or m_from, peaking
 * halfway. The peak height is the straight-line distance multiplied by m_high, and the duration
 * comes from the current skill's param_3. The jump animation is crossfaded unless it is already
 * playing. The task returns Success immediately while DOTween carries the movement on.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class JumpToTarget : Action
    {
        [SerializeField]
        bool m_bToTar;
        [SerializeField]
        float m_high;
        EnemyModel m_enemyModel;

        public override void OnStart()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            Vector3 tar = Vector3.zero;
            if (m_bToTar)
                tar = (Owner.GetVariable("m_to") as SharedVector3).Value;
            else
                tar = (Owner.GetVariable("m_from") as SharedVector3).Value;
            string skillId = (Owner.GetVariable("m_curSkillId") as SharedString).Value;
            float t = m_enemyModel.GetSkillFloatValue(skillId, "param_3");
            float distance = Vector3.Distance(transform.position, tar);
            // Example: with the points 10 units apart and m_high at 0.5, the apex is 5 units above
            // the start height, halfway along x and z.
            float high = distance * m_high;
            Vector3[] array = new Vector3[3];
            array[0] = transform.position;
            // The apex height builds on the start y only, not on an average with the target y.
            array[1] = new Vector3((transform.position.x + tar.x) / 2, transform.position.y + high, (transform.position.z + tar.z) / 2);
            array[2] = tar;
            string animation = "Base Layer.jump2";
            if (!IsPlayAnimation(animation))
                m_enemyModel.Animator.CrossFade(animation, 0.1f);
            // PathType.Linear joins the three points with straight segments, giving a tent-shaped
            // path rather than a curve.
            transform.DOPath(array, t, PathType.Linear);
            return TaskStatus.Success;
        }

        bool IsPlayAnimation(string name)
        {
            // This compares the layer-0 state's name hash with the hash of the given name;
            // crossfading only when they differ keeps the clip from restarting.
            AnimatorStateInfo info = m_enemyModel.Animator.GetCurrentAnimatorStateInfo(0);
            int hashName = Animator.StringToHash(name);
            if (info.nameHash == hashName)
                return true;
            return false;
        }
    }
}
