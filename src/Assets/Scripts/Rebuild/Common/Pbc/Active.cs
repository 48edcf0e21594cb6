/*
 * Defines protobuf-net message contracts for activity and financial requests and responses that
 * are sent over the wire. Request classes carry a CommonKey as field 1, and response classes carry
 * an int status as field 1. Required scalars use plain backing fields. Optional scalars and
 * strings use nullable backing fields, paired with Specified, ShouldSerialize and Reset members,
 * so that an unset field is told apart from a zero. GetActiveInfoRes nests several optional
 * payload messages, among them FlightGameMap, which holds a list of FlightGameMapGrad entries.
 * Every class implements IExtensible and keeps a lazily created extension object.
 */
namespace pvp
{
  /// <summary>
  /// The ProtoContract Name is the message name; the wire format uses only the ProtoMember tag
  /// numbers 1 to 8. Tags 1 to 3 are required ints, and tags 4 to 8 are optional.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FlightGameMapGrad")]
  public class FlightGameMapGrad : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Required fields are plain ints, so they read 0 until assigned and are always written.
    /// </summary>
    private int _path_id;
    private int _grad_id;
    private int _grad_type;
    /// <summary>
    /// A null value here means the field is absent: it is neither written nor reported by
    /// event_typeSpecified, while the event_type getter still returns 0.
    /// </summary>
    private int? _event_type;
    private int? _goods_type;
    private int? _goods_id;
    private int? _goods_num;
    private string _goods_name;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The number 1 is the tag that goes on the wire. Changing a tag, or reusing one, breaks
    /// compatibility with any peer that still uses the old numbering.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"path_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int path_id
    {
      // TwosComplement is the plain varint encoding of a signed int, so a negative value here
      // costs ten bytes on the wire.
      get { return _path_id; }
      set { _path_id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"grad_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grad_id
    {
      get { return _grad_id; }
      set { _grad_id = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"grad_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grad_type
    {
      get { return _grad_type; }
      set { _grad_type = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"event_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int event_type
    {
      // The ?? fallback means an unset field and an explicit 0 both read as 0. Check
      // event_typeSpecified when the difference matters.
      get { return _event_type ?? default(int); }
      // Assigning any value, 0 included, makes the field present, because the int converts to a
      // non-null int?.
      set { _event_type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool event_typeSpecified
    {
      get { return _event_type != null; }
      // The setter acts only when the requested state differs from the current one. Setting true
      // on a null field stores the getter's fallback, so the field becomes present with value 0.
      // Setting false on a present field nulls it. Setting true on a field that already holds 7
      // leaves the 7 in place.
      set { if (value == (_event_type == null)) _event_type = value ? this.event_type : (int?)null; }
    }
    /// <summary>
    /// protobuf-net finds ShouldSerialize{Member} and Reset{Member} by name. If the property is
    /// renamed without renaming these methods, the optional field is written even when unset.
    /// </summary>
    private bool ShouldSerializeevent_type() { return event_typeSpecified; }
    /// <summary>
    /// Reset goes through the Specified setter, which nulls the backing field; the value returns to
    /// absent, not just to 0.
    /// </summary>
    private void Resetevent_type() { event_typeSpecified = false; }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"goods_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_type
    {
      // Same fallback as event_type: an absent goods_type reads as 0.
      get { return _goods_type ?? default(int); }
      set { _goods_type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool goods_typeSpecified
    {
      get { return _goods_type != null; }
      // Same toggle rule as event_typeSpecified: true on an absent field makes it present with 0,
      // and false drops it.
      set { if (value == (_goods_type == null)) _goods_type = value ? this.goods_type : (int?)null; }
    }
    private bool ShouldSerializegoods_type() { return goods_typeSpecified; }
    private void Resetgoods_type() { goods_typeSpecified = false; }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_id
    {
      // An absent goods_id reads as 0; goods_idSpecified tells whether it was received or set.
      get { return _goods_id ?? default(int); }
      set { _goods_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool goods_idSpecified
    {
      get { return _goods_id != null; }
      set { if (value == (_goods_id == null)) _goods_id = value ? this.goods_id : (int?)null; }
    }
    private bool ShouldSerializegoods_id() { return goods_idSpecified; }
    private void Resetgoods_id() { goods_idSpecified = false; }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goods_num
    {
      // An absent goods_num also reads as 0, so an omitted field cannot be told from a zero count
      // without goods_numSpecified.
      get { return _goods_num ?? default(int); }
      set { _goods_num = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool goods_numSpecified
    {
      get { return _goods_num != null; }
      set { if (value == (_goods_num == null)) _goods_num = value ? this.goods_num : (int?)null; }
    }
    private bool ShouldSerializegoods_num() { return goods_numSpecified; }
    private void Resetgoods_num() { goods_numSpecified = false; }

    /// <summary>
    /// DataFormat.Default for a string means it is written as length-prefixed UTF-8 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"goods_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string goods_name
    {
      // The getter returns an empty string instead of null when the field is absent. Assigning
      // null makes the field absent again.
      get { return _goods_name ?? ""; }
      set { _goods_name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool goods_nameSpecified
    {
      get { return _goods_name != null; }
      // Setting true on an absent name stores the getter's fallback string, so the field becomes
      // present and is written. Setting false nulls the backing field.
      set { if (value == (_goods_name == null)) _goods_name = value ? this.goods_name : null; }
    }
    private bool ShouldSerializegoods_name() { return goods_nameSpecified; }
    private void Resetgoods_name() { goods_nameSpecified = false; }

    /// <summary>
    /// With createIfMissing false, this returns the stored extension or null. With true, it creates
    /// one and stores it through the ref. protobuf-net keeps fields read from the wire whose tags
    /// this contract does not declare in that object.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds a single repeated field of FlightGameMapGrad messages. It is received as the optional
  /// flight_game_map payload of GetActiveInfoRes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FlightGameMap")]
  public class FlightGameMap : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is created with the object and is readonly, so it is never null. protobuf-net adds
    /// decoded entries to this same instance, and callers fill or clear it in place.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FlightGameMapGrad> _grad_list = new global::System.Collections.Generic.List<FlightGameMapGrad>();
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// A repeated message field: each element is written as its own tag-1 entry, in list order. An
    /// empty list writes nothing, and the reader then sees an empty list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"grad_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FlightGameMapGrad> grad_list
    {
      // There is no setter, so a whole list cannot be swapped in; copy entries with AddRange
      // instead.
      get { return _grad_list; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request asking for activity info. It pairs the shared CommonKey with the activity type being
  /// requested; both fields are required.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetActiveInfoReq")]
  public class GetActiveInfoReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts null until assigned, even though the member is marked required.
    /// </summary>
    private CommonKey _common;
    private int _active_type;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CommonKey common
    {
      get { return _common; }
      set { _common = value; }
    }

    /// <summary>
    /// active_type here is required, while the response echoes it as an optional field under tag 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"active_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_type
    {
      get { return _active_type; }
      set { _active_type = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The response carries a required status and two optional ints. It also holds six optional
  /// nested payloads under tags 4 to 9, and any of them may be null. A reader has to null-check
  /// each payload it uses.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetActiveInfoRes")]
  public class GetActiveInfoRes : global::ProtoBuf.IExtensible
  {
    private int _status;
    /// <summary>
    /// Nullable so that an absent newest_active_id is distinguishable through
    /// newest_active_idSpecified, while the getter reports 0.
    /// </summary>
    private int? _newest_active_id;
    private int? _active_type;
    /// <summary>
    /// The payload references start null and stay null unless a value is decoded or assigned. A
    /// null reference is not written.
    /// </summary>
    private CollectActiveInfo _collect_info = null;
    private TurntableActiveInfo _turntable_info = null;
    private RechargeActiveInfo _recharge_info = null;
    private CheckinInfo _checkin_info = null;
    private NewCollectActiveInfo _new_collect_info = null;
    private FlightGameMap _flight_game_map = null;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"newest_active_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newest_active_id
    {
      // The getter returns 0 for an absent id; test newest_active_idSpecified before trusting a 0.
      get { return _newest_active_id ?? default(int); }
      set { _newest_active_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool newest_active_idSpecified
    {
      get { return _newest_active_id != null; }
      // Setting true on an absent id stores 0 and marks it present. Setting false removes it from
      // the next serialization.
      set { if (value == (_newest_active_id == null)) _newest_active_id = value ? this.newest_active_id : (int?)null; }
    }
    private bool ShouldSerializenewest_active_id() { return newest_active_idSpecified; }
    private void Resetnewest_active_id() { newest_active_idSpecified = false; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"active_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_type
    {
      // This optional active_type uses tag 3, which differs from the request, where it is tag 2
      // and required.
      get { return _active_type ?? default(int); }
      set { _active_type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool active_typeSpecified
    {
      get { return _active_type != null; }
      set { if (value == (_active_type == null)) _active_type = value ? this.active_type : (int?)null; }
    }
    private bool ShouldSerializeactive_type() { return active_typeSpecified; }
    private void Resetactive_type() { active_typeSpecified = false; }

    /// <summary>
    /// DefaultValue(null) tells protobuf-net that null is the default; a null payload is therefore
    /// skipped rather than written as an empty message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"collect_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CollectActiveInfo collect_info
    {
      get { return _collect_info; }
      set { _collect_info = value; }
    }

    /// <summary>
    /// Optional nested message under tag 5, decoded only when present in the input.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"turntable_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TurntableActiveInfo turntable_info
    {
      get { return _turntable_info; }
      set { _turntable_info = value; }
    }

    /// <summary>
    /// Tag 6 payload; it stays null when the response omits it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"recharge_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RechargeActiveInfo recharge_info
    {
      get { return _recharge_info; }
      set { _recharge_info = value; }
    }

    /// <summary>
    /// Tag 7 payload; it has the same null-means-absent rule as the other payloads.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"checkin_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CheckinInfo checkin_info
    {
      get { return _checkin_info; }
      set { _checkin_info = value; }
    }

    /// <summary>
    /// Tag 8 payload. It is kept under its own tag, separate from collect_info at tag 4, so both
    /// can appear in one response.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"new_collect_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NewCollectActiveInfo new_collect_info
    {
      get { return _new_collect_info; }
      set { _new_collect_info = value; }
    }

    /// <summary>
    /// Tag 9 carries the FlightGameMap declared above, and through it the list of FlightGameMapGrad
    /// entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"flight_game_map", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public FlightGameMap flight_game_map
    {
      get { return _flight_game_map; }
      set { _flight_game_map = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request with five required fields and one optional active_id, which is tracked through
  /// active_idSpecified.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CollectExchangeReq")]
  public class CollectExchangeReq : global::ProtoBuf.IExtensible
  {
    private CommonKey _common;
    /// <summary>
    /// Required string field. It starts null until assigned, and unlike optional strings it has no
    /// empty-string fallback.
    /// </summary>
    private string _machine_code;
    private int _cur_collect_num;
    private int _reward_level;
    /// <summary>
    /// Required ints default to 0 and are always written, so a 0 here is sent explicitly.
    /// </summary>
    private int _diamond_num;
    private int? _active_id;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CommonKey common
    {
      get { return _common; }
      set { _common = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"machine_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string machine_code
    {
      get { return _machine_code; }
      set { _machine_code = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cur_collect_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cur_collect_num
    {
      get { return _cur_collect_num; }
      set { _cur_collect_num = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"reward_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reward_level
    {
      get { return _reward_level; }
      set { _reward_level = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"diamond_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int diamond_num
    {
      get { return _diamond_num; }
      set { _diamond_num = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"active_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_id
    {
      // Absent reads as 0. Only active_idSpecified shows whether the id was set.
      get { return _active_id ?? default(int); }
      set { _active_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool active_idSpecified
    {
      get { return _active_id != null; }
      // Setting true on an absent id makes it present with 0, and setting false drops it from the
      // output.
      set { if (value == (_active_id == null)) _active_id = value ? this.active_id : (int?)null; }
    }
    private bool ShouldSerializeactive_id() { return active_idSpecified; }
    private void Resetactive_id() { active_idSpecified = false; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Response with only a required status; any other field received is kept in the extension
  /// object.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CollectExchangeRes")]
  public class CollectExchangeRes : global::ProtoBuf.IExtensible
  {
    private int _status;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request whose four fields are all required: the CommonKey, two strings and an int. None of
  /// them has a Specified flag.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UploadUserPhoneReq")]
  public class UploadUserPhoneReq : global::ProtoBuf.IExtensible
  {
    private CommonKey _common;
    private string _machine_code;
    /// <summary>
    /// The string stays null until assigned, because required strings have no fallback getter.
    /// </summary>
    private string _phone_num;
    private int _reward_level;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CommonKey common
    {
      get { return _common; }
      set { _common = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"machine_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string machine_code
    {
      get { return _machine_code; }
      set { _machine_code = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"phone_num", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string phone_num
    {
      get { return _phone_num; }
      set { _phone_num = value; }
    }

    /// <summary>
    /// reward_level is required here under tag 4, the same tag it has in CollectExchangeReq.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"reward_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reward_level
    {
      get { return _reward_level; }
      set { _reward_level = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Response with a single required status field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UploadUserPhoneRes")]
  public class UploadUserPhoneRes : global::ProtoBuf.IExtensible
  {
    private int _status;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One entry of the financial lists. It has four required ints (type, cur_value, cur_speed,
  /// cur_max) and optional next_speed and next_max.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FinancialInfo")]
  public class FinancialInfo : global::ProtoBuf.IExtensible
  {
    private int _type;
    private int _cur_value;
    private int _cur_speed;
    private int _cur_max;
    /// <summary>
    /// Nullable backing fields let next_speed and next_max be absent, for example to leave nothing
    /// to report, without being confused with an explicit 0.
    /// </summary>
    private int? _next_speed;
    private int? _next_max;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cur_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cur_value
    {
      get { return _cur_value; }
      set { _cur_value = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cur_speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cur_speed
    {
      get { return _cur_speed; }
      set { _cur_speed = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cur_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cur_max
    {
      get { return _cur_max; }
      set { _cur_max = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"next_speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int next_speed
    {
      // A caller that reads next_speed without checking next_speedSpecified gets 0 for an absent
      // value.
      get { return _next_speed ?? default(int); }
      set { _next_speed = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool next_speedSpecified
    {
      get { return _next_speed != null; }
      // Setting true on an absent value stores 0 and marks it present, and setting false clears
      // it.
      set { if (value == (_next_speed == null)) _next_speed = value ? this.next_speed : (int?)null; }
    }
    private bool ShouldSerializenext_speed() { return next_speedSpecified; }
    private void Resetnext_speed() { next_speedSpecified = false; }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"next_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int next_max
    {
      // next_max follows the same rule: absent reads as 0.
      get { return _next_max ?? default(int); }
      set { _next_max = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool next_maxSpecified
    {
      get { return _next_max != null; }
      // The toggle only changes state when the requested state differs from the current one.
      set { if (value == (_next_max == null)) _next_max = value ? this.next_max : (int?)null; }
    }
    private bool ShouldSerializenext_max() { return next_maxSpecified; }
    private void Resetnext_max() { next_maxSpecified = false; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request holding only the CommonKey.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QueryFinancialReq")]
  public class QueryFinancialReq : global::ProtoBuf.IExtensible
  {
    private CommonKey _common;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CommonKey common
    {
      get { return _common; }
      set { _common = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Response with a required status, two optional ints and a repeated FinancialInfo list. Tags,
  /// not declaration order, fix the wire layout: financial_info is tag 3 and levelup_cost is tag 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QueryFinancialRes")]
  public class QueryFinancialRes : global::ProtoBuf.IExtensible
  {
    private int _status;
    /// <summary>
    /// An absent level reads as 0 through the getter; financial_levelSpecified tells it apart from
    /// a real 0.
    /// </summary>
    private int? _financial_level;
    private int? _levelup_cost;
    /// <summary>
    /// The list is created with the object and is readonly, so it is never null. Decoded entries
    /// are appended to it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FinancialInfo> _financial_info = new global::System.Collections.Generic.List<FinancialInfo>();
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"financial_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int financial_level
    {
      get { return _financial_level ?? default(int); }
      set { _financial_level = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool financial_levelSpecified
    {
      get { return _financial_level != null; }
      // Setting true on an absent level stores 0 and marks it present.
      set { if (value == (_financial_level == null)) _financial_level = value ? this.financial_level : (int?)null; }
    }
    private bool ShouldSerializefinancial_level() { return financial_levelSpecified; }
    private void Resetfinancial_level() { financial_levelSpecified = false; }

    /// <summary>
    /// A repeated field with no IsRequired: an empty list writes no entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"financial_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FinancialInfo> financial_info
    {
      get { return _financial_info; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"levelup_cost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int levelup_cost
    {
      // An absent cost reads as 0, so a 0 is ambiguous unless levelup_costSpecified is checked.
      get { return _levelup_cost ?? default(int); }
      set { _levelup_cost = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool levelup_costSpecified
    {
      get { return _levelup_cost != null; }
      // Same toggle: false drops the cost, and true on an absent cost makes it present with 0.
      set { if (value == (_levelup_cost == null)) _levelup_cost = value ? this.levelup_cost : (int?)null; }
    }
    private bool ShouldSerializelevelup_cost() { return levelup_costSpecified; }
    private void Resetlevelup_cost() { levelup_costSpecified = false; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The bytes of QueryFinancialReq, GetFinancialReq and FinancialLevelUpReq are identical when
  /// filled with the same CommonKey, because each has only tag 1. The receiver must learn the
  /// message type from outside the payload.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetFinancialReq")]
  public class GetFinancialReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts null until assigned, although it is marked required.
    /// </summary>
    private CommonKey _common;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CommonKey common
    {
      get { return _common; }
      set { _common = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds a required status and a FinancialInfo list under tag 2, not tag 3 as in
  /// QueryFinancialRes. A list decoded with the wrong class type ends up in the extension object
  /// instead of the list.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetFinancialRes")]
  public class GetFinancialRes : global::ProtoBuf.IExtensible
  {
    private int _status;
    /// <summary>
    /// The list is readonly and never null; protobuf-net appends decoded entries to this instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FinancialInfo> _financial_info = new global::System.Collections.Generic.List<FinancialInfo>();
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }

    /// <summary>
    /// A repeated message field: each FinancialInfo is written as its own tag-2 entry, in list
    /// order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"financial_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FinancialInfo> financial_info
    {
      get { return _financial_info; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request holding only the CommonKey, the same shape as the two financial requests above.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FinancialLevelUpReq")]
  public class FinancialLevelUpReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null until assigned; it is the only field the message carries.
    /// </summary>
    private CommonKey _common;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CommonKey common
    {
      get { return _common; }
      set { _common = value; }
    }

    /// <summary>
    /// Unknown tags read into this message are kept in the extension object, which is created only
    /// when first needed.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
