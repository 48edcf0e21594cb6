/*
 * Carries a request whose fields protobuf-net reads and writes through the ProtoMember tags on its
 * properties. The required common key is always written. The three optional integers each sit in a
 * nullable backing field, where null means absent: the getter then reports 0, while the matching
 * Specified flag and ShouldSerialize method keep the tag off the wire. Fields the contract does
 * not know are kept in the extension object, so they survive a read-then-write round trip.
 */
namespace pvp
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable, ProtoContract(Name="CSGetServerPackageReq")]
    public class CSGetServerPackageReq : IExtensible
    {
        private CommonKey _common;
        /// <summary>
        /// Null means the value was never received or set. The public getter turns null into 0, so
        /// read package_idSpecified to tell a sent 0 from an absent one.
        /// </summary>
        private int? _package_id;
        private int? _package_type;
        private int? _server_package_id;
        private IExtension extensionObject;

        public CSGetServerPackageReq()
        {
        }

        /// <summary>
        /// protobuf-net calls this to store unknown fields. The extension object is created lazily,
        /// and only when createIfMissing is true.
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

        [XmlIgnore, Browsable(false)]
        public bool package_typeSpecified
        {
            get
            {
                return this._package_type.HasValue;
            }
            set
            {
                // Acts only when the flag differs from the current state. True on an empty field
                // stores the getter's 0, so the tag is then written as 0. False on a set field
                // clears it to null. Any other call does nothing.
                if (value == (this._package_type == null))
                {
                    this._package_type = !value ? null : new int?(this.package_type);
                }
            }
        }

        /// <summary>
        /// Found by name through the ShouldSerialize pattern that protobuf-net honours. Returning
        /// false leaves tag 3 out of the output.
        /// </summary>
        private bool ShouldSerializepackage_type()
        {
            return this.package_typeSpecified;
        }

        private void Resetpackage_type()
        {
            this.package_typeSpecified = false;
        }

        /// <summary>
        /// Tags, not declaration order, fix the wire layout; package_id is tag 2 though it is
        /// declared last. TwosComplement writes a plain varint, so a negative value takes ten
        /// bytes.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="package_type", DataFormat=DataFormat.TwosComplement)]
        public int package_type
        {
            get
            {
                int? nullable = this._package_type;
                return (!nullable.HasValue ? 0 : nullable.Value);
            }
            set
            {
                // Any assignment, including 0, marks the field present. Only the Specified flag or
                // Reset can make it absent again.
                this._package_type = new int?(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool server_package_idSpecified
        {
            get
            {
                return this._server_package_id.HasValue;
            }
            set
            {
                if (value == (this._server_package_id == null))
                {
                    this._server_package_id = !value ? null : new int?(this.server_package_id);
                }
            }
        }

        private bool ShouldSerializeserver_package_id()
        {
            return this.server_package_idSpecified;
        }

        private void Resetserver_package_id()
        {
            this.server_package_idSpecified = false;
        }

        [ProtoMember(4, IsRequired=false, Name="server_package_id", DataFormat=DataFormat.TwosComplement)]
        public int server_package_id
        {
            get
            {
                int? nullable = this._server_package_id;
                return (!nullable.HasValue ? 0 : nullable.Value);
            }
            set
            {
                this._server_package_id = new int?(value);
            }
        }

        [ProtoMember(2, IsRequired=false, Name="package_id", DataFormat=DataFormat.TwosComplement)]
        public int package_id
        {
            get
            {
                int? nullable = this._package_id;
                return (!nullable.HasValue ? 0 : nullable.Value);
            }
            set
            {
                this._package_id = new int?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool package_idSpecified
        {
            get
            {
                return this._package_id.HasValue;
            }
            set
            {
                if (value == (this._package_id == null))
                {
                    this._package_id = !value ? null : new int?(this.package_id);
                }
            }
        }

        private bool ShouldSerializepackage_id()
        {
            return this.package_idSpecified;
        }

        private void Resetpackage_id()
        {
            this.package_idSpecified = false;
        }
    }
}
