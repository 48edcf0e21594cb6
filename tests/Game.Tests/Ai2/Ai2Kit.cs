using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

// An enemy object with its BehaviorTree, and one task of the game run inside it.
public static class Ai2Kit
{
    public static BehaviorTree Tree(string name = "enemy")
    {
        return new GameObject(name).AddComponent<BehaviorTree>();
    }

    // A task class the game keeps internal, made by its full name.
    public static Task New(string fullName)
    {
        System.Type type = typeof(BehaviorDesigner.Runtime.Tasks.Enemy.IsCdTimeOver).Assembly.GetType(fullName, true);
        return (Task)System.Activator.CreateInstance(type, true);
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
