// Stand-in for BestHTTP's logger levels (BestHTTP.Logger), used by the game's own ILogger.
namespace BestHTTP.Logger
{
    public enum Loglevels : byte
    {
        All,
        Information,
        Warning,
        Error,
        Exception,
        None
    }
}
