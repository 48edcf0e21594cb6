using UnityEngine;

public class MercenaryData : MonoBehaviour 
{
	public int m_MercenaryID; //인게임 포지션 위한 ID
	public int m_MercenaryWeaponID;  //PC에 보여지는 ID 3D모델과 무기 CSV 데이터와 연결

	public float Mercenary_CurLevel;

	public float Mercenary_CurHP;
	public float Mercenary_CurEXP;
	
	public float Mercenary_Damage;

	
	public HeroData m_MercenaryData;
	public WeaponData m_WeaponData;
	public ItemUseData m_itemData;

	// Use this for initialization
	void Awake()
	{
		m_MercenaryID = 0;
		
	}
	
	void OnDestroy()
	{

	}

	void Start() {
	
	}

	void Init()
	{
		m_MercenaryData = new HeroData(); 
		m_WeaponData = new WeaponData();
		m_itemData = new ItemUseData();
		m_itemData.LoadDataById("401");
	}

	void Init(int _ID, int _level, int _weaponID, int[] _itemsID)
	{
		
		m_MercenaryData.LoadHeroData(_ID);
		m_WeaponData.LoadDataById(_weaponID+"");
		
		m_itemData.LoadDataById(_itemsID[0]+""); //무기 1
	}

}
