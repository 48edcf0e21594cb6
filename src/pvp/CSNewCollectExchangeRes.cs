using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSNewCollectExchangeRes")]
    public class CSNewCollectExchangeRes : IExtensible
    {
        private int _status;
        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private readonly List<GoodsInfo> _exchange_goods_list = new List<GoodsInfo>();
        [ProtoMember(2, Name = @"exchange_goods_list", DataFormat = DataFormat.Default)]
        public List<GoodsInfo> exchange_goods_list
        {
            get { return _exchange_goods_list; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
