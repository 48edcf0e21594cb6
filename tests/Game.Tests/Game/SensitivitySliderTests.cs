using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The pause board's camera sensitivity (PauseSliderManager, its value shown by ShowProgressText): the slider opens at
// the saved touch sensitivity / 100; its + and - buttons move it by 0.01 and set the camera root's move speed
// (value x 100), which saves the new sensitivity.
public class SensitivitySliderTests
{
    [Fact]
    public void SliderStartsAtTheSavedSensitivityAndItsButtonsSetTheCameraSpeed()
    {
        EngineLoop.Reset();
        int saved = PlayerDataManager.GetInstance().P_playerinfo.m_TouchSen;
        PlayerDataManager.GetInstance().P_playerinfo.m_TouchSen = 40;
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<FPSCameraController>();
        CameraRootController root = new GameObject("CameraRoot").AddComponent<CameraRootController>();
        GameObject sliderGo = new GameObject("Slider");
        Slider slider = sliderGo.AddComponent<Slider>();
        Text shown = new GameObject("value").AddComponent<Text>();
        ShowProgressText progress = shown.gameObject.AddComponent<ShowProgressText>();
        slider.onValueChanged.AddListener(progress.SetProgressText);
        PauseSliderManager sensitivity = sliderGo.AddComponent<PauseSliderManager>();
        EngineLoop.RunFrames(1);
        Assert.Equal(0.4f, slider.value, 3);
        Assert.Equal("40", shown.text);

        sensitivity.AddButtonPress();
        Assert.Equal(0.41f, slider.value, 3);
        Assert.Equal(41f, root.CameraMoveSpeed, 3);
        Assert.Equal(41, (int)PlayerDataManager.GetInstance().P_playerinfo.m_TouchSen);
        sensitivity.MinButtonPress();
        sensitivity.MinButtonPress();
        Assert.Equal(39f, root.CameraMoveSpeed, 3);
        Assert.Equal("39", shown.text);
        PlayerDataManager.GetInstance().P_playerinfo.m_TouchSen = saved;
    }
}
