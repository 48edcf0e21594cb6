/*
 * Lazy singleton, created under a lock, that passes player data received by the game on to
 * PlayerDataManager. Role data with a UniqueID of 0 and empty weapon or item arrays are ignored,
 * which leaves the stored values unchanged.
 */
using System;
using UnityEngine;

public class GameDataHandle 
{
    public GameDataHandle()
    {
        
    }

    private static readonly object locker = new object();

    private static GameDataHandle m_GameDataHandle;

    public static GameDataHandle GetInstance()
    {
        lock (locker)
        {
            if (m_GameDataHandle == null)
            {
                
                m_GameDataHandle = new GameDataHandle();
            }
        }
        return m_GameDataHandle;
    }

    public void SetPlayerData(GameDefine.P_RoleData _data)
    {
        if (_data.m_UniqueID != 0)
        {
            PlayerDataManager.GetInstance().SetPlayerData(_data);
        }
    }

    public void SavePlayerData(GameDefine.P_RoleData _data)
    {
    }

    public void SetPlayerWeaponPackageData(GameDefine.P_WeaponData[] _data)
    {
        if (_data.Length > 0)
        {
            PlayerDataManager.GetInstance().P_weaponData = _data;
        }
    }

    public void SetPlayerItemData(GameDefine.P_ItemData[] _data)
    {
        if (_data.Length > 0)
        {
            PlayerDataManager.GetInstance().P_itemData = _data;
        }
    }
}
