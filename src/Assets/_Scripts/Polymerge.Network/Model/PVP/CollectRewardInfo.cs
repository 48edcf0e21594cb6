/*
 * Describes one reward tier of a collection activity as a protobuf message. Tier level, remaining
 * people count, collect cost, reward goods and the two display strings are required; unlock
 * details and a package id are optional. Required members are plain fields that are always
 * written. Optional ones are nullable fields whose Specified property and ShouldSerialize method
 * let protobuf-net skip them when unset, and whose getters return 0, false or an empty string
 * instead of null. The rewards list is filled in place, and unknown tags are kept in the extension
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CollectRewardInfo")]
    public partial class CollectRewardInfo : IExtensible
    {
        /// <summary>
        /// Tags 1 to 3 are required, so each is written on every serialization even when its value
        /// is 0.
        /// </summary>
        private int _reward_level;
        private int _surplus_award_people;
        private int _consume_collect_num;
        /// <summary>
        /// Readonly with a getter only, so deserialized GoodsInfo items are appended to this
        /// instance. Clear it or add to it rather than replacing it.
        /// </summary>
        private readonly List<GoodsInfo> _rewards = new List<GoodsInfo>();

        /// <summary>
        /// Required string, but unlike the optional strings below, its getter has no empty-string
        /// fallback. It reads as null until it is set or received.
        /// </summary>
        private string _reward_descripe;
        private string _pic_id;
        private string _reward_descripe2;
        /// <summary>
        /// Each nullable field here marks an optional tag: null means not sent, and the matching
        /// getter substitutes the type's default.
        /// </summary>
        private int? _unlock_level;
        private int? _unlocal_precent;
        /// <summary>
        /// Nullable so that an explicit false can be told apart from a value that was never
        /// received.
        /// </summary>
        private bool? _is_unlocked;
        private string _unlocal_descripe;
        private int? _server_package_id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"reward_level", DataFormat = DataFormat.TwosComplement)]
        public int reward_level
        {
            get { return _reward_level; }
            set { _reward_level = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"surplus_award_people", DataFormat = DataFormat.TwosComplement)]
        public int surplus_award_people
        {
            get { return _surplus_award_people; }
            set { _surplus_award_people = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"consume_collect_num", DataFormat = DataFormat.TwosComplement)]
        public int consume_collect_num
        {
            get { return _consume_collect_num; }
            set { _consume_collect_num = value; }
        }
        [ProtoMember(4, Name = @"rewards", DataFormat = DataFormat.Default)]
        public List<GoodsInfo> rewards
        {
            get { return _rewards; }
        }

        [ProtoMember(5, IsRequired = true, Name = @"reward_descripe", DataFormat = DataFormat.Default)]
        public string reward_descripe
        {
            get { return _reward_descripe; }
            set { _reward_descripe = value; }
        }
        [ProtoMember(6, IsRequired = true, Name = @"pic_id", DataFormat = DataFormat.Default)]
        public string pic_id
        {
            get { return _pic_id; }
            set { _pic_id = value; }
        }
        [ProtoMember(7, IsRequired = false, Name = @"reward_descripe2", DataFormat = DataFormat.Default)]
        public string reward_descripe2
        {
            // Falls back to an empty string, so callers need no null check;
            // reward_descripe2Specified tells whether the value was sent.
            get { return _reward_descripe2 ?? string.Empty; }
            set { _reward_descripe2 = value; }
        }
        /// <summary>Gets or sets whether an "optional" element value has been set</summary>
        [Browsable(false), XmlIgnore]
        public bool reward_descripe2Specified
        {
            get { return _reward_descripe2 != null; }
            // Changes state only when the flag differs from the current one. Setting true on a
            // null field stores an empty string, so the field will be written; setting false
            // clears it to null.
            set { if (value == (_reward_descripe2 == null)) _reward_descripe2 = value ? this.reward_descripe2 : (string)null; }
        }
        private bool ShouldSerializereward_descripe2() { return reward_descripe2Specified; }
        private void Resetreward_descripe2() { reward_descripe2Specified = false; }
        [ProtoMember(8, IsRequired = false, Name = @"unlock_level", DataFormat = DataFormat.TwosComplement)]
        public int unlock_level
        {
            // An absent level reads as 0; unlock_levelSpecified tells whether a 0 was actually
            // sent.
            get { return _unlock_level ?? default(int);
            }
            set { _unlock_level = value; }
        }
        /// <summary>Gets or sets whether an "optional" element value has been set</summary>
        [Browsable(false), XmlIgnore]
        public bool unlock_levelSpecified
        {
            get { return _unlock_level != null; }
            set { if (value == (_unlock_level == null)) _unlock_level = value ? this.unlock_level : (int?)null; }
        }
        private bool ShouldSerializeunlock_level() { return unlock_levelSpecified; }
        private void Resetunlock_level() { unlock_levelSpecified = false; }
        [ProtoMember(9, IsRequired = false, Name = @"unlocal_precent", DataFormat = DataFormat.TwosComplement)]
        public int unlocal_precent
        {
            get { return _unlocal_precent ?? default(int); }
            set { _unlocal_precent = value; }
        }
        /// <summary>Gets or sets whether an "optional" element value has been set</summary>
        [Browsable(false), XmlIgnore]
        public bool unlocal_precentSpecified
        {
            get { return _unlocal_precent != null; }
            set { if (value == (_unlocal_precent == null)) _unlocal_precent = value ? this.unlocal_precent : (int?)null; }
        }
        private bool ShouldSerializeunlocal_precent() { return unlocal_precentSpecified; }
        private void Resetunlocal_precent() { unlocal_precentSpecified = false; }

        [ProtoMember(10, IsRequired = false, Name = @"is_unlocked", DataFormat = DataFormat.Default)]
        public bool is_unlocked
        {
            // Returns false when the tag was absent, the same as an explicit false;
            // is_unlockedSpecified separates the two cases.
            get { return _is_unlocked ?? default(bool); }
            set { _is_unlocked = value; }
        }
        /// <summary>Gets or sets whether an "optional" element value has been set</summary>
        [Browsable(false), XmlIgnore]
        public bool is_unlockedSpecified
        {
            get { return _is_unlocked != null; }
            // Setting true on a null field stores false explicitly, so false is then written to
            // the stream; setting false drops the tag.
            set { if (value == (_is_unlocked == null)) _is_unlocked = value ? this.is_unlocked : (bool?)null; }
        }
        /// <summary>
        /// Consulted by protobuf-net before writing tag 10, so an unset flag is omitted rather than
        /// sent as false.
        /// </summary>
        private bool ShouldSerializeis_unlocked() { return is_unlockedSpecified; }
        private void Resetis_unlocked() { is_unlockedSpecified = false; }
        [ProtoMember(11, IsRequired = false, Name = @"unlocal_descripe", DataFormat = DataFormat.Default)]
        public string unlocal_descripe
        {
            get { return _unlocal_descripe ?? string.Empty; }
            set { _unlocal_descripe = value; }
        }
        /// <summary>Gets or sets whether an "optional" element value has been set</summary>
        [Browsable(false), XmlIgnore]
        public bool unlocal_descripeSpecified
        {
            get { return _unlocal_descripe != null; }
            set { if (value == (_unlocal_descripe == null)) _unlocal_descripe = value ? this.unlocal_descripe : (string)null; }
        }
        private bool ShouldSerializeunlocal_descripe() { return unlocal_descripeSpecified; }
        private void Resetunlocal_descripe() { unlocal_descripeSpecified = false; }

        [ProtoMember(12, IsRequired = false, Name = @"server_package_id", DataFormat = DataFormat.TwosComplement)]
        public int server_package_id
        {
            // An absent id reads as 0, so check server_package_idSpecified before treating 0 as a
            // real id.
            get { return _server_package_id ?? default(int); }
            set { _server_package_id = value; }
        }
        /// <summary>Gets or sets whether an "optional" element value has been set</summary>
        [Browsable(false), XmlIgnore]
        public bool server_package_idSpecified
        {
            get { return _server_package_id != null; }
            set { if (value == (_server_package_id == null)) _server_package_id = value ? this.server_package_id : (int?)null; }
        }
        private bool ShouldSerializeserver_package_id() { return server_package_idSpecified; }
        private void Resetserver_package_id() { server_package_idSpecified = false; }


        #region IExtensible Members
        /// <summary>
        /// Returns the stored extension and creates one only when createIfMissing is true, so
        /// unknown tags read from the stream can be written back unchanged.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

}
