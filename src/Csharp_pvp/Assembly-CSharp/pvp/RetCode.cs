using ProtoBuf;

namespace pvp
{
	[ProtoContract(Name="RetCode")]
	public enum RetCode
	{
		[ProtoEnum(Name="EnmSysError")]
		EnmSysError = -1,
		[ProtoEnum(Name="EnmOK")]
		EnmOK,
		[ProtoEnum(Name="EnmParmError")]
		EnmParmError,
		[ProtoEnum(Name="EnmBaseCostLost")]
		EnmBaseCostLost,
		[ProtoEnum(Name="EnmShopNumLost")]
		EnmShopNumLost,
		[ProtoEnum(Name="EnmShopMoneyLost")]
		EnmShopMoneyLost,
		[ProtoEnum(Name="EnmConfigLost")]
		EnmConfigLost,
		[ProtoEnum(Name="EnmLoadPlayerData")]
		EnmLoadPlayerData,
		[ProtoEnum(Name="EnmActiveNotOpen")]
		EnmActiveNotOpen,
		[ProtoEnum(Name="EnmConditionFaild")]
		EnmConditionFaild,
		[ProtoEnum(Name="EnmAwardMax")]
		EnmAwardMax,
		[ProtoEnum(Name="EnmCheatPlayer")]
		EnmCheatPlayer,
		[ProtoEnum(Name="EnmExchangeNoNum")]
		EnmExchangeNoNum
	}
}
