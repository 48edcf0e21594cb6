/*
 * When the task starts, replaces the skill cooldown table with an empty dictionary, picks a new
 * random aim offset and starts the propeller sound on the "helicopter" child's AudioSource.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{ 
	[TaskCategory("Enemy/Helicopter")]
	public class ResetHelicopterData : Action
	{
	    public override void OnStart()
	    {
	        // A new, empty dictionary drops all stored cooldowns at once.
	        Owner.SetVariableValue("m_skillCdTime", new Dictionary<string, float>());
	        // Float Random.Range includes both ends, so the offset lies in [-0.3, 0.3].
	        Owner.SetVariableValue("m_r_aim", UnityEngine.Random.Range(-0.3f, 0.3f));
            PlayHelicopterAudio();
	    }
        void PlayHelicopterAudio()
        {
            AudioSource audio = transform.FindChild("helicopter").GetComponent<AudioSource>();
            AudioMusicManager.PlayEffectByID("Boss_Helicopter_Propeller", audio,0,true,false);
        }
	}
}
