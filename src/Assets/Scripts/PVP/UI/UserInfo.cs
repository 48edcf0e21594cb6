using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"UserInfo")]
    public class UserInfo : IExtensible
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

        private int _score;
        [ProtoMember(3, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement)]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }

        private int _rank;
        [ProtoMember(4, IsRequired = false, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        private int _power;
        [ProtoMember(5, IsRequired = false, Name = @"power", DataFormat = DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }

        private int _attack;
        [ProtoMember(6, IsRequired = false, Name = @"attack", DataFormat = DataFormat.TwosComplement)]
        public int attack
        {
            get { return _attack; }
            set { _attack = value; }
        }

        private int _defend;
        [ProtoMember(7, IsRequired = false, Name = @"defend", DataFormat = DataFormat.TwosComplement)]
        public int defend
        {
            get { return _defend; }
            set { _defend = value; }
        }

        private int _honor;
        [ProtoMember(8, IsRequired = false, Name = @"honor", DataFormat = DataFormat.TwosComplement)]
        public int honor
        {
            get { return _honor; }
            set { _honor = value; }
        }

        private int _base_exp;
        [ProtoMember(9, IsRequired = false, Name = @"base_exp", DataFormat = DataFormat.TwosComplement)]
        public int base_exp
        {
            get { return _base_exp; }
            set { _base_exp = value; }
        }

        private int _win;
        [ProtoMember(10, IsRequired = false, Name = @"win", DataFormat = DataFormat.TwosComplement)]
        public int win
        {
            get { return _win; }
            set { _win = value; }
        }

        private int _failed;
        [ProtoMember(11, IsRequired = false, Name = @"failed", DataFormat = DataFormat.TwosComplement)]
        public int failed
        {
            get { return _failed; }
            set { _failed = value; }
        }

        private int _defend_win;
        [ProtoMember(12, IsRequired = false, Name = @"defend_win", DataFormat = DataFormat.TwosComplement)]
        public int defend_win
        {
            get { return _defend_win; }
            set { _defend_win = value; }
        }

        private int _defend_failed;
        [ProtoMember(13, IsRequired = false, Name = @"defend_failed", DataFormat = DataFormat.TwosComplement)]
        public int defend_failed
        {
            get { return _defend_failed; }
            set { _defend_failed = value; }
        }

        private int _atk_extra;
        [ProtoMember(14, IsRequired = false, Name = @"atk_extra", DataFormat = DataFormat.TwosComplement)]
        public int atk_extra
        {
            get { return _atk_extra; }
            set { _atk_extra = value; }
        }

        private int _defense_extra;
        [ProtoMember(15, IsRequired = false, Name = @"defense_extra", DataFormat = DataFormat.TwosComplement)]
        public int defense_extra
        {
            get { return _defense_extra; }
            set { _defense_extra = value; }
        }

        private int _rob_max;
        [ProtoMember(16, IsRequired = false, Name = @"rob_max", DataFormat = DataFormat.TwosComplement)]
        public int rob_max
        {
            get { return _rob_max; }
            set { _rob_max = value; }
        }

        private int _rob_base_max;
        [ProtoMember(17, IsRequired = false, Name = @"rob_base_max", DataFormat = DataFormat.TwosComplement)]
        public int rob_base_max
        {
            get { return _rob_base_max; }
            set { _rob_base_max = value; }
        }

        private int _total_medic_kit;
        [ProtoMember(18, IsRequired = false, Name = @"total_medic_kit", DataFormat = DataFormat.TwosComplement)]
        public int total_medic_kit
        {
            get { return _total_medic_kit; }
            set { _total_medic_kit = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
