public partial class ItemUseData
{
    // Kinds of the thrown or exploding items (the item_use table's "item_type"); Explosion picks its effect by them.
    public static class ItemType
    {
        public const int Bomb = 1;
        public const int RPG = 2;
        public const int MutilRPG = 3;
        public const int BigBomb = 4;
        public const int QuanPingYinBao = 5;
        public const int EnemyClearBomb = 7;
        public const int EscortRPG = 8;
        public const int Billboard = 10;
        public const int LuckFireworks = 11;
        public const int SmogBomb = 12;
        public const int ZombieBomb = 13;
        public const int ZombieExplosion = 14;
        public const int Magazine = 15;
    }
}
