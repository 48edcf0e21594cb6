using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"GetRobListRes")]
    public class GetRobListRes : IExtensible
    {
        private int _status;
        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private readonly List<RobBaseInfo> _roblist = new List<RobBaseInfo>();
        [ProtoMember(2, Name = @"roblist", DataFormat = DataFormat.Default)]
        public List<RobBaseInfo> roblist
        {
            get { return _roblist; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
