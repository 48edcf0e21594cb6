using System.Collections.Generic;

//网络排行的一档奖励
public struct ST_NETRANKAWARD
{
    public List<GameDefine.ObjectInfo> awards;
}
