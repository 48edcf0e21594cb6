using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameDefine;

// Timed weapons (TimedWpnMgr): at start the items of type 5 are listed with their saved ownership; in battle the
// timed weapon in use turns the player's guns into its base gun (id_star "gun|star") with the change effect for
// 5 s; a weapon past its saved expiry is taken away and the expiry board opens.
public class TimedWeaponTests
{
    static void Clear()
    {
        TimedWpnMgr.TimedWpnList.Clear();
        TimedWpnMgr.TimedWpnDic.Clear();
        TimedWpnMgr.ExpiredWpnList.Clear();
        TimedWpnMgr.ExpiredWpnPopIndex = 0;
    }

    [Fact]
    public void TimedWeaponSwapsThePlayersGunsAndExpires()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        Clear();
        try
        {
            SaveManager.Instance.ExpireTimedWpn(12001);
            TimedWpnMgr.Instance.InitializeData();
            Assert.Equal(new[] { 12001 }, TimedWpnMgr.TimedWpnList.Select(id => (int)id));
            Assert.False((bool)TimedWpnMgr.TimedWpnDic[12001].m_owned);
            Assert.Equal("2|1", (string)TimedWpnMgr.TimedWpnDic[12001].m_wpnID);

            PlayerData data = new PlayerData { P_weapondata = new P_WeaponData[3] };
            vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
            bool? changeAllowed = null;
            int swapped = -1, effects = 0;
            vp_GlobalEvent<bool>.Register(EventName.SET_CHANGE_WPN, on => changeAllowed = on);
            vp_GlobalEvent<int>.Register(EventName.SWAPWEAPON, type => swapped = type);
            vp_GlobalEvent<E_EffectType>.Register(EventName.ROLEEFFECT, type => effects++);
            vp_GlobalEvent<E_EffectType>.Register(EventName.ROLEEFFECTCLOSE, type => effects--);
            SaveManager.Instance.SaveCurTimedWpn(12001);
            TimedWpnMgr.Instance.ChangeWeapon();
            Assert.All(data.P_weapondata, w => Assert.Equal((2, 1), ((int)w.m_weaponID, (int)w.m_weaponStar)));
            Assert.False(changeAllowed);
            Assert.Equal((int)EN_SwopWeaponType.ChangeWeapon, swapped);
            Assert.Equal(1, effects);
            EngineLoop.RunFrames(155);
            Assert.Equal(0, effects);

            TimedWpnMgr.Instance.GetTimedWpn(12001);
            Assert.True(SaveManager.Instance.HaveTimedWpn(12001));
            SaveManager.Instance.SaveTimedWpnTime(12001, DateTime.Now.AddMinutes(-1));
            Clear();
            TimedWpnMgr.Instance.InitializeData();
            TimedWpnMgr.Instance.ExpireAnalysis();
            Assert.Equal(new[] { 12001 }, TimedWpnMgr.ExpiredWpnList.Select(id => (int)id));
            Assert.False(SaveManager.Instance.HaveTimedWpn(12001));
            Assert.Equal(0, SaveManager.Instance.CurTimedWpn());
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<GameObject>(), go => go.name.Contains("TimedWpnExpireBoard"));
        }
        finally
        {
            Clear();
            SaveManager.Instance.ClearCurTimedWpn();
        }
    }
}
