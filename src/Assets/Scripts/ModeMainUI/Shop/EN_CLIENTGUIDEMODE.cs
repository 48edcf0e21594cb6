//新手引导的特殊类型（guide_manager 表 specialType 列，GuideSystem.getSpecialType）
public static class EN_CLIENTGUIDEMODE
{
    public const int MAIN_CHOOSE_DOUBLE_NEW_WEAPON1 = 21;
}
