/*
 * Plays the effect m_effectId on a named bone found once in OnAwake by a depth-first search of the
 * hierarchy. OnUpdate plays the effect with the configured delay, passing the bone as the last
 * argument, and succeeds. It fails on every tick if no bone with that name was found.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    class HangPointEffect : Action
    {              
        [SerializeField]
        private float m_delayTime;
        [SerializeField]
        private string m_hangName = "Bone001";

        [SerializeField]
        private string m_effectId = "cowboyranshaoping";

        Transform m_hangPoint;

        public override void OnAwake()
        {
            m_hangPoint = GetHangPoint(transform);
        }

        public override TaskStatus OnUpdate()
        {
            // Uses Unity's object truthiness, so a missing or destroyed transform counts as false.
            if (m_hangPoint)
            {
                PlayEffectView.Play(m_effectId, m_delayTime, Vector3.zero, Quaternion.identity, m_hangPoint);
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
		
		/// <summary>
		/// Searches children and their subtrees before later siblings, so with duplicate names the
		/// first match in depth-first order wins. The root itself is never matched.
		/// </summary>
		Transform GetHangPoint(Transform root)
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
