/*
 * Fills one reward cell from an ObjectInfo. mReset first makes sure the child images and texts
 * have been looked up. It then shows either the weapon layout or the item layout. The weapon
 * layout is a weapon icon and a name on a weapon background. The item layout is an icon, a name
 * and an "x" count on an icon background. Sprites come from IconManager and names from the config
 * tables.
 */
using UnityEngine;
using static GameDefine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AccumulativeObjItme : MonoBehaviour {

	Transform _transform;
	UnityEngine.UI.Image m_weaponIcoI;
	UnityEngine.UI.Image m_icoI;
	UnityEngine.UI.Image m_WeapenBG;
	UnityEngine.UI.Image m_IconBG;
	UnityEngine.UI.Text m_nameT;
	UnityEngine.UI.Text m_ICoinT;
	UnityEngine.UI.Text m_WCoinT;
	
	/// <summary>
	/// The lookups run only once. init stores transform in _transform, so later calls find the two
	/// equal and skip. mReset calls this first, so the cached references exist before it reads
	/// them.
	/// </summary>
	void zAwake()
	{
		if(_transform != transform) 
		{
			init();
			RegisterAllMessages();
			executeInit();
		}
	}

	void OnDisable()
	{

	}

	void OnDestroy()
	{
		UnregisterAllMessages ();
	}

	private void init()
	{
		_transform = transform;
		m_weaponIcoI = _transform.Find ("WeaponIco").GetComponent (typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image;
		m_icoI = _transform.Find ("Ico").GetComponent (typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image;
		m_nameT = _transform.Find ("Name").GetComponent (typeof(UnityEngine.UI.Text)) as UnityEngine.UI.Text;
		// The coin texts are children of their background images, so hiding a background also
		// hides its text.
		m_ICoinT = _transform.Find ("IconBG/ICoin").GetComponent(typeof(UnityEngine.UI.Text)) as UnityEngine.UI.Text;
		m_WCoinT = _transform.Find ("WeapenBG/WCoin").GetComponent(typeof(UnityEngine.UI.Text)) as UnityEngine.UI.Text;
		m_WeapenBG = _transform.Find ("WeapenBG").GetComponent(typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image;
		m_IconBG = _transform.Find ("IconBG").GetComponent(typeof(UnityEngine.UI.Image)) as UnityEngine.UI.Image;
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

	public void mReset(ObjectInfo objInfo){
		zAwake ();
		// This hides the weapon icon and both backgrounds first, so each branch only has to switch
		// on its own parts.
		m_weaponIcoI.gameObject.SetActive (false);
		m_IconBG.gameObject.SetActive (false);
		m_WeapenBG.gameObject.SetActive (false);
		if (objInfo.objectType == EN_ObjectType.ObjectWeapen) {
			m_weaponIcoI.gameObject.SetActive (true);
			m_WeapenBG.gameObject.SetActive (true);
			m_icoI.gameObject.SetActive (false);
			m_IconBG.gameObject.SetActive (false);
			m_ICoinT.gameObject.SetActive (false);
			m_nameT.gameObject.SetActive (false);
			m_weaponIcoI.sprite=IconManager.Instance.GetSpriteOfWeaponByWeaponID(objInfo.objectId);
			// A weapon shows its configured name in the coin text slot instead of a count.
			m_WCoinT.text=wpnConfig.Instance().getById(objInfo.objectId.ToString(),"wpn_name");
		} else {
			m_icoI.gameObject.SetActive (true);
			m_weaponIcoI.gameObject.SetActive (false);
			m_WeapenBG.gameObject.SetActive (false);
			m_IconBG.gameObject.SetActive (true);
			m_WCoinT.gameObject.SetActive(false);
			m_icoI.sprite=IconManager.Instance.GetSpriteOfItemByItemId(objInfo.objectId);
			string name=string.Empty;
			// Diamond and gold get fixed labels, and every other type reads items_name from the
			// items table.
			if(objInfo.objectType==EN_ObjectType.ObjectDiamond){
				name="钻石";
			}else if(objInfo.objectType==EN_ObjectType.ObjectGold){
				name="金币";
			}else{
				name=items.Instance().getById(objInfo.objectId.ToString(),"items_name");
			}
			m_nameT.text=name;
			// For example, an objectNum of 5 shows as "x5".
			m_ICoinT.text=string.Format("x{0}",objInfo.objectNum);
		}
	}
}
