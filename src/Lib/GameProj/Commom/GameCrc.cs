/*
 * Runs the Lua entry point through a LuaResLoader, then passes a checksum to the Lua global
 * function Guess. m_crcValue must hold a decimal number before CallMain runs, because UInt32.Parse
 * throws on the empty default.
 */
using System;
using UnityEngine;
using LuaInterface;


//该类用于检查本地Cahce缓存中lua包里面的内容和服务器版本是否一致
public class GameCrc : LuaClient 
{
    public string m_crcValue = string.Empty;
    private string str = "crc is";
    public GameCrc()
    {
        
    }


    protected override LuaFileUtils InitLoader()
    {
        return new LuaResLoader();
    }

    protected override void CallMain()
    {
        base.CallMain();

        CallGuess();
    }

    private void CallGuess()
    {
        UInt32 crcValue = UInt32.Parse(m_crcValue, System.Globalization.NumberStyles.Number);

        LuaFunction func = luaState.GetFunction("Guess");
        func.BeginPCall();
        func.Push(crcValue);
        func.PCall();
        func.EndPCall();
        func.Dispose();
        func = null;
    }



}
