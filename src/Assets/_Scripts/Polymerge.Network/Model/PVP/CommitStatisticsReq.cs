/*
 * Carries a statistics upload as a protobuf request. Tags 1 and 2 hold the required common key and
 * statistics data, tag 3 holds optional client details, and unknown tags go to the extension
 * object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CommitStatisticsReq")]
    public partial class CommitStatisticsReq : IExtensible
    {
        private CommonKey _common;
        private RMBStatisticsInfo _statistics_info;
        private ClientInfo _clientinfo;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"common", DataFormat = DataFormat.Default)]
        public CommonKey common
        {
            get { return _common; }
            set { _common = value; }
        }

        /// <summary>
        /// A nested message with no null fallback in its getter, so it reads as null until
        /// assigned.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"statistics_info", DataFormat = DataFormat.Default)]
        public RMBStatisticsInfo statistics_info
        {
            get { return _statistics_info; }
            set { _statistics_info = value; }
        }

        /// <summary>
        /// DefaultValue(null) marks null as the default, so leaving clientinfo null keeps tag 3 out
        /// of the message.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"clientinfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ClientInfo clientinfo
        {
            get { return _clientinfo; }
            set { _clientinfo = value; }
        }
        #region IExtensible Members
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

}
