/// <summary>
/// Plain record of one rank or battle row: the opponent's id and name, power and score, and battle
/// result and revenge flags.
/// </summary>
public class BaseRankData
{
    public int         m_otheruid;
    public string      m_name;
    public int         m_combatPower;
    public int         m_playerScore;
    public int         m_attack;     //是否进攻
    public int         m_win;
    public int         m_revengeBattle;
    public int         m_revenged;
    public int         m_battleID;
}
