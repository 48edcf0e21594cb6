using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"RankDetailInfo")]
    public class RankDetailInfo : IExtensible
    {
        private string _rank_name;
        [ProtoMember(1, IsRequired = false, Name = @"rank_name", DataFormat = DataFormat.Default)]
        public string rank_name
        {
            get { return _rank_name; }
            set { _rank_name = value; }
        }

        private string _rule;
        [ProtoMember(2, IsRequired = false, Name = @"rule", DataFormat = DataFormat.Default)]
        public string rule
        {
            get { return _rule; }
            set { _rule = value; }
        }

        private string _reward_rule;
        [ProtoMember(3, IsRequired = false, Name = @"reward_rule", DataFormat = DataFormat.Default)]
        public string reward_rule
        {
            get { return _reward_rule; }
            set { _reward_rule = value; }
        }

        private int _start_timestamp;
        [ProtoMember(4, IsRequired = false, Name = @"start_timestamp", DataFormat = DataFormat.TwosComplement)]
        public int start_timestamp
        {
            get { return _start_timestamp; }
            set { _start_timestamp = value; }
        }

        private int _end_timestamp;
        [ProtoMember(5, IsRequired = false, Name = @"end_timestamp", DataFormat = DataFormat.TwosComplement)]
        public int end_timestamp
        {
            get { return _end_timestamp; }
            set { _end_timestamp = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
