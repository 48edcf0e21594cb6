using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSQueryRankReq")]
    public class CSQueryRankReq : IExtensible
    {
        private int _rank_id;
        [ProtoMember(1, IsRequired = false, Name = @"rank_id", DataFormat = DataFormat.TwosComplement)]
        public int rank_id
        {
            get { return _rank_id; }
            set { _rank_id = value; }
        }

        private int _start;
        [ProtoMember(2, IsRequired = false, Name = @"start", DataFormat = DataFormat.TwosComplement)]
        public int start
        {
            get { return _start; }
            set { _start = value; }
        }

        private int _end;
        [ProtoMember(3, IsRequired = false, Name = @"end", DataFormat = DataFormat.TwosComplement)]
        public int end
        {
            get { return _end; }
            set { _end = value; }
        }

        private bool _is_detail;
        [ProtoMember(4, IsRequired = false, Name = @"is_detail", DataFormat = DataFormat.Default)]
        public bool is_detail
        {
            get { return _is_detail; }
            set { _is_detail = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
