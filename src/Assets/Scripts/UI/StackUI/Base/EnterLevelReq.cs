using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"EnterLevelReq")]
    public class EnterLevelReq : IExtensible
    {
        private UserInfo _player;
        [ProtoMember(1, IsRequired = false, Name = @"player", DataFormat = DataFormat.Default)]
        public UserInfo player
        {
            get { return _player; }
            set { _player = value; }
        }

        private RobBaseInfo _defend;
        [ProtoMember(2, IsRequired = false, Name = @"defend", DataFormat = DataFormat.Default)]
        public RobBaseInfo defend
        {
            get { return _defend; }
            set { _defend = value; }
        }

        private RobInfo _robinfo;
        [ProtoMember(3, IsRequired = false, Name = @"robinfo", DataFormat = DataFormat.Default)]
        public RobInfo robinfo
        {
            get { return _robinfo; }
            set { _robinfo = value; }
        }

        private int _battle_type;
        [ProtoMember(4, IsRequired = false, Name = @"battle_type", DataFormat = DataFormat.TwosComplement)]
        public int battle_type
        {
            get { return _battle_type; }
            set { _battle_type = value; }
        }

        private int _fort_level_num;
        [ProtoMember(5, IsRequired = false, Name = @"fort_level_num", DataFormat = DataFormat.TwosComplement)]
        public int fort_level_num
        {
            get { return _fort_level_num; }
            set { _fort_level_num = value; }
        }

        private ClientInfo _clientinfo;
        [ProtoMember(6, IsRequired = false, Name = @"clientinfo", DataFormat = DataFormat.Default)]
        public ClientInfo clientinfo
        {
            get { return _clientinfo; }
            set { _clientinfo = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
