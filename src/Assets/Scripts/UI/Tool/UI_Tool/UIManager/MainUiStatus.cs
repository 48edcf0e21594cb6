//主界面引导的开始/完成条件（GUIDE_START / GUIDE_FINISH 事件所带的值）
public enum MainUiStatus
{
    NONE = 0,               //无
    CLICK_LEVEL = 2,        //点击关卡 level_1
}
