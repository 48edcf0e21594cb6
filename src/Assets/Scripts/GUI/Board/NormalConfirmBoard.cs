/*
 * Prompt that opens the shop through MainFunc.GotoNewShop(1) when confirmed, first sending
 * DIRECTORYBACK if the current level is a story level. Either button destroys the board
 * immediately.
 */
using UnityEngine.UI;
using UnityEngine;

public class NormalConfirmBoard : MonoBehaviour
{
	private Text m_text;
	private Button m_confirmButton;
	private Button m_cancelButton;
    private int m_id=0;
	private void Awake()
	{
		m_text = transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>();
		m_confirmButton = transform.Find("CurUi/PanelBg/shopSuccess/Comfrim").GetComponent<Button>();
		m_cancelButton = transform.Find("CurUi/PanelBg/shopSuccess/Cancel").GetComponent<Button>();
	}

	private void OnEnable()
	{
		m_confirmButton.onClick.AddListener(() =>
        {
            if(GlobalLevelData.Instance.IsStory()) {
                vp_GlobalEvent.Send(RsetScene.DIRECTORYBACK);
            }
           
            MainFunc.GotoNewShop(1);
			DestroyImmediate(gameObject);
		});
        m_cancelButton.onClick.AddListener(() => { DestroyImmediate(gameObject); });
	}

	private void OnDisable()
	{
		m_confirmButton.onClick.RemoveAllListeners();
		m_cancelButton.onClick.RemoveAllListeners();
	}

	/// <summary>
	/// Sets only the message; the confirm action is fixed, unlike CustomConfirmBoard, which also
	/// takes an id.
	/// </summary>
	public void GetData(string _des)
	{
		m_text.text = _des;
	}
}
