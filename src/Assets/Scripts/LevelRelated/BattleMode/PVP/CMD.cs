// Command ids of the pvp server requests, as numbered by pvp.CSCmdType.
public enum CMD : uint
{
    PLAYER_STATE = pvp.CSCmdType.CS_GET_PLAYER_STATE_REQ,
    LEVELSETTLEMENT = pvp.CSCmdType.CS_LEVEL_SETTLEMENT_REQ,
    GET_GUN_DEBRIS = pvp.CSCmdType.CS_GET_GUN_DEBRIS_REQ,
    USE_DEBRIS = pvp.CSCmdType.CS_USE_DEBRIS_REQ
}
