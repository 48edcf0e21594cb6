using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scan HUD of an escape-target level: the kill counter shows the escapers killed out of those of the level
// (ENEMY_TYPE_COUNT of type 9) and counts each death; scanning fills the progress bar over 2 s, and a scanned
// enemy shows "target" or "not target" instead.
public class ScanEnemyUiTests
{
    [Fact]
    public void KillCounterAndScanProgress()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        int escapers = 3;
        vp_GlobalCallbackReturn<int, int> count = type => type == 9 ? escapers : 0;
        vp_GlobalEventReturn<int, int>.Register(EventName.ENEMY_TYPE_COUNT, count);
        try
        {
            GameObject go = new GameObject("ScanUI");
            Image bar = Scenes.Child(go, "Scaning/progressBar").AddComponent<Image>();
            bar.rectTransform.sizeDelta = new Vector2(200f, 20f);
            foreach (string p in new[] { "NotTarget", "Target", "EscapeWarning" }) Scenes.Child(go, p);
            Text kills = Scenes.Child(go, "TargetKillNum/TextKillNum").AddComponent<Text>();
            var scan = go.AddComponent<ScanEnemyUI>();
            EngineLoop.Step();
            Assert.Same(go.transform, vp_GlobalEventReturn<Transform>.Send(EventName.SCANENEMYTYPE));
            Assert.Equal("0/3", kills.text);
            Assert.False(go.transform.Find("TargetKillNum").gameObject.activeSelf);
            Assert.False(go.transform.Find("Scaning").gameObject.activeSelf);

            escapers = 2;
            vp_GlobalEvent<EnemyModel>.Send(EventName.ENEMYDEAD, null);
            Assert.Equal("1/3", kills.text);

            scan.ShowScanUI(ScanEnemyUI.EnemyType.T_Scaning);
            Assert.True(go.transform.Find("Scaning").gameObject.activeSelf);
            EngineLoop.RunFrames(30);
            Assert.InRange(bar.rectTransform.sizeDelta.x, 90f, 110f);
            EngineLoop.RunFrames(40);
            Assert.Equal(200f, bar.rectTransform.sizeDelta.x);

            scan.ShowScanUI(ScanEnemyUI.EnemyType.T_Target);
            Assert.False(go.transform.Find("Scaning").gameObject.activeSelf);
            Assert.True(go.transform.Find("Target").gameObject.activeSelf);
            scan.ShowScanUI(ScanEnemyUI.EnemyType.T_NotTarget);
            Assert.True(go.transform.Find("NotTarget").gameObject.activeSelf);
            Assert.False(go.transform.Find("Target").gameObject.activeSelf);
        }
        finally
        {
            vp_GlobalEventReturn<int, int>.Unregister(EventName.ENEMY_TYPE_COUNT, count);
        }
    }
}
