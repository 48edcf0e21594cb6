using System.Reflection;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

// An enemy as the spawner builds it (model with Animator, head HitPoint, NavMeshAgent, BehaviorTree, EnemyModel),
// and one task run inside its tree.
public static class AiKit
{
    public static EnemyModel Enemy(int type = 1, string name = "enemy")
    {
        GameObject go = new GameObject(name);
        Scenes.Child(go, "model").AddComponent<Animator>();
        Scenes.Child(go, "head").AddComponent<HitPoint>();
        Scenes.Child(go, "body").AddComponent<BodyPoint>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<BehaviorTree>();
        EnemyModel model = go.AddComponent<EnemyModel>();
        model.enemy_type = type;
        model.enemyAI_ID = "1";
        model.RobotData = new RobotData();
        model.EnemyDead = false;
        return model;
    }

    // The gun an enemy row names (wpn_all_ID), read as EnemyModel.SetData reads it.
    public static WeaponData Gun(string enemyId)
    {
        WeaponData gun = new WeaponData();
        gun.LoadDataById(enemy.Instance().getById(enemyId, "wpn_all_ID"));
        return gun;
    }

    // An adventure level's battle scene as the host builds it, with the game's spawn pool.
    public static GameObject BattleScene()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        Pools();
        return Scenes.Battle().gameObject;
    }

    // A point of the scene at a place, under the scene object that holds such points.
    public static GameObject Place(string parent, string name, Vector3 at)
    {
        GameObject go = Scenes.Child(GameObject.Find(parent), name);
        go.transform.position = at;
        return go;
    }

    // The battle's cover manager with count covers of the enemy side, cover i (tag i) 5 i m ahead.
    public static CoversManager Covers(int count)
    {
        GameObject root = new GameObject("CoversManager");
        root.AddComponent<Animator>();
        CoversManager covers = root.AddComponent<CoversManager>();
        for (int i = 1; i <= count; i++)
        {
            SceneCover cover = new GameObject("cover" + i).AddComponent<SceneCover>();
            cover.m_tag = i;
            cover.transform.position = new Vector3(0f, 0f, 5f * i);
            covers.AddSceneCover(i, cover, EnemyModel.E_TEAM.Enemy);
        }
        return covers;
    }

    // The game's spawn pool "MyGame" under ResoucesLoading, with a pool for each prefab name (blank prefabs).
    public static void Pools(params string[] prefabs)
    {
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools.Create("MyGame");
        new GameObject("ResoucesLoading").AddComponent<ResoucesLoading>();
        foreach (string name in prefabs)
        {
            GameObject prefab = new GameObject(name);
            prefab.SetActive(false);
            pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));
        }
    }

    public static BehaviorTree Tree(string name = "enemy")
    {
        return new GameObject(name).AddComponent<BehaviorTree>();
    }

    // A task class the game keeps internal, made by its name in the Enemy tasks or by its full name.
    public static Task New(string name)
    {
        string fullName = name.Contains(".") ? name : "BehaviorDesigner.Runtime.Tasks.Enemy." + name;
        System.Type type = typeof(EnemyModel).Assembly.GetType(fullName, true);
        return (Task)System.Activator.CreateInstance(type, true);
    }

    public static T With<T>(this T task, string field, object value) where T : Task
    {
        for (System.Type t = task.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                f.SetValue(task, f.FieldType.IsEnum && value is int ? System.Enum.ToObject(f.FieldType, value) : value);
                return task;
            }
        }
        throw new System.MissingFieldException(task.GetType().Name, field);
    }

    public static TaskStatus Run(EnemyModel enemy, Task task, int frames = 1)
    {
        return Run(enemy.GetComponent<BehaviorTree>(), task, frames);
    }

    public static TaskStatus Run(BehaviorTree tree, Task task, int frames = 1)
    {
        tree.AddTask(task);
        EngineLoop.RunFrames(frames);
        return task.LastStatus;
    }

    public static object Var(EnemyModel enemy, string name)
    {
        return Var(enemy.GetComponent<BehaviorTree>(), name);
    }

    public static object Var(BehaviorTree tree, string name)
    {
        SharedVariable v = tree.GetVariable(name);
        return v != null ? v.GetValue() : null;
    }

    public static void Declare(EnemyModel enemy, string name, SharedVariable empty)
    {
        enemy.GetComponent<BehaviorTree>().SetVariable(name, empty);
    }

    public static void SetVar(EnemyModel enemy, string name, object value)
    {
        enemy.GetComponent<BehaviorTree>().SetVariableValue(name, value);
    }
}
