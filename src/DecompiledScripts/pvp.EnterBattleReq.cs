/*
 * Protocol Buffers message, mapped by protobuf-net, that carries a common key, an optional battle
 * id and battle type, and attacking and defending user records. Optional integers sit in nullable
 * fields so an unset value can be told apart from zero. The getter turns null into 0, and the
 * Specified property reports and toggles whether a value is present. protobuf-net calls the
 * private ShouldSerialize and Reset methods by name to decide what to write and to clear a field,
 * and unknown wire fields are kept in the extension object.
 */
using System;
using ProtoBuf;
namespace pvp {
	[Serializable, ProtoContract(Name=@"EnterBattleReq")]
	public class EnterBattleReq : IExtensible
	{
		private CommonKey _common;
		/// <summary>
		/// Null means the id was never set; assigning the property, even to 0, makes it present.
		/// </summary>
		private int? _battle_id;
		private UserInfo _attack;
		private UserInfo _defend;
		private int? _battle_type;
		private IExtension extensionObject;
		public EnterBattleReq() {}
		
		[ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = DataFormat.Default)]
		public CommonKey common
		{
			get { return _common; }
			set { _common = value; }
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
			// Only a change of state does anything: turning presence on for an unset id stores the
			// getter's 0, turning it off clears the id, and repeating the current state is
			// ignored.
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
		[ProtoMember(5, IsRequired = false, Name=@"battle_type", DataFormat = DataFormat.TwosComplement)]
		public int battle_type
		{
			get { return _battle_type ?? default(int); }
			set { _battle_type = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool battle_typeSpecified
		{
			get { return _battle_type != null; }
			set { if (value == (_battle_type==null)) _battle_type = value ? this.battle_type : (int?)null; }
		}
		private bool ShouldSerializebattle_type() { return battle_typeSpecified; }
		private void Resetbattle_type() { battle_typeSpecified = false; }
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
