using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSNewCollectExchangeReq")]
    public class CSNewCollectExchangeReq : IExtensible
    {
        private int _active_type;
        [ProtoMember(1, IsRequired = false, Name = @"active_type", DataFormat = DataFormat.TwosComplement)]
        public int active_type
        {
            get { return _active_type; }
            set { _active_type = value; }
        }

        private int _active_id;
        [ProtoMember(2, IsRequired = false, Name = @"active_id", DataFormat = DataFormat.TwosComplement)]
        public int active_id
        {
            get { return _active_id; }
            set { _active_id = value; }
        }

        private int _exchange_type;
        [ProtoMember(3, IsRequired = false, Name = @"exchange_type", DataFormat = DataFormat.TwosComplement)]
        public int exchange_type
        {
            get { return _exchange_type; }
            set { _exchange_type = value; }
        }

        private int _reward_id;
        [ProtoMember(4, IsRequired = false, Name = @"reward_id", DataFormat = DataFormat.TwosComplement)]
        public int reward_id
        {
            get { return _reward_id; }
            set { _reward_id = value; }
        }

        private readonly List<GoodsInfo> _owned_goods_list = new List<GoodsInfo>();
        [ProtoMember(5, Name = @"owned_goods_list", DataFormat = DataFormat.Default)]
        public List<GoodsInfo> owned_goods_list
        {
            get { return _owned_goods_list; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
