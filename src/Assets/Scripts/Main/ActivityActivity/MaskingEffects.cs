/*
 * Ensures this object has a Canvas that overrides sorting with order 2, drawing it above canvases
 * with lower orders.
 */
using UnityEngine;

public class MaskingEffects : MonoBehaviour {
	// Use this for initialization
	void Start () {

		Canvas c = GetComponent<Canvas>();
		if(c == null)
		{
			c = gameObject.AddComponent<Canvas>();
		}
		if(c)
		{
			c.overrideSorting = true;
			c.sortingOrder = 2;
		}
	}
	
}
