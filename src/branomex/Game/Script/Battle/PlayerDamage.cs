// 玩家身上的受击处理: 走 DamageHandler 的玩家(Police层)分支
public class PlayerDamage : DamageHandler
{
}
