using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSEndFightReq")]
    public class CSEndFightReq : IExtensible
    {
        private int _rank_type;
        [ProtoMember(1, IsRequired = false, Name = @"rank_type", DataFormat = DataFormat.TwosComplement)]
        public int rank_type
        {
            get { return _rank_type; }
            set { _rank_type = value; }
        }

        private bool _is_victory;
        [ProtoMember(2, IsRequired = false, Name = @"is_victory", DataFormat = DataFormat.Default)]
        public bool is_victory
        {
            get { return _is_victory; }
            set { _is_victory = value; }
        }

        private string _score;
        [ProtoMember(3, IsRequired = false, Name = @"score", DataFormat = DataFormat.Default)]
        public string score
        {
            get { return _score; }
            set { _score = value; }
        }

        private int _fight_score;
        [ProtoMember(4, IsRequired = false, Name = @"fight_score", DataFormat = DataFormat.TwosComplement)]
        public int fight_score
        {
            get { return _fight_score; }
            set { _fight_score = value; }
        }

        private int _reason;
        [ProtoMember(5, IsRequired = false, Name = @"reason", DataFormat = DataFormat.TwosComplement)]
        public int reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        private bool _is_MVP;
        [ProtoMember(6, IsRequired = false, Name = @"is_MVP", DataFormat = DataFormat.Default)]
        public bool is_MVP
        {
            get { return _is_MVP; }
            set { _is_MVP = value; }
        }

        private string _scene_name;
        [ProtoMember(7, IsRequired = false, Name = @"scene_name", DataFormat = DataFormat.Default)]
        public string scene_name
        {
            get { return _scene_name; }
            set { _scene_name = value; }
        }

        private readonly List<int> _friend_ai_id = new List<int>();
        [ProtoMember(8, Name = @"friend_ai_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> friend_ai_id
        {
            get { return _friend_ai_id; }
        }

        private readonly List<int> _enemy_ai_id = new List<int>();
        [ProtoMember(9, Name = @"enemy_ai_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> enemy_ai_id
        {
            get { return _enemy_ai_id; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
