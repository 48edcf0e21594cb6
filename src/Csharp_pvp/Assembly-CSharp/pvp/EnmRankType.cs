using ProtoBuf;

namespace pvp
{
	[ProtoContract(Name="EnmRankType")]
	public enum EnmRankType
	{
		[ProtoEnum(Name="EnmRankTypeInit")]
		EnmRankTypeInit,
		[ProtoEnum(Name="EnmRankTypeGold")]
		EnmRankTypeGold = 200,
		[ProtoEnum(Name="EnmRankTypeDiamonds")]
		EnmRankTypeDiamonds = 300,
		[ProtoEnum(Name="EnmRankTypePVP")]
		EnmRankTypePVP = 400,
		[ProtoEnum(Name="EnmSurvivalMode")]
		EnmSurvivalMode = 500,
		[ProtoEnum(Name="EnmRankTypeBoosInvasion")]
		EnmRankTypeBoosInvasion = 2600
	}
}
