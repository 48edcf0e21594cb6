using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"PvpAiNumData")]
    public class PvpAiNumData : IExtensible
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

        private int _hp;
        [ProtoMember(4, IsRequired = false, Name = @"hp", DataFormat = DataFormat.TwosComplement)]
        public int hp
        {
            get { return _hp; }
            set { _hp = value; }
        }

        private int _defend;
        [ProtoMember(5, IsRequired = false, Name = @"defend", DataFormat = DataFormat.TwosComplement)]
        public int defend
        {
            get { return _defend; }
            set { _defend = value; }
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

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
