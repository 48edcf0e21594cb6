//引导表 button 列：高亮按钮的编号（见 GuideEffectManager.ReturnHighLightButton）
public enum GuideButtonType
{
    Continue3 = 43,         //resumeGame 继续游戏
    ReturnToLobby = 51,     //exitButtonFirst 返回大厅
}
