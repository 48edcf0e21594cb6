/*
 * Request message naming a common key plus an optional battle id, attacking and defending user
 * records, client data and a fort level number. The two optional integers are nullable so
 * protobuf-net can leave them out. ShouldSerialize returns the Specified flag, which is true
 * exactly when the backing field is non-null, and Reset sets that flag to false. Nested message
 * properties are written only when non-null.
 */
using System;
using ProtoBuf;
namespace pvp {
	[Serializable, ProtoContract(Name=@"TakeRevengeReq")]
	public class TakeRevengeReq : IExtensible
	{
		private CommonKey _common;
		private int? _battle_id;
		private UserInfo _attack;
		private UserInfo _defend;
		private ClientInfo _clientinfo;
		/// <summary>
		/// Stays null until assigned; reading it in the meantime returns 0, which looks the same as
		/// an explicit 0.
		/// </summary>
		private int? _fort_level_num;
		private IExtension extensionObject;
		public TakeRevengeReq() {}
		
		/// <summary>
		/// The only required member; protobuf-net writes it as a length-delimited nested message
		/// under field 1.
		/// </summary>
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
		[global::System.ComponentModel.DefaultValue(null)]
		[ProtoMember(5, IsRequired = false, Name=@"clientinfo", DataFormat = DataFormat.Default)]
		public ClientInfo clientinfo
		{
			get { return _clientinfo; }
			set { _clientinfo = value; }
		}
		[ProtoMember(6, IsRequired = false, Name=@"fort_level_num", DataFormat = DataFormat.TwosComplement)]
		public int fort_level_num
		{
			get { return _fort_level_num ?? default(int); }
			set { _fort_level_num = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool fort_level_numSpecified
		{
			get { return _fort_level_num != null; }
			// For example, with fort_level_num set to 5, assigning false nulls it and the value is
			// lost; assigning true again restores presence with 0, not 5.
			set { if (value == (_fort_level_num==null)) _fort_level_num = value ? this.fort_level_num : (int?)null; }
		}
		private bool ShouldSerializefort_level_num() { return fort_level_numSpecified; }
		private void Resetfort_level_num() { fort_level_numSpecified = false; }
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
