// Stand-in for Opsive's Behavior Designer runtime (tasks): plain replacement so the game's tasks compile and run.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive,
        Failure,
        Success,
        Running
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; private set; }
    }

    public abstract class Task
    {
        public Behavior Owner { get; set; }

        public TaskStatus LastStatus { get; internal set; }

        public GameObject gameObject
        {
            get { return Owner != null ? Owner.gameObject : null; }
        }

        public Transform transform
        {
            get { return Owner != null ? Owner.transform : null; }
        }

        public T GetComponent<T>()
        {
            return Owner != null ? Owner.GetComponent<T>() : default(T);
        }

        public Component GetComponent(Type type)
        {
            return Owner != null ? Owner.GetComponent(type) : null;
        }

        public virtual void OnAwake()
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }

        public virtual void OnEnd()
        {
        }

        public virtual void OnPause(bool paused)
        {
        }

        public virtual void OnReset()
        {
        }

        internal Task Clone()
        {
            return (Task)MemberwiseClone();
        }
    }

    public abstract class Action : Task
    {
    }

    public abstract class Conditional : Task
    {
    }
}

// Task namespaces that the game's files import; nothing in them is called.
namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject
{
    internal static class NamespaceMarker
    {
    }
}

namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityParticleSystem
{
    internal static class NamespaceMarker
    {
    }
}

namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityQuaternion
{
    internal static class NamespaceMarker
    {
    }
}

namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityTime
{
    internal static class NamespaceMarker
    {
    }
}

namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform
{
    internal static class NamespaceMarker
    {
    }
}
