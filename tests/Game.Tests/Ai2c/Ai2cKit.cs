using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using System.Reflection;
using UnityEngine;

// An enemy with its tree, and the tasks of the game run inside that tree.
public static class Ai2cKit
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

    public static Task New(string fullName)
    {
        System.Type type = typeof(BehaviorDesigner.Runtime.Tasks.Enemy.IsCdTimeOver).Assembly.GetType(fullName, true);
        return (Task)System.Activator.CreateInstance(type, true);
    }

    // Sets a serialized field of the task, as the tree asset would.
    public static T Setting<T>(this T task, string field, object value) where T : Task
    {
        for (System.Type t = task.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                f.SetValue(task, value);
                return task;
            }
        }
        throw new System.MissingFieldException(task.GetType().Name, field);
    }

    public static TaskStatus Run(BehaviorTree tree, Task task, int frames = 1)
    {
        tree.AddTask(task);
        EngineLoop.RunFrames(frames);
        return task.LastStatus;
    }

    public static object Var(BehaviorTree tree, string name)
    {
        SharedVariable v = tree.GetVariable(name);
        return v != null ? v.GetValue() : null;
    }
}
