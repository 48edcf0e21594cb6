/*
 * Models one check-in reward entry: a required day count plus a list of nested GoodsInfo items,
 * each with a required type, id and count. protobuf-net writes days under tag 1 and each list item
 * as a repeated tag 2 entry, nesting every GoodsInfo as its own length-delimited message. The list
 * is created once and has no setter, so deserialization appends into it and callers add items
 * rather than replacing the list.
 */
namespace pvp
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [Serializable, ProtoContract(Name="CheckinGoodsInfo")]
    public class CheckinGoodsInfo : IExtensible
    {
        /// <summary>
        /// Because the list is readonly and initialized here, goods_info_list is never null. An
        /// empty list writes no tag 2 entries because the member is not required.
        /// </summary>
        private readonly List<GoodsInfo> _goods_info_list = new List<GoodsInfo>();
        private int _days;
        private IExtension extensionObject;

        public CheckinGoodsInfo()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="days", DataFormat=DataFormat.TwosComplement)]
        public int days
        {
            get
            {
                return this._days;
            }
            set
            {
                this._days = value;
            }
        }

        [ProtoMember(2, Name="goods_info_list", DataFormat=DataFormat.Default)]
        public List<GoodsInfo> goods_info_list
        {
            get
            {
                return this._goods_info_list;
            }
        }

        /// <summary>
        /// Outside code must name this nested type CheckinGoodsInfo.GoodsInfo. Its tag numbers
        /// start again at 1 because it is its own message.
        /// </summary>
        [Serializable, ProtoContract(Name="GoodsInfo")]
        public class GoodsInfo : IExtensible
        {
            private int _goods_type;
            private int _goods_id;
            private int _goods_num;
            private IExtension extensionObject;

            public GoodsInfo()
            {
            }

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

            [ProtoMember(3, IsRequired=true, Name="goods_num", DataFormat=DataFormat.TwosComplement)]
            public int goods_num
            {
                get
                {
                    return this._goods_num;
                }
                set
                {
                    this._goods_num = value;
                }
            }

            /// <summary>
            /// This field carries tag 1 although it is declared last, so encoding order is
            /// goods_type, goods_id, goods_num.
            /// </summary>
            [ProtoMember(1, IsRequired=true, Name="goods_type", DataFormat=DataFormat.TwosComplement)]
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
        }
    }
}
