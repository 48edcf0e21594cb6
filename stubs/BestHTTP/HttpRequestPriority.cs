// Stand-in for BestHTTP's request priority, named by the game without a namespace.
public enum HttpRequestPriority
{
    Low,
    Normal,
    High,
    Immediate
}
