using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSGetRankRewardRes")]
    public class CSGetRankRewardRes : IExtensible
    {
        private int _status;
        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private readonly List<GoodsInfo> _goods_info_list = new List<GoodsInfo>();
        [ProtoMember(2, Name = @"goods_info_list", DataFormat = DataFormat.Default)]
        public List<GoodsInfo> goods_info_list
        {
            get { return _goods_info_list; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
