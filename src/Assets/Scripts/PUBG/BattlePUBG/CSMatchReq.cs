using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSMatchReq")]
    public class CSMatchReq : IExtensible
    {
        private int _match_type;
        [ProtoMember(1, IsRequired = false, Name = @"match_type", DataFormat = DataFormat.TwosComplement)]
        public int match_type
        {
            get { return _match_type; }
            set { _match_type = value; }
        }

        private int _rank_type;
        [ProtoMember(2, IsRequired = false, Name = @"rank_type", DataFormat = DataFormat.TwosComplement)]
        public int rank_type
        {
            get { return _rank_type; }
            set { _rank_type = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
