/*
 * One attribute row showing a title with current and next values and an arrow between them.
 * MaxNeedHide hides the next value and arrow for a row already at maximum. Rows that are reused
 * must get NoMaxActive to bring both back, since SetUIData does not touch visibility.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGunLevelAttribute : MonoBehaviour
{
    private Text titleText;
    private Text curText;
    private Text nextText;
    private Image arrowImage;

    private void Awake()
    {
        titleText = transform.Find("titleText").GetComponent<Text>();
        curText = transform.Find("curText").GetComponent<Text>();
        nextText = transform.Find("nextText").GetComponent<Text>();
        arrowImage = transform.Find("Image").GetComponent<Image>();
    }

    public void SetUIData(string title, string cur, string next)
    {
        titleText.text = title;
        curText.text = cur;
        nextText.text = next;
    }

    public void MaxNeedHide()
    {
        nextText.gameObject.SetActive(false);
        arrowImage.gameObject.SetActive(false);
    }

    public void NoMaxActive()
    {
        nextText.gameObject.SetActive(true);
        arrowImage.gameObject.SetActive(true);
    }
}
