public enum PackgeType
{
    Client
}
