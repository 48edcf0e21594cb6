using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// A guide step on screen (GuideEffectManager, driven by its guide.txt row): step 1 greys the screen, lifts its button
// (fireButton) into the guide with the tapping hand 80 above it, shows its words on the small board at (0, 200), and
// after half a second pauses the game and lets a tap finish the step; the button then goes back where it was. Step 2
// shows its system tip with the step's words and leaves its button (crouchButton) in place.
public class GuideEffectTests
{
    static GameObject Guide(GameObject root)
    {
        const string g = "guideCanvas/guideSystem/";
        Build(root, g + "greyShade", g + "hand/handImage", g + "hand/uief_dianji_2D", g + "guideTips/systemBoard/boardText:Text",
            g + "normalSmallBoard/boardText:Text");
        root.transform.Find(g + "hand/handImage").gameObject.AddComponent<Animator>();
        return root.transform.Find("guideCanvas/guideSystem").gameObject;
    }

    [Fact]
    public void StepOneLiftsItsButtonAndATapFinishesItAfterThePause()
    {
        EngineLoop.Reset();
        typeof(PauseGameManager).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Time.timeScale = 1f;
        int oldStep = GuideManager.Instance().GetCurrentID();
        int oldMax = GuideManager.m_maxStep;
        GuideManager.m_maxStep = 3;
        GuideManager.Instance().SetCurrentID(1);
        GuideManager.is_guideing = true;
        var finished = new List<int>();
        vp_GlobalCallback<int> finish = id => finished.Add(id);
        vp_GlobalEvent<int>.Register("GUIDE_FINISH", finish);
        try
        {
            EngineLoop.RunFrames(3);
            GameObject menu = new GameObject("MenuBar");
            new GameObject("first").transform.SetParent(menu.transform);
            GameObject button = new GameObject("fireButton");
            button.transform.SetParent(menu.transform);
            button.transform.localPosition = new Vector3(30f, 40f, 0f);
            GameObject go = Guide(new GameObject("GuideSystem"));
            foreach (string off in new[] { "greyShade", "hand", "normalSmallBoard" })
            {
                go.transform.Find(off).gameObject.SetActive(false);
            }
            GuideEffectManager guide = go.AddComponent<GuideEffectManager>();
            Assert.Equal(1, guide.GetCurrentID());

            guide.showGuide();
            Assert.True(Shown(guide, "greyShade"));
            Assert.Same(go.transform, button.transform.parent);
            Transform hand = go.transform.Find("hand");
            Assert.True(hand.gameObject.activeSelf);
            Assert.Equal(button.transform.localPosition + new Vector3(0f, 80f, 0f), hand.localPosition);
            Assert.False(hand.Find("handImage").GetComponent<Animator>().GetBool("isSlider"));
            Assert.True(hand.Find("uief_dianji_2D").gameObject.activeSelf);
            Assert.True(Shown(guide, "normalSmallBoard"));
            Assert.Equal(new Vector3(0f, 200f, 0f), go.transform.Find("normalSmallBoard").localPosition);
            Assert.Equal("点这里开火，消灭敌人", Text(guide, "normalSmallBoard/boardText"));
            Assert.Equal(1f, Time.timeScale);

            guide.OnPointerClick(null);
            Assert.Empty(finished);
            EngineLoop.RunFrames(60);
            Assert.Equal(0f, Time.timeScale);
            guide.OnPointerClick(null);
            Assert.Equal(1, Assert.Single(finished));

            guide.HighlightButtonBack();
            Assert.Same(menu.transform, button.transform.parent);
            Assert.Equal(1, button.transform.GetSiblingIndex());
            Assert.Equal(new Vector3(30f, 40f, 0f), button.transform.localPosition);
            guide.backGuidePause();
            Assert.Equal(1f, Time.timeScale);

            GuideManager.Instance().SetCurrentID(2);
            GameObject second = Guide(new GameObject("GuideSystem2"));
            second.transform.Find("guideTips/systemBoard").gameObject.SetActive(false);
            GuideEffectManager tip = second.AddComponent<GuideEffectManager>();
            GameObject crouch = new GameObject("crouchButton");
            tip.showGuide();
            Assert.Null(crouch.transform.parent);
            Assert.True(Shown(tip, "guideTips/systemBoard"));
            Assert.Equal("敌人扔来手雷，点下蹲躲开", Text(tip, "guideTips/systemBoard/boardText"));
        }
        finally
        {
            vp_GlobalEvent<int>.Unregister("GUIDE_FINISH", finish);
            GuideManager.Instance().SetCurrentID(oldStep);
            GuideManager.m_maxStep = oldMax;
            GuideManager.is_guideing = false;
        }
    }
}
