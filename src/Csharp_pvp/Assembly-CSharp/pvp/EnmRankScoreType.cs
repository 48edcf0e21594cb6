/*
 * Protobuf-net enum for rank score kinds: 0 is the Init default and 1 is the only other value.
 */
using ProtoBuf;

namespace pvp
{
	[ProtoContract(Name="EnmRankScoreType")]
	public enum EnmRankScoreType
	{
		[ProtoEnum(Name="EnmRankScoreTypeInit", Value=0)]
		EnmRankScoreTypeInit,
		[ProtoEnum(Name="EnmRankScoreTypeSVTOnlyScore", Value=1)]
		EnmRankScoreTypeSVTOnlyScore
	}
}
