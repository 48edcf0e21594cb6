using UnityEngine;


//장비 타입
public enum EN_EquipType
{
	EYE = 201,
	ARMOR =202,
	BDU = 203,
	SHOES = 204,
	GLOVE = 205
}

//장비 기타 슬롯 타입
enum EN_EquipOtherType
{
	CRIT = 0,
	WPN_RELOAD_SPEED = 1,
	COOL = 2,
	HERO_SPEED = 3,
	ITEM_POWER = 4
}
