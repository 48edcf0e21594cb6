using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"GetPlayerStateRes")]
    public class GetPlayerStateRes : IExtensible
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

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
