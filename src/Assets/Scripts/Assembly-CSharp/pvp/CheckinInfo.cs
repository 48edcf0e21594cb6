/*
 * Describes a check-in activity serialized by protobuf-net under tags 1 to 5: optional start and
 * end timestamps, an optional rule text, an optional activity id and a repeated list of goods
 * entries. Each scalar member keeps a nullable backing field, and its Specified flag,
 * ShouldSerialize and Reset methods decide whether the tag is written. An absent number reads as 0
 * and an absent rule as an empty string. The list has no setter, so readers fill the instance
 * created with the object, and unknown fields are held in the extension object.
 */
namespace pvp
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [Serializable, ProtoContract(Name="CheckinInfo")]
    public class CheckinInfo : IExtensible
    {
        /// <summary>
        /// Created once and never replaced. Deserializing adds items to this same list, so reading
        /// into an existing object appends to the entries already there.
        /// </summary>
        private readonly List<CheckinGoodsInfo> _checkin_goods_info_list = new List<CheckinGoodsInfo>();
        /// <summary>
        /// Unsigned values written as plain varints through TwosComplement. Null means not sent and
        /// reads as 0.
        /// </summary>
        private uint? _start_time_stamp;
        private uint? _end_time_stamp;
        private string _rule;
        private int? _active_id;
        private IExtension extensionObject;

        public CheckinInfo()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="start_time_stamp", DataFormat=DataFormat.TwosComplement)]
        public uint start_time_stamp
        {
            get
            {
                uint? nullable = this._start_time_stamp;
                return (!nullable.HasValue ? 0 : nullable.Value);
            }
            set
            {
                this._start_time_stamp = new uint?(value);
            }
        }

        /// <summary>
        /// Repeated field: each entry is written as its own tag 4 item. An empty list writes
        /// nothing, so a receiver cannot tell an empty list from an absent one.
        /// </summary>
        [ProtoMember(4, Name="checkin_goods_info_list", DataFormat=DataFormat.Default)]
        public List<CheckinGoodsInfo> checkin_goods_info_list
        {
            get
            {
                return this._checkin_goods_info_list;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool ruleSpecified
        {
            get
            {
                // Presence of the rule is a null test, not HasValue, so an assigned empty string
                // still counts as specified and is written.
                return (this._rule != null);
            }
            set
            {
                if (value == (this._rule == null))
                {
                    // Turning the flag on for a null rule stores the getter's empty string, which
                    // makes the rule present. Turning it off sets the rule to null.
                    this._rule = !value ? null : this.rule;
                }
            }
        }

        private bool ShouldSerializerule()
        {
            return this.ruleSpecified;
        }

        private void Resetrule()
        {
            this.ruleSpecified = false;
        }

        [ProtoMember(5, IsRequired=false, Name="active_id", DataFormat=DataFormat.TwosComplement)]
        public int active_id
        {
            get
            {
                int? nullable = this._active_id;
                return (!nullable.HasValue ? 0 : nullable.Value);
            }
            set
            {
                this._active_id = new int?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool start_time_stampSpecified
        {
            get
            {
                return this._start_time_stamp.HasValue;
            }
            set
            {
                // True on a missing timestamp stores 0 and makes it present, and false clears it
                // to null. A call that matches the current state does nothing.
                if (value == (this._start_time_stamp == null))
                {
                    this._start_time_stamp = !value ? null : new uint?(this.start_time_stamp);
                }
            }
        }

        private bool ShouldSerializestart_time_stamp()
        {
            return this.start_time_stampSpecified;
        }

        /// <summary>
        /// Follows the Reset pattern and returns the timestamp to absent instead of writing 0.
        /// </summary>
        private void Resetstart_time_stamp()
        {
            this.start_time_stampSpecified = false;
        }

        [ProtoMember(2, IsRequired=false, Name="end_time_stamp", DataFormat=DataFormat.TwosComplement)]
        public uint end_time_stamp
        {
            get
            {
                uint? nullable = this._end_time_stamp;
                return (!nullable.HasValue ? 0 : nullable.Value);
            }
            set
            {
                this._end_time_stamp = new uint?(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool end_time_stampSpecified
        {
            get
            {
                return this._end_time_stamp.HasValue;
            }
            set
            {
                if (value == (this._end_time_stamp == null))
                {
                    this._end_time_stamp = !value ? null : new uint?(this.end_time_stamp);
                }
            }
        }

        private bool ShouldSerializeend_time_stamp()
        {
            return this.end_time_stampSpecified;
        }

        private void Resetend_time_stamp()
        {
            this.end_time_stampSpecified = false;
        }

        [Browsable(false), XmlIgnore]
        public bool active_idSpecified
        {
            get
            {
                return this._active_id.HasValue;
            }
            set
            {
                if (value == (this._active_id == null))
                {
                    this._active_id = !value ? null : new int?(this.active_id);
                }
            }
        }

        private bool ShouldSerializeactive_id()
        {
            return this.active_idSpecified;
        }

        private void Resetactive_id()
        {
            this.active_idSpecified = false;
        }

        /// <summary>
        /// Declared last but tagged 3, so it is written between the two timestamps and the goods
        /// list.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="rule", DataFormat=DataFormat.Default)]
        public string rule
        {
            get
            {
                // Never returns null, because a missing rule reads as an empty string. Assigning
                // null through the setter makes the rule absent again, the same as Resetrule.
                return (this._rule ?? string.Empty);
            }
            set
            {
                this._rule = value;
            }
        }
    }
}
