using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The level-pass draw board (AdventureDrawBoard): shows the activity's dates and rule ("&" as line breaks); the draw
// button is on once level 11 of the story mode is passed and no draw was made yet; drawing opens the phone board and
// asks it to upload the draw; close removes the board's parent.
public class AdventureDrawBoardTests
{
    [Fact]
    public void DrawNeedsLevelElevenAndNoDrawYetAndOpensThePhoneBoard()
    {
        EngineLoop.Reset();
        var dic = GlobalData.ActTimeDic;
        ActTimeControl old = dic.ContainsKey(GameDefine.PHONE_CHANNEL.P_AdDraw) ? dic[GameDefine.PHONE_CHANNEL.P_AdDraw] : null;
        dic[GameDefine.PHONE_CHANNEL.P_AdDraw] = new ActTimeControl { m_isOpen = true, m_startTime = new DateTime(2026, 10, 1),
            m_endTime = new DateTime(2026, 10, 7), m_rule = "闯关&抽奖" };
        int[] states = SaveManager.Instance.ModeGroup[1].LevelStates;
        int old10 = states[10];
        PlayerPrefs.DeleteKey("AdventureDraw");
        (Resources.Load("common/PhoneBoard") as GameObject).name = "AdDrawPhoneBoard";
        int uploads = 0;
        vp_GlobalCallback upload = () => uploads++;
        vp_GlobalEvent.Register(EventName.PHONE_UPLOAD_ADDRAW, upload);
        try
        {
            states[10] = 2;
            GameObject parent = new GameObject("AdventureDraw");
            GameObject go = Build(Scenes.Child(parent, "Board"), "TimeText:Text", "Background2/scrollrect/Info:Text", "DrawButton:Button", "CloseButton:Button");
            AdventureDrawBoard board = go.AddComponent<AdventureDrawBoard>();
            Assert.Equal("10月01日 - 10月07日", Text(board, "TimeText"));
            Assert.Equal("闯关\n抽奖", Text(board, "Background2/scrollrect/Info"));
            Button draw = go.transform.Find("DrawButton").GetComponent<Button>();
            Assert.True(draw.interactable);

            SaveManager.Instance.SaveAdventureDraw();
            vp_GlobalEvent.Send(EventName.REFRESH_ADDRAW);
            Assert.False(draw.interactable);
            PlayerPrefs.DeleteKey("AdventureDraw");
            states[10] = 0;
            vp_GlobalEvent.Send(EventName.REFRESH_ADDRAW);
            Assert.False(draw.interactable);

            Press(board, "DrawButton");
            Assert.Equal(1, uploads);
            Assert.NotNull(GameObject.Find("AdDrawPhoneBoard(Clone)"));
            Press(board, "CloseButton");
            Assert.True(parent == null);
        }
        finally
        {
            vp_GlobalEvent.Unregister(EventName.PHONE_UPLOAD_ADDRAW, upload);
            states[10] = old10;
            if (old != null)
            {
                dic[GameDefine.PHONE_CHANNEL.P_AdDraw] = old;
            }
            else
            {
                dic.Remove(GameDefine.PHONE_CHANNEL.P_AdDraw);
            }
        }
    }
}
