using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSGetRankRewardReq")]
    public class CSGetRankRewardReq : IExtensible
    {
        private int _rank_id;
        [ProtoMember(1, IsRequired = false, Name = @"rank_id", DataFormat = DataFormat.TwosComplement)]
        public int rank_id
        {
            get { return _rank_id; }
            set { _rank_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
