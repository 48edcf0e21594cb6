/*
 * Nested message describing forts: an optional count and three optional strings, each stored
 * nullable so that absence survives a round trip. Every member follows one pattern. The getter
 * substitutes 0 or an empty string for null, and the Specified property reports whether the
 * backing field is set. protobuf-net calls ShouldSerialize before writing and Reset when clearing,
 * both found by naming convention. Nothing is required, so a fresh instance serializes to zero
 * bytes.
 */
using System;
using ProtoBuf;
namespace pvp {
	[Serializable, ProtoContract(Name=@"FortInfo")]
	public class FortInfo : IExtensible
	{
		/// <summary>
		/// Field 1 on the wire, encoded as a plain varint, so a negative count costs ten bytes.
		/// </summary>
		private int? _fort_num;
		private string _fort_level;
		private string _fort_level_all;
		private string _fort_mode;
		private IExtension extensionObject;
		public FortInfo() {}
		
		[ProtoMember(1, IsRequired = false, Name=@"fort_num", DataFormat = DataFormat.TwosComplement)]
		public int fort_num
		{
			get { return _fort_num ?? default(int); }
			set { _fort_num = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool fort_numSpecified
		{
			get { return _fort_num != null; }
			// Example: on a new instance, setting fort_numSpecified = true stores 0 and the count
			// is then written; setting it to false afterwards drops it again.
			set { if (value == (_fort_num==null)) _fort_num = value ? this.fort_num : (int?)null; }
		}
		private bool ShouldSerializefort_num() { return fort_numSpecified; }
		private void Resetfort_num() { fort_numSpecified = false; }
		
		[ProtoMember(2, IsRequired = false, Name=@"fort_level", DataFormat = DataFormat.Default)]
		public string fort_level
		{
			get { return _fort_level ?? string.Empty; }
			set { _fort_level = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool fort_levelSpecified
		{
			get { return _fort_level != null; }
			set { if (value == (_fort_level == null)) _fort_level = value ? this.fort_level : (string)null; }
		}
		private bool ShouldSerializefort_level() { return fort_levelSpecified; }
		private void Resetfort_level() { fort_levelSpecified = false; }
		
		[ProtoMember(3, IsRequired = false, Name=@"fort_level_all", DataFormat = DataFormat.Default)]
		public string fort_level_all
		{
			get { return _fort_level_all ?? string.Empty; }
			set { _fort_level_all = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool fort_level_allSpecified
		{
			get { return _fort_level_all != null; }
			set { if (value == (_fort_level_all == null)) _fort_level_all = value ? this.fort_level_all : (string)null; }
		}
		private bool ShouldSerializefort_level_all() { return fort_level_allSpecified; }
		private void Resetfort_level_all() { fort_level_allSpecified = false; }
		
		[ProtoMember(4, IsRequired = false, Name=@"fort_mode", DataFormat = DataFormat.Default)]
		public string fort_mode
		{
			get { return _fort_mode ?? string.Empty; }
			set { _fort_mode = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool fort_modeSpecified
		{
			get { return _fort_mode != null; }
			set { if (value == (_fort_mode == null)) _fort_mode = value ? this.fort_mode : (string)null; }
		}
		private bool ShouldSerializefort_mode() { return fort_modeSpecified; }
		/// <summary>
		/// Reset clears presence through the Specified setter, so the field goes back to null
		/// rather than to an empty string.
		/// </summary>
		private void Resetfort_mode() { fort_modeSpecified = false; }
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
