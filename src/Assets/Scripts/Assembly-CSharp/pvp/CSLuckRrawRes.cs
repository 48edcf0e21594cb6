/*
 * Holds a response made of a required integer status and an optional jockpot object, mapped by
 * protobuf-net through tags 1 and 2. Unknown fields are kept in the extension object for round
 * trips.
 */
namespace pvp
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [Serializable, ProtoContract(Name="CSLuckRrawRes")]
    public class CSLuckRrawRes : IExtensible
    {
        private int _status;
        private JackpotGoodsInfo _jockpot;
        private IExtension extensionObject;

        public CSLuckRrawRes()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// A reference field needs no Specified flag: a null value leaves tag 2 out of the message,
        /// and a missing tag leaves the property null after reading.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="jockpot", DataFormat=DataFormat.Default), DefaultValue(default(string))]
        public JackpotGoodsInfo jockpot
        {
            get
            {
                return this._jockpot;
            }
            set
            {
                this._jockpot = value;
            }
        }

        /// <summary>
        /// Required and non-nullable, so tag 1 is always written, even when status is 0.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="status", DataFormat=DataFormat.TwosComplement)]
        public int status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }
    }
}
