/// <summary>
/// 掩体上的一个站位点
/// </summary>
public struct Blindage
{
    public string name;

    public int layer;

    public int point;

    public int blindage;
}
