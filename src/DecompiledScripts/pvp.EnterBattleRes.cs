/*
 * Reply message holding one required integer status, which protobuf-net always writes as a varint;
 * unrecognized incoming fields are kept in the extension object.
 */
using System;
using ProtoBuf;
namespace pvp {
	[Serializable, ProtoContract(Name=@"EnterBattleRes")]
	public class EnterBattleRes : IExtensible
	{
		private int _status;
		private IExtension extensionObject;
		public EnterBattleRes() {}
		
		[ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
