using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSOpenServerPackageReq")]
    public class CSOpenServerPackageReq : IExtensible
    {
        private int _package_id;
        [ProtoMember(1, IsRequired = false, Name = @"package_id", DataFormat = DataFormat.TwosComplement)]
        public int package_id
        {
            get { return _package_id; }
            set { _package_id = value; }
        }

        private int _package_type;
        [ProtoMember(2, IsRequired = false, Name = @"package_type", DataFormat = DataFormat.TwosComplement)]
        public int package_type
        {
            get { return _package_type; }
            set { _package_type = value; }
        }

        private int _server_package_id;
        [ProtoMember(3, IsRequired = false, Name = @"server_package_id", DataFormat = DataFormat.TwosComplement)]
        public int server_package_id
        {
            get { return _server_package_id; }
            set { _server_package_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
