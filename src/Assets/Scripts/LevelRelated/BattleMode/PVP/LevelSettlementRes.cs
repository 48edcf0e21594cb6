using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"LevelSettlementRes")]
    public class LevelSettlementRes : IExtensible
    {
        private int _status;
        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private UserInfo _player;
        [ProtoMember(2, IsRequired = false, Name = @"player", DataFormat = DataFormat.Default)]
        public UserInfo player
        {
            get { return _player; }
            set { _player = value; }
        }

        private int _level_grade;
        [ProtoMember(3, IsRequired = false, Name = @"level_grade", DataFormat = DataFormat.TwosComplement)]
        public int level_grade
        {
            get { return _level_grade; }
            set { _level_grade = value; }
        }

        private int _cost;
        [ProtoMember(4, IsRequired = false, Name = @"cost", DataFormat = DataFormat.TwosComplement)]
        public int cost
        {
            get { return _cost; }
            set { _cost = value; }
        }

        private readonly List<Flop> _flops = new List<Flop>();
        [ProtoMember(5, Name = @"flops", DataFormat = DataFormat.Default)]
        public List<Flop> flops
        {
            get { return _flops; }
        }

        private RobInfo _robinfo;
        [ProtoMember(6, IsRequired = false, Name = @"robinfo", DataFormat = DataFormat.Default)]
        public RobInfo robinfo
        {
            get { return _robinfo; }
            set { _robinfo = value; }
        }

        private RobBaseInfo _robbaseinfo;
        [ProtoMember(7, IsRequired = false, Name = @"robbaseinfo", DataFormat = DataFormat.Default)]
        public RobBaseInfo robbaseinfo
        {
            get { return _robbaseinfo; }
            set { _robbaseinfo = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
