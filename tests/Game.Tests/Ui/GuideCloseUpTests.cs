using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameDefine;

// The guide's close-up (ActionCloseUpGuide with CloseUpManagerNew): the player is made invulnerable, the game UI is
// hidden and the close-up camera, raised 2 above the player and aimed at the target, zooms from 60 to 15 in 0.5 s and
// shows the guide's words; 1.5 s later it zooms back, and at 60 the play state and the game UI return and
// the guide is told "CloseUpOver".
public class GuideCloseUpTests
{
    [Fact]
    public void CloseUpZoomsInShowsTheWordsAndHandsBack()
    {
        EngineLoop.Reset();
        GuideSystem guide = GuideSystem.Instance();
        GuideAction before = guide.guideAction;
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.m_gameState = E_GameState.E_GamePlay;
        string told = null;
        vp_GlobalCallback<string, string> onGuide = (name, arg) => told = name;
        vp_GlobalEvent<string, string>.Register("GuideSystemEventName", onGuide);
        try
        {
            ActionCloseUpGuide action = new ActionCloseUpGuide { guide_word = "小心前方的敌人" };
            guide.guideAction = new GuideAction { ShowType = "CloseUp", actionUI = action };
            new GameObject("Player").transform.position = new Vector3(1, 2, 3);
            GameObject sceneUI = new GameObject("sceneUI");
            new GameObject("crouchButton").AddComponent<CrouchButtonPress>();
            GameObject target = new GameObject("closeUpTarget");
            target.transform.position = new Vector3(1, 4, 13);
            GameObject closeUp = UiKit.Build(new GameObject("closeUp"), "closeUpCanvas/closeUpText:Text");
            Scenes.Child(closeUp, "Camera").AddComponent<Camera>();
            closeUp.transform.Find("closeUpCanvas/closeUpText").gameObject.SetActive(false);
            CloseUpManagerNew manager = closeUp.AddComponent<CloseUpManagerNew>();
            Camera camera = closeUp.transform.Find("Camera").GetComponent<Camera>();

            action.setPlayerGod();
            manager.StartCloseUp(target.transform);
            Assert.Equal(E_GameState.E_God, player.m_gameState);
            Assert.Equal(new Vector3(1, 4, 3), closeUp.transform.position);
            Assert.False(sceneUI.activeSelf);
            Assert.Equal(0.8f, Time.timeScale);

            EngineLoop.RunFrames(25);
            Assert.Equal(15f, camera.fieldOfView);
            Assert.True(UiKit.Shown(manager, "closeUpCanvas/closeUpText"));
            Assert.Equal("小心前方的敌人", UiKit.Text(manager, "closeUpCanvas/closeUpText"));
            Assert.Null(told);

            EngineLoop.RunFrames(120);
            Assert.Equal(60f, camera.fieldOfView);
            Assert.False(UiKit.Shown(manager, "closeUpCanvas/closeUpText"));
            Assert.True(sceneUI.activeSelf);
            Assert.Equal(E_GameState.E_GamePlay, player.m_gameState);
            Assert.Equal("CloseUpOver", told);
        }
        finally
        {
            vp_GlobalEvent<string, string>.Unregister("GuideSystemEventName", onGuide);
            guide.guideAction = before;
            Time.timeScale = 1f;
        }
    }
}
