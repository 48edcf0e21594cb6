/*
 * Holds one inventory entry: a fixed item id, a count kept in an anti-cheat ObscuredInt, and a
 * controller GameObject set separately through setControl.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemMember
{
    private int m_ID;
    private ObscuredInt m_num = 0;

    //临时变量,用于临时保存对应背包里面物品的控制脚本
    private GameObject m_objControl;


    public ItemMember(int id, int sNum)
    {
        m_ID = id;
        m_num = sNum;
    }

    public void levelUp()
    {

    }

    public void addNum(int addNum)
    {
        // No bounds check, so a negative addNum lowers the count, possibly below zero.
        m_num += addNum;
    }

    public void setNum(int num) {
        m_num = num;
    }

    public int getId()
    {
        return m_ID;
    }

    public int getNum()
    {
        return m_num;
    }

    public void setControl(GameObject obj)
    {
        m_objControl = obj;
    }

    public GameObject getConrtol()
    {
        return m_objControl;
    }
}
