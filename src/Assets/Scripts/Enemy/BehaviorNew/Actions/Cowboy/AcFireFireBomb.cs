/*
 * Throws the fire bomb that AcCreateFireBomb stored on EnemyModel.m_FireBomb toward the position
 * in the tree variable m_rpg_target, and succeeds in the same tick.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/CowBoy")]
	public class AcFireFireBomb : Action {
		
	    private EnemyModel m_enemyModel;
		
	    private Vector3 m_target;
		
	    public override void OnAwake()
	    {
	        m_enemyModel = GetComponent<EnemyModel>();
	    }
	    
	    public override TaskStatus OnUpdate()
	    {       
	        ScanForTarget();
	        
	        DoAttack();
	        
	        return TaskStatus.Success;
	    }
	    
	    void ScanForTarget()
	    {	
	       // The target is read fresh from the shared variable on every update.
	       m_target = (Owner.GetVariable("m_rpg_target") as SharedVector3).Value;
	    }
	    
	    void DoAttack()
	    {
	    	// A zero vector means no target: nothing is thrown, but the task still succeeds.
	    	if(m_target != Vector3.zero)
	    	{
				FireBomb bullet = m_enemyModel.m_FireBomb.GetComponent<FireBomb>();
				if (bullet == null)
				{
					bullet = m_enemyModel.m_FireBomb.AddComponent<FireBomb>();
				}
				bullet.ThrowFireBomb(m_target);
	    	}
	    }
	}
}
