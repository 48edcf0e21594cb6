using ProtoBuf;

namespace pvp
{
    [ProtoContract(Name = @"ERROR_CODE")]
    public enum ERROR_CODE
    {
        [ProtoEnum(Name = @"ERR_PRC_DECODE")]
        ERR_PRC_DECODE = -2,

        [ProtoEnum(Name = @"ERR_OK")]
        ERR_OK = 0,

        [ProtoEnum(Name = @"ERR_BADGE_NOT_ENOUGH")]
        ERR_BADGE_NOT_ENOUGH = 2,
    }
}
