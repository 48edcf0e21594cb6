// Stand-in for Unity's engine (UnityEngine): Component and Behaviour, the parts a GameObject holds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject == null ? null : m_gameObject.m_transform; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        internal override string GetObjectName()
        {
            return m_gameObject == null ? base.GetObjectName() : m_gameObject.name;
        }

        internal override void SetObjectName(string value)
        {
            if (m_gameObject == null)
            {
                base.SetObjectName(value);
            }
            else
            {
                m_gameObject.name = value;
            }
        }

        public bool CompareTag(string tag)
        {
            return m_gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return m_gameObject.GetComponent(type);
        }

        public bool TryGetComponent<T>(out T component)
        {
            return m_gameObject.TryGetComponent(out component);
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }

        public void GetComponents<T>(List<T> results)
        {
            m_gameObject.GetComponents(results);
        }

        public Component[] GetComponents(Type type)
        {
            return m_gameObject.GetComponents(type);
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return m_gameObject.GetComponentInChildren(type);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_gameObject.GetComponentInParent<T>();
        }

        public T[] GetComponentsInParent<T>()
        {
            return m_gameObject.GetComponentsInParent<T>();
        }

        public void SendMessage(string methodName)
        {
            m_gameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            m_gameObject.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            m_gameObject.SendMessage(methodName, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            m_gameObject.SendMessage(methodName, value, options);
        }

        public void SendMessageUpwards(string methodName)
        {
            m_gameObject.SendMessageUpwards(methodName);
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            m_gameObject.SendMessageUpwards(methodName, value);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            m_gameObject.SendMessageUpwards(methodName, value, options);
        }

        public void BroadcastMessage(string methodName)
        {
            m_gameObject.BroadcastMessage(methodName);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            m_gameObject.BroadcastMessage(methodName, parameter);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            m_gameObject.BroadcastMessage(methodName, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            m_gameObject.BroadcastMessage(methodName, parameter, options);
        }

        internal override void OnObjectDestroy()
        {
            GameObject go = m_gameObject;
            bool wasLive = go != null && go.IsLive;
            if (this is Behaviour b)
            {
                b.Teardown(wasLive);
            }
            if (go != null)
            {
                go.m_components.Remove(this);
            }
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_enabledCalled;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                RefreshState();
            }
        }

        internal bool enabledRaw
        {
            set { m_enabled = value; }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && m_gameObject != null && m_gameObject.IsLive && !m_destroyed; }
        }

        internal void RefreshState()
        {
            if (m_destroyed || m_gameObject == null)
            {
                return;
            }
            bool live = m_gameObject.IsLive;
            if (live && !m_awoken)
            {
                m_awoken = true;
                Lifecycle.Invoke(this, "Awake");
                if (m_destroyed || m_gameObject == null)
                {
                    return;
                }
                live = m_gameObject.IsLive;
            }
            bool on = live && m_enabled;
            if (on && !m_enabledCalled)
            {
                m_enabledCalled = true;
                Lifecycle.Invoke(this, "OnEnable");
            }
            else if (!on && m_enabledCalled)
            {
                m_enabledCalled = false;
                Lifecycle.Invoke(this, "OnDisable");
            }
            if (!live)
            {
                OnDeactivated();
            }
        }

        internal virtual void OnDeactivated()
        {
        }

        internal void Teardown(bool wasLive)
        {
            if (m_enabledCalled)
            {
                m_enabledCalled = false;
                Lifecycle.Invoke(this, "OnDisable");
            }
            OnDeactivated();
            if (m_awoken)
            {
                Lifecycle.Invoke(this, "OnDestroy");
            }
            m_destroyed = true;
            SceneRegistry.Behaviours.Remove(this);
        }
    }
}
