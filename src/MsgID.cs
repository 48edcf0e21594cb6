public enum MsgID
{
    EMsg_GetUidReq = 100000
}
