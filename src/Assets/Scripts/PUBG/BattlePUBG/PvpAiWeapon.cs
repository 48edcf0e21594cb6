using System;
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [Serializable, ProtoContract(Name = @"PvpAiWeapon")]
    public class PvpAiWeapon : IExtensible
    {
        private int _id;
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _hurt;
        [ProtoMember(2, IsRequired = false, Name = @"hurt", DataFormat = DataFormat.TwosComplement)]
        public int hurt
        {
            get { return _hurt; }
            set { _hurt = value; }
        }

        private double _hurt_coe;
        [ProtoMember(3, IsRequired = false, Name = @"hurt_coe", DataFormat = DataFormat.FixedSize)]
        public double hurt_coe
        {
            get { return _hurt_coe; }
            set { _hurt_coe = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
