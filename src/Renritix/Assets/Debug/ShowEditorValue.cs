/*
 * Shows the debug unit matching this object's name in its Text.
 */
using UnityEngine;

public class ShowEditorValue : MonoBehaviour
{
	void Start () 
    {
        GetComponent<UnityEngine.UI.Text>().text = DebugUIManager.GetEditorDefaultInfo(this.transform.name);
	}
}
