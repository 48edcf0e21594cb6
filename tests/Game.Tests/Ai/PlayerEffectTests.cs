using UnityEngine;
using Xunit;

// Effects on the player's role: the cure effect made at the player's head shows when a skill heals the player; a role
// effect shows when its type is played (the bullet line 1 m ahead, blinking until closed; the weapon change turned
// face-up) and hides when its type is closed.
public class PlayerEffectTests
{
    [Fact]
    public void CureAndRoleEffectsShowForTheirEventAndHideWhenClosed()
    {
        EngineLoop.Reset();
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        player.transform.position = new Vector3(2f, 0f, 0f);
        PlayerData data = player.AddComponent<PlayerData>();
        data.HitPoint = Scenes.Child(player, "head").AddComponent<HitPoint>();
        data.HitPoint.transform.localPosition = new Vector3(0f, 1.7f, 0f);
        vp_GlobalCallbackReturn<PlayerData> getData = () => data;
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, getData);
        GameObject role = new GameObject("role");
        CurePolice cure = role.AddComponent<CurePolice>();
        cure.m_curePrefeb = new GameObject("ef_cure");
        EffectOnRole line = role.AddComponent<EffectOnRole>();
        line.m_EffectPrefeb = new GameObject("ef_line");
        line.m_curEffctType = GameDefine.E_EffectType.E_BulletLine;
        GameObject swapRole = new GameObject("swapRole");
        EffectOnRole swap = swapRole.AddComponent<EffectOnRole>();
        swap.m_EffectPrefeb = new GameObject("ef_swap");
        swap.m_curEffctType = GameDefine.E_EffectType.E_ChangeWeapon;
        EngineLoop.Step();
        vp_GlobalEventReturn<PlayerData>.Unregister(EventName.GETPLAYERDATA, getData);

        GameObject cureEffect = role.transform.Find("ef_cure(Clone)").gameObject;
        GameObject lineEffect = role.transform.Find("ef_line(Clone)").gameObject;
        GameObject swapEffect = swapRole.transform.Find("ef_swap(Clone)").gameObject;
        Assert.Equal(new Vector3(2f, 1.7f, 0f), cureEffect.transform.position);
        Assert.Equal(new Vector3(0f, 0f, 1f), lineEffect.transform.localPosition);
        Assert.False(cureEffect.activeSelf || lineEffect.activeSelf || swapEffect.activeSelf);

        vp_GlobalEvent.Send(EventName.SKILLADDHPEFFECT);
        Assert.True(cureEffect.activeSelf);
        vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECT, GameDefine.E_EffectType.E_ChangeWeapon);
        Assert.True(swapEffect.activeSelf);
        Assert.False(lineEffect.activeSelf);
        Assert.Equal(270f, swapEffect.transform.eulerAngles.x, 3);

        vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECT, GameDefine.E_EffectType.E_BulletLine);
        Assert.True(lineEffect.activeSelf);
        EngineLoop.Step();
        Assert.False(lineEffect.activeSelf);
        EngineLoop.Step();
        Assert.True(lineEffect.activeSelf);
        vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECTCLOSE, GameDefine.E_EffectType.E_BulletLine);
        EngineLoop.RunFrames(3);
        Assert.False(lineEffect.activeSelf);
    }
}
