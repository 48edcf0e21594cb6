using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"ClientInfo")]
    public class ClientInfo : IExtensible
    {
        private int _gold;
        [ProtoMember(1, IsRequired = false, Name = @"gold", DataFormat = DataFormat.TwosComplement)]
        public int gold
        {
            get { return _gold; }
            set { _gold = value; }
        }

        private int _diamond;
        [ProtoMember(2, IsRequired = false, Name = @"diamond", DataFormat = DataFormat.TwosComplement)]
        public int diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }

        private int _consume_gold;
        [ProtoMember(3, IsRequired = false, Name = @"consume_gold", DataFormat = DataFormat.TwosComplement)]
        public int consume_gold
        {
            get { return _consume_gold; }
            set { _consume_gold = value; }
        }

        private int _consume_diamond;
        [ProtoMember(4, IsRequired = false, Name = @"consume_diamond", DataFormat = DataFormat.TwosComplement)]
        public int consume_diamond
        {
            get { return _consume_diamond; }
            set { _consume_diamond = value; }
        }

        private int _health;
        [ProtoMember(5, IsRequired = false, Name = @"health", DataFormat = DataFormat.TwosComplement)]
        public int health
        {
            get { return _health; }
            set { _health = value; }
        }

        private int _defend;
        [ProtoMember(6, IsRequired = false, Name = @"defend", DataFormat = DataFormat.TwosComplement)]
        public int defend
        {
            get { return _defend; }
            set { _defend = value; }
        }

        private readonly List<GunInfo> _guninfo = new List<GunInfo>();
        [ProtoMember(7, Name = @"guninfo", DataFormat = DataFormat.Default)]
        public List<GunInfo> guninfo
        {
            get { return _guninfo; }
        }

        private int _time;
        [ProtoMember(8, IsRequired = false, Name = @"time", DataFormat = DataFormat.TwosComplement)]
        public int time
        {
            get { return _time; }
            set { _time = value; }
        }

        private int _health_remain;
        [ProtoMember(9, IsRequired = false, Name = @"health_remain", DataFormat = DataFormat.TwosComplement)]
        public int health_remain
        {
            get { return _health_remain; }
            set { _health_remain = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
