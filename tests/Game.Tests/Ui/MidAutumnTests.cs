using UnityEngine;
using Xunit;

// The mid-autumn (moon cake) activity's local rules: a new collect activity (another collect id) clears the
// saved moon-cake draws, the same one keeps them; the hint is up while any of the three moon cakes is in stock;
// an exchange is remembered once saved.
public class MidAutumnTests
{
    [Fact]
    public void NewCollectActivityClearsTheDrawsAndAMoonCakeInStockRaisesTheHint()
    {
        EngineLoop.Reset();
        MidAutumnMag mag = MidAutumnMag.Internals;
        mag.SaveNewCollectDropId(5);
        mag.ResetMoonCakeNum();
        mag.SaveMoonCakeNum(3);
        mag.NewActCollect(new pvp.NewCollectActiveInfo { collect_goods_id = 5 });
        Assert.Equal(3, (int)mag.GetMoonCakeNum());
        mag.NewActCollect(new pvp.NewCollectActiveInfo { collect_goods_id = 6 });
        Assert.Equal(0, (int)mag.GetMoonCakeNum());

        if (ItemManager.instance.m_dicOther == null)
        {
            ItemManager.instance.initItems();
        }
        foreach (int id in new[] { mag.m_CommonMoonCakeId, mag.m_MiddleMoonCakeId, mag.m_AdvanceMoonCakeId })
        {
            ItemManager.instance.SetItemNum(id, 0);
        }
        Assert.False(mag.MidAutnmnHintTip());
        ItemManager.instance.AddItem(mag.m_MiddleMoonCakeId, 2);
        Assert.True(mag.MidAutnmnHintTip());
        ItemManager.instance.SetItemNum(mag.m_MiddleMoonCakeId, 0);

        Assert.True(mag.isHaveExchange(917));   // an exchange is left until it is saved as done
        mag.SaveExchange(917);
        Assert.False(mag.isHaveExchange(917));
    }
}
