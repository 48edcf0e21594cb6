/*
 * Request message reporting a finished level. The common key, battle id, result, medic kit and
 * easter counts are required, while the grade, user records and client data are optional. Required
 * integers sit in plain ints with no presence tracking, so they are always serialized, 0 included.
 * Only level_grade uses the nullable-plus-Specified pattern.
 */
using System;
using ProtoBuf;
namespace pvp {
	[Serializable, ProtoContract(Name=@"LevelSettlementReq")]
	public class LevelSettlementReq : IExtensible
	{
		private CommonKey _common;
		/// <summary>
		/// Unlike the other requests here, battle_id is required in this message, so it has no
		/// Specified flag and a zero id is still sent.
		/// </summary>
		private int _battle_id;
		private UserInfo _attack;
		private UserInfo _defend;
		/// <summary>
		/// The result, medic kit and easter counts are stored the same way, so an unassigned value
		/// goes out as 0.
		/// </summary>
		private int _battle_result;
		private int _medic_kit;
		private int _easter;
		private int? _level_grade;
		private ClientInfo _clientinfo;
		private IExtension extensionObject;
		public LevelSettlementReq() {}
		
		[ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = DataFormat.Default)]
		public CommonKey common
		{
			get { return _common; }
			set { _common = value; }
		}
		[ProtoMember(2, IsRequired = true, Name=@"battle_id", DataFormat = DataFormat.TwosComplement)]
		public int battle_id
		{
			get { return _battle_id; }
			set { _battle_id = value; }
		}
		[global::System.ComponentModel.DefaultValue(null)]
		[ProtoMember(3, IsRequired = false, Name=@"attack", DataFormat = DataFormat.Default)]
		public UserInfo attack
		{
			get { return _attack; }
			set { _attack = value; }
		}
		[global::System.ComponentModel.DefaultValue(null)]
		[ProtoMember(4, IsRequired = false, Name=@"defend", DataFormat = DataFormat.Default)]
		public UserInfo defend
		{
			get { return _defend; }
			set { _defend = value; }
		}
		[ProtoMember(5, IsRequired = true, Name=@"battle_result", DataFormat = DataFormat.TwosComplement)]
		public int battle_result
		{
			get { return _battle_result; }
			set { _battle_result = value; }
		}
		[ProtoMember(6, IsRequired = true, Name=@"medic_kit", DataFormat = DataFormat.TwosComplement)]
		public int medic_kit
		{
			get { return _medic_kit; }
			set { _medic_kit = value; }
		}
		[ProtoMember(7, IsRequired = true, Name=@"easter", DataFormat = DataFormat.TwosComplement)]
		public int easter
		{
			get { return _easter; }
			set { _easter = value; }
		}
		[ProtoMember(8, IsRequired = false, Name=@"level_grade", DataFormat = DataFormat.TwosComplement)]
		public int level_grade
		{
			get { return _level_grade ?? default(int); }
			set { _level_grade = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool level_gradeSpecified
		{
			get { return _level_grade != null; }
			// Turning presence on for an unset grade stores 0, turning it off clears the grade,
			// and asking for the state already held changes nothing.
			set { if (value == (_level_grade==null)) _level_grade = value ? this.level_grade : (int?)null; }
		}
		private bool ShouldSerializelevel_grade() { return level_gradeSpecified; }
		private void Resetlevel_grade() { level_gradeSpecified = false; }
		
		[global::System.ComponentModel.DefaultValue(null)]
		[ProtoMember(9, IsRequired = false, Name=@"clientinfo", DataFormat = DataFormat.Default)]
		public ClientInfo clientinfo
		{
			get { return _clientinfo; }
			set { _clientinfo = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
