using UnityEngine;
using Xunit;

// The gun model of the weapon menu (SelfRotataion): it stands at x -12 and is scaled for the weapon shown
// (Tianlong 9, Zhuoyuan 8, Biandanqiang 6, Yaoskar 7), again whenever the weapon UI refreshes.
public class MenuGunModelTests
{
    [Fact]
    public void ModelIsScaledForTheShownWeaponOnEachRefresh()
    {
        EngineLoop.Reset();
        int shown = WeaponDataManager.instance.m_currentDataIndex;
        WeaponDataManager.instance.m_currentDataIndex = (int)WeaponType.Tianlong;
        GameObject model = new GameObject("gunModel");
        model.transform.localPosition = new Vector3(3f, 1f, 2f);
        model.AddComponent<SelfRotataion>();
        EngineLoop.RunFrames(1);
        Assert.Equal(new Vector3(-12f, 1f, 2f), model.transform.localPosition);
        Assert.Equal(Vector3.one * 9f, model.transform.localScale);

        WeaponDataManager.instance.m_currentDataIndex = (int)WeaponType.Biandanqiang;
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        Assert.Equal(Vector3.one * 6f, model.transform.localScale);
        WeaponDataManager.instance.m_currentDataIndex = (int)WeaponType.Yaoskar;
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        Assert.Equal(Vector3.one * 7f, model.transform.localScale);
        WeaponDataManager.instance.m_currentDataIndex = shown;
    }
}
