/*
 * Shows one prize entry as an icon and a label with its amount. zAwake caches the child Image and
 * Text components and must run before mReset, which otherwise finds them null. mReset then picks
 * the sprite and the label text from the entry's object type.
 */
using UnityEngine;
using UnityEngine.UI;


public class DrawprizeItem : MonoBehaviour
{
	
//  界面的UI元素定义区域，都必须加上 private 修饰 - BEG
	private Transform _transform;
	private Image m_imageI;
	private Text m_countT;
	//  界面的UI元素定义区域，都必须加上 private 修饰 - END
	#region MonoBehaviour methods
	
	public void zAwake()
	{
		// _transform starts null, so the first call runs init and executeInit; once init has
		// cached the transform, later calls skip both.
		if (_transform != transform)
		{
			init();
			executeInit();
		}
	}
	
	private void OnDisable()
	{
	}
	
	private void OnDestroy()
	{
		UnregisterAllMessages();
	}
	
	#endregion // MonoBehaviour methods
	
	
	//  内部方法部分，都必须加上 private 修饰 - BEG
	private void init()
	{
		_transform = transform;
		// init ui object
		m_imageI = _transform.Find("Image").GetComponent(typeof(Image)) as Image;
		m_countT = _transform.Find("Count").GetComponent(typeof(Text)) as Text;
	}
	
	private void RegisterAllMessages()
	{
	}
	
	private void UnregisterAllMessages()
	{
	}
	
	private void executeInit()
	{
	}
	
	/// <summary>
	/// Each branch sets the sprite, resizes the image to the sprite's native size and writes the
	/// label; any type not matched above falls to the final item branch.
	/// </summary>
	public void mReset(GameDefine.SeventhInfo _seventhInfo) 
	{
		if(_seventhInfo.objetinfo.objectType == GameDefine.EN_ObjectType.ObjectWeapen)  		//武器
		{
			m_imageI.sprite = IconManager.Instance.GetSpriteOfWeaponByWeaponID(_seventhInfo.objetinfo.objectId);
			m_imageI.SetNativeSize();
			// Only the weapon branch sets a scale, shrinking the icon to 70% of its native size.
			m_imageI.transform.localScale = new Vector3(0.7f, 0.7f, 0);
			// For a weapon named Sword with objectNum 3, the label reads "SwordX3".
			m_countT.text = string.Format ("{0}{1}{2}",wpnConfig.Instance().getById(_seventhInfo.objetinfo.objectId.ToString(), "wpn_name"),"X",_seventhInfo.objetinfo.objectNum);
		}
		else if(_seventhInfo.objetinfo.objectType == GameDefine.EN_ObjectType.ObjectDiamond)	//钻石
		{
			m_imageI.sprite = IconManager.Instance.GetSpriteByImgName("z_diamond1");
			m_imageI.SetNativeSize();
			// For objectNum 50, the label reads "钻石x50".
			m_countT.text = string.Format ("钻石x{0}",_seventhInfo.objetinfo.objectNum);
		}
		else  if(_seventhInfo.objetinfo.objectType == GameDefine.EN_ObjectType.ObjectGold)		//金币
		{
			m_imageI.sprite = IconManager.Instance.GetSpriteByImgName("z_gold3");
			m_imageI.SetNativeSize();
			m_countT.text = string.Format ("黄金x{0}",_seventhInfo.objetinfo.objectNum);
		}
		else if(_seventhInfo.objetinfo.objectType == GameDefine.EN_ObjectType.ObjectTrueThing)
		{
		   m_imageI.sprite = IconManager.Instance.GetSpriteOfTruthAwardName(_seventhInfo.objetinfo.objectId);
		   m_imageI.SetNativeSize();
		   m_countT.text = string.Format("{0}x{1}",IconManager.Instance.GetNameOfTruthAward(_seventhInfo.objetinfo.objectId),_seventhInfo.objetinfo.objectNum);
		}
		else																			//材料
		{
			m_imageI.sprite = IconManager.Instance.GetSpriteOfItemByItemId(_seventhInfo.objetinfo.objectId);
			m_imageI.SetNativeSize();
			// This branch uses "*" as the separator, so an item named Ore with 2 reads "Ore*2".
			m_countT.text = string.Format ("{0}*{1}", items.Instance().getById(_seventhInfo.objetinfo.objectId.ToString(),"items_name"),_seventhInfo.objetinfo.objectNum);
		}
	}
	
	#region Events Response
	#endregion // Events Response
	
}
