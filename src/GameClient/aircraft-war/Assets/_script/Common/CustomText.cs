/*
 * Fills text with the string for m_TextID in the current game language when the object starts.
 */
using UnityEngine;

/// <summary>
/// Start also runs in the editor, so the text shows there too.
/// </summary>
[ExecuteInEditMode]
public class CustomText : MonoBehaviour {
    public string m_TextID = "0";
	public string text = string.Empty;
	
	// Use this for initialization
	void Start () {
		UpdateContent();	
	}
	
    public void UpdateContent()
    {
        text = MultiLanguage.Instance().getById(m_TextID, GameDefine.GamelanDir[GameDefine.GAME_LANGUAGE]);
        if (text.Equals("-1"))
        {
           return;
        }
    }
}
