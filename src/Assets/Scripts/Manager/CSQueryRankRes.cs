using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSQueryRankRes")]
    public class CSQueryRankRes : IExtensible
    {
        private int _status;
        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private readonly List<RankInfo> _query_rank_list = new List<RankInfo>();
        [ProtoMember(2, Name = @"query_rank_list", DataFormat = DataFormat.Default)]
        public List<RankInfo> query_rank_list
        {
            get { return _query_rank_list; }
        }

        private RankInfo _my_rank;
        [ProtoMember(3, IsRequired = false, Name = @"my_rank", DataFormat = DataFormat.Default)]
        public RankInfo my_rank
        {
            get { return _my_rank; }
            set { _my_rank = value; }
        }

        private RankDetailInfo _rank_detail;
        [ProtoMember(4, IsRequired = false, Name = @"rank_detail", DataFormat = DataFormat.Default)]
        public RankDetailInfo rank_detail
        {
            get { return _rank_detail; }
            set { _rank_detail = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
