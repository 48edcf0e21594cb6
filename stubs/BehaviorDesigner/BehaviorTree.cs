// Stand-in for Opsive's Behavior Designer runtime (trees): plain replacement that runs its tasks on the engine loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class ExternalBehavior : ScriptableObject
    {
        public List<Task> Tasks = new List<Task>();
        public List<SharedVariable> Variables = new List<SharedVariable>();
    }

    public class ExternalBehaviorTree : ExternalBehavior
    {
    }

    public class BehaviorTree : Behavior
    {
    }

    public abstract class Behavior : MonoBehaviour
    {
        private class Entry
        {
            public Task Task;
            public bool Awake;
            public bool Running;
        }

        private readonly List<Entry> m_entries = new List<Entry>();
        private readonly Dictionary<string, SharedVariable> m_variables = new Dictionary<string, SharedVariable>();
        private ExternalBehavior m_external;
        private bool m_active;
        private bool m_paused;
        private bool m_toldToRun;

        public bool StartWhenEnabled = true;

        public bool IsRunning
        {
            get { return m_active; }
        }

        public IList<Task> Tasks
        {
            get { return m_entries.Select(e => e.Task).ToList(); }
        }

        public ExternalBehavior ExternalBehavior
        {
            get { return m_external; }
            set { UseExternal(value); }
        }

        public void AddTask(Task task)
        {
            task.Owner = this;
            Bind(task);
            m_entries.Add(new Entry { Task = task });
        }

        public void EnableBehavior()
        {
            m_toldToRun = true;
            if (m_paused)
            {
                m_paused = false;
                foreach (Entry entry in m_entries.Where(e => e.Running).ToList())
                {
                    entry.Task.OnPause(false);
                }
            }
            m_active = true;
        }

        public void DisableBehavior(bool pause = false)
        {
            m_toldToRun = true;
            if (!m_active)
            {
                return;
            }
            m_active = false;
            m_paused = pause;
            foreach (Entry entry in m_entries.Where(e => e.Running).ToList())
            {
                if (pause)
                {
                    entry.Task.OnPause(true);
                }
                else
                {
                    entry.Running = false;
                    entry.Task.OnEnd();
                }
            }
        }

        public SharedVariable GetVariable(string name)
        {
            SharedVariable variable;
            return name != null && m_variables.TryGetValue(name, out variable) ? variable : null;
        }

        public List<SharedVariable> GetAllVariables()
        {
            return m_variables.Values.ToList();
        }

        public void SetVariable(string name, SharedVariable item)
        {
            item.Name = name;
            item.IsShared = true;
            m_variables[name] = item;
            foreach (Entry entry in m_entries)
            {
                Bind(entry.Task);
            }
        }

        public void SetVariableValue(string name, object value)
        {
            SharedVariable variable = GetVariable(name);
            if (variable != null)
            {
                variable.SetValue(value);
                return;
            }
            SetVariable(name, SharedVariableFactory.Create(value));
        }

        private void Start()
        {
            if (StartWhenEnabled && !m_toldToRun)
            {
                EnableBehavior();
            }
        }

        private void Update()
        {
            if (!m_active)
            {
                return;
            }
            foreach (Entry entry in m_entries.ToList())
            {
                if (!m_active)
                {
                    return;
                }
                Tick(entry);
            }
        }

        private static void Tick(Entry entry)
        {
            if (!entry.Awake)
            {
                entry.Awake = true;
                entry.Task.OnAwake();
            }
            if (!entry.Running)
            {
                entry.Running = true;
                entry.Task.OnStart();
            }
            entry.Task.LastStatus = entry.Task.OnUpdate();
            if (entry.Task.LastStatus != TaskStatus.Running)
            {
                entry.Running = false;
                entry.Task.OnEnd();
            }
        }

        private void UseExternal(ExternalBehavior external)
        {
            bool wasActive = m_active;
            DisableBehavior();
            m_active = wasActive;
            m_external = external;
            m_entries.Clear();
            if (external == null)
            {
                return;
            }
            foreach (SharedVariable variable in external.Variables ?? new List<SharedVariable>())
            {
                SetVariable(variable.Name, variable.Clone());
            }
            foreach (Task task in external.Tasks ?? new List<Task>())
            {
                AddTask(task.Clone());
            }
        }

        private void Bind(Task task)
        {
            for (Type type = task.GetType(); type != null && type != typeof(Task); type = type.BaseType)
            {
                FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                foreach (FieldInfo field in fields.Where(f => typeof(SharedVariable).IsAssignableFrom(f.FieldType)))
                {
                    BindField(task, field);
                }
            }
        }

        private void BindField(Task task, FieldInfo field)
        {
            SharedVariable current = (SharedVariable)field.GetValue(task);
            SharedVariable variable = GetVariable(field.Name) ?? GetVariable(current != null ? current.Name : null);
            if (variable != null && field.FieldType.IsInstanceOfType(variable))
            {
                field.SetValue(task, variable);
            }
            else if (current == null && !field.FieldType.IsAbstract)
            {
                field.SetValue(task, Activator.CreateInstance(field.FieldType, true));
            }
        }
    }
}
