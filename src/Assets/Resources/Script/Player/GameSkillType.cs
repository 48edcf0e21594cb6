namespace Movie.Skill
{
    // Passive buff kinds of drones and pupils (uac.uac_skill_reactive, uac_pupils.pupils_type)
    public enum GameSkillType
    {
        None = 0,
        BloodAdd = 1,
        DamageAdd = 2,
        HeadAdd = 3,
        DefenseAdd = 4,
        CirticalAdd = 5
    }
}
