/*
 * Behavior-tree action that, on each update, either raises a warning or removes its spawned
 * marker, depending on the m_IsShow flag, and always reports success. The warning type picks which
 * global event is sent. In PVE, and for the two zombie types also in the boss mode, the event goes
 * out only when a cover within 2.5 units of the shared aim point m_AimTargetV lists a "Player"
 * owner; in other modes it is sent unconditionally. ZOMBIEBOME also spawns a ground marker there
 * and schedules its removal after m_HideTime seconds. The aim point has to be written beforehand,
 * for example by AcAimRandom.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/zombie")]
    public class ACWarnningUI : Action
    {
        private enum WarnType
        {
            NONE = -1,
            GRENDALERT=0,
            RPGALERT= 1,
            ZOMBIEBOME =2,
            ZOMBIEHAND = 3,
        }
        [SerializeField]
        SharedBool m_IsShow;

        [SerializeField]
        WarnType m_WarnType;
        [SerializeField]
        SharedFloat m_HideTime;

		/// <summary>
		/// Holds only the most recently created marker; HideWarnning acts on this reference.
		/// </summary>
		private GameObject m_effect;
		private SharedTransform m_aimTarget;
		private SharedVector3 m_target = new SharedVector3();
        public override void OnAwake()
        {

			m_aimTarget = Owner.GetVariable("m_aimTarget") as SharedTransform;
			// Replaces the default SharedVector3 with the tree's shared variable, so reads see
			// positions written by other tasks; the cast yields null if the variable is not a
			// SharedVector3.
			m_target = Owner.GetVariable("m_AimTargetV") as SharedVector3;
        }
        public override void OnStart()
        {
        }
        public override TaskStatus OnUpdate()
        {
            // Hiding runs on every update with m_IsShow false, not only on a change of the flag.
            if (m_IsShow.Value == true)
                ShowWarnning();
            else
                HideWarnning();

            return TaskStatus.Success;
        }
		void ShowWarnning()
		{            
            switch(m_WarnType)
            {
                case WarnType.GRENDALERT:
                    // The PVE check limits the warning to cases where the player is using cover
                    // near the grenade's aim point.
                    if (GlobalLevelData.Instance.IsPve())//PVE
                    {
                        List<CoversManager.CoverPointEntry> entrys = CoversManager.Instance.GetNearbyCover(m_target.Value, 2.5f);
                        // The event is sent once for each nearby cover entry that lists "Player",
                        // so several matching covers send it several times.
                        for (int i = 0; i < entrys.Count; i++)
                        {
                            List<string> owners = entrys[i].GetOwners();
                            if(owners.Contains("Player"))
                            {
                                vp_GlobalEvent.Send(EventName.GRENDALERT);
                            }
                        }
                    }
                    else
                    {
                        vp_GlobalEvent.Send(EventName.GRENDALERT);
                    }
                    break;
                case WarnType.RPGALERT:
                    if (GlobalLevelData.Instance.IsPve())//PVE
                    {
                        List<CoversManager.CoverPointEntry> entrys = CoversManager.Instance.GetNearbyCover(m_target.Value, 2.5f);
                        for (int i = 0; i < entrys.Count; i++)
                        {
                            List<string> owners = entrys[i].GetOwners();
                            if (owners.Contains("Player"))
                            {
                                vp_GlobalEvent.Send(EventName.RPGALERT);
                            }
                        }
                    }
                    else
                    {
                        vp_GlobalEvent.Send(EventName.RPGALERT);
                    }
                    break;
                case WarnType.ZOMBIEBOME:
                    // Unlike the grenade and RPG types, the zombie types also apply the cover
                    // check in the boss mode.
                    if (GlobalLevelData.Instance.IsPve()|| GlobalLevelData.Instance.IsBossCLG())//PVE
                    {
                        List<CoversManager.CoverPointEntry> entrys = CoversManager.Instance.GetNearbyCover(m_target.Value, 2.5f);
                        for (int i = 0; i < entrys.Count; i++)
                        {
                            List<string> owners = entrys[i].GetOwners();
                            if (owners.Contains("Player"))
                            {
                                vp_GlobalEvent.Send(EventName.ZOMBIEBOME);
                            }
                        }
                    }
                    else
                    {
                        vp_GlobalEvent.Send(EventName.ZOMBIEBOME);
                    }
                    Vector3 createPos;
                    // In the boss mode the marker sits exactly at the aim point; elsewhere it is
                    // lowered 0.4 units. For example, a target at y 1.0 gives an aim point at 1.1
                    // and a marker at 0.7.
                    if(GlobalLevelData.Instance.IsBossCLG())
                    {
                        createPos = m_target.Value + new Vector3(0f,0 , 0f);
                    }
                    else
                    {
                        createPos = m_target.Value + new Vector3(0f, -0.4f, 0f); 
                    }
                    CreateWarning(createPos);
                    break;
                case WarnType.ZOMBIEHAND:
                    if (GlobalLevelData.Instance.IsPve() || GlobalLevelData.Instance.IsBossCLG())//PVE
                    {
                        List<CoversManager.CoverPointEntry> entrys = CoversManager.Instance.GetNearbyCover(m_target.Value, 2.5f);
                        for (int i = 0; i < entrys.Count; i++)
                        {
                            List<string> owners = entrys[i].GetOwners();
                            if (owners.Contains("Player"))
                            {
                                vp_GlobalEvent.Send(EventName.ZOMBIEHAND);
                                // This type stops at the first matching cover, so its event goes
                                // out at most once per update.
                                break;
                            }
                        }
                    }
                    else
                    {
                        vp_GlobalEvent.Send(EventName.ZOMBIEHAND);
                    }
                    break;
            }
        }

		void HideWarnning()
		{
			// Does nothing if no marker has been created.
			if(m_effect!=null)
			{
			    ResoucesLoading.Instance.Remove(m_effect.transform);
			}
		}
        void CreateWarning(Vector3 target)
        {
            m_effect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GRENADE_WARNING_GREEN);
            m_effect.transform.position = target;
            m_effect.SetActive(true);
            // The timer removes the marker after m_HideTime seconds even while m_IsShow stays
            // true; a false m_IsShow can remove it earlier.
            TimerUtil.In(m_HideTime.Value, HideWarnning);
        }
	}
}
