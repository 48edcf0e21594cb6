using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CSGetActiveControlRes")]
    public class CSGetActiveControlRes : IExtensible
    {
        private int _status;
        [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private readonly List<ActiveControlInfo> _active_info_list = new List<ActiveControlInfo>();
        [ProtoMember(2, Name = @"active_info_list", DataFormat = DataFormat.Default)]
        public List<ActiveControlInfo> active_info_list
        {
            get { return _active_info_list; }
        }

        [Serializable, ProtoContract(Name = @"ActiveControlInfo")]
        public class ActiveControlInfo : IExtensible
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

            private int _state;
            [ProtoMember(3, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement)]
            public int state
            {
                get { return _state; }
                set { _state = value; }
            }

            private int _start_timestamp;
            [ProtoMember(4, IsRequired = false, Name = @"start_timestamp", DataFormat = DataFormat.TwosComplement)]
            public int start_timestamp
            {
                get { return _start_timestamp; }
                set { _start_timestamp = value; }
            }

            private int _end_timestamp;
            [ProtoMember(5, IsRequired = false, Name = @"end_timestamp", DataFormat = DataFormat.TwosComplement)]
            public int end_timestamp
            {
                get { return _end_timestamp; }
                set { _end_timestamp = value; }
            }

            private int _reward_start_timestamp;
            [ProtoMember(6, IsRequired = false, Name = @"reward_start_timestamp", DataFormat = DataFormat.TwosComplement)]
            public int reward_start_timestamp
            {
                get { return _reward_start_timestamp; }
                set { _reward_start_timestamp = value; }
            }

            private int _reward_end_timestamp;
            [ProtoMember(7, IsRequired = false, Name = @"reward_end_timestamp", DataFormat = DataFormat.TwosComplement)]
            public int reward_end_timestamp
            {
                get { return _reward_end_timestamp; }
                set { _reward_end_timestamp = value; }
            }

            private string _active_name;
            [ProtoMember(8, IsRequired = false, Name = @"active_name", DataFormat = DataFormat.Default)]
            public string active_name
            {
                get { return _active_name; }
                set { _active_name = value; }
            }

            private string _rule;
            [ProtoMember(9, IsRequired = false, Name = @"rule", DataFormat = DataFormat.Default)]
            public string rule
            {
                get { return _rule; }
                set { _rule = value; }
            }

            private string _reward_rule;
            [ProtoMember(10, IsRequired = false, Name = @"reward_rule", DataFormat = DataFormat.Default)]
            public string reward_rule
            {
                get { return _reward_rule; }
                set { _reward_rule = value; }
            }

            private readonly List<string> _extra_string_data = new List<string>();
            [ProtoMember(11, Name = @"extra_string_data", DataFormat = DataFormat.Default)]
            public List<string> extra_string_data
            {
                get { return _extra_string_data; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
