// Stand-in for Opsive's Behavior Designer runtime: global variables, and the shared variable made for a bare value.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class GlobalVariables : ScriptableObject
    {
        private static GlobalVariables s_instance;

        private readonly Dictionary<string, SharedVariable> m_variables = new Dictionary<string, SharedVariable>();

        static GlobalVariables()
        {
            EngineLoop.Resetting += () => s_instance = null;
        }

        public static GlobalVariables Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = CreateInstance<GlobalVariables>();
                }
                return s_instance;
            }
        }

        public SharedVariable GetVariable(string name)
        {
            SharedVariable variable;
            return name != null && m_variables.TryGetValue(name, out variable) ? variable : null;
        }

        public void SetVariable(string name, SharedVariable item)
        {
            item.Name = name;
            item.IsShared = true;
            m_variables[name] = item;
        }

        public void SetVariableValue(string name, object value)
        {
            SharedVariable variable = GetVariable(name);
            if (variable != null)
            {
                variable.SetValue(value);
            }
            else
            {
                SetVariable(name, SharedVariableFactory.Create(value));
            }
        }
    }

    internal static class SharedVariableFactory
    {
        private static readonly Dictionary<Type, Type> s_sharedTypes = new Dictionary<Type, Type>();

        public static SharedVariable Create(object value)
        {
            SharedVariable variable = (SharedVariable)Activator.CreateInstance(SharedTypeFor(value), true);
            variable.SetValue(value);
            return variable;
        }

        private static Type SharedTypeFor(object value)
        {
            Type valueType = value != null ? value.GetType() : typeof(object);
            Type shared;
            lock (s_sharedTypes)
            {
                if (!s_sharedTypes.TryGetValue(valueType, out shared))
                {
                    for (Type t = valueType; t != null && shared == null; t = t.BaseType)
                    {
                        shared = FindSharedType(t);
                    }
                    shared = shared ?? typeof(SharedAny);
                    s_sharedTypes[valueType] = shared;
                }
            }
            return shared;
        }

        private static Type FindSharedType(Type valueType)
        {
            Assembly own = typeof(SharedVariable).Assembly;
            IEnumerable<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == own || a.GetReferencedAssemblies().Any(n => n.Name == own.GetName().Name))
                .OrderBy(a => a == own ? 0 : 1);
            foreach (Assembly assembly in assemblies)
            {
                Type found = LoadableTypes(assembly).FirstOrDefault(t => HoldsValueOf(t, valueType));
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static bool HoldsValueOf(Type type, Type valueType)
        {
            if (type.IsAbstract || type.ContainsGenericParameters || !typeof(SharedVariable).IsAssignableFrom(type))
            {
                return false;
            }
            return type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Any(p => p.Name == "Value" && p.PropertyType == valueType);
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
