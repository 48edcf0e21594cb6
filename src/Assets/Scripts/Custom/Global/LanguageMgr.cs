/*
 * Returns localized text from the MultiLanguage table, using the column that GameDefine.GamelanDir
 * maps for the current GAME_LANGUAGE. The instance is created on the first GetInstance call.
 */
using System;
using System.Linq;
using UnityEngine;


public class LanguageMgr
{

    private static LanguageMgr m_LanguageMgr = null;
    public static LanguageMgr GetInstance()
    {
        if (m_LanguageMgr == null)
        {
            m_LanguageMgr = new LanguageMgr();
        }
        return m_LanguageMgr;
    }

    public string GetTextByID(string _id)
    {
        return MultiLanguage.Instance().getById(_id, GameDefine.GamelanDir[GameDefine.GAME_LANGUAGE]);
    }

    public string GetImageByID(string _id)
    {
        return null;
    }


    /// <summary>
    /// Keys carrying the MULLAN_ prefix are looked up without it, so "MULLAN_42" reads row "42".
    /// </summary>
    public string GetWordsByKey(string _key)
    {
        if(_key.Contains("MULLAN_"))
        {
            _key = _key.Substring("MULLAN_".Length);
        }
        return MultiLanguage.Instance().getById(_key, GameDefine.GamelanDir[GameDefine.GAME_LANGUAGE]);
    }
}
