using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"PvpAiCoeData")]
    public class PvpAiCoeData : IExtensible
    {
        private string _name;
        [ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _score;
        [ProtoMember(2, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement)]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }

        private int _level;
        [ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private double _hp_coe;
        [ProtoMember(4, IsRequired = false, Name = @"hp_coe", DataFormat = DataFormat.FixedSize)]
        public double hp_coe
        {
            get { return _hp_coe; }
            set { _hp_coe = value; }
        }

        private double _defend_coe;
        [ProtoMember(5, IsRequired = false, Name = @"defend_coe", DataFormat = DataFormat.FixedSize)]
        public double defend_coe
        {
            get { return _defend_coe; }
            set { _defend_coe = value; }
        }

        private int _enemy_ID;
        [ProtoMember(6, IsRequired = false, Name = @"enemy_ID", DataFormat = DataFormat.TwosComplement)]
        public int enemy_ID
        {
            get { return _enemy_ID; }
            set { _enemy_ID = value; }
        }

        private int _ai_ID;
        [ProtoMember(7, IsRequired = false, Name = @"ai_ID", DataFormat = DataFormat.TwosComplement)]
        public int ai_ID
        {
            get { return _ai_ID; }
            set { _ai_ID = value; }
        }

        private int _grenade_count;
        [ProtoMember(8, IsRequired = false, Name = @"grenade_count", DataFormat = DataFormat.TwosComplement)]
        public int grenade_count
        {
            get { return _grenade_count; }
            set { _grenade_count = value; }
        }

        private int _rpg_count;
        [ProtoMember(9, IsRequired = false, Name = @"rpg_count", DataFormat = DataFormat.TwosComplement)]
        public int rpg_count
        {
            get { return _rpg_count; }
            set { _rpg_count = value; }
        }

        private PvpAiWeapon _main_weapon;
        [ProtoMember(10, IsRequired = false, Name = @"main_weapon", DataFormat = DataFormat.Default)]
        public PvpAiWeapon main_weapon
        {
            get { return _main_weapon; }
            set { _main_weapon = value; }
        }

        private PvpAiWeapon _deputy_weapon;
        [ProtoMember(11, IsRequired = false, Name = @"deputy_weapon", DataFormat = DataFormat.Default)]
        public PvpAiWeapon deputy_weapon
        {
            get { return _deputy_weapon; }
            set { _deputy_weapon = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
