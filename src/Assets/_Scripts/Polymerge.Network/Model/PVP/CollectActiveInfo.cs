/*
 * Holds one collection activity as a protobuf message that protobuf-net reads and writes by the
 * ProtoMember tags. Only state is required. Each optional scalar or string sits in a nullable
 * field, so "not sent" can be told apart from zero or empty, and its Specified property and
 * ShouldSerialize method let the serializer skip it when unset. The two lists are created once and
 * filled in place, and tags this class does not know are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CollectActiveInfo")]
    public partial class CollectActiveInfo : IExtensible
    {
        /// <summary>
        /// Required tag 1, so it is written even when 0 and has no unset state.
        /// </summary>
        private int _state;
        /// <summary>
        /// Null means tag 2 was not received or was cleared, and the public getter turns that null
        /// into 0.
        /// </summary>
        private uint? _start_time_stamp;
        private uint? _end_time_stamp;
        /// <summary>
        /// Readonly, and the property has no setter, so deserialization and callers add to this
        /// same instance. An empty list writes nothing to the stream.
        /// </summary>
        private readonly List<CollectRewardInfo> _reward_info = new List<CollectRewardInfo>();
        private string _rule;
        private int? _collect_goods_id;
        private readonly List<int> _all_goods_id = new List<int>();
        /// <summary>
        /// Filled lazily through GetExtensionObject. It keeps fields with unknown tags so they
        /// survive a read followed by a write.
        /// </summary>
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        [ProtoMember(2, IsRequired = false, Name = @"start_time_stamp", DataFormat = DataFormat.TwosComplement)]
        public uint start_time_stamp
        {
            // An absent value reads as 0, so check start_time_stampSpecified to tell "not sent"
            // from an explicit 0.
            get { return _start_time_stamp ?? default(uint); }
            set { _start_time_stamp = value; }
        }
        /// <summary>Gets or sets whether an "optional" element value has been set</summary>
        [Browsable(false), XmlIgnore]
        public bool start_time_stampSpecified
        {
            get { return _start_time_stamp != null; }
            // Acts only when the flag would change. Setting true on a null field stores the
            // getter's current result, 0, so the field is now written; setting false on a set
            // field clears it to null. Setting true while it holds 5 leaves 5 untouched.
            set { if (value == (_start_time_stamp == null)) _start_time_stamp = value ? this.start_time_stamp : (uint?)null; }
        }
        /// <summary>
        /// protobuf-net calls this to decide whether tag 2 is written, so an unset timestamp is
        /// left out of the message.
        /// </summary>
        private bool ShouldSerializestart_time_stamp() { return start_time_stampSpecified; }
        private void Resetstart_time_stamp() { start_time_stampSpecified = false; }
        [ProtoMember(3, IsRequired = false, Name = @"end_time_stamp", DataFormat = DataFormat.TwosComplement)]
        public uint end_time_stamp
        {
            get { return _end_time_stamp ?? default(uint); }
            set { _end_time_stamp = value; }
        }
        /// <summary>Gets or sets whether an "optional" element value has been set</summary>
        [Browsable(false), XmlIgnore]
        public bool end_time_stampSpecified
        {
            get { return _end_time_stamp != null; }
            set { if (value == (_end_time_stamp == null)) _end_time_stamp = value ? this.end_time_stamp : (uint?)null; }
        }
        private bool ShouldSerializeend_time_stamp() { return end_time_stampSpecified; }
        private void Resetend_time_stamp() { end_time_stampSpecified = false; }
        [ProtoMember(4, Name = @"reward_info", DataFormat = DataFormat.Default)]
        public List<CollectRewardInfo> reward_info
        {
            get { return _reward_info; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"rule", DataFormat = DataFormat.Default)]
        public string rule
        {
            // An absent rule reads as an empty string, never null, so ruleSpecified is the only
            // way to know whether it was sent.
            get { return _rule ?? string.Empty; }
            set { _rule = value; }
        }
        /// <summary>Gets or sets whether an "optional" element value has been set</summary>
        [Browsable(false), XmlIgnore]
        public bool ruleSpecified
        {
            get { return _rule != null; }
            set { if (value == (_rule == null)) _rule = value ? this.rule : (string)null; }
        }
        private bool ShouldSerializerule() { return ruleSpecified; }
        private void Resetrule() { ruleSpecified = false; }
        [ProtoMember(6, IsRequired = false, Name = @"collect_goods_id", DataFormat = DataFormat.TwosComplement)]
        public int collect_goods_id
        {
            get { return _collect_goods_id ?? default(int); }
            set { _collect_goods_id = value; }
        }
        /// <summary>Gets or sets whether an "optional" element value has been set</summary>
        [Browsable(false), XmlIgnore]
        public bool collect_goods_idSpecified
        {
            get { return _collect_goods_id != null; }
            set { if (value == (_collect_goods_id == null)) _collect_goods_id = value ? this.collect_goods_id : (int?)null; }
        }
        private bool ShouldSerializecollect_goods_id() { return collect_goods_idSpecified; }
        private void Resetcollect_goods_id() { collect_goods_idSpecified = false; }
        /// <summary>
        /// TwosComplement writes each id as a plain varint, so a negative id costs ten bytes while
        /// small positive ones cost one or two.
        /// </summary>
        [ProtoMember(7, Name = @"all_goods_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> all_goods_id
        {
            get { return _all_goods_id; }
        }
        #region IExtensible Members
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

}
