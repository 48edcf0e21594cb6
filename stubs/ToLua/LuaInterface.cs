// Stand-in for ToLua (LuaInterface, LuaClient): plain replacement, no Lua runs; calls are accepted and do nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaFileUtils
    {
    }

    public class LuaResLoader : LuaFileUtils
    {
    }

    public class LuaState : IDisposable
    {
        public LuaFileUtils Loader { get; internal set; }

        public LuaFunction GetFunction(string funcName)
        {
            return new LuaFunction(funcName);
        }

        public void Dispose()
        {
        }
    }

    public class LuaFunction : IDisposable
    {
        readonly List<object> m_args = new List<object>();

        public LuaFunction(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public void BeginPCall()
        {
            m_args.Clear();
        }

        public void Push(object arg)
        {
            m_args.Add(arg);
        }

        public void PCall()
        {
        }

        public void EndPCall()
        {
            m_args.Clear();
        }

        public void Dispose()
        {
        }
    }
}

public class LuaClient : MonoBehaviour
{
    protected LuaInterface.LuaState luaState;

    protected virtual void Awake()
    {
        luaState = new LuaInterface.LuaState();
        luaState.Loader = InitLoader();
        CallMain();
    }

    protected virtual LuaInterface.LuaFileUtils InitLoader()
    {
        return new LuaInterface.LuaFileUtils();
    }

    protected virtual void CallMain()
    {
        LuaInterface.LuaFunction main = luaState.GetFunction("Main");
        main.BeginPCall();
        main.PCall();
        main.EndPCall();
        main.Dispose();
    }

    protected virtual void OnDestroy()
    {
        if (luaState != null)
        {
            luaState.Dispose();
            luaState = null;
        }
    }
}
