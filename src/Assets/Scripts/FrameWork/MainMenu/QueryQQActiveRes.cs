using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"QueryQQActiveRes")]
    public class QueryQQActiveRes : IExtensible
    {
        private int _status;
        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private int _state;
        [ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private QQActiveInfo _activeinfo;
        [ProtoMember(3, IsRequired = false, Name = @"activeinfo", DataFormat = DataFormat.Default)]
        public QQActiveInfo activeinfo
        {
            get { return _activeinfo; }
            set { _activeinfo = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
