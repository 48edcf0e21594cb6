public enum Http_Domain
{
    User
}
