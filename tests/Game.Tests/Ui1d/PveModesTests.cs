using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The PVE mode selection: on the Android device all three modes are open; a player without a server id is first
// given one (with the newcomer's items) and asked for a nickname, a player with an id but no name is asked for one;
// a second press within 0.3 s is ignored.
public class PveModesTests
{
    static int NameBoards()
    {
        int count = 0;
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            if (t.name == "NikeNameBoard(Clone)" && t.parent == null)
            {
                count++;
            }
        }
        return count;
    }

    [Fact]
    public void ModesAreOpenAndPlayersWithoutIdOrNameAreAskedFirst()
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
            Button pung = go.transform.Find("ModeSelectionPanel/thirdButton").GetComponent<Button>();

            gold.onClick.Invoke();
            for (int i = 0; i < 300 && NameBoards() == 0; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.Equal(1, NameBoards());
            Assert.Equal(3, ItemManager.instance.getItemNumById(404));
            Assert.Equal(2, ItemManager.instance.getItemNumById(8012));

            PlayerPrefs.SetInt("UID", 9);
            float start = Time.time;
            while (Time.time - start < 0.35f)
            {
                EngineLoop.Step();
            }
            pung.onClick.Invoke();
            pung.onClick.Invoke();
            Assert.Equal(2, NameBoards());
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
