/*
 * Drives one cumulative-attendance reward button: on Start it reads its reward ID from the suffix
 * of its object name, looks up the required day count in the sign_in_total table and shows it as a
 * label. It then picks one of six sprites from the parent AttendanceAdd's accumulated day count
 * and claim status, keeping the pressed or normal variant that is currently shown. Clicks are
 * forwarded to the parent with this reward's ID.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AttendanceAddAward : MonoBehaviour,IPointerClickHandler
{
    public Sprite m_noGetAward;
    public Sprite m_unGetAward;
    public Sprite m_getAward;
    public Sprite m_noGetAwardPress;
    public Sprite m_unGetAwardPress;
    public Sprite m_getAwardPress;
    /// <summary>
    /// Looked up on the parent in Start, so the object must be a direct child of an AttendanceAdd
    /// before Start runs.
    /// </summary>
    AttendanceAdd m_awardAddScript;
    Vector3 m_normalScale = new Vector3(0.9f, 0.9f, 0.9f);
    Vector3 m_pressScale = new Vector3(1.1f, 1.1f, 1.1f);
    int m_awardID;
    int m_awardDay = 0;
    void Start()
    {
        m_awardAddScript = transform.parent.GetComponent<AttendanceAdd>();
        // The ID is the text after the last underscore of the object name, e.g. "award_3" gives 3;
        // a name without a numeric suffix makes int.Parse throw.
        string sBegin = transform.name.Substring(transform.name.LastIndexOf("_") + 1);
        m_awardID = int.Parse(sBegin);          //id

        m_awardDay = sign_in_total.Instance().getIntById(m_awardID.ToString(), "day");  //累计
        transform.Find("awardDayText").GetComponent<Text>().text = m_awardDay.ToString() + "天";
        refreshAwardStatus();

        
    }

    public void SetSpriteScale(Sprite _orgSprite, Sprite _tarSprite, float _scale)
    {
        _tarSprite = Sprite.Create(_orgSprite.texture, new Rect(_orgSprite.rect.x, _orgSprite.rect.y, _orgSprite.rect.width * _scale, _orgSprite.rect.height * _scale), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Picks the sprite by priority: if the required day count is above the parent's accumulated
    /// days it uses the m_noGetAward pair, else the m_getAward pair when GetAwardStatus is true,
    /// else the m_unGetAward pair.
    /// </summary>
    public void refreshAwardStatus()
    {
        Image myAward = GetComponent<Image>();
        bool isPress = false;
        // Any current sprite other than the three non-press sprites, including none assigned yet,
        // counts as pressed.
        if (myAward.sprite == m_noGetAward || myAward.sprite == m_getAward || myAward.sprite == m_unGetAward)
        {
            isPress = false;
        }
        else
        {
            isPress = true;
        }
        if (m_awardDay > m_awardAddScript.GetAttendanceAddDay())
        { 
            if (isPress)   
            {
                myAward.sprite = m_noGetAwardPress;
            }
            else
            {
                myAward.sprite = m_noGetAward;
            }

        }
        else if (m_awardAddScript.GetAwardStatus(m_awardID))
        {
            if (isPress)
            {
                myAward.sprite = m_getAwardPress;
                
            }
            else
            {
                myAward.sprite = m_getAward;
            }
        }
        else
        {
            if (isPress)
            {
                myAward.sprite = m_unGetAwardPress;
            }
            else
            {
                myAward.sprite = m_unGetAward;
            }
            
        }
        // A sprite counted as pressed gets the 0.9 scale and any other sprite gets 1.1.
        if (isPress)
        {
            myAward.transform.localScale = m_normalScale;
        }
        else
        {
            myAward.transform.localScale = m_pressScale;
        }
    }

    /// <summary>
    /// Sets the sprite directly without the pressed check or scale change done in
    /// refreshAwardStatus.
    /// </summary>
    public void setAwardFinish()
    {
        GetComponent<Image>().sprite = m_getAward;
    }

    public void setAwardGet()
    {
        GetComponent<Image>().sprite = m_unGetAward;
    }

    public void setAwardPress()
    {
        Image image = GetComponent<Image>();
        image.transform.localScale = m_pressScale;
    }

    public void setAwardNormal()
    {
        Image image = GetComponent<Image>();
        image.transform.localScale = m_normalScale;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        m_awardAddScript.RefreshAwardInfo(m_awardID);
    }
}
