using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The nickname board: it offers a name composed from the name table (or the saved one), the random
// button composes another, an empty name asks for one in a dialog, and close removes the board.
public class NikeNameBoardTests
{
    static readonly string[] s_names = { "李伟", "李芳", "欧阳伟", "欧阳芳", "李伟伟", "李芳芳", "欧阳伟伟", "欧阳芳芳" };

    static NikeNameBoard Open(GameObject canvas)
    {
        GameObject go = Scenes.Child(canvas, "CurUi");
        Scenes.Child(go, "PanelBg/CostDiamondTip");
        Scenes.Child(go, "PanelBg/shopSuccess/InputField").AddComponent<InputField>();
        Scenes.Child(go, "PanelBg/shopSuccess/InputField/Text").AddComponent<Text>();
        Scenes.Child(go, "PanelBg/shopSuccess/InputField/Placeholder").AddComponent<Text>();
        foreach (string b in new[] { "close", "cdBut", "randomName" })
        {
            Scenes.Child(go, "PanelBg/shopSuccess/" + b).AddComponent<Button>();
        }
        return go.AddComponent<NikeNameBoard>();
    }

    static Text Find(NikeNameBoard board, string path)
    {
        return board.transform.Find("PanelBg/shopSuccess/" + path).GetComponent<Text>();
    }

    [Fact]
    public void ShowsAComposedOrSavedNameRandomizesAsksForAnEmptyOneAndCloses()
    {
        EngineLoop.Reset();
        GameObject canvas = new GameObject("NikeNameBoard");
        NikeNameBoard board = Open(canvas);
        Text placeholder = Find(board, "InputField/Placeholder");
        Assert.Contains(placeholder.text, s_names);

        placeholder.text = string.Empty;
        board.transform.Find("PanelBg/shopSuccess/randomName").GetComponent<Button>().onClick.Invoke();
        Assert.Contains(placeholder.text, s_names);

        GameObject dialog = Resources.Load("common/DialogBoard") as GameObject;
        Scenes.Child(dialog, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
        placeholder.text = "  ";
        board.transform.Find("PanelBg/shopSuccess/cdBut").GetComponent<Button>().onClick.Invoke();
        GameObject shown = PopUiManager.GetInstance().CreatePopUI("common/DialogBoard");
        Assert.Equal("请输入游戏昵称", shown.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text);

        board.transform.Find("PanelBg/shopSuccess/close").GetComponent<Button>().onClick.Invoke();
        Assert.True(canvas == null);

        SaveManager.Instance.SavePlayerNetName("老兵");
        Assert.Equal("老兵", Find(Open(new GameObject("again")), "InputField/Placeholder").text);
    }
}
