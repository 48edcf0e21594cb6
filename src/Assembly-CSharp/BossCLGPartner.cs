namespace Robot
{
    using UnityEngine;

    // Partner robot of the boss challenge: fights beside the player and stays down once killed.
    public class BossCLGPartner : MonoBehaviour, IRobotData
    {
        private EnemyModel m_model;

        private void Awake()
        {
            m_model = GetComponent<EnemyModel>();
        }

        public EnemyModel GetModel()
        {
            return m_model;
        }

        public void Dead()
        {
            m_model.State = EnemyModel.E_ENEMY_STATE.Invincible;
            m_model.EnemyDead = true;
            m_model.StopNavAgent();
            m_model.BehaviorTree.DisableBehavior();
            m_model.Animator.CrossFade("BaseLayer.Dead", 0.1f);
        }
    }
}
