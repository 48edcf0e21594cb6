using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"GetRobListReq")]
    public class GetRobListReq : IExtensible
    {
        private int _uid;
        [ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private int _attack;
        [ProtoMember(2, IsRequired = false, Name = @"attack", DataFormat = DataFormat.TwosComplement)]
        public int attack
        {
            get { return _attack; }
            set { _attack = value; }
        }

        private int _defend;
        [ProtoMember(3, IsRequired = false, Name = @"defend", DataFormat = DataFormat.TwosComplement)]
        public int defend
        {
            get { return _defend; }
            set { _defend = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
