using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSMatchRes")]
    public class CSMatchRes : IExtensible
    {
        private int _RetCode;
        [ProtoMember(1, IsRequired = false, Name = @"RetCode", DataFormat = DataFormat.TwosComplement)]
        public int RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }

        private PVP_AI_DATA_TYPE _ai_data_type;
        [ProtoMember(2, IsRequired = false, Name = @"ai_data_type", DataFormat = DataFormat.Default)]
        public PVP_AI_DATA_TYPE ai_data_type
        {
            get { return _ai_data_type; }
            set { _ai_data_type = value; }
        }

        private readonly List<PvpAiNumData> _num_ai_data_list = new List<PvpAiNumData>();
        [ProtoMember(3, Name = @"num_ai_data_list", DataFormat = DataFormat.Default)]
        public List<PvpAiNumData> num_ai_data_list
        {
            get { return _num_ai_data_list; }
        }

        private readonly List<PvpAiCoeData> _coe_ai_data_list = new List<PvpAiCoeData>();
        [ProtoMember(4, Name = @"coe_ai_data_list", DataFormat = DataFormat.Default)]
        public List<PvpAiCoeData> coe_ai_data_list
        {
            get { return _coe_ai_data_list; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
