/*
 * Wraps a list of RechargeRewardInfo entries under tag 4, the only field this contract declares.
 * Incoming data on any other tag is kept in the extension object instead of being lost.
 */
namespace pvp
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;
    using System.Runtime.CompilerServices;

    [Serializable, ProtoContract(Name="RechargeActiveInfo")]
    public class RechargeActiveInfo : IExtensible
    {
        /// <summary>
        /// The list is getter-only and never null, and deserialization adds each tag 4 entry to
        /// this same instance.
        /// </summary>
        private readonly List<RechargeRewardInfo> _reward_list = new List<RechargeRewardInfo>();
        private IExtension extensionObject;

        public RechargeActiveInfo()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(4, Name="reward_list", DataFormat=DataFormat.Default)]
        public List<RechargeRewardInfo> reward_list
        {
            get
            {
                return this._reward_list;
            }
        }
    }
}
