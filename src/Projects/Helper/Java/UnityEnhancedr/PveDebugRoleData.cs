/*
 * Shows one RobotData's stats as labelled text on child UI Text elements. zAwake must be called
 * first to look up the child labels by name. RefreshData then rewrites the name, stat and count
 * labels from the given role.
 */
using UnityEngine;
using UnityEngine.UI;

public class PveDebugRoleData : MonoBehaviour
{

    private Text m_nameT;

    private Text m_bloodT;

    private Text m_attackT;

    private Text m_defendT;

    private Text m_killT;

    private Text m_deadT;

    private Text m_grenadeCountT;

    private Text m_rpgCountT;

    private Text m_scoreT;

    // Use this for initialization
    public void zAwake()
    {
        // zAwake is not a Unity message, so a caller has to invoke it. Find returns null for a
        // missing child, and the GetComponent call on that null then throws.
        Transform temp = this.transform;
        m_nameT = temp.Find("name").GetComponent(typeof(Text)) as Text;
        m_bloodT = temp.Find("blood").GetComponent <Text>();
        m_attackT = temp.Find("attack").GetComponent<Text>();
        m_defendT = temp.Find("defend").GetComponent<Text>();
        m_killT = temp.Find("kill").GetComponent<Text>();
        m_deadT = temp.Find("dead").GetComponent<Text>();
        m_grenadeCountT = temp.Find("grenadeCount").GetComponent<Text>();
        m_rpgCountT = temp.Find("rpgCount").GetComponent<Text>();
    }

    public void RefreshData(RobotData _role)
    {

        RefreshText(_role);
    }


    private void RefreshText(RobotData _role)
    {
        m_nameT.text = "姓名：" + _role.m_name;
        // The double cast truncates toward zero, so a blood of 99.7 shows as 99.
        m_bloodT.text = "血量：" + (int)(float)_role.m_blood;
        m_attackT.text = "攻击：" + (int)(float)_role.m_attack;
        m_defendT.text = "防御：" + (int)(float)_role.m_defend;
        m_killT.text = "击杀：" + _role.m_kill;
        m_deadT.text = "死亡：" + _role.m_dead;
        m_grenadeCountT.text = "手雷数：" + _role.m_grenadeCount;
        m_rpgCountT.text = "RPG数：" + _role.m_rpgCount;
    }
}
