using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The weapon screen's compare buttons switch the weapon data between "max" and "level" comparison, refreshing
// the weapon UI only when the mode changes.
public class WeaponCompareTests
{
    [Fact]
    public void CompareButtonsSwitchTheModeAndRefreshOnChange()
    {
        EngineLoop.Reset();
        WeaponDataManager.instance.m_compareModel = WeaponDataManager.WEAPONCOMPARELEVEL;
        int refreshes = 0;
        vp_GlobalEvent.Register(EventName.WEAPONUIREFRESH, () => refreshes++);
        WeaponCompare max = new GameObject("ButtonMaxComp").AddComponent<WeaponCompare>();
        WeaponCompare level = new GameObject("ButtonLevelComp").AddComponent<WeaponCompare>();
        EngineLoop.Step();

        max.OnPointerDown(new PointerEventData(null));
        Assert.Equal(WeaponDataManager.WEAPONCOMPAREMAX, WeaponDataManager.instance.m_compareModel);
        max.OnPointerDown(new PointerEventData(null));
        Assert.Equal(1, refreshes);
        level.OnPointerDown(new PointerEventData(null));
        Assert.Equal(WeaponDataManager.WEAPONCOMPARELEVEL, WeaponDataManager.instance.m_compareModel);
        Assert.Equal(2, refreshes);
    }
}
