using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"RobBaseInfo")]
    public class RobBaseInfo : IExtensible
    {
        private int _uid;
        [ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private string _name;
        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _power;
        [ProtoMember(3, IsRequired = false, Name = @"power", DataFormat = DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }

        private int _index;
        [ProtoMember(4, IsRequired = false, Name = @"index", DataFormat = DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        private int _gold;
        [ProtoMember(5, IsRequired = false, Name = @"gold", DataFormat = DataFormat.TwosComplement)]
        public int gold
        {
            get { return _gold; }
            set { _gold = value; }
        }

        private int _diamond;
        [ProtoMember(6, IsRequired = false, Name = @"diamond", DataFormat = DataFormat.TwosComplement)]
        public int diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }

        private int _honor;
        [ProtoMember(7, IsRequired = false, Name = @"honor", DataFormat = DataFormat.TwosComplement)]
        public int honor
        {
            get { return _honor; }
            set { _honor = value; }
        }

        private int _battle_id;
        [ProtoMember(8, IsRequired = false, Name = @"battle_id", DataFormat = DataFormat.TwosComplement)]
        public int battle_id
        {
            get { return _battle_id; }
            set { _battle_id = value; }
        }

        private int _battle_state;
        [ProtoMember(9, IsRequired = false, Name = @"battle_state", DataFormat = DataFormat.TwosComplement)]
        public int battle_state
        {
            get { return _battle_state; }
            set { _battle_state = value; }
        }

        private int _battle_result;
        [ProtoMember(10, IsRequired = false, Name = @"battle_result", DataFormat = DataFormat.TwosComplement)]
        public int battle_result
        {
            get { return _battle_result; }
            set { _battle_result = value; }
        }

        private int _robstate;
        [ProtoMember(11, IsRequired = false, Name = @"robstate", DataFormat = DataFormat.TwosComplement)]
        public int robstate
        {
            get { return _robstate; }
            set { _robstate = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
