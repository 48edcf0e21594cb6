using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The grenade button (ThrowGrenades on item_2) shows the grenades owned; a grenade picked up in battle shows as
// "+1" and is spent first, then each throw spends one owned grenade from the store and counts a daily item use.
public class GrenadeTests
{
    [Fact]
    public void ThrowsSpendThePickedUpGrenadeFirstThenOwnedOnes()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        GameDefine.ObjectInfo owned;
        owned.objectType = GameDefine.EN_ObjectType.ObjectItem;
        owned.objectId = 401;
        owned.objectNum = 3;
        AddObjectManager.Instance.AddObjectByObjectInfo(owned, 1);
        Assert.Equal(3, ItemManager.instance.getItemNumById(401));
        int used = SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_useItem);

        new GameObject("Main Camera").AddComponent<Camera>();
        GameObject joystick = new GameObject("joyStickControl");
        Scenes.Child(joystick, "Crosshair/CrouchCrosshair/grenadesProgress").AddComponent<Image>();
        Scenes.Child(joystick, "Crosshair/CrouchCrosshair/crossHairImage");
        Scenes.Child(joystick, "Crosshair/FireCrosshair/CrosshairImage");
        Scenes.Child(joystick, "addBulletButton");
        Scenes.Child(joystick, "crouchButton");
        foreach (string item in new[] { "item_1", "item_2" })
        {
            GameObject go = Scenes.Child(joystick, "itemManager/" + item);
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            Scenes.Child(go, "ef_daojushiqu");
            Scenes.Child(go, "TempText").AddComponent<Text>();
            Scenes.Child(go, "Text").AddComponent<Text>();
            Scenes.Child(go, "Image").AddComponent<Image>();
            Scenes.Child(go, "item_progress").AddComponent<Image>();
            go.AddComponent<ThrowGrenades>();
        }
        Transform button = joystick.transform.Find("itemManager/item_2");
        Text count = button.Find("Text").GetComponent<Text>();
        Text temp = button.Find("TempText").GetComponent<Text>();
        EngineLoop.Step();
        Assert.Equal("3", count.text);

        vp_GlobalEvent<int>.Send(EventName.ADDTEMPITEM, 401);
        Assert.Equal("+1", temp.text);
        Assert.True(temp.gameObject.activeSelf);
        vp_GlobalEvent.Send(EventName.GRENADE_THROWOUT);
        Assert.Equal("3", count.text);
        Assert.False(temp.gameObject.activeSelf);
        vp_GlobalEvent.Send(EventName.GRENADE_THROWOUT);
        Assert.Equal("2", count.text);
        Assert.Equal(2, ItemManager.instance.getItemNumById(401));
        Assert.Equal(used + 1, SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_useItem));
    }
}
