/*
 * Holds an item id and a count for the shop.
 */
using UnityEngine;

public class SGood
{
	public int m_id;
	public int m_count;

    public SGood()
    {
    }
}
