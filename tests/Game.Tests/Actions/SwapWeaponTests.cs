using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameDefine;

// The weapon swap on the upper body as the ActionManager runs it: the swap button's slot makes the swap play on the
// upper body, the gun in the right hand is replaced by the slot's weapon model, and 0.2 s later the swap hands back
// to the upper-body idle and tells the HUD the change is done.
public class SwapWeaponTests
{
    [Fact]
    public void SwapReplacesTheGunInHandAndReturnsToUpIdle()
    {
        EngineLoop.Reset();
        (Resources.Load("items/") as GameObject).AddComponent<MeshRenderer>();
        ActionKit.Police(out Animator animator, out RoleController role);
        GameObject hand = role.transform.Find("RightHand").gameObject;
        GameObject oldGun = hand.transform.Find("gun").gameObject;
        EngineLoop.RunFrames(1);
        int finished = 0;
        vp_GlobalCallback onFinish = () => finished++;
        vp_GlobalEvent.Register(EventName.CHANGEWEAPONFINISH, onFinish);
        List<MessageType> messages = new List<MessageType>();
        vp_GlobalCallback<MessageType, object> onMessage = (m, a) => messages.Add(m);
        vp_GlobalEvent<MessageType, object>.Register("GlobalMessageType", onMessage);

        vp_GlobalEvent<int>.Send(EventName.SWAPWEAPON, 1);
        EngineLoop.RunFrames(1);
        Assert.Equal((int)RoleActionType.E_SwapWeapon, animator.GetInteger("UpState"));
        Assert.True(oldGun == null);
        Assert.Equal(1, hand.transform.childCount);
        Assert.Equal(Layers.Police, hand.transform.GetChild(0).gameObject.layer);
        Assert.Equal(0, finished);

        EngineLoop.RunFrames(8);
        vp_GlobalEvent.Unregister(EventName.CHANGEWEAPONFINISH, onFinish);
        vp_GlobalEvent<MessageType, object>.Unregister("GlobalMessageType", onMessage);
        Assert.Equal((int)RoleActionType.E_UpIdle, animator.GetInteger("UpState"));
        Assert.Equal(1, finished);
        Assert.Contains(MessageType.MSG_CHANGEWEAPONDONE, messages);
    }
}
