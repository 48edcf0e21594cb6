using UnityEngine;
using UnityEngine.UI;

public class TurnTableItem : MonoBehaviour
{
    public GameObject hint;
    private GameObject m_selectGo;
    private Text m_nameText;

    public TurnTableData Data { get; private set; }

    void Awake()
    {
        hint = transform.Find("Hint").gameObject;
        m_selectGo = transform.Find("Select").gameObject;
        m_nameText = transform.Find("Text").GetComponent<Text>();
    }

    public void UpdateItem(TurnTableData data)
    {
        Data = data;
        m_nameText.text = data.NickName;
        CancelSelect();
    }

    public void Select()
    {
        m_selectGo.SetActive(true);
    }

    public void CancelSelect()
    {
        m_selectGo.SetActive(false);
    }
}
