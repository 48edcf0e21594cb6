using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The confirm pop-up PopUiManager opens: it shows the question, confirm sends the asked id and closes,
// cancel only closes.
public class ConfirmBoardTests
{
    static void Prefab()
    {
        GameObject prefab = Resources.Load("common/CustomConfirmBoard") as GameObject;
        if (prefab.GetComponent<CustomConfirmBoard>() != null)
        {
            return;
        }
        Scenes.Child(prefab, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
        Scenes.Child(prefab, "CurUi/PanelBg/shopSuccess/Comfrim").AddComponent<Button>();
        Scenes.Child(prefab, "CurUi/PanelBg/shopSuccess/Cancel").AddComponent<Button>();
        prefab.AddComponent<CustomConfirmBoard>();
    }

    static GameObject Show(string question, int id)
    {
        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomConfirm, question, false, id);
        return Object.FindObjectOfType<CustomConfirmBoard>().gameObject;
    }

    static void Press(GameObject board, string button)
    {
        board.transform.Find("CurUi/PanelBg/shopSuccess/" + button).GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void ConfirmSendsTheAskedIdAndCancelOnlyCloses()
    {
        EngineLoop.Reset();
        Prefab();
        int confirmed = -1;
        vp_GlobalCallback<ObscuredInt> onConfirm = id => confirmed = id;
        vp_GlobalEvent<ObscuredInt>.Register(EventName.CUSTOM_CONFIRM, onConfirm);

        GameObject board = Show("确定花费100钻石?", 7);
        Assert.Equal("确定花费100钻石?", board.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text);
        Press(board, "Comfrim");
        Assert.Equal(7, confirmed);
        Assert.True(board == null);

        confirmed = -1;
        board = Show("再次确定?", 8);
        Press(board, "Cancel");
        Assert.Equal(-1, confirmed);
        Assert.True(board == null);
        vp_GlobalEvent<ObscuredInt>.Unregister(EventName.CUSTOM_CONFIRM, onConfirm);
    }
}
