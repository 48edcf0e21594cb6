/*
 * Protobuf-net enum for rank kinds, with explicit values 200, 300, 400, 500 and 2600 after Init.
 */
using ProtoBuf;

namespace pvp
{
	[ProtoContract(Name="EnmRankType")]
	public enum EnmRankType
	{
		[ProtoEnum(Name="EnmRankTypeInit", Value=0)]
		EnmRankTypeInit,
		/// <summary>
		/// An initializer is needed here, because implicit numbering would give 1 after Init
		/// instead of 200.
		/// </summary>
		[ProtoEnum(Name="EnmRankTypeGold", Value=200)]
		EnmRankTypeGold = 200,
		[ProtoEnum(Name="EnmRankTypeDiamonds", Value=300)]
		EnmRankTypeDiamonds = 300,
		[ProtoEnum(Name="EnmRankTypePVP", Value=400)]
		EnmRankTypePVP = 400,
		[ProtoEnum(Name="EnmSurvivalMode", Value=500)]
		EnmSurvivalMode = 500,
		[ProtoEnum(Name="EnmRankTypeBoosInvasion", Value=2600)]
		EnmRankTypeBoosInvasion = 2600
	}
}
