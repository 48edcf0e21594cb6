/*
 * Builds a request with a common key, a required machine code string, and an optional activity id
 * and activity type, serialized by protobuf-net according to each property's tag. Optional members
 * use nullable backing fields with Specified flags and ShouldSerialize methods, so unset values
 * read as defaults but are left out of the message. Unknown incoming fields are kept in the
 * extension object.
 */
namespace pvp
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="CSLuckDrawReq")]
    public class CSLuckDrawReq : IExtensible
    {
        private CommonKey _common;
        private string _machine_code;
        private int? _active_id;
        /// <summary>
        /// Null means absent. The getter then substitutes EnmActiveTypeTurntable rather than the
        /// enum's zero value.
        /// </summary>
        private EnmActiveType? _active_type;
        private IExtension extensionObject;

        public CSLuckDrawReq()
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

        [ProtoMember(3, IsRequired=false, Name="active_id", DataFormat=DataFormat.TwosComplement)]
        public int active_id
        {
            get
            {
                int? nullable = this._active_id;
                return (!nullable.HasValue ? 0 : nullable.Value);
            }
            set
            {
                this._active_id = new int?(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool active_idSpecified
        {
            get
            {
                return this._active_id.HasValue;
            }
            set
            {
                // Toggles only on a mismatch. True on an absent id stores 0 and makes it present,
                // false clears it, and repeating the current state changes nothing.
                if (value == (this._active_id == null))
                {
                    this._active_id = !value ? null : new int?(this.active_id);
                }
            }
        }

        private bool ShouldSerializeactive_id()
        {
            return this.active_idSpecified;
        }

        private void Resetactive_id()
        {
            this.active_idSpecified = false;
        }

        [ProtoMember(4, IsRequired=false, Name="active_type", DataFormat=DataFormat.TwosComplement)]
        public EnmActiveType active_type
        {
            get
            {
                EnmActiveType? nullable = this._active_type;
                // The inner conditional rebuilds the same nullable, so the net effect is that
                // absent yields EnmActiveTypeTurntable and present yields the stored value. For
                // example, a fresh request reports EnmActiveTypeTurntable while
                // active_typeSpecified is false.
                return (!(nullable.HasValue ? new EnmActiveType?(nullable.GetValueOrDefault()) : null).HasValue ? EnmActiveType.EnmActiveTypeTurntable : nullable.Value);
            }
            set
            {
                this._active_type = new EnmActiveType?(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool active_typeSpecified
        {
            get
            {
                return this._active_type.HasValue;
            }
            set
            {
                // Setting true on an absent field stores the current getter value, here
                // EnmActiveTypeTurntable, so the tag is then written with that value. Setting
                // false on a present field clears it.
                if (value == (this._active_type == null))
                {
                    this._active_type = !value ? null : new EnmActiveType?(this.active_type);
                }
            }
        }

        private bool ShouldSerializeactive_type()
        {
            return this.active_typeSpecified;
        }

        private void Resetactive_type()
        {
            this.active_typeSpecified = false;
        }

        /// <summary>
        /// Required tag 2. It is declared last but written second, because protobuf-net orders its
        /// output by tag.
        /// </summary>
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
