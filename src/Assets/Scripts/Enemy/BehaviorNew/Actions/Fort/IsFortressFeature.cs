/*
 * Succeeds while the stored IsFortressFeature flag is true. A missing key defaults to true, so
 * checks pass until FortressCloseScript stores false.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Fortress")]
	public class IsFortressFeature : Conditional
	{
		public override TaskStatus OnUpdate()
	    {
			if(ObscuredPrefs.GetBool("IsFortressFeature", true))
			{
           		return TaskStatus.Success;
			}			
			
	        return TaskStatus.Failure;
	    }
	}
}
