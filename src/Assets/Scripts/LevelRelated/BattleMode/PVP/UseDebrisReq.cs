using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"UseDebrisReq")]
    public class UseDebrisReq : IExtensible
    {
        private int _uid;
        [ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private int _debris_id;
        [ProtoMember(2, IsRequired = false, Name = @"debris_id", DataFormat = DataFormat.TwosComplement)]
        public int debris_id
        {
            get { return _debris_id; }
            set { _debris_id = value; }
        }

        private int _use_type;
        [ProtoMember(3, IsRequired = false, Name = @"use_type", DataFormat = DataFormat.TwosComplement)]
        public int use_type
        {
            get { return _use_type; }
            set { _use_type = value; }
        }

        private int _num;
        [ProtoMember(4, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
