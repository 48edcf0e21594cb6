using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"FinancialLevelUpRes")]
    public class FinancialLevelUpRes : IExtensible
    {
        private int _status;
        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private int _financial_level;
        [ProtoMember(2, IsRequired = false, Name = @"financial_level", DataFormat = DataFormat.TwosComplement)]
        public int financial_level
        {
            get { return _financial_level; }
            set { _financial_level = value; }
        }

        private int _levelup_cost;
        [ProtoMember(3, IsRequired = false, Name = @"levelup_cost", DataFormat = DataFormat.TwosComplement)]
        public int levelup_cost
        {
            get { return _levelup_cost; }
            set { _levelup_cost = value; }
        }

        private readonly List<FinancialInfo> _financial_info = new List<FinancialInfo>();
        [ProtoMember(4, Name = @"financial_info", DataFormat = DataFormat.Default)]
        public List<FinancialInfo> financial_info
        {
            get { return _financial_info; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
