using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSUploadRankScoreReq")]
    public class CSUploadRankScoreReq : IExtensible
    {
        private int _rank_id;
        [ProtoMember(1, IsRequired = false, Name = @"rank_id", DataFormat = DataFormat.TwosComplement)]
        public int rank_id
        {
            get { return _rank_id; }
            set { _rank_id = value; }
        }

        private int _total_score;
        [ProtoMember(2, IsRequired = false, Name = @"total_score", DataFormat = DataFormat.TwosComplement)]
        public int total_score
        {
            get { return _total_score; }
            set { _total_score = value; }
        }

        private int _total_fight_num;
        [ProtoMember(3, IsRequired = false, Name = @"total_fight_num", DataFormat = DataFormat.TwosComplement)]
        public int total_fight_num
        {
            get { return _total_fight_num; }
            set { _total_fight_num = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
