/*
 * Keeps a single shared store of spawned decals and decal effects in two first-in-first-out lists,
 * each capped at five. Adding past the cap removes the oldest through the resource loader.
 * RemoveAllEffect releases every object still alive but keeps the lists, while Clear empties the
 * lists without releasing anything, so RemoveAllEffect should run before Clear.
 */
using UnityEngine;
using System.Collections.Generic;



public sealed class DecalManager
{
	
	
	List<GameObject> m_Decals=new List<GameObject>();
	List<GameObject> m_DecalsEffect=new List<GameObject>();
	float m_MaxDecals=5;
	float m_MaxDecalsEff=5;
	
	
	private DecalManager(){ }
    private static readonly DecalManager m_instance = new DecalManager();
    public static DecalManager Instance {
		get {
			return  m_instance ;
		}
	}

 
	
	public void Add(GameObject decal)
	{
		// A duplicate is skipped, but the cap check still runs.
		if(!m_Decals.Contains(decal))
		{
		  m_Decals.Add(decal);
		}
	
		//delete
	  if(m_Decals.Count>m_MaxDecals)
	  {
			
			GameObject go =m_Decals[0];
			m_Decals.Remove(go);
            ResoucesLoading.Instance.Remove(go.transform);
	  }
	}
	
	
	public void AddEffect(GameObject eff)
	{
		
		if(!m_DecalsEffect.Contains(eff))
		{
			m_DecalsEffect.Add(eff);
		}
		
		//delete
		if(m_DecalsEffect.Count>m_MaxDecalsEff)
		{
			
			GameObject go =m_DecalsEffect[0];
				m_DecalsEffect.Remove(go);
            ResoucesLoading.Instance.Remove(go.transform);
		}
	}
	
	
	public void RemoveAllEffect()
	{
		
		for (int i=0;i<m_Decals.Count;i++)
		{
			// Unity's null check skips objects that were already destroyed.
			if(m_Decals[i])
			{
                ResoucesLoading.Instance.Remove(m_Decals[i].transform);
			}
		}
		
		for (int i=0;i<m_DecalsEffect.Count;i++)
		{
			if(m_DecalsEffect[i])
			{
                ResoucesLoading.Instance.Remove(m_DecalsEffect[i].transform);
			}
		}
	}
	
	public void Clear()
	{
		m_Decals.Clear();
	    m_DecalsEffect.Clear();
	}



}
