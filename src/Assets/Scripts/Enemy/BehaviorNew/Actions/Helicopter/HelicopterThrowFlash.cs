/*
 * OnStart spawns an enemy grenade at the helicopter's weapon_flash bone, initializes it with the
 * flash damage type, item type 12 and this EnemyModel, and plays a sound. Each OnUpdate reads
 * m_rpg_target, sends the GRENDALERT event, and throws the grenade if a target is set. One grenade
 * is created per task start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Helicopter")]
	public class HelicopterThrowFlash : Action 
	{
		private EnemyModel m_enemyModel;
	    private Vector3 m_target;

	    private Transform m_flashPos;

	    private Grenades m_gren;
        private AudioSource m_audio;
		
		public override void OnAwake()
		{
           m_audio=GetComponent<AudioSource>();
	        m_enemyModel = GetComponent<EnemyModel>();
	        // This fixed child path must exist, because OnStart spawns the grenade at its
	        // position.
	        m_flashPos = m_enemyModel.transform.FindChild("helicopter/zhongxin/Bone001/weapon_flash");
		}
		
		public override void OnStart()
	    {
	        GameObject newGrenade = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMYGRENADE, m_flashPos.position, Quaternion.Euler(0, 0, 0));
	        m_gren = newGrenade.GetComponent<Grenades>();
	        ItemUseData itemData = new ItemUseData();
	        itemData.Item_type = 12;
	        m_gren.initGrenades(m_flashPos.gameObject, DamageInfo.DamageType.EnemyFlash, itemData, m_enemyModel);
			AudioMusicManager.PlayEffectByID("Boss_Tank_smoke",this.m_audio,2,false,false);
	    }

		public override TaskStatus OnUpdate()
		{
			
			ScanForTarget();
			
			DoAttack();
			return TaskStatus.Success;
			
		}
		
		void ScanForTarget()
		{	
	       // The target is read fresh each tick from the variable that aiming tasks such as
	       // FortAimScript write.
	       m_target = (Owner.GetVariable("m_rpg_target") as SharedVector3).Value;
		}
		
		void DoAttack()
		{
            // In PvE, the alert is sent once for each cover within 2.5 units of the target that
            // has a "Player" owner, possibly never. Other modes, including boss challenge here,
            // send it once.
            if (GlobalLevelData.Instance.IsPve())
            {
                var covers = CoversManager.Instance.GetNearbyCover(m_target, 2.5f);
                for (int i = 0; i < covers.Count; i++)
                {
                    System.Collections.Generic.List<string> owners = covers[i].GetOwners();
                    if (owners.Contains("Player"))
                    {
                        vp_GlobalEvent.Send(EventName.GRENDALERT);
                    }
                }
            }
            else
            {
                vp_GlobalEvent.Send(EventName.GRENDALERT);
            }

	        // A zero vector means no target: the alert may already have gone out, but no throw
	        // happens.
	        if (m_target != Vector3.zero)
	        {
	            m_gren.ThrowGrenades(m_target);
	        }
		}
	}
}
