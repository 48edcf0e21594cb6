/*
 * Reads one float from either the enemy AI sheet or the skill sheet and writes it to a shared
 * float. OnAwake picks the reader class once from m_sheetName. GetValueFromEnemyAi reads AI column
 * m_param1. GetValueFromSkill uses AI column m_param1 to get a skill id, then reads column
 * m_param2 of that skill. Before writing the value, OnUpdate may send the ZOMBIEHAND event,
 * depending on the game mode and nearby cover.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    class GetSheetValueBase
    {
        protected string m_param1;
        protected string m_param2;
        protected EnemyModel m_enemyModel;

        public GetSheetValueBase(string param1, string param2, EnemyModel enemy)
        {
            m_param1 = param1;
            m_param2 = param2;
            m_enemyModel = enemy;
        }

        /// <summary>
        /// The base class returns 0 and is only used through the two subclasses below.
        /// </summary>
        virtual public float GetValue()
        {
            return 0f;
        }
    }

    class GetValueFromEnemyAi : GetSheetValueBase
    {
        public GetValueFromEnemyAi(string param1, string param2, EnemyModel enemy)
            : base(param1, param2, enemy)
        {
        }
 
        /// <summary>
        /// Reads only m_param1; m_param2 is ignored here.
        /// </summary>
        override public float GetValue()
        {
            float value = m_enemyModel.GetAiFloatValue(m_param1);
            return value;
        }
    }

    class GetValueFromSkill : GetSheetValueBase
    {
        public GetValueFromSkill(string param1, string param2, EnemyModel enemy)
            : base(param1, param2, enemy)
        {
        }
        override public float GetValue()
        {
            // Two-step lookup: the AI column holds a skill id string, and the skill table then
            // gives the float in column m_param2 for that id.
            string nextSkillId = m_enemyModel.GetAiStrValue(m_param1);
            float value = m_enemyModel.GetSkillFloatValue(nextSkillId, m_param2);
            return value;
        }
    }

	[TaskCategory("Enemy")]
	class GetValueFromSheet : Action
	{
        [SerializeField]
        SheetName m_sheetName;
        [SerializeField]
        string m_param1;
        [SerializeField]
        string m_param2;
        GetSheetValueBase m_sheetValue;
     
        public SharedFloat m_sharedValue;

        SharedVector3 m_target;
		
		public override void OnAwake()
		{
            EnemyModel enemy = GetComponent<EnemyModel>();
            // Caches the shared variable itself, so reading .Value in OnUpdate gets the current
            // aim point.
            m_target = Owner.GetVariable("m_AimTargetV") as SharedVector3;
            // Any other sheet name leaves m_sheetValue null, so the task must be set to one of
            // these two.
            if (m_sheetName == SheetName.EnemyAI)
            {
                m_sheetValue = new GetValueFromEnemyAi(m_param1, m_param2, enemy);
            }
            else if (m_sheetName == SheetName.Skill)
            {
                m_sheetValue = new GetValueFromSkill(m_param1, m_param2, enemy);
            }
		}

		public override TaskStatus OnUpdate()
		{
            // In PvE or boss challenge modes, the event is sent once for each cover within 2.5
            // units of the aim point that has a "Player" owner, which can be several times or
            // none. All other modes send it exactly once.
            if (GlobalLevelData.Instance.IsPve() || GlobalLevelData.Instance.IsBossCLG())
            {
                var covers = CoversManager.Instance.GetNearbyCover(m_target.Value, 2.5f);
                for(int i = 0; i < covers.Count; i++)
                {
                    System.Collections.Generic.List<string> owners = covers[i].GetOwners();
                    if (owners.Contains("Player"))
                    {
                        vp_GlobalEvent.Send(EventName.ZOMBIEHAND);
                    }
                }
            }
            else
            {
                vp_GlobalEvent.Send(EventName.ZOMBIEHAND);
            }

            // The value is written whether or not the event was sent.
            m_sharedValue.Value = m_sheetValue.GetValue();
            return TaskStatus.Success;
		}
	}
}
