/*
 * Forms a request with a common key, machine code, phone number, activity id and type, plus an
 * optional turntable record, mapped to protobuf tags 1 through 6. The integers are plain
 * non-nullable fields with no Specified flags, so they are always present and written even when 0.
 * Unknown fields are kept in the extension object.
 */
namespace pvp
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [Serializable, ProtoContract(Name="CSUploadLuckRrawReq")]
    public class CSUploadLuckRrawReq : IExtensible
    {
        private CommonKey _common;
        private string _machine_code;
        private string _phone_num;
        /// <summary>
        /// Defaults to 0 until set. With no nullable wrapper, an unset id cannot be told apart from
        /// a sent 0.
        /// </summary>
        private int _active_id;
        private int _active_type;
        private TurntableRewardInfo _turntable_Info;
        private IExtension extensionObject;

        public CSUploadLuckRrawReq()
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

        /// <summary>
        /// The only optional member: a null reference leaves tag 6 out of the message.
        /// </summary>
        [DefaultValue(default(string)), ProtoMember(6, IsRequired=false, Name="turntable_Info", DataFormat=DataFormat.Default)]
        public TurntableRewardInfo turntable_Info
        {
            get
            {
                return this._turntable_Info;
            }
            set
            {
                this._turntable_Info = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="active_id", DataFormat=DataFormat.TwosComplement)]
        public int active_id
        {
            get
            {
                return this._active_id;
            }
            set
            {
                this._active_id = value;
            }
        }

        /// <summary>
        /// Carried as a plain int rather than EnmActiveType, so callers supply the numeric activity
        /// type themselves.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="active_type", DataFormat=DataFormat.TwosComplement)]
        public int active_type
        {
            get
            {
                return this._active_type;
            }
            set
            {
                this._active_type = value;
            }
        }

        /// <summary>
        /// Required tag 2, declared last; output order follows the tags, not the declarations.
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
