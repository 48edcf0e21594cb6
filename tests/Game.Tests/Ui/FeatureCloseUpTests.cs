using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The close-up of a target (a fortress, a boss): its camera zooms in from 60 to 15 degrees over 0.75 s, then hides
// the scene UI and shows the caption for the look time, zooms back out, restores the scene UI, reports the end and
// removes itself.
public class FeatureCloseUpTests
{
    [Fact]
    public void CloseUpZoomsInShowsTheCaptionAndZoomsBackOut()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        new GameObject("Player").transform.position = new Vector3(1f, 0f, 2f);
        GameObject sceneUI = new GameObject("sceneUI");
        GameObject target = new GameObject("fortress");
        target.transform.position = new Vector3(1f, 2f, 30f);
        GameObject go = new GameObject("Feature");
        Camera camera = Scenes.Child(go, "featureCamera").AddComponent<Camera>();
        camera.fieldOfView = 60f;
        Text caption = Scenes.Child(go, "featureCanvas/featureText").AddComponent<Text>();
        var feature = go.AddComponent<FeatureUI>();
        int middle = 0, over = 0;
        feature.m_actionMiddle = () => middle++;
        feature.m_actionOver = () => over++;

        feature.SetTarget(target.transform, 1f, "The fortress");
        Assert.Equal(new Vector3(1f, 2f, 2f), go.transform.position);
        Assert.Equal("The fortress", caption.text);
        Assert.False(caption.gameObject.activeSelf);
        EngineLoop.RunFrames(12);
        Assert.InRange(camera.fieldOfView, 16f, 59f);
        EngineLoop.RunFrames(12);
        Assert.Equal(15f, camera.fieldOfView);
        Assert.False(sceneUI.activeSelf);
        Assert.True(caption.gameObject.activeSelf);
        Assert.Equal(1, middle);

        EngineLoop.RunFrames(33);
        Assert.False(caption.gameObject.activeSelf);
        EngineLoop.RunFrames(30);
        Assert.True(sceneUI.activeSelf);
        Assert.Equal(1, over);
        Assert.True(go == null);
    }
}
