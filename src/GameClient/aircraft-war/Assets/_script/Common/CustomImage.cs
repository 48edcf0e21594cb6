/*
 * Looks up the image name for m_ImageID in the current game language whenever UpdateContent is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomImage : MonoBehaviour {
	private Image m_Image;
	public string m_ImageID = "0";
	public string m_ImageName = string.Empty;

	void Awake () {
	}

	void Start () {
	}
	
    public void UpdateContent()
    {
		m_ImageName = MutiImageLan.Instance().getById(m_ImageID,GameDefine.GamelanDir[GameDefine.GAME_LANGUAGE]);
        // A lookup result of "-1" returns early.
        if (m_ImageName.Equals("-1"))
        { 
           return;
        }
    }
}
