using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSEndFightRes")]
    public class CSEndFightRes : IExtensible
    {
        private int _RetCode;
        [ProtoMember(1, IsRequired = false, Name = @"RetCode", DataFormat = DataFormat.TwosComplement)]
        public int RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }

        private int _total_score;
        [ProtoMember(2, IsRequired = false, Name = @"total_score", DataFormat = DataFormat.TwosComplement)]
        public int total_score
        {
            get { return _total_score; }
            set { _total_score = value; }
        }

        private int _victory_score;
        [ProtoMember(3, IsRequired = false, Name = @"victory_score", DataFormat = DataFormat.TwosComplement)]
        public int victory_score
        {
            get { return _victory_score; }
            set { _victory_score = value; }
        }

        private int _defeat_score;
        [ProtoMember(4, IsRequired = false, Name = @"defeat_score", DataFormat = DataFormat.TwosComplement)]
        public int defeat_score
        {
            get { return _defeat_score; }
            set { _defeat_score = value; }
        }

        private int _total_num;
        [ProtoMember(5, IsRequired = false, Name = @"total_num", DataFormat = DataFormat.TwosComplement)]
        public int total_num
        {
            get { return _total_num; }
            set { _total_num = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
