/*
 * Defines the protobuf-net message contracts in namespace pvp, as pairs of classes ending in Req
 * and Res. Every Req class carries a CommonKey under field 1, with its own fields after it. Every
 * Res class starts with a required int status under field 1, with any payload after it. BaseInfo,
 * PackgeInfo, RMBStatisticsInfo and GoodsInfo are nested messages reused inside several of these,
 * so renumbering one of their fields changes the wire format of every message that embeds it.
 * Optional scalars live in nullable backing fields behind a Specified flag and
 * ShouldSerialize/Reset methods, optional messages default to null, and repeated fields are
 * read-only lists filled in place. Each class also keeps an extension object, so undeclared fields
 * survive a read-then-write round trip.
 */
#pragma warning disable CS1591, CS0612, NV1006
namespace pvp
{
    
    /// <summary>
    /// Message with a required exp and two repeated lists, embedded as base_info in both
    /// QueryBaseInfoRes and CSBaseLevelUpRes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BaseInfo")]
    public class BaseInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net calls this parameterless constructor to create an instance before it reads
        /// fields into it, so it must stay public and argument-free.
        /// </summary>
        public BaseInfo() {}

        private uint _exp;
        /// <summary>
        /// Required, so field 1 is written even when exp is 0. TwosComplement on a uint gives a
        /// plain varint: 300 goes out as two bytes after the tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        /// <summary>
        /// The list is created once with the object and never swapped out. On read, protobuf-net
        /// appends each incoming element to this same list, and an empty list writes nothing for
        /// field 2.
        /// </summary>
        private readonly global::System.Collections.Generic.List<EnergyStone> _stone_list = new global::System.Collections.Generic.List<EnergyStone>();
        [global::ProtoBuf.ProtoMember(2, Name=@"stone_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<EnergyStone> stone_list
        {
            // There is no setter, so callers fill or clear the returned list instead of assigning
            // a new one. Reading into an object that already holds items adds to them.
            get { return _stone_list; }
        }
  
        /// <summary>
        /// Repeated field 3, handled in the same way as stone_list: the list is never null and is
        /// filled by appending on read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<EnergyStoneCost> _stone_cost_list = new global::System.Collections.Generic.List<EnergyStoneCost>();
        [global::ProtoBuf.ProtoMember(3, Name=@"stone_cost_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<EnergyStoneCost> stone_cost_list
        {
            get { return _stone_cost_list; }
        }

        /// <summary>
        /// Holds any wire fields that match no declared member. It stays null until protobuf-net
        /// asks for it with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so it is reachable only through IExtensible. The
        /// helper receives the field by ref, so it can create the extension object lazily and store
        /// it back for reuse on later calls.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Request whose only field is the CommonKey shared by all Req classes here.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QueryBaseInfoReq")]
    public class QueryBaseInfoReq : global::ProtoBuf.IExtensible
    {
        public QueryBaseInfoReq() {}
        
        private CommonKey _common;
        /// <summary>
        /// Required field 1, serialized as a nested message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CommonKey common
        {
            get { return _common; }
            set { _common = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Reply to QueryBaseInfoReq: status is always present, and base_info is optional.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QueryBaseInfoRes")]
    public class QueryBaseInfoRes : global::ProtoBuf.IExtensible
    {
        public QueryBaseInfoRes() {}
        
        private int _status;
        /// <summary>
        /// Starts as null, so a reply without field 2 leaves base_info null. Callers must check it
        /// before reading exp or the lists.
        /// </summary>
        private BaseInfo _base_info = null;
        /// <summary>
        /// Required, so a status of 0 is still written. As a signed int with TwosComplement, a
        /// negative status such as -1 takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// DefaultValue(null) makes protobuf-net skip field 2 while base_info is null, so "no
        /// payload" costs no bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"base_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BaseInfo base_info
        {
            get { return _base_info; }
            set { _base_info = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Request that sends the CommonKey plus one energy stone id.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BaseLevelUpReq")]
    public class BaseLevelUpReq : global::ProtoBuf.IExtensible
    {
        public BaseLevelUpReq() {}
        
        private CommonKey _common;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CommonKey common
        {
            get { return _common; }
            set { _common = value; }
        }
        private int _energy_stone_id;
        /// <summary>
        /// Required signed int under field 2. A value of 0 is still sent, so the receiver cannot
        /// treat 0 as "not given".
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"energy_stone_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int energy_stone_id
        {
            get { return _energy_stone_id; }
            set { _energy_stone_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Has the same field numbers and types as QueryBaseInfoRes, so the bytes of one decode as the
    /// other.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSBaseLevelUpRes")]
    public class CSBaseLevelUpRes : global::ProtoBuf.IExtensible
    {
        public CSBaseLevelUpRes() {}
        
        private int _status;
        /// <summary>
        /// Null unless field 2 arrives, the same as in QueryBaseInfoRes.
        /// </summary>
        private BaseInfo _base_info = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Optional BaseInfo payload, skipped on write while it is null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"base_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BaseInfo base_info
        {
            get { return _base_info; }
            set { _base_info = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Four required uint fields. This message is embedded as packge_info in several requests and
    /// replies, as goods_info in GameCurrencyBuyPackgeRes, and as the element type of
    /// QueryPackgeBuyNumRes.packge_info_list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PackgeInfo")]
    public class PackgeInfo : global::ProtoBuf.IExtensible
    {
        public PackgeInfo() {}
        
        private uint _packge_ID;
        /// <summary>
        /// Every field of this message is required, so a PackgeInfo always writes all four varints,
        /// zeros included: at least eight bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"packge_ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint packge_ID
        {
            get { return _packge_ID; }
            set { _packge_ID = value; }
        }
        private uint _packge_num;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"packge_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint packge_num
        {
            get { return _packge_num; }
            set { _packge_num = value; }
        }
        /// <summary>
        /// Required like its siblings. A zero count is written explicitly, not omitted.
        /// </summary>
        private uint _cur_buy_num;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cur_buy_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint cur_buy_num
        {
            get { return _cur_buy_num; }
            set { _cur_buy_num = value; }
        }
        private uint _money_type;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"money_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint money_type
        {
            get { return _money_type; }
            set { _money_type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Three required fields plus an optional string. It travels next to a PackgeInfo in
    /// RMBSynPackgeReq and RMBPaySuccessReq.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RMBStatisticsInfo")]
    public class RMBStatisticsInfo : global::ProtoBuf.IExtensible
    {
        public RMBStatisticsInfo() {}
        
        /// <summary>
        /// Required string, written as length-prefixed UTF-8 under field 1.
        /// </summary>
        private string _etatistics_uid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"etatistics_uid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string etatistics_uid
        {
            get { return _etatistics_uid; }
            set { _etatistics_uid = value; }
        }
        private uint _total_money;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"total_money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint total_money
        {
            get { return _total_money; }
            set { _total_money = value; }
        }
        private uint _cur_money;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cur_money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint cur_money
        {
            get { return _cur_money; }
            set { _cur_money = value; }
        }
        /// <summary>
        /// The backing field stays null until it is assigned. Null is what marks optional field 4
        /// as absent.
        /// </summary>
        private string _pay_platform_type;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pay_platform_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string pay_platform_type
        {
            // Reading never yields null, because an unset field falls back to an empty string.
            // This getter alone cannot tell unset from set-to-empty; pay_platform_typeSpecified
            // can.
            get { return _pay_platform_type ?? ""; }
            set { _pay_platform_type = value; }
        }
        /// <summary>
        /// Setting true while unset stores the getter's fallback, so the field becomes present and
        /// is written. Setting false while set makes it null again. Setting the state it already
        /// has changes nothing, so an assigned value is kept.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool pay_platform_typeSpecified { get => _pay_platform_type != null; set { if (value == (_pay_platform_type == null)) _pay_platform_type = value ? pay_platform_type : null; } }
        /// <summary>
        /// protobuf-net looks up this method by name to decide whether to write field 4, so an
        /// unset string is left out of the output.
        /// </summary>
        private bool ShouldSerializepay_platform_type() => pay_platform_typeSpecified;
        /// <summary>
        /// By-name reset hook. It routes through the Specified setter, which nulls the backing
        /// field.
        /// </summary>
        private void  Resetpay_platform_type() => pay_platform_typeSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Request carrying three required nested messages. None of them is created by the constructor,
    /// so a caller must assign all three before serializing.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RMBSynPackgeReq")]
    public class RMBSynPackgeReq : global::ProtoBuf.IExtensible
    {
        public RMBSynPackgeReq() {}
        
        private CommonKey _common;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CommonKey common
        {
            get { return _common; }
            set { _common = value; }
        }
        /// <summary>
        /// Required nested PackgeInfo under field 2.
        /// </summary>
        private PackgeInfo _packge_info;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"packge_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PackgeInfo packge_info
        {
            get { return _packge_info; }
            set { _packge_info = value; }
        }
        /// <summary>
        /// Required nested RMBStatisticsInfo under field 3.
        /// </summary>
        private RMBStatisticsInfo _statistics_info;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"statistics_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RMBStatisticsInfo statistics_info
        {
            get { return _statistics_info; }
            set { _statistics_info = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Reply with a required status and an optional PackgeInfo that stays null when field 2 is
    /// absent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RMBSynPackgeRes")]
    public class RMBSynPackgeRes : global::ProtoBuf.IExtensible
    {
        public RMBSynPackgeRes() {}
        
        private int _status;
        private PackgeInfo _packge_info = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Skipped on write while it is null, because of DefaultValue(null).
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"packge_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PackgeInfo packge_info
        {
            get { return _packge_info; }
            set { _packge_info = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Request with the CommonKey and a required PackgeInfo.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RMBTryBuyPackgeReq")]
    public class RMBTryBuyPackgeReq : global::ProtoBuf.IExtensible
    {
        public RMBTryBuyPackgeReq() {}
        
        private CommonKey _common;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CommonKey common
        {
            get { return _common; }
            set { _common = value; }
        }
        private PackgeInfo _packge_info;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"packge_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PackgeInfo packge_info
        {
            get { return _packge_info; }
            set { _packge_info = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Reply with a status and an optional count held as a nullable uint.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RMBTryBuyPackgeRes")]
    public class RMBTryBuyPackgeRes : global::ProtoBuf.IExtensible
    {
        public RMBTryBuyPackgeRes() {}
        
        private int _status;
        /// <summary>
        /// Nullable, so "not sent" stays distinct from a sent 0.
        /// </summary>
        private uint? _cur_buy_num;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cur_buy_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint cur_buy_num
        {
            // Returns 0 when the field is absent. Check cur_buy_numSpecified to tell that apart
            // from a real 0.
            get { return _cur_buy_num ?? default(uint); }
            set { _cur_buy_num = value; }
        }
        /// <summary>
        /// Setting true while absent stores 0, so field 2 is then written as 0. Setting false
        /// clears it, and it is omitted on the next write.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool cur_buy_numSpecified { get => _cur_buy_num != null; set { if (value == (_cur_buy_num == null)) _cur_buy_num = value ? (uint?)cur_buy_num : null; } }
        /// <summary>
        /// protobuf-net calls this by name, so field 2 is written only while the nullable holds a
        /// value.
        /// </summary>
        private bool ShouldSerializecur_buy_num() => cur_buy_numSpecified;
        private void  Resetcur_buy_num() => cur_buy_numSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Same field numbers and types as RMBSynPackgeReq: CommonKey, PackgeInfo and
    /// RMBStatisticsInfo, all required.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RMBPaySuccessReq")]
    public class RMBPaySuccessReq : global::ProtoBuf.IExtensible
    {
        public RMBPaySuccessReq() {}
        
        private CommonKey _common;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CommonKey common
        {
            get { return _common; }
            set { _common = value; }
        }
        private PackgeInfo _packge_info;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"packge_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PackgeInfo packge_info
        {
            get { return _packge_info; }
            set { _packge_info = value; }
        }
        private RMBStatisticsInfo _statistics_info;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"statistics_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RMBStatisticsInfo statistics_info
        {
            get { return _statistics_info; }
            set { _statistics_info = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Same layout as RMBSynPackgeRes: a required status and an optional PackgeInfo under field 2.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RMBPaySuccessRes")]
    public class RMBPaySuccessRes : global::ProtoBuf.IExtensible
    {
        public RMBPaySuccessRes() {}
        
        private int _status;
        /// <summary>
        /// Null until field 2 is read or assigned.
        /// </summary>
        private PackgeInfo _packge_info = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"packge_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PackgeInfo packge_info
        {
            get { return _packge_info; }
            set { _packge_info = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Same layout as RMBTryBuyPackgeReq: CommonKey and a required PackgeInfo.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameCurrencyBuyPackgeReq")]
    public class GameCurrencyBuyPackgeReq : global::ProtoBuf.IExtensible
    {
        public GameCurrencyBuyPackgeReq() {}
        
        private CommonKey _common;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CommonKey common
        {
            get { return _common; }
            set { _common = value; }
        }
        private PackgeInfo _packge_info;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"packge_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PackgeInfo packge_info
        {
            get { return _packge_info; }
            set { _packge_info = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Reply whose PackgeInfo payload sits under the name goods_info, followed by an optional
    /// remained_money.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameCurrencyBuyPackgeRes")]
    public class GameCurrencyBuyPackgeRes : global::ProtoBuf.IExtensible
    {
        public GameCurrencyBuyPackgeRes() {}
        
        private int _status;
        /// <summary>
        /// Null when field 2 is not present in the reply.
        /// </summary>
        private PackgeInfo _goods_info = null;
        /// <summary>
        /// Nullable, so an absent field 3 stays distinct from a sent 0.
        /// </summary>
        private uint? _remained_money;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goods_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PackgeInfo goods_info
        {
            get { return _goods_info; }
            set { _goods_info = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"remained_money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint remained_money
        {
            // Yields 0 when the field is absent. Use remained_moneySpecified to tell that apart
            // from a sent 0.
            get { return _remained_money ?? default(uint); }
            set { _remained_money = value; }
        }
        /// <summary>
        /// Setting true while absent stores 0 and marks field 3 for writing. Setting false nulls
        /// it, so field 3 is left out.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool remained_moneySpecified { get => _remained_money != null; set { if (value == (_remained_money == null)) _remained_money = value ? (uint?)remained_money : null; } }
        /// <summary>
        /// By-name hook that protobuf-net uses to decide whether to write field 3.
        /// </summary>
        private bool ShouldSerializeremained_money() => remained_moneySpecified;
        private void  Resetremained_money() => remained_moneySpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Request with the CommonKey and one package id.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QueryPackgeBuyNumReq")]
    public class QueryPackgeBuyNumReq : global::ProtoBuf.IExtensible
    {
        public QueryPackgeBuyNumReq() {}
        
        private CommonKey _common;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CommonKey common
        {
            get { return _common; }
            set { _common = value; }
        }
        private int _packge_id;
        /// <summary>
        /// Required signed int under field 2, written even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"packge_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int packge_id
        {
            get { return _packge_id; }
            set { _packge_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Reply with a status and a repeated list of PackgeInfo.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QueryPackgeBuyNumRes")]
    public class QueryPackgeBuyNumRes : global::ProtoBuf.IExtensible
    {
        public QueryPackgeBuyNumRes() {}
        
        private int _status;
        /// <summary>
        /// The list is never null: a reply with no field 2 elements leaves it empty, and each
        /// element read is appended.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PackgeInfo> _packge_info_list = new global::System.Collections.Generic.List<PackgeInfo>();
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Repeated field 2 with a getter only. Callers add to or clear this list, not replace it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"packge_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PackgeInfo> packge_info_list
        {
            get { return _packge_info_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Three required ints, used as the element type of RankRewardRes.reward_list and
    /// AddServerGoodsReq.add_goods_list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GoodsInfo")]
    public class GoodsInfo : global::ProtoBuf.IExtensible
    {
        public GoodsInfo() {}
        
        private int _id;
        /// <summary>
        /// All three fields are required, so zeros are sent explicitly. A negative value takes ten
        /// bytes as a TwosComplement int.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _num;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Request with the CommonKey and a required rank_type.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankRewardReq")]
    public class RankRewardReq : global::ProtoBuf.IExtensible
    {
        public RankRewardReq() {}
        
        private CommonKey _common;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CommonKey common
        {
            get { return _common; }
            set { _common = value; }
        }
        private int _rank_type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rank_type
        {
            get { return _rank_type; }
            set { _rank_type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Reply with a required status, two optional scalars and one repeated GoodsInfo list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankRewardRes")]
    public class RankRewardRes : global::ProtoBuf.IExtensible
    {
        public RankRewardRes() {}
        
        private int _status;
        /// <summary>
        /// Nullable so that an absent field 2 can be told apart from a ranking of 0.
        /// </summary>
        private int? _player_ranking;
        private readonly global::System.Collections.Generic.List<GoodsInfo> _reward_list = new global::System.Collections.Generic.List<GoodsInfo>();
        /// <summary>
        /// Nullable backing for optional field 4. Absent means null, not 0.
        /// </summary>
        private uint? _reward_timestamp;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_ranking
        {
            // Returns 0 when absent. Check player_rankingSpecified before treating 0 as a real
            // value.
            get { return _player_ranking ?? default(int); }
            set { _player_ranking = value; }
        }
        /// <summary>
        /// Setting true while absent stores 0 and makes field 2 present. Setting false nulls it.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool player_rankingSpecified { get => _player_ranking != null; set { if (value == (_player_ranking == null)) _player_ranking = value ? (int?)player_ranking : null; } }
        private bool ShouldSerializeplayer_ranking() => player_rankingSpecified;
        private void  Resetplayer_ranking() => player_rankingSpecified = false;

        /// <summary>
        /// Repeated field 3. The list is empty, not null, when no rewards arrive, and read elements
        /// are appended to it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"reward_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GoodsInfo> reward_list
        {
            get { return _reward_list; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reward_timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint reward_timestamp
        {
            // Returns 0 when field 4 was not sent. reward_timestampSpecified distinguishes that
            // case.
            get { return _reward_timestamp ?? default(uint); }
            set { _reward_timestamp = value; }
        }
        /// <summary>
        /// Same toggle rule as player_rankingSpecified: true while absent stores 0, and false
        /// clears the value.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool reward_timestampSpecified { get => _reward_timestamp != null; set { if (value == (_reward_timestamp == null)) _reward_timestamp = value ? (uint?)reward_timestamp : null; } }
        /// <summary>
        /// protobuf-net writes field 4 only while this returns true.
        /// </summary>
        private bool ShouldSerializereward_timestamp() => reward_timestampSpecified;
        private void  Resetreward_timestamp() => reward_timestampSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Request with the CommonKey and a repeated GoodsInfo list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AddServerGoodsReq")]
    public class AddServerGoodsReq : global::ProtoBuf.IExtensible
    {
        public AddServerGoodsReq() {}
        
        private CommonKey _common;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CommonKey common
        {
            get { return _common; }
            set { _common = value; }
        }
        /// <summary>
        /// Created with the object and never replaced. Callers add items to it, and an empty list
        /// writes nothing for field 2.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GoodsInfo> _add_goods_list = new global::System.Collections.Generic.List<GoodsInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"add_goods_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GoodsInfo> add_goods_list
        {
            get { return _add_goods_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Reply that carries only the required status, with no payload.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AddServerGoodsRes")]
    public class AddServerGoodsRes : global::ProtoBuf.IExtensible
    {
        public AddServerGoodsRes() {}
        
        private int _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}

#pragma warning restore CS1591, CS0612, NV1006
