using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"TurntableActiveInfo")]
    public class TurntableActiveInfo : IExtensible
    {
        private int _state;
        [ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private int _start_time_stamp;
        [ProtoMember(2, IsRequired = false, Name = @"start_time_stamp", DataFormat = DataFormat.TwosComplement)]
        public int start_time_stamp
        {
            get { return _start_time_stamp; }
            set { _start_time_stamp = value; }
        }

        private int _end_time_stamp;
        [ProtoMember(3, IsRequired = false, Name = @"end_time_stamp", DataFormat = DataFormat.TwosComplement)]
        public int end_time_stamp
        {
            get { return _end_time_stamp; }
            set { _end_time_stamp = value; }
        }

        private string _rule;
        [ProtoMember(4, IsRequired = false, Name = @"rule", DataFormat = DataFormat.Default)]
        public string rule
        {
            get { return _rule; }
            set { _rule = value; }
        }

        private readonly List<JackpotGoodsInfo> _jockpots = new List<JackpotGoodsInfo>();
        [ProtoMember(5, Name = @"jockpots", DataFormat = DataFormat.Default)]
        public List<JackpotGoodsInfo> jockpots
        {
            get { return _jockpots; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
