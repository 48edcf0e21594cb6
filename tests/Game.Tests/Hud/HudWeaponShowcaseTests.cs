using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The weapon screens: the 3D weapon model (UIWeaponController) is sized by the weapon shown (5: 0.6, 1/2: 0.8),
// turns by itself until dragged, turns with the drag; the weapon-upgrade popup (WeaponexplosionUI) shows its
// "upgrade ready" hint as saved and its mask closes it.
public class HudWeaponShowcaseTests
{
    [Fact]
    public void WeaponModelScalesByWeaponAndTurnsWithTheDrag()
    {
        EngineLoop.Reset();
        int index = WeaponDataManager.instance.m_currentDataIndex;
        try
        {
            WeaponDataManager.instance.m_currentDataIndex = 5;
            GameObject model = new GameObject("gunModel");
            model.AddComponent<UIWeaponController>();
            Assert.Equal(new Vector3(0.6f, 0.6f, 0.6f), model.transform.localScale);
            Assert.Equal(-12f, model.transform.localPosition.x);
            Assert.Same(model, vp_GlobalEventReturn<GameObject>.Send("GetUIWeapon"));
            WeaponDataManager.instance.m_currentDataIndex = 2;
            vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
            Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), model.transform.localScale);

            Quaternion start = model.transform.localRotation;
            EngineLoop.RunFrames(5);
            Assert.NotEqual(start, model.transform.localRotation);
            UIWeaponController controller = model.GetComponent<UIWeaponController>();
            controller.OnBeginDrag(new PointerEventData(null) { position = new Vector2(100, 0) });
            Quaternion held = model.transform.localRotation;
            EngineLoop.RunFrames(5);
            Assert.Equal(held, model.transform.localRotation);
            controller.OnDrag(new PointerEventData(null) { position = new Vector2(70, 0) });
            Assert.Equal(30f, model.transform.localEulerAngles.z - held.eulerAngles.z, 2);
        }
        finally
        {
            WeaponDataManager.instance.m_currentDataIndex = index;
        }
    }

    [Fact]
    public void UpgradePopupShowsTheSavedHintAndTheMaskClosesIt()
    {
        EngineLoop.Reset();
        SaveManager.Instance.saveWeaponExplosionHint(true);
        GameObject popup = new GameObject("WeaponExplosion");
        popup.SetActive(false);
        Scenes.Child(popup, "GunButton").AddComponent<Button>();
        GameObject hint = Scenes.Child(popup, "GunButton/hint");
        hint.SetActive(false);
        Scenes.Child(popup, "DroneButton").AddComponent<Button>();
        Button mask = Scenes.Child(popup, "mask").AddComponent<Button>();
        popup.AddComponent<WeaponexplosionUI>();
        popup.SetActive(true);
        Assert.True(hint.activeSelf);
        mask.onClick.Invoke();
        Assert.False(popup.activeSelf);

        SaveManager.Instance.saveWeaponExplosionHint(false);
        popup.SetActive(true);
        Assert.False(hint.activeSelf);
    }
}
