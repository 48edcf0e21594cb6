using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle scene's control lock (SceneUIManager): controls whose teaching level (1 joystick/fire/crouch/reload,
// 2 cover moves, 3 grenades, 4 weapon swap, 5 RPG, 6 medkit) is not cleared (status 2) are hidden until the guide
// unlocks them one by one (6 joystick, 7 fire, 8 crouch, 9 reload).
public class HudUnlockTests
{
    [Fact]
    public void ControlsOfUnclearedLevelsHideUntilTheGuideUnlocksThem()
    {
        EngineLoop.Reset();
        int[] old = new int[6];
        for (int i = 0; i < 6; i++) old[i] = SaveManager.Instance.loadLevelStatusForLevel(i + 1);
        try
        {
            int[] status = { 1, 2, 0, 2, 2, 2 };
            for (int i = 0; i < 6; i++) SaveManager.Instance.saveLevelStatus(i + 1, status[i]);
            using HudKit hud = new HudKit();
            Scenes.Child(hud.Joy, "joystickImage").AddComponent<Image>();
            hud.Joy.AddComponent<Joystick>();
            GameObject hp = hud.Button("itemManager/item_3");
            foreach (string c in new[] { "Image", "item3_progress" }) Scenes.Child(hp, c).AddComponent<Image>();
            foreach (string c in new[] { "Text", "TempText" }) Scenes.Child(hp, c).AddComponent<Text>();
            Scenes.Child(hp, "ef_daojushiqu");
            Scenes.Child(hp, "ef_yiliaobaotishi_item_3");
            hp.AddComponent<AddHpButton>();
            hud.Find("leftDirection").AddComponent<LeftDirectionButtonPress>();
            hud.Find("rightDirection").AddComponent<RightDirectionButtonPress>();
            SceneUIManager scene = hud.Joy.AddComponent<SceneUIManager>();
            EngineLoop.Step();

            foreach (string hidden in new[] { "joystickImage", "fireButton", "crouchButton", "addBulletButton", "itemManager/item_2" })
            {
                Assert.Equal(0f, hud.Get<Image>(hidden).color.a);
            }
            Assert.False(hud.Get<Button>("fireButton").interactable);
            foreach (string shown in new[] { "itemManager/item_1", "itemManager/item_3" })
            {
                Assert.Equal(1f, hud.Get<Image>(shown).color.a);
            }
            Assert.True(hud.Get<Button>("rightDirection").interactable);
            Assert.True(hud.Get<Button>("leftDirection").interactable);

            scene.unLockUIButton(7);
            Assert.Equal(1f, hud.Get<Image>("fireButton").color.a);
            Assert.True(hud.Get<Button>("fireButton").interactable);
            Assert.Equal(0f, hud.Get<Image>("crouchButton").color.a);
            scene.unLockUIButton(8);
            Assert.Equal(0.3f, hud.Get<Image>("crouchButton").color.a, 3);
            scene.unLockUIButton(6);
            Assert.Equal(1f, hud.Get<Image>("joystickImage").color.a);
        }
        finally
        {
            for (int i = 0; i < 6; i++) SaveManager.Instance.saveLevelStatus(i + 1, old[i]);
        }
    }
}
