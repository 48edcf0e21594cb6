/*
 * Nickname dialog. The placeholder shows the saved network name or a generated one. Commit takes
 * the typed text, or falls back to the placeholder, and SignName sends it to the server with the
 * player's uid. On status 0 the reply handler saves the name, broadcasts PLAYERDATACHANGE and
 * closes. Status 1 keeps the dialog open with a sensitive-word message. Any other status, or an
 * unreadable reply, shows a network error and closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Network;
using pvp;

public class NikeNameBoard : MonoBehaviour
{
    private GameObject changeNameGo;
    private UnityEngine.GameObject tipGo;
    private Button m_closeButton;
    private Button m_commitButton;
    private Button m_randomNameButton;
    private InputField inputField;
    private Text m_showText;
    private Text inputText;

    private string nikename   = string.Empty;
    /// <summary>
    /// Name last sent to the server. OnUpdateName saves this value rather than anything in the
    /// reply, so it must be set before UpdateName is called.
    /// </summary>
    private string m_name = string.Empty;

    private void Awake()
    {
        changeNameGo    = transform.Find("PanelBg/shopSuccess").gameObject;
        tipGo           = transform.Find("PanelBg/CostDiamondTip").gameObject;
        tipGo.SetActive(false);
        // Text child of the InputField, which Commit reads to get what the player typed.
        inputText = transform.Find("PanelBg/shopSuccess/InputField/Text").GetComponent<Text>();
        m_closeButton   = transform.Find("PanelBg/shopSuccess/close").GetComponent<Button>();
        m_commitButton  = transform.Find("PanelBg/shopSuccess/cdBut").GetComponent<Button>();
        m_randomNameButton = transform.Find("PanelBg/shopSuccess/randomName").GetComponent<Button>();
       
        m_showText = transform.Find("PanelBg/shopSuccess/InputField/Placeholder").GetComponent<Text>();
        inputField = transform.Find("PanelBg/shopSuccess/InputField").GetComponent<InputField>();
        
    }

    private void OnEnable()
    {
        m_closeButton.onClick.AddListener(Close);
        m_commitButton.onClick.AddListener(Commit);
        m_randomNameButton.onClick.AddListener(RandomName);
        if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {
            m_showText.text = RankManager.Instance.ComposeName().ToString();
        }
        else
        {
            m_showText.text = SaveManager.Instance.GetPlayerNetName();
        }
       
    }

    private void OnDisable()
    {
        m_closeButton.onClick.RemoveAllListeners();
        m_commitButton.onClick.RemoveAllListeners();
        m_randomNameButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Destroys the parent immediately, so the whole dialog around this board goes at once.
    /// </summary>
    public void Close() { DestroyImmediate(transform.parent.gameObject); }

    public void UpdateName(string _name)
    {
        uint _cmd = 100002u;
        pvp.UpdateNameReq _req = new pvp.UpdateNameReq();
        _req.uid = SaveManager.Instance.GetUID();
        _req.name = _name;
        // OnUpdateName receives the reply to command 100002.
        HttpUtility.Instance.HttpRequest(3, false, true, _cmd, _req, OnUpdateName);
    }

    public  void OnUpdateName(uint cmd, byte[] content)
    {
        pvp.UpdateNameRes _res = PackCodec.Deserialize<pvp.UpdateNameRes>(content);
        if (_res != null && _res.status == 0)
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "提交成功！",false,0);
            SaveManager.Instance.SavePlayerNetName(m_name);
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
            Close();
        }
        else if(_res != null && _res.status==1)
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "含有敏感词！",false,0);
        }
        else
        {
            // A reply that cannot be read is reported as -2.
            PopUiManager.GetInstance().ShowNetError(_res == null ? -2 : _res.status);
            Close();
        }
    }
    public void Commit()
    {
        string _name = string.Empty;
        // Typed text wins over the placeholder. Whitespace-only input such as "   " is not empty
        // here, but it trims to "" and so gets the enter-a-nickname prompt.
        if (!string.IsNullOrEmpty(inputText.text))
        {
            _name = inputText.text;
        }
        else
        {
            _name = m_showText.text;
        }
     
        SignName(_name.Trim());
    }


    public void SignName(string name)
    {
        nikename = name;
        if (string.IsNullOrEmpty(nikename))
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "请输入游戏昵称",false,0);
        }
        else
        {
            m_name = nikename;
            UpdateName(nikename);
        }
    }

    public void RandomName()
    {
            // Only the placeholder changes, so a name the player has typed still takes precedence
            // on Commit.
            m_showText.text = RankManager.Instance.ComposeName().ToString();
        
    }
}
