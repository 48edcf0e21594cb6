using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public partial class BuyManager
{
    /// <summary>
    /// 物品信息
    /// </summary>
    public struct KindsInfo
    {
        /// <summary>
        /// 物品类id
        /// </summary>
        public EN_KindType kindId;
        /// <summary>
        /// 显示类型
        /// </summary>
        public int showType;

        public bool reBuy;
        /// <summary>
        /// 图片名字
        /// </summary>
        public string preName;
        /// <summary>
        /// 描述
        /// </summary>
        public string decribe;
        /// <summary>
        /// 文字描述
        /// </summary>
        public string goodDes;
        /// <summary>
        /// 价格单位
        /// </summary>
        public GameDefine.EN_UnitType goodUnit;
        /// <summary>
        /// 价格
        /// </summary>
        public ObscuredFloat goodPrice;
        /// <summary>
        /// 支付宝价格
        /// </summary>
        public ObscuredFloat alipayPrice;
        /// <summary>
        /// 微信支付价格
        /// </summary>
        public ObscuredFloat wechatPrice;

        public List<GameDefine.ObjectInfo> objList;

        /// <summary>
        /// 购买限制
        /// </summary>
        public ObscuredInt buyLimit;
        /// <summary>
        /// 联网免单
        /// </summary>
        public ObscuredInt isNet;
    }
}
