/*
 * Static handlers that drive an enemy's Behavior Designer tree on hit and death. HitHand
 * interrupts some enemy types by rewriting named tree variables so they enter AI state 7. DeadHand
 * picks one outcome by enemy type: game success or failure events, closing countdowns, hiding the
 * boss UI, or setting a linked enemy's AI state. It then clears any pending RpgGun projectile.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class BehaviorUtil
{
    public static void HitHand( EnemyModel enemyModel, int iscrit )
    {
        BehaviorTree behaviorTree = enemyModel.BehaviorTree;
        int enemyType = enemyModel.enemy_type;
        if (behaviorTree)
        {
            if (enemyType == 1
              || enemyType == 2
              || enemyType == 4
              || enemyType == 5
              || enemyType == 6
              || enemyType == 3)
            {
                SharedInt cur_AiState = behaviorTree.GetVariable("m_aiState") as SharedInt;
                // Only states 1, 11 and 12 are interrupted; an enemy in any other state ignores
                // the hit.
                if (cur_AiState.Value == 1 || cur_AiState.Value == 11 || cur_AiState.Value == 12)
                {
                    // The old state is saved before 7 overwrites it, and the timers and random
                    // roll restart at zero; each name must match a tree variable exactly.
                    behaviorTree.SetVariableValue("m_lastAiState", cur_AiState.Value);
                    behaviorTree.SetVariableValue("m_aiRandom", 0f);
                    behaviorTree.SetVariableValue("m_aniTime", 0f);
                    behaviorTree.SetVariableValue("m_aiTime", 0f);
                    behaviorTree.SetVariableValue("m_aiState", 7);
                    behaviorTree.SetVariableValue("m_hit", iscrit);
                }
            }
        }
    }

    public static void DeadHand( EnemyModel enemyModel)
	{
        // The checks run in order and the first match wins: a type 12 enemy for which IsBoss() is
        // true takes the boss branch instead.
        if (enemyModel.enemy_type == 9)
        {
            vp_GlobalEvent<EnemyModel>.Send(EventName.GAMESUCESS_MODE, enemyModel);
        }
        else if (enemyModel.enemy_type == 11)
        {
            CountDownCtrl.Instance.CloseAll();
            vp_GlobalEvent<EnemyModel>.Send(EventName.GAMEFAIL_MODE, enemyModel);
        }
        else if(enemyModel.enemy_type == 8)
        {
            vp_GlobalEvent<EnemyModel>.Send(EventName.GAMEFAIL_MODE, enemyModel);
        }
        else if(enemyModel.enemy_type == 10)
        {
            vp_GlobalEvent<EnemyModel>.Send(EventName.GAMEFAIL_MODE, enemyModel);
        }
        else if ( enemyModel.IsBoss() )
        {
            if (GlobalLevelData.Instance.IsStory() || GlobalLevelData.Instance.IsBase())
            {
                // Success is sent only in story or base levels while game mode is 6; the UI hide
                // and timer reset below run for every boss.
                if (GameModeManager.GameMode == 6)
                {
                    vp_GlobalEvent<EnemyModel>.Send(EventName.GAMESUCESS_MODE, enemyModel);
                }
            }

            BattleUIManager.Instance.BossUIMgr.transform.gameObject.SetActive(false);

            BehaviorTree behaviorTree = enemyModel.BehaviorTree;
            behaviorTree.SetVariableValue("m_TimeCount", 0f);
        }
        else if(enemyModel.enemy_type == 12)
        {
            CountDownCtrl.Instance.Close(enemyModel.name);
            SharedGameObject targetGo = enemyModel.BehaviorTree.GetVariable("SurrenderGo") as SharedGameObject;
            targetGo.Value.GetComponent<EnemyModel>().BehaviorTree.SetVariableValue("m_aiState", 3);//杀死目标后重复投降行为
        }

        if (enemyModel.RpgGun)
        {
            enemyModel.RpgGun.RemoveProjectile();
        }
    }
}
