using ProtoBuf;

namespace pvp
{
	[ProtoContract(Name="EnmRankScoreType")]
	public enum EnmRankScoreType
	{
		[ProtoEnum(Name="EnmRankScoreTypeInit")]
		EnmRankScoreTypeInit,
		[ProtoEnum(Name="EnmRankScoreTypeSVTOnlyScore")]
		EnmRankScoreTypeSVTOnlyScore
	}
}
