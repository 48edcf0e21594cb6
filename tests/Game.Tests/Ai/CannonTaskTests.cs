using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The scene cannon's tasks, run in the tree on the object carrying the first-commit Cannon.
public class CannonTaskTests
{
    static TaskStatus Run(GameObject go, Task task)
    {
        go.GetComponent<BehaviorTree>().AddTask(task);
        EngineLoop.Step();
        return task.LastStatus;
    }

    static object Var(GameObject go, string name)
    {
        return go.GetComponent<BehaviorTree>().GetVariable(name).GetValue();
    }

    static GameObject CannonObject()
    {
        GameObject go = new GameObject("cannon");
        Scenes.Child(go, "m010_cannon/up");
        go.AddComponent<BehaviorTree>();
        Scenes.Child(Resources.Load<GameObject>("effect/ef_gunfire"), "laser").AddComponent<LaserOwer>();
        GameObject gun = Scenes.Child(go, "rhand");
        gun.AddComponent<RightHand>();
        gun.AddComponent<AudioSource>();
        Scenes.Child(gun, "muzzle").AddComponent<MuzzleFlashOwer>();
        gun.AddComponent<Shooter>();
        go.AddComponent<Cannon>();
        return go;
    }

    [Fact]
    public void CannonIsReadyOnceLoadedAndCheckedWhenPresent()
    {
        EngineLoop.Reset();
        GameObject go = CannonObject();
        Assert.Equal(TaskStatus.Success, Run(go, new AICannonInit()));
        Assert.Equal(TaskStatus.Success, Run(go, new IsCheckedTarget()));
        GameObject bare = new GameObject("bare");
        bare.AddComponent<BehaviorTree>();
        Assert.Equal(TaskStatus.Failure, Run(bare, new IsCheckedTarget()));
    }

    [Fact]
    public void CannonTimersStartFromTheItemAndWeaponData()
    {
        EngineLoop.Reset();
        GameObject go = CannonObject();
        Cannon cannon = go.GetComponent<Cannon>();
        BehaviorTree tree = go.GetComponent<BehaviorTree>();
        tree.SetVariableValue("m_cdTime", 0f);
        tree.SetVariableValue("m_aniTime", 0f);
        tree.SetVariableValue("m_aiTime", 0f);
        Task cd = new SetCannonCdTimeBegin();
        tree.AddTask(cd);
        tree.AddTask(new SetCannonAttackTimeBegin());
        Assert.Equal(TaskStatus.Success, Run(go, new SetCannonAiTimeBegin { m_aiTime = 3f }));
        Assert.Equal(TaskStatus.Success, cd.LastStatus);
        Assert.Equal(Time.time + cannon.getValueByName("shot_gap"), (float)Var(go, "m_cdTime"), 1);
        Assert.Equal(Time.time + 1f / 12f, (float)Var(go, "m_aniTime"), 2);
        Assert.Equal(Time.time + 3f, (float)Var(go, "m_aiTime"), 1);
    }
}
