using ProtoBuf;

namespace pvp
{
    [ProtoContract(Name = @"CMD_PVP_ID")]
    public enum CMD_PVP_ID
    {
        [ProtoEnum(Name = @"CMD_PVP_BUY_SOMETHING")]
        CMD_PVP_BUY_SOMETHING = 100012,
    }
}
