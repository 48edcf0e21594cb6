public partial class WeaponData
{
    // wpn_type values of wpnConfig past the three gun kinds (1 carbine, 2 sniper, 3 autocannon)
    public static class E_Weapon
    {
        public const int RPG = 4;
        public const int Laser = 5;
    }
}
