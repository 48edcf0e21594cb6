public enum SERVER_TYPE
{
    SERVER_BATTLE
}
