using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static WeaponDataManager;

// The weapon screen's arrows (WeaponChange): the left arrow is dimmed on the first gun of the type and the right one on
// the last (wpnConfig has fourteen rifles: 1101 to 1114); a press moves the shown gun one way, at most to the last
// (the shown gun is looked up by 1101 + its index, as the saved rifle list is keyed).
public class WeaponArrowTests
{
    [Fact]
    public void ArrowsMoveTheShownGunAndDimAtTheEnds()
    {
        EngineLoop.Reset();
        WeaponDataManager guns = WeaponDataManager.instance;
        SortedDictionary<int, CL_WEAPONINFO> kept = guns.m_dicWeaponTuji;
        int keptNum = WEAPONNUM;
        guns.m_dicWeaponTuji = new SortedDictionary<int, CL_WEAPONINFO>();
        for (int id = 1101; id <= 1114; id++)
        {
            guns.m_dicWeaponTuji[id] = new CL_WEAPONINFO { m_id = id };
        }
        guns.m_currentWeaponType = 0;
        guns.m_currentUiWeapon = 0;
        guns.m_showAllWeapon = false;
        Color active = new Color(255f, 255f, 255f, 1f);
        Color dim = new Color(255f, 255f, 255f, 70f / 255f);
        GameObject board = new GameObject("weapon");
        Image left = UiKit.Build(board, "ButtonWpLeft:Button").transform.Find("ButtonWpLeft").GetComponent<Image>();
        left.gameObject.AddComponent<WeaponChange>();
        Image right = UiKit.Build(board, "ButtonWpRight:Button").transform.Find("ButtonWpRight").GetComponent<Image>();
        right.gameObject.AddComponent<WeaponChange>();
        try
        {
            Assert.Equal(dim, left.color);
            Assert.Equal(active, right.color);
            UiKit.Press(board.transform, "ButtonWpRight");
            Assert.Equal(1, guns.m_currentUiWeapon);
            Assert.Equal(1102, guns.m_curUiWeapon.m_id);
            Assert.Equal(active, left.color);
            for (int i = 0; i < 13; i++)
            {
                UiKit.Press(board.transform, "ButtonWpRight");
            }
            Assert.Equal(13, guns.m_currentUiWeapon);
            Assert.Equal(13, guns.m_currentDataIndex);
            Assert.Equal(dim, right.color);
            UiKit.Press(board.transform, "ButtonWpLeft");
            Assert.Equal(1113, guns.m_curUiWeapon.m_id);
            Assert.Equal(active, right.color);
        }
        finally
        {
            Object.Destroy(board);
            EngineLoop.Step();
            guns.m_dicWeaponTuji = kept;
            WEAPONNUM = keptNum;
            guns.m_currentUiWeapon = 0;
        }
    }
}
