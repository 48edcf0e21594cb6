using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"Flop")]
    public class Flop : IExtensible
    {
        private int _id;
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _type;
        [ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _num;
        [ProtoMember(3, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }

        private int _worth;
        [ProtoMember(4, IsRequired = false, Name = @"worth", DataFormat = DataFormat.TwosComplement)]
        public int worth
        {
            get { return _worth; }
            set { _worth = value; }
        }

        private int _open;
        [ProtoMember(5, IsRequired = false, Name = @"open", DataFormat = DataFormat.TwosComplement)]
        public int open
        {
            get { return _open; }
            set { _open = value; }
        }

        private int _save;
        [ProtoMember(6, IsRequired = false, Name = @"save", DataFormat = DataFormat.TwosComplement)]
        public int save
        {
            get { return _save; }
            set { _save = value; }
        }

        private int _cost;
        [ProtoMember(7, IsRequired = false, Name = @"cost", DataFormat = DataFormat.TwosComplement)]
        public int cost
        {
            get { return _cost; }
            set { _cost = value; }
        }

        private int _cost_all;
        [ProtoMember(8, IsRequired = false, Name = @"cost_all", DataFormat = DataFormat.TwosComplement)]
        public int cost_all
        {
            get { return _cost_all; }
            set { _cost_all = value; }
        }

        private int _open_all;
        [ProtoMember(9, IsRequired = false, Name = @"open_all", DataFormat = DataFormat.TwosComplement)]
        public int open_all
        {
            get { return _open_all; }
            set { _open_all = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
