/*
 * Closes the network-reconnect popup by removing its parent through PopUiManager, then plays the
 * button click sound.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 网络重连界面
/// </summary>
public class NetErrorBoard : MonoBehaviour {

    public NetErrorBoard()
    {

    }

    /// <summary>
    /// 销毁自身
    /// </summary>
    public void RemoveSelf()
    {
        PopUiManager.GetInstance().RemovePopUI(this.transform.parent.gameObject);
        AudioMusicManager.PlayEffectByID("UI_button");
    }
}
