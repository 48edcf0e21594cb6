using ProtoBuf;

namespace pvp
{
    [ProtoContract(Name = @"PVP_AI_DATA_TYPE")]
    public enum PVP_AI_DATA_TYPE
    {
        [ProtoEnum(Name = @"AI_DATA_FIX")]
        AI_DATA_FIX = 1,

        [ProtoEnum(Name = @"AI_DATA_COE")]
        AI_DATA_COE = 2
    }
}
