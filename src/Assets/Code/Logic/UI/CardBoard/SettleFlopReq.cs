using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"SettleFlopReq")]
    public class SettleFlopReq : IExtensible
    {
        private UserInfo _player;
        [ProtoMember(1, IsRequired = false, Name = @"player", DataFormat = DataFormat.Default)]
        public UserInfo player
        {
            get { return _player; }
            set { _player = value; }
        }

        private int _battle_id;
        [ProtoMember(2, IsRequired = false, Name = @"battle_id", DataFormat = DataFormat.TwosComplement)]
        public int battle_id
        {
            get { return _battle_id; }
            set { _battle_id = value; }
        }

        private readonly List<Flop> _flops = new List<Flop>();
        [ProtoMember(3, Name = @"flops", DataFormat = DataFormat.Default)]
        public List<Flop> flops
        {
            get { return _flops; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
