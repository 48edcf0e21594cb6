/*
 * Result codes for pvp protobuf replies: EnmOK is 0, EnmSysError is -1, and the other failure
 * codes count up from 1 to 11.
 */
using ProtoBuf;

namespace pvp
{
	[ProtoContract(Name="RetCode")]
	public enum RetCode
	{
		[ProtoEnum(Name="EnmSysError", Value=-1)]
		EnmSysError = -1,
		/// <summary>
		/// Without an initializer this member follows -1, so it takes 0, matching its attribute; 0
		/// is also default(RetCode), so a code that is never set reads as EnmOK.
		/// </summary>
		[ProtoEnum(Name="EnmOK", Value=0)]
		EnmOK,
		[ProtoEnum(Name="EnmParmError", Value=1)]
		EnmParmError,
		[ProtoEnum(Name="EnmBaseCostLost", Value=2)]
		EnmBaseCostLost,
		[ProtoEnum(Name="EnmShopNumLost", Value=3)]
		EnmShopNumLost,
		[ProtoEnum(Name="EnmShopMoneyLost", Value=4)]
		EnmShopMoneyLost,
		[ProtoEnum(Name="EnmConfigLost", Value=5)]
		EnmConfigLost,
		[ProtoEnum(Name="EnmLoadPlayerData", Value=6)]
		EnmLoadPlayerData,
		[ProtoEnum(Name="EnmActiveNotOpen", Value=7)]
		EnmActiveNotOpen,
		[ProtoEnum(Name="EnmConditionFaild", Value=8)]
		EnmConditionFaild,
		[ProtoEnum(Name="EnmAwardMax", Value=9)]
		EnmAwardMax,
		[ProtoEnum(Name="EnmCheatPlayer", Value=10)]
		EnmCheatPlayer,
		[ProtoEnum(Name="EnmExchangeNoNum", Value=11)]
		EnmExchangeNoNum
	}
}
