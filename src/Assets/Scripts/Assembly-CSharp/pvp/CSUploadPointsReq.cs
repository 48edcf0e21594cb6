/*
 * Describes an upload request carrying a common key, machine code, phone number, type and points
 * count. All five fields are marked required, so protobuf-net writes each one even when it holds
 * its default value. Wire order follows tags 1 to 5, not the order the properties appear below.
 * Fields with tags this class does not know are kept in the extension object.
 */
namespace pvp
{
    using ProtoBuf;
    using System;

    [Serializable, ProtoContract(Name="CSUploadPointsReq")]
    public class CSUploadPointsReq : IExtensible
    {
        private CommonKey _common;
        private string _machine_code;
        private string _phone_num;
        private int _type;
        /// <summary>
        /// Binary encoding keys on tag 5, not on the member name, so renaming Points leaves the
        /// wire format unchanged, but changing its tag number does not.
        /// </summary>
        private int _Points;
        private IExtension extensionObject;

        public CSUploadPointsReq()
        {
        }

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
        /// The phone number travels as a length-delimited string under tag 3, between machine_code
        /// (tag 2) and type (tag 4).
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="phone_num", DataFormat=DataFormat.Default)]
        public string phone_num
        {
            get
            {
                return this._phone_num;
            }
            set
            {
                this._phone_num = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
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

        [ProtoMember(5, IsRequired=true, Name="Points", DataFormat=DataFormat.TwosComplement)]
        public int Points
        {
            get
            {
                return this._Points;
            }
            set
            {
                this._Points = value;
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
