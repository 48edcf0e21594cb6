/*
 * Holds a collection activity's setup and its exchange offers as a protobuf message, with the
 * nested ExchangeInfo type describing each offer. collect_type is required. The timestamps, rule
 * and collect goods id are optional nullable fields whose Specified properties and ShouldSerialize
 * methods let protobuf-net omit them when unset. The id list and both ExchangeInfo lists are
 * filled in place during deserialization. Its tag numbers differ from CollectActiveInfo's (rule is
 * tag 4 here and tag 5 there), so the two messages are not interchangeable on the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"NewCollectActiveInfo")]
    public partial class NewCollectActiveInfo : IExtensible
    {
        /// <summary>
        /// Required tag 1, written even when 0.
        /// </summary>
        private int _collect_type;
        /// <summary>
        /// Null means absent, and the getter reports 0, so use start_time_stampSpecified to tell
        /// the two apart.
        /// </summary>
        private uint? _start_time_stamp;
        private uint? _end_time_stamp;
        private string _rule;
        private int? _collect_goods_id;
        private readonly List<int> _all_goods_id = new List<int>();
        /// <summary>
        /// Both ExchangeInfo lists share one element type but use separate tags, 7 and 8, so items
        /// decoded from each tag stay in their own list.
        /// </summary>
        private readonly List<ExchangeInfo> _exchange_prop_info_list = new List<ExchangeInfo>();
        private readonly List<ExchangeInfo> _exchange_info_list = new List<ExchangeInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"collect_type", DataFormat = DataFormat.TwosComplement)]
        public int collect_type
        {
            get { return _collect_type; }
            set { _collect_type = value; }
        }
        [ProtoMember(2, IsRequired = false, Name = @"start_time_stamp", DataFormat = DataFormat.TwosComplement)]
        public uint start_time_stamp
        {
            get { return _start_time_stamp ?? default(uint); }
            set { _start_time_stamp = value; }
        }
        /// <summary>Gets or sets whether an "optional" element value has been set</summary>
        [Browsable(false), XmlIgnore]
        public bool start_time_stampSpecified
        {
            get { return _start_time_stamp != null; }
            // Acts only on a change of state. Setting true on a null field stores 0, so it gets
            // written; setting false clears it. Setting true on a field holding 100 keeps 100.
            set { if (value == (_start_time_stamp == null)) _start_time_stamp = value ? this.start_time_stamp : (uint?)null; }
        }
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

        [ProtoMember(4, IsRequired = false, Name = @"rule", DataFormat = DataFormat.Default)]
        public string rule
        {
            // An absent rule reads as an empty string, never null.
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
        /// <summary>
        /// protobuf-net checks this before writing tag 4, so an unset rule is left out.
        /// </summary>
        private bool ShouldSerializerule() { return ruleSpecified; }
        private void Resetrule() { ruleSpecified = false; }
        [ProtoMember(5, IsRequired = false, Name = @"collect_goods_id", DataFormat = DataFormat.TwosComplement)]
        public int collect_goods_id
        {
            // Returns 0 when unset; collect_goods_idSpecified separates that case from an explicit
            // 0 id.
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
        /// Written as plain varints, so a negative id takes ten bytes.
        /// </summary>
        [ProtoMember(6, Name = @"all_goods_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> all_goods_id
        {
            get { return _all_goods_id; }
        }
        /// <summary>
        /// Getter only; decoded offers are appended to this list rather than replacing it.
        /// </summary>
        [ProtoMember(7, Name = @"exchange_prop_info_list", DataFormat = DataFormat.Default)]
        public List<ExchangeInfo> exchange_prop_info_list
        {
            get { return _exchange_prop_info_list; }
        }
        [ProtoMember(8, Name = @"exchange_info_list", DataFormat = DataFormat.Default)]
        public List<ExchangeInfo> exchange_info_list
        {
            get { return _exchange_info_list; }
        }

        [Serializable, ProtoContract(Name = @"ExchangeInfo")]
        public partial class ExchangeInfo : IExtensible
        {
            /// <summary>
            /// One exchange offer, referenced from outside as NewCollectActiveInfo.ExchangeInfo.
            /// Its first three tags are required and always written, even as 0.
            /// </summary>
            private int _id;
            private int _total_exchange_num;
            private int _rest_exchange_num;
            /// <summary>
            /// goods_list and cost_element_list are readonly and getter-only. Decoded GoodsInfo
            /// items are appended to these instances: tag 4 to the first and tag 5 to the second.
            /// </summary>
            private readonly List<GoodsInfo> _goods_list = new List<GoodsInfo>();
            private readonly List<GoodsInfo> _cost_element_list = new List<GoodsInfo>();
            /// <summary>
            /// Separate from the outer message's extension object, so unknown tags inside an offer
            /// stay with that offer.
            /// </summary>
            private IExtension extensionObject;

            [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
            public int id
            {
                get { return _id; }
                set { _id = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"total_exchange_num", DataFormat = DataFormat.TwosComplement)]
            public int total_exchange_num
            {
                get { return _total_exchange_num; }
                set { _total_exchange_num = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"rest_exchange_num", DataFormat = DataFormat.TwosComplement)]
            public int rest_exchange_num
            {
                get { return _rest_exchange_num; }
                set { _rest_exchange_num = value; }
            }
            [ProtoMember(4, Name = @"goods_list", DataFormat = DataFormat.Default)]
            public List<GoodsInfo> goods_list
            {
                get { return _goods_list; }
            }

            [ProtoMember(5, Name = @"cost_element_list", DataFormat = DataFormat.Default)]
            public List<GoodsInfo> cost_element_list
            {
                get { return _cost_element_list; }
            }
            #region IExtensible Members
            /// <summary>
            /// Creates the extension only when createIfMissing is true; otherwise it returns
            /// whatever is stored, which may be null.
            /// </summary>
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
            #endregion
        }
        #region IExtensible Members
        /// <summary>
        /// Holds unknown tags of the outer message only; offers keep their own.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

}
