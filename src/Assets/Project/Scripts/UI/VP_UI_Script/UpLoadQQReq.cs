using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"UpLoadQQReq")]
    public class UpLoadQQReq : IExtensible
    {
        private int _activeID;
        [ProtoMember(1, IsRequired = false, Name = @"activeID", DataFormat = DataFormat.TwosComplement)]
        public int activeID
        {
            get { return _activeID; }
            set { _activeID = value; }
        }

        private ulong _QQ;
        [ProtoMember(2, IsRequired = false, Name = @"QQ", DataFormat = DataFormat.TwosComplement)]
        public ulong QQ
        {
            get { return _QQ; }
            set { _QQ = value; }
        }

        private string _machine_code;
        [ProtoMember(3, IsRequired = false, Name = @"machine_code", DataFormat = DataFormat.Default)]
        public string machine_code
        {
            get { return _machine_code; }
            set { _machine_code = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
