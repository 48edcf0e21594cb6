/*
 * Describes one turntable reward as three required ints: grid_id (tag 1), goods_id (tag 2) and
 * goods_type (tag 3). Each is written even when it is 0, and the message has no list or nested
 * fields.
 */
namespace pvp
{
    using ProtoBuf;
    using System;

    [Serializable, ProtoContract(Name="TurntableRewardInfo")]
    public class TurntableRewardInfo : IExtensible
    {
        private int _grid_id;
        private int _goods_id;
        private int _goods_type;
        private IExtension extensionObject;

        public TurntableRewardInfo()
        {
        }

        /// <summary>
        /// Lets protobuf-net keep fields whose tags lie outside 1 to 3 and write them back when the
        /// object is serialized again.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(2, IsRequired=true, Name="goods_id", DataFormat=DataFormat.TwosComplement)]
        public int goods_id
        {
            get
            {
                return this._goods_id;
            }
            set
            {
                this._goods_id = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="goods_type", DataFormat=DataFormat.TwosComplement)]
        public int goods_type
        {
            get
            {
                return this._goods_type;
            }
            set
            {
                this._goods_type = value;
            }
        }

        /// <summary>
        /// Although it is declared last, grid_id carries tag 1 and is encoded first.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="grid_id", DataFormat=DataFormat.TwosComplement)]
        public int grid_id
        {
            get
            {
                return this._grid_id;
            }
            set
            {
                this._grid_id = value;
            }
        }
    }
}
