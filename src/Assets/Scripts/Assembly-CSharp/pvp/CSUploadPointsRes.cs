/*
 * Holds the single required int status returned for a points upload. It has the same shape as
 * CSUploadLuckRrawRes but is registered under its own contract name.
 */
namespace pvp
{
    using ProtoBuf;
    using System;

    [Serializable, ProtoContract(Name="CSUploadPointsRes")]
    public class CSUploadPointsRes : IExtensible
    {
        private int _status;
        private IExtension extensionObject;

        public CSUploadPointsRes()
        {
        }

        /// <summary>
        /// Creates the extension store only when createIfMissing is true; otherwise it returns
        /// whatever exists, which may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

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
