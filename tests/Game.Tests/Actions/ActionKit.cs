using UnityEngine;

// The player of a battle scene as the prefab joins it: "Player" (nav agent, root controller), the main camera, and
// "Police" carrying the animator, PlayerData, RoleController and the ActionManager of role 11 with its hands and gun.
public static class ActionKit
{
    public const int Role = 11;

    public static ActionManager Police(out Animator animator, out RoleController role)
    {
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        PlayerDataManager players = PlayerDataManager.GetInstance();
        players.m_IsGameOver = false;
        SaveManager.Instance.SaveRole(301);
        GameDefine.P_WeaponData[] saved = players.P_weaponData;
        players.P_weaponData = new GameDefine.P_WeaponData[3];
        Time.timeScale = 1f;
        new GameObject("joyStickControl").AddComponent<BattleUIManager>();
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Scenes.Child(camera, "muzzle").AddComponent<MuzzleFlashOwer>();
        camera.AddComponent<FPSCameraController>();
        camera.AddComponent<Shoot>();
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        player.AddComponent<NavMeshAgent>();
        Scenes.Child(player, "CameraRoot");
        Scenes.Child(player, "PUBGBOX");
        Scenes.Child(player, "PUBGCamera");
        player.AddComponent<PlayerRootController>();
        GameObject police = new GameObject("Police");
        police.SetActive(false);
        animator = police.AddComponent<Animator>();
        ActionManager manager = BattleKit.Role(police);
        role = police.GetComponent<RoleController>();
        police.SetActive(true);
        players.P_weaponData = saved;
        player.SetActive(true);
        return manager;
    }

    public static void Send(GameDefine.ActionEvent e, int frames = 1)
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, e, Role);
        EngineLoop.RunFrames(frames);
    }

    public static bool Playing(Animator animator, string state)
    {
        return animator.GetCurrentAnimatorStateInfo(0).IsName(state);
    }
}
