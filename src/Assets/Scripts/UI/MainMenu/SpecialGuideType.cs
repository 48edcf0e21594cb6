//引导表 specialType 列的特殊逻辑（同 GuideConst.specialType_*）
public enum SpecialGuideType
{
    SpecialType11 = 11,     //显示免费一次（武器升星）
    Point = 12,             //打开暂停窗口
}
