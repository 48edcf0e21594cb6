/*
 * Pairs a required money amount (tag 1) with a list of GoodsInfo rewards (tag 2).
 * RechargeActiveInfo collects these entries in its reward_list.
 */
namespace pvp
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;
    using System.Runtime.CompilerServices;

    [Serializable, ProtoContract(Name="RechargeRewardInfo")]
    public class RechargeRewardInfo : IExtensible
    {
        /// <summary>
        /// This GoodsInfo is not CheckinGoodsInfo.GoodsInfo, which is nested and therefore out of
        /// scope here without qualification.
        /// </summary>
        private readonly List<GoodsInfo> _goods_list = new List<GoodsInfo>();
        private int _money;
        private IExtension extensionObject;

        public RechargeRewardInfo()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(2, Name="goods_list", DataFormat=DataFormat.Default)]
        public List<GoodsInfo> goods_list
        {
            get
            {
                return this._goods_list;
            }
        }

        /// <summary>
        /// Because the field is required, a money value of 0 is still written, and a negative value
        /// encodes as a ten-byte varint.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="money", DataFormat=DataFormat.TwosComplement)]
        public int money
        {
            get
            {
                return this._money;
            }
            set
            {
                this._money = value;
            }
        }
    }
}
