using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"GetRobbersRes")]
    public class GetRobbersRes : IExtensible
    {
        private int _status;
        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private readonly List<RobBaseInfo> _robbers = new List<RobBaseInfo>();
        [ProtoMember(2, Name = @"robbers", DataFormat = DataFormat.Default)]
        public List<RobBaseInfo> robbers
        {
            get { return _robbers; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
