//SaveManager.ModeGroup 里的模式 ID
public enum EN_MODE
{
    PE_STORY = 1,
}
