using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSUploadRankScoreRes")]
    public class CSUploadRankScoreRes : IExtensible
    {
        private int _status;
        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private int _newest_score;
        [ProtoMember(2, IsRequired = false, Name = @"newest_score", DataFormat = DataFormat.TwosComplement)]
        public int newest_score
        {
            get { return _newest_score; }
            set { _newest_score = value; }
        }

        private int _newest_rank;
        [ProtoMember(3, IsRequired = false, Name = @"newest_rank", DataFormat = DataFormat.TwosComplement)]
        public int newest_rank
        {
            get { return _newest_rank; }
            set { _newest_rank = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
