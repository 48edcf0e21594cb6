using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Summer/activity prize boards: the real-prize board shows the prize and, confirmed, asks for the phone number.
public class SummerBoardsTests
{
    [Fact]
    public void TruthRewardBoardShowsThePrizeAndAsksForThePhoneOnConfirm()
    {
        EngineLoop.Reset();
        const string p = "curUi/panelBg/shopSuccess/";
        var board = ScreenKit.Open<TruthRewardBoard>(p + "TconfirmB:Button", p + "TruthImage:Image", p + "TruthtitleText:Text", p + "TurthImgaeName:Text");
        var info = new GameDefine.GetTruthRewardInfo();
        info.goods_name = "phone";
        info.activeType = PopGiftManager.ActiveType.EnmActiveTypeChineseValentine;
        info.phone_Channel = GameDefine.PHONE_CHANNEL.p_SeventheveningDraw;
        board.mReset(info);
        Assert.Equal("phone", ScreenKit.Get<Text>(board, p + "TurthImgaeName").text);
        PopGiftManager.ActiveType sentType = 0;
        int sentChannel = -1;
        vp_GlobalCallback<PopGiftManager.ActiveType, int> got = (t, c) => { sentType = t; sentChannel = c; };
        vp_GlobalEvent<PopGiftManager.ActiveType, int>.Register(EventName.PHONE_UPLOAD_ACTIVEM, got);
        ScreenKit.Press(board, p + "TconfirmB");
        vp_GlobalEvent<PopGiftManager.ActiveType, int>.Unregister(EventName.PHONE_UPLOAD_ACTIVEM, got);
        EngineLoop.Step();
        Assert.Equal(PopGiftManager.ActiveType.EnmActiveTypeChineseValentine, sentType);
        Assert.Equal((int)GameDefine.PHONE_CHANNEL.p_SeventheveningDraw, sentChannel);
        Assert.True(board == null);
    }

    [Fact]
    public void SummerSignInDayShowsItsDayAndPrize()
    {
        EngineLoop.Reset();
        var item = ScreenKit.Open<SummerhappyItem>("Ico:Image", "day:Text", "number:Text", "shade:Image", "finish:Image");
        item.zAwake(2);
        var gold = new GameDefine.ObjectInfo();
        gold.objectType = GameDefine.EN_ObjectType.ObjectGold;
        gold.objectNum = 500;
        item.mReset(gold);
        Assert.Equal("第3天", ScreenKit.Get<Text>(item, "day").text);
        Assert.Equal("金币*500", ScreenKit.Get<Text>(item, "number").text);
    }
}
