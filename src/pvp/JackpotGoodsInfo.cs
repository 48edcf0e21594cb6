using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"JackpotGoodsInfo")]
    public class JackpotGoodsInfo : IExtensible
    {
        private int _grid_id;
        [ProtoMember(1, IsRequired = false, Name = @"grid_id", DataFormat = DataFormat.TwosComplement)]
        public int grid_id
        {
            get { return _grid_id; }
            set { _grid_id = value; }
        }

        private int _goods_id;
        [ProtoMember(2, IsRequired = false, Name = @"goods_id", DataFormat = DataFormat.TwosComplement)]
        public int goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }

        private int _goods_type;
        [ProtoMember(3, IsRequired = false, Name = @"goods_type", DataFormat = DataFormat.TwosComplement)]
        public int goods_type
        {
            get { return _goods_type; }
            set { _goods_type = value; }
        }

        private int _goods_num;
        [ProtoMember(4, IsRequired = false, Name = @"goods_num", DataFormat = DataFormat.TwosComplement)]
        public int goods_num
        {
            get { return _goods_num; }
            set { _goods_num = value; }
        }

        private string _goods_name;
        [ProtoMember(5, IsRequired = false, Name = @"goods_name", DataFormat = DataFormat.Default)]
        public string goods_name
        {
            get { return _goods_name; }
            set { _goods_name = value; }
        }

        private string _pic_id;
        [ProtoMember(6, IsRequired = false, Name = @"pic_id", DataFormat = DataFormat.Default)]
        public string pic_id
        {
            get { return _pic_id; }
            set { _pic_id = value; }
        }

        private bool _is_limited;
        [ProtoMember(7, IsRequired = false, Name = @"is_limited", DataFormat = DataFormat.Default)]
        public bool is_limited
        {
            get { return _is_limited; }
            set { _is_limited = value; }
        }

        private int _surplus_goods_num;
        [ProtoMember(8, IsRequired = false, Name = @"surplus_goods_num", DataFormat = DataFormat.TwosComplement)]
        public int surplus_goods_num
        {
            get { return _surplus_goods_num; }
            set { _surplus_goods_num = value; }
        }

        private bool _is_repeated;
        [ProtoMember(9, IsRequired = false, Name = @"is_repeated", DataFormat = DataFormat.Default)]
        public bool is_repeated
        {
            get { return _is_repeated; }
            set { _is_repeated = value; }
        }

        private int _repeated_id;
        [ProtoMember(10, IsRequired = false, Name = @"repeated_id", DataFormat = DataFormat.TwosComplement)]
        public int repeated_id
        {
            get { return _repeated_id; }
            set { _repeated_id = value; }
        }

        private int _repeated_type;
        [ProtoMember(11, IsRequired = false, Name = @"repeated_type", DataFormat = DataFormat.TwosComplement)]
        public int repeated_type
        {
            get { return _repeated_type; }
            set { _repeated_type = value; }
        }

        private int _repeated_num;
        [ProtoMember(12, IsRequired = false, Name = @"repeated_num", DataFormat = DataFormat.TwosComplement)]
        public int repeated_num
        {
            get { return _repeated_num; }
            set { _repeated_num = value; }
        }

        private string _repeated_name;
        [ProtoMember(13, IsRequired = false, Name = @"repeated_name", DataFormat = DataFormat.Default)]
        public string repeated_name
        {
            get { return _repeated_name; }
            set { _repeated_name = value; }
        }

        private string _repeated_pic_id;
        [ProtoMember(14, IsRequired = false, Name = @"repeated_pic_id", DataFormat = DataFormat.Default)]
        public string repeated_pic_id
        {
            get { return _repeated_pic_id; }
            set { _repeated_pic_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
