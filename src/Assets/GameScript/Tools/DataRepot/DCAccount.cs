/// <summary>
/// 玩家账户数据系统接口。实际处理时此类为单例模式。
/// 在调用DRSDK.Init()之前调用下面的方法无效。
/// </summary>
public class DRAccount {

    /// <summary>
    /// 玩家登录，设置玩家id。如果type=ANONYMOUS（匿名），则无论accountId是什么值，最终设置的accountId均为time+deviceid。
    /// </summary>
    public static void login(string accountId)
    {
        // Only DCAccount is told about the login. The TalkingDataAgent account is not updated
        // here, unlike in setLevel and setGameServer.
        DCAccount.login(accountId);
    }

    /// <summary>
    /// 设置玩家ID以及所属的游戏服。如果type=ANONYMOUS（匿名），则无论accountId是什么值，最终设置的accountId均为time+deviceid。
    /// </summary>
    public static void login(string accountId, string gameServer)
    {
        DCAccount.login(accountId, gameServer);
    }

    /// <summary>
    /// 玩家登出
    /// </summary>
    public static void logout()
    {
        DCAccount.logout();
    }

    /// <summary>
    /// 获得玩家ID
    /// </summary>
    public static string getAccountId(int type)
    {
        // Only a type of exactly 1 asks DCAccount for the ID. Any other value, including 0 or a
        // negative number, returns the fixed string literal below, whether or not login was
        // called.
        if (type == 1)//匿名
        {
            return DCAccount.getAccountId();
        }
        return "zennebexAccount";
    }

    /// <summary>
    /// 登录后再调用此方法设置玩家账户系统类型
    /// </summary>
    public static void setAccountType(int type)
    {
        // The int is cast straight to DCAccountType with no range check. C# allows an undefined
        // enum value, so an out-of-range number is passed on as is.
        DCAccount.setAccountType((DCAccountType)type);
    }

    /// <summary>
    /// 登录后再调用此方法设置玩家等级
    /// </summary>
    public static void setLevel(int level)
    {
        DCAccount.setLevel(level);
        // This is one of two setters that report to both back ends. DCAccount is updated first,
        // then the TalkingDataAgent singleton's Account.
        TalkingDataAgent.getInstance().Account.SetLevel(level);
    }

    /// <summary>
    /// 登录后再调用此方法设置玩家性别
    /// </summary>
    public static void setGender(int gender)
    {
        // The int is cast to DCGender unchecked, so an undefined value still reaches DCAccount.
        DCAccount.setGender((DCGender)gender);
    }

    /// <summary>
    /// 登录后再调用此方法设置玩家年龄
    /// </summary>
    public static void setAge(int age)
    {
        DCAccount.setAge(age);
    }

    /// <summary>
    /// 登录后再调用此方法设置玩家游戏服
    /// </summary>
    public static void setGameServer(string server)
    {
        DCAccount.setGameServer(server);
        // The server is sent to both DCAccount and the TalkingDataAgent account, in the same order
        // as in setLevel.
        TalkingDataAgent.getInstance().Account.SetGameServer(server);
    }

    /// <summary>
    /// 在调用完login的返回格式为Json的字符串，tag由字符串、数字或者字符串数组组成，subTag为Json格式。
    /// 设置玩家标签，这些标签用于判断玩家的性格、爱好、倾向等特征，通过标签可以了解玩家的核心属性，与游戏内容无关。
    /// 如“角色偏好”属性下的“网恋腐男”标签，表示玩家在游戏中偏好人物角色之间的互动；又如“性格”属性下有“活泼”和“安静”标签，有活泼和安静两个标签在玩家属性中，其选项是有冲突的。
    /// </summary>
    public static void addTag(string tag, string subTag)
    {
        // Both strings pass through unchanged, so the format the summary describes must already be
        // built by the caller.
        DCAccount.addTag(tag, subTag);
    }

    /// <summary>
    /// 在调用完login的返回格式为Json的字符串，tag由字符串、数字或者字符串数组组成，subTag为Json格式。
    /// 删除玩家标签，这些标签用于判断玩家的性格、爱好、倾向等特征，通过标签可以了解玩家的核心属性，与游戏内容无关。如“角色偏好”属性下的“网恋腐男”标签，表示玩家在游戏中偏好人物角色之间的互动；又如“性格”属性下有“活泼”和“安静”标签，有活泼和安静两个标签在玩家属性中，其选项是有冲突的。
    /// </summary>
    public static void removeTag(string tag, string subTag)
    {
        DCAccount.removeTag(tag, subTag);
    }

}
