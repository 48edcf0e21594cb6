/*
 * Represents a response holding a required status and an optional point count, serialized by
 * protobuf-net through tags 1 and 2. The count lives in a nullable field, so a missing value reads
 * as 0 while PointsSpecified and ShouldSerializePoints keep it off the wire. Unknown fields go to
 * the extension object.
 */
namespace pvp
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable, ProtoContract(Name="CSQueryPointsRes")]
    public class CSQueryPointsRes : IExtensible
    {
        private int _status;
        private int? _Points;
        private IExtension extensionObject;

        public CSQueryPointsRes()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [XmlIgnore, Browsable(false)]
        public bool PointsSpecified
        {
            get
            {
                return this._Points.HasValue;
            }
            set
            {
                // Changes state only on a mismatch. True on a missing count stores 0 and makes it
                // present; false on a present count clears it.
                if (value == (this._Points == null))
                {
                    this._Points = !value ? null : new int?(this.Points);
                }
            }
        }

        private bool ShouldSerializePoints()
        {
            return this.PointsSpecified;
        }

        private void ResetPoints()
        {
            // Follows the Reset naming pattern and returns the count to absent rather than storing
            // 0.
            this.PointsSpecified = false;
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

        [ProtoMember(2, IsRequired=false, Name="Points", DataFormat=DataFormat.TwosComplement)]
        public int Points
        {
            get
            {
                int? nullable = this._Points;
                return (!nullable.HasValue ? 0 : nullable.Value);
            }
            set
            {
                // Assigning 0 still marks the count present, so it will be written. Set
                // PointsSpecified to false to omit it.
                this._Points = new int?(value);
            }
        }
    }
}
