using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// An enemy's run to the place its tree holds (AcMove, in the tree of an enemy the spawner let in on level 2): its
// agent carries it there in a straight line at the enemy's speed (its enemy row), and the arrival condition
// (IsArriveDestination) holds only once it stands there.
public class EnemyMoveTests
{
    [Fact]
    public void MoveTaskBringsTheEnemyToItsPlaceAtItsSpeed()
    {
        EnemyBornManager born = BattleKit.Entered(out PlayerData _);
        EnemyModel enemy = born.GetEnemy("6");
        Vector3 start = enemy.transform.position;
        Vector3 place = AiKit.Place("blindage", "blindage_2", start + new Vector3(0f, 0f, 8f)).transform.position;
        AiKit.SetVar(enemy, "m_nextTarget", place);
        Task arrived = AiKit.New("IsArriveDestination");
        enemy.BehaviorTree.AddTask(arrived);

        AiKit.Run(enemy, new AcMove(), 15);
        Vector3 run = enemy.transform.position - start;
        Assert.Equal(new Vector3(0f, 0f, enemy.Enemy_speed), enemy.GetComponent<NavMeshAgent>().velocity);
        Assert.Equal(0f, run.x);
        Assert.InRange(run.z, 14 * Time.deltaTime * enemy.Enemy_speed, 15 * Time.deltaTime * enemy.Enemy_speed);
        Assert.Equal(TaskStatus.Failure, arrived.LastStatus);
        EngineLoop.RunFrames(Mathf.CeilToInt(8f / enemy.Enemy_speed / Time.deltaTime));
        Assert.Equal(place, enemy.transform.position);
        Assert.Equal(TaskStatus.Success, arrived.LastStatus);
    }
}
