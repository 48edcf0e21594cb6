/*
 * One award cell: Awake caches the icon, label, mask and finish images by child name, and the
 * setters update them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIValentineAward : MonoBehaviour 
{
    /**奖品图片*/
    private Image imgIcon;
    /**奖品名称*/
    private Text txtName;

    private Image imgMask;
    private Image imgFinish;
   
        
	void Awake () 
    {
         imgIcon = transform.Find("itemImg").GetComponent<Image>();
         txtName = transform.Find("number").GetComponent<Text>();
         imgMask = transform.Find("shade").GetComponent<Image>();
         imgFinish = transform.Find("finish").GetComponent<Image>();

	}
	
    /**
     *设置奖励图标
     *@param  iconName 图片名称
     */
    public void SetIcon(string iconName)
    {
        imgIcon.sprite = IconManager.Instance.GetSpriteByImgName(iconName);
        // Resizes the image to the sprite's own pixel size, so cells can differ in size with
        // different icons.
        imgIcon.SetNativeSize();
    }


    /** 
     * 设置奖励数量 
     * @param name 数量
     * */
   public void SetName(string name)
    {
       txtName.text = name;
    }

    /**
     * 设置状态
     * @param finish true：已领取， false：未领取
     * */
   public void FinishShow(bool finish)
    {
       // Mask and finish mark are set to the same state: both show once the award is claimed.
       imgMask.gameObject.SetActive(finish);
       imgFinish.gameObject.SetActive(finish);
    }
}
