public class GuideDefine
{
    /// <summary>
    /// GUIDE_FINISH事件带的引导完成条件
    /// </summary>
    public enum GuideOption
    {
        BigSkill_ButtonClick = 205
    }
}
