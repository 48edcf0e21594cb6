//关卡内获得物品的来源，值即 DataReportManager.EN_ITEMSOURCE 的统计来源
public enum EN_AddObjectType
{
    E_KillEnemy = 9,    //ITEM_ENEMYFALL 战斗掉落
    E_FinishLevel = 21, //ITEM_STARS 关卡结算
}
