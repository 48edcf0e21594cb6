using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameDefine;

// The second-anniversary box board: it lists the box's prizes; it is only a preview ("…预览", no draw button) unless
// the countdown has run out and this box is the next one to claim, when it names the box and offers the draw.
public class SAAwardBoardTests
{
    static SAAwardBoard Open()
    {
        GameObject go = new GameObject("SecondAnniversaryStarAwardPg");
        const string p = "starAwardPg/";
        UiKit.Build(go, p + "btnStatus/NotAchieveBtn:Button", p + "btnStatus/NotAchieveBtn/Image:Image", p + "btnStatus/BeReceive:Button",
            p + "btnStatus/BeReceive/Image:Image", p + "CloseButton:Button", p + "Grid:Image", p + "Grid/DrawprizeItem/Image:Image",
            p + "Grid/DrawprizeItem/Count:Text", p + "Titleinfor:Text", p + "ShowTitleTxt:Text", p + "Ef_manjie_jiangli2");
        go.transform.Find(p + "Grid/DrawprizeItem").gameObject.AddComponent<DrawprizeItem>();
        return go.AddComponent<SAAwardBoard>();
    }

    [Fact]
    public void PreviewsTheBoxUnlessItIsTheNextToClaim()
    {
        EngineLoop.Reset();
        bool timeOut = SecondAnniversaryMag.m_canTimeOutBool;
        var box = new PopUiInternetDataMag.CollectRewardInfo
        {
            ObjectinfoList = new List<ObjectInfo> { ObjectInfo.ObjectInfos(EN_ObjectType.ObjectDiamond, 0, 100), ObjectInfo.ObjectInfos(EN_ObjectType.ObjectGold, 0, 500) }
        };
        try
        {
            SecondAnniversaryMag.m_canTimeOutBool = false;
            SAAwardBoard board = Open();
            board.zAwake(box, PopUiInternetDataMag.E_PackageType.EnmSecondAnniversarytwo);
            Assert.Equal("白虎宝箱奖励预览", UiKit.Text(board, "starAwardPg/ShowTitleTxt"));
            Assert.False(UiKit.Shown(board, "starAwardPg/btnStatus/BeReceive"));
            Transform grid = board.transform.Find("starAwardPg/Grid");
            Assert.Equal(3, grid.childCount);
            Assert.Equal("钻石x100", grid.GetChild(1).Find("Count").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("黄金x500", grid.GetChild(2).Find("Count").GetComponent<UnityEngine.UI.Text>().text);

            SecondAnniversaryMag.m_canTimeOutBool = true;
            SaveManager.Instance.SaveSecondAReward(1);
            board = Open();
            board.zAwake(box, PopUiInternetDataMag.E_PackageType.EnmSecondAnniversarytwo);
            Assert.Equal("白虎宝箱奖励", UiKit.Text(board, "starAwardPg/ShowTitleTxt"));
            Assert.True(UiKit.Shown(board, "starAwardPg/btnStatus/BeReceive"));
            UiKit.Press(board, "starAwardPg/CloseButton");
            EngineLoop.Step();
            Assert.True(board == null);
        }
        finally
        {
            SecondAnniversaryMag.m_canTimeOutBool = timeOut;
        }
    }
}
