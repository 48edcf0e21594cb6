/*
 * Creates a single ItemDataManager eagerly when the type initialises and hands it out through
 * Instance.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemDataManager
{

    private static ItemDataManager m_instance = new ItemDataManager();

    public static ItemDataManager Instance
    {
        get
        {
            return m_instance;
        }
    }
}
