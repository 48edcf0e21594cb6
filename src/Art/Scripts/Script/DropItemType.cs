// Ids of the drops a golden/pvp level counts (DropItemDataManger's real-item ids: 99999 gold, 8888 diamond)
public enum DropItemType
{
    KillTankTarget = 8888,
    KillSoldiersTarget = 99999,
}
