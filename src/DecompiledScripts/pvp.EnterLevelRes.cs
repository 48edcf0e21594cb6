/*
 * Reply message carrying a required status plus an optional battle id, attacking and defending
 * user records, a level configuration string, client data and fort data. The string and the
 * integer id use null to mean absent. Their getters return an empty string or 0 instead, so
 * callers never see null, and the paired Specified property is what shows whether the value
 * arrived. The nested message properties return null when absent.
 */
using System;
using ProtoBuf;
namespace pvp {
	[Serializable, ProtoContract(Name=@"EnterLevelRes")]
	public class EnterLevelRes : IExtensible
	{
		private int _status;
		private int? _battle_id;
		private UserInfo _attack;
		private UserInfo _defend;
		/// <summary>
		/// Null marks the config as absent; an empty string assigned by a caller still counts as
		/// present and is written as a zero-length field.
		/// </summary>
		private string _level_config;
		private ClientInfo _clientinfo;
		private FortInfo _fortinfo;
		private IExtension extensionObject;
		public EnterLevelRes() {}
		
		/// <summary>
		/// Required and held in a plain int, so status is written even when it is 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		[ProtoMember(2, IsRequired = false, Name=@"battle_id", DataFormat = DataFormat.TwosComplement)]
		public int battle_id
		{
			get { return _battle_id ?? default(int); }
			set { _battle_id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool battle_idSpecified
		{
			get { return _battle_id != null; }
			set { if (value == (_battle_id==null)) _battle_id = value ? this.battle_id : (int?)null; }
		}
		private bool ShouldSerializebattle_id() { return battle_idSpecified; }
		private void Resetbattle_id() { battle_idSpecified = false; }
		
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
		[ProtoMember(5, IsRequired = false, Name=@"level_config", DataFormat = DataFormat.Default)]
		public string level_config
		{
			get { return _level_config ?? string.Empty; }
			set { _level_config = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool level_configSpecified
		{
			get { return _level_config != null; }
			// Setting true on an absent config stores an empty string, which then counts as
			// present and is serialized; setting false discards any text held.
			set { if (value == (_level_config == null)) _level_config = value ? this.level_config : (string)null; }
		}
		private bool ShouldSerializelevel_config() { return level_configSpecified; }
		private void Resetlevel_config() { level_configSpecified = false; }
		
		[global::System.ComponentModel.DefaultValue(null)]
		[ProtoMember(6, IsRequired = false, Name=@"clientinfo", DataFormat = DataFormat.Default)]
		public ClientInfo clientinfo
		{
			get { return _clientinfo; }
			set { _clientinfo = value; }
		}
		[global::System.ComponentModel.DefaultValue(null)]
		[ProtoMember(7, IsRequired = false, Name=@"fortinfo", DataFormat = DataFormat.Default)]
		public FortInfo fortinfo
		{
			get { return _fortinfo; }
			set { _fortinfo = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
