using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lease board offers the player's strongest leased gun with the number of leases left; confirming uses one
// lease (item count - 1), hands the gun to the battle (SENDGUIDEAWARD) and removes the board.
public class LeaseBoardTests
{
    [Fact]
    public void ConfirmUsesOneLeaseAndHandsTheGunOver()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        ItemManager.instance.SetItemNum(12001, 2);
        var given = new List<int>();
        vp_GlobalCallback<int, int, int> got = (kind, id, star) => given.Add(id);
        vp_GlobalEvent<int, int, int>.Register(EventName.SENDGUIDEAWARD, got);
        GameObject pop = new GameObject("LeasePop");
        const string t = "PanelBg/UseLeaseWeaponTip/";
        GameObject root = UiKit.Build(Scenes.Child(pop, "LeaseWeaponBoard"), t + "ComfirmButton:Button", t + "CloseButton:Button", t + "WeaponImage:Image",
            t + "numText:Text");
        var board = root.AddComponent<LeaseWeaponBoard>();
        Assert.Equal("剩余租赁次数：2", UiKit.Text(board, t + "numText"));
        UiKit.Press(board, t + "ComfirmButton");
        Assert.Equal(1, ItemManager.instance.getItemNumById(12001));
        Assert.Single(given);
        Assert.True(pop == null);
        vp_GlobalEvent<int, int, int>.Unregister(EventName.SENDGUIDEAWARD, got);
        ItemManager.instance.SetItemNum(12001, 0);
    }
}
