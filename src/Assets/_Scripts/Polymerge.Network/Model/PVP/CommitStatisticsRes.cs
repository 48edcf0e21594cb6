/*
 * Carries the reply to a statistics upload as a protobuf message: one required integer status at
 * tag 1, plus an extension object for unknown tags.
 */
using System;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"CommitStatisticsRes")]
    public partial class CommitStatisticsRes : IExtensible
    {
        private int _status;
        private IExtension extensionObject;

        /// <summary>
        /// Required, so a status of 0 is still written.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        #region IExtensible Members
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }

}
