/*
 * Wraps the single required int status of an upload response, so the whole message body is tag 1
 * followed by the status varint.
 */
namespace pvp
{
    using ProtoBuf;
    using System;

    [Serializable, ProtoContract(Name="CSUploadLuckRrawRes")]
    public class CSUploadLuckRrawRes : IExtensible
    {
        private int _status;
        private IExtension extensionObject;

        public CSUploadLuckRrawRes()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// TwosComplement encodes as a plain varint, so a negative status takes ten bytes on the
        /// wire.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="status", DataFormat=DataFormat.TwosComplement)]
        public int status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }
    }
}
