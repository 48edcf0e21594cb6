using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"QQActiveInfo")]
    public class QQActiveInfo : IExtensible
    {
        private int _activeID;
        [ProtoMember(1, IsRequired = false, Name = @"activeID", DataFormat = DataFormat.TwosComplement)]
        public int activeID
        {
            get { return _activeID; }
            set { _activeID = value; }
        }

        private string _title;
        [ProtoMember(2, IsRequired = false, Name = @"title", DataFormat = DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _rule;
        [ProtoMember(3, IsRequired = false, Name = @"rule", DataFormat = DataFormat.Default)]
        public string rule
        {
            get { return _rule; }
            set { _rule = value; }
        }

        private int _cur_timestamp;
        [ProtoMember(4, IsRequired = false, Name = @"cur_timestamp", DataFormat = DataFormat.TwosComplement)]
        public int cur_timestamp
        {
            get { return _cur_timestamp; }
            set { _cur_timestamp = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
