/*
 * Shows a message window whose buttons and texts are found by child path at Awake and filled in
 * through SetDialog. Clicking close, confirm or cancel hides the whole game object. SetDialog sets
 * the message, shows the title only when it is not empty, toggles the close button and picks which
 * of confirm and cancel appear.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using pvp;
using CodeStage.AntiCheat.ObscuredTypes;

public class WindowOnlyMsg : MonoBehaviour {

    private Button m_closebtn;
    private Button m_comfirmbtn;
    private Button m_cancelbtn;

    private Text m_title;
    private Text m_dialog;
    private bool isUsedComfirm = false;
    private bool isUseX = false;
    private UnityEngine.Events.UnityAction m_confirmAction;
    void Awake()
    {

        // These paths must match the prefab's hierarchy: if a child is renamed, Find returns null
        // and the GetComponent call throws.
        m_closebtn = transform.Find("Root/PanelBg/bg/Close").GetComponent<Button>();

        m_comfirmbtn = transform.Find("Root/PanelBg/bg/Comfrim").GetComponent<Button>();
        m_cancelbtn = transform.Find("Root/PanelBg/bg/Cancel").GetComponent<Button>();

        m_title = transform.Find("Root/PanelBg/bg/contenttitle/Text").GetComponent<Text>();
        m_dialog = transform.Find("Root/PanelBg/bg/buySuccessText").GetComponent<Text>();
    }

    void OnEnable()
    {

        m_closebtn.onClick.AddListener(delegate () {
            this.gameObject.SetActive(false);
        });
        // Any callback added by SetDialog runs alongside this hide listener on the same click.
        m_comfirmbtn.onClick.AddListener(delegate () {
            this.gameObject.SetActive(false);
        });
        m_cancelbtn.onClick.AddListener(delegate () {
            this.gameObject.SetActive(false);
        });
    }

    void OnDisable()
    {
    }

    public void SetDialog(string msg,string title="",bool isUsex=true,bool isuseC=false,UnityEngine.Events.UnityAction ac=null)
    {
        m_dialog.text = msg;
        if (!string.IsNullOrEmpty(title))
        {
            m_title.text = title;
            m_title.gameObject.SetActive(true);

        }
        else
        {
            m_title.gameObject.SetActive(false);
        }
        if (!isUsex)
        {
            m_closebtn.gameObject.SetActive(false);
        }
        else
        {
            m_closebtn.gameObject.SetActive(true);
        }
        // Drops the callback from the previous SetDialog call so only the newest one runs on
        // confirm.
        if (m_confirmAction != null)
        {
            m_comfirmbtn.onClick.RemoveListener(m_confirmAction);
            m_confirmAction = null;
        }
        // With isuseC true and a callback, both buttons show; with isuseC true and no callback,
        // only confirm shows and it just closes; otherwise both are hidden.
        if (isuseC && ac != null)
        {
            m_comfirmbtn.gameObject.SetActive(true);
            m_cancelbtn.gameObject.SetActive(true);
            m_confirmAction = ac;
            m_comfirmbtn.onClick.AddListener(ac);
        }
        else if(isuseC)
        {
            m_comfirmbtn.gameObject.SetActive(true);
            m_cancelbtn.gameObject.SetActive(false);
        }
        else
        {
            m_comfirmbtn.gameObject.SetActive(false);
            m_cancelbtn.gameObject.SetActive(false);
        }
    }	
}
