using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The PVE mode selection: on the Android device all three modes are open; a player without a server id is first
// given one, with the newcomer's items.
public class PveModesTests
{
    [Fact]
    public void ModesAreOpenAndAPlayerWithoutIdGetsOneWithTheNewcomersItems()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            ItemManager.instance.initItems();
            PlayerDataManager.GetInstance().initPlayerData();
            GameObject go = new GameObject("PveAllUI");
            foreach (string b in new[] { "firstButton", "secondButton", "thirdButton" })
            {
                Scenes.Child(go, "ModeSelectionPanel/" + b).AddComponent<Button>();
                Scenes.Child(go, "ModeSelectionPanel/" + b + "/Mask");
            }
            go.AddComponent<PveAllUI>();
            foreach (string b in new[] { "firstButton", "secondButton", "thirdButton" })
            {
                Assert.False(go.transform.Find("ModeSelectionPanel/" + b + "/Mask").gameObject.activeSelf);
                Assert.True(go.transform.Find("ModeSelectionPanel/" + b).GetComponent<Button>().enabled);
            }
            Button gold = go.transform.Find("ModeSelectionPanel/firstButton").GetComponent<Button>();

            gold.onClick.Invoke();
            for (int i = 0; i < 1000 && ItemManager.instance.getItemNumById(404) != 3; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.Equal(3, ItemManager.instance.getItemNumById(404));
            Assert.Equal(2, ItemManager.instance.getItemNumById(8012));
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
