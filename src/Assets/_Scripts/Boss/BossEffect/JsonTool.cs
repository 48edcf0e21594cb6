public class JsonTool
{
    // Boss skill kinds of the boss_skill table ("skill_type"), as AcZombieBomb reads them
    public enum OrderBattle
    {
        ZombieBomb = 13,
        DogPoison = 26
    }
}
