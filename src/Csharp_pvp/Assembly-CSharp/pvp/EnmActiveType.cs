/*
 * Gives each activity kind used in the pvp protobuf messages a fixed integer, and the protobuf-net
 * attributes carry its schema name and wire value. No member has a C# initializer, so each value
 * comes from its position, and those positions match each attribute's Value, from 0 through 26.
 */
using ProtoBuf;

namespace pvp
{
	/// <summary>
	/// The contract name is given explicitly, so renaming the C# type leaves the schema name
	/// unchanged.
	/// </summary>
	[ProtoContract(Name="EnmActiveType")]
	public enum EnmActiveType
	{
		/// <summary>
		/// 0 is also the C# default for this enum, so a field of this type that is never assigned
		/// reads as EnmActiveTypeInit.
		/// </summary>
		[ProtoEnum(Name="EnmActiveTypeInit", Value=0)]
		EnmActiveTypeInit,
		[ProtoEnum(Name="EnmActiveTypeCollect", Value=1)]
		EnmActiveTypeCollect,
		[ProtoEnum(Name="EnmActiveTypeTurntable", Value=2)]
		EnmActiveTypeTurntable,
		[ProtoEnum(Name="EnmActiveTypeGold", Value=3)]
		EnmActiveTypeGold,
		[ProtoEnum(Name="EnmActiveTypeDiamonds", Value=4)]
		EnmActiveTypeDiamonds,
		[ProtoEnum(Name="EnmActiveBigBattle", Value=5)]
		EnmActiveBigBattle,
		[ProtoEnum(Name="EnmActivePhoneRateBox", Value=6)]
		EnmActivePhoneRateBox,
		[ProtoEnum(Name="EnmActiveTypeHuaFei", Value=7)]
		EnmActiveTypeHuaFei,
		[ProtoEnum(Name="EnmActiveTypeFixLuckDraw", Value=8)]
		EnmActiveTypeFixLuckDraw,
		[ProtoEnum(Name="EnmActiveTypeGunLuckDraw", Value=9)]
		EnmActiveTypeGunLuckDraw,
		[ProtoEnum(Name="EnmActiveTypeFinancial", Value=10)]
		EnmActiveTypeFinancial,
		[ProtoEnum(Name="EnmActivePvp", Value=11)]
		EnmActivePvp,
		/// <summary>
		/// Inserting a member above this point would shift the implicit value of every later member
		/// away from its attribute Value, so new members go at the end or get explicit
		/// initializers.
		/// </summary>
		[ProtoEnum(Name="EnmActiveTypeRecharge", Value=12)]
		EnmActiveTypeRecharge,
		[ProtoEnum(Name="EnmActiveTypeTurnCard", Value=13)]
		EnmActiveTypeTurnCard,
		[ProtoEnum(Name="EnmActiveTypeCheckin", Value=14)]
		EnmActiveTypeCheckin,
		[ProtoEnum(Name="EnmActiveTypeChineseValentine", Value=15)]
		EnmActiveTypeChineseValentine,
		[ProtoEnum(Name="EnmActiveTypeEmergencyNotice", Value=16)]
		EnmActiveTypeEmergencyNotice,
		[ProtoEnum(Name="EnmActiveTypeNewCollect", Value=17)]
		EnmActiveTypeNewCollect,
		[ProtoEnum(Name="EnmActiveTypePassThrough", Value=18)]
		EnmActiveTypePassThrough,
		[ProtoEnum(Name="EnmActiveTypeNewYearDay", Value=19)]
		EnmActiveTypeNewYearDay,
		[ProtoEnum(Name="EnmActiveTypeChristmas", Value=20)]
		EnmActiveTypeChristmas,
		[ProtoEnum(Name="EnmChargingPointMonthlyCard", Value=21)]
		EnmChargingPointMonthlyCard,
		[ProtoEnum(Name="EnmActiveType2thAnniversary", Value=22)]
		EnmActiveType2thAnniversary,
		[ProtoEnum(Name="EnmActiveTypeSurvivalMode", Value=23)]
		EnmActiveTypeSurvivalMode,
		[ProtoEnum(Name="EnmActiveTypeRedPacket", Value=24)]
		EnmActiveTypeRedPacket,
		[ProtoEnum(Name="EnmActiveMiguVideo", Value=25)]
		EnmActiveMiguVideo,
		/// <summary>
		/// This is the last member, with value 26; a member added after it takes 27 implicitly, so
		/// its attribute should also say 27.
		/// </summary>
		[ProtoEnum(Name="EnmActiveBossInvasion", Value=26)]
		EnmActiveBossInvasion
	}
}
