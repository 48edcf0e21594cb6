using UnityEngine;
using pvp;

//PVP 界面里的基地面板：收下服务器的玩家状态
public class PVP_BaseUI : MonoBehaviour
{
    public void Init(GetPlayerStateRes res)
    {
        BaseManager.Instance.PlayerInfo = res.player;
    }
}
