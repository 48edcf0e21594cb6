using BehaviorDesigner.Runtime;
using UnityEngine;

// An enemy with its tree and weapon data, for the tasks of the game to run in (AiKit runs them).
public static class TaskEnemyKit
{
    public static EnemyModel Enemy(string name = "enemy")
    {
        GameObject go = new GameObject(name);
        Scenes.Child(go, "model").AddComponent<Animator>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<BehaviorTree>();
        EnemyModel model = go.AddComponent<EnemyModel>();
        model.RobotData = new RobotData();
        model.WeaponData = new WeaponData();
        return model;
    }
}
