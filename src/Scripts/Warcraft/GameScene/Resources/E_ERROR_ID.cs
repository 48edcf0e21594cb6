//服务器返回的 status
public enum E_ERROR_ID
{
    OP_SUCCESSED = 0,
}
