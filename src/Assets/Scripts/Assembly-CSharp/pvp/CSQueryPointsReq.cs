/*
 * Defines a protobuf-net request message with a common key, a machine code string and an int type.
 * Callers set the three properties, and the serializer writes them in tag order 1, 2, 3 rather
 * than in the order the properties are declared.
 */
namespace pvp
{
    using ProtoBuf;
    using System;

    [Serializable, ProtoContract(Name="CSQueryPointsReq")]
    public class CSQueryPointsReq : IExtensible
    {
        private CommonKey _common;
        private string _machine_code;
        private int _type;
        private IExtension extensionObject;

        public CSQueryPointsReq()
        {
        }

        /// <summary>
        /// Returns the holder for fields whose tags this class does not declare, creating it only
        /// on request, so such fields survive a read-then-write round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="common", DataFormat=DataFormat.Default)]
        public CommonKey common
        {
            get
            {
                return this._common;
            }
            set
            {
                this._common = value;
            }
        }

        /// <summary>
        /// Because the field is required, a type of 0 is still written as a varint under tag 3.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="machine_code", DataFormat=DataFormat.Default)]
        public string machine_code
        {
            get
            {
                return this._machine_code;
            }
            set
            {
                this._machine_code = value;
            }
        }
    }
}
