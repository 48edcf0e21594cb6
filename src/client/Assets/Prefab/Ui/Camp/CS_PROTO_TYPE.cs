using ProtoBuf;

namespace pvp
{
    [ProtoContract(Name = @"CS_PROTO_TYPE")]
    public enum CS_PROTO_TYPE
    {
        [ProtoEnum(Name = @"CS_PROTO_BASE_LEVEL_UP")]
        CS_PROTO_BASE_LEVEL_UP = 100006,

        [ProtoEnum(Name = @"CS_PROTO_RMB_PAY_SUCCESS")]
        CS_PROTO_RMB_PAY_SUCCESS = 100012,
    }
}
