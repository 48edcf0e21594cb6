using ProtoBuf;

namespace pvp
{
    [ProtoContract(Name = @"STONE_ID")]
    public enum STONE_ID
    {
        [ProtoEnum(Name = @"STONE_ID_ATK")]
        STONE_ID_ATK = 1,

        [ProtoEnum(Name = @"STONE_ID_DEF")]
        STONE_ID_DEF = 2,
    }
}
