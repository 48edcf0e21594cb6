/*
 * One row in a list of levels that lead to an item. setlevelId must be called first: it finds the
 * child widgets, then fills the row from the level table and the saved level status. The Go button
 * enters the level only if that status was not locked. The row destroys its own GameObject when
 * disabled, so rows do not survive the list being hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using static NewYearsMag;

public class ItemSingleGet : MonoBehaviour
{

    private int m_levelId;

    private Button m_imgGoGet;

    private Text m_txtlevelType;
    private Text m_txtlevel;

    private Text m_typeText;


    private bool m_bCanGo;

    void Start()
    {
    }

    public void setlevelId(int id)
    {
        m_levelId = id;
        m_imgGoGet = transform.Find("ButtonGet").GetComponent<Button>();

        m_txtlevelType = transform.Find("TextGetLevelType").GetComponent<Text>();
        m_txtlevel = transform.Find("TextGetLevel").GetComponent<Text>();
        m_typeText = transform.Find("TypeText").GetComponent<Text>();

        updateShow();
    }

    private void updateShow()
    {
        m_txtlevelType.text = string.Empty;
        // The row title is the name column of the adventure level that GlobalLevelData maps
        // m_levelId to.
        m_txtlevel.text = level.Instance().getById(GlobalLevelData.GetAdventrureLevelId(m_levelId), "name");
        m_imgGoGet.image.sprite = IconManager.Instance.GetSpriteByImgName("text_item7");
        m_imgGoGet.image.SetNativeSize();
        // Ids above 40 get the red tag, and all other ids get the green tag.
        if (m_levelId > 40)
        {
            m_typeText.text = "<color=#ff0000>[困难]</color>";
        }
        else
        {
            m_typeText.text = "<color=#00ff00>[普通]</color>";
        }
        int status = SaveManager.Instance.loadLevelStatusForLevel(m_levelId);
        // Any saved status other than locked swaps the button sprite and sets m_bCanGo. Otherwise
        // m_bCanGo keeps its default of false, and goLevel does nothing.
        if (status != GameDefine.EN_LevelStatus.EN_Locking.GetHashCode())
        {
            m_imgGoGet.image.sprite = IconManager.Instance.GetSpriteByImgName("text_item5");
            m_bCanGo = true;
        }
    }

    public void goLevel()
    {
        if (m_bCanGo)
        {
            MainFunc.gotoLevel(m_levelId);
        }
    }

    void OnDisable()
    {
        Destroy(gameObject);
    }
}
