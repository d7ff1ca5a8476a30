/*
 * Updater entry of an updater manifest, carrying its version, signature and distribution. The
 * version travels as text but is held as a Version object.
 */
using System;
using System.Xml.Serialization;

namespace Rallatro.UpdateService.Xsd.Updater
{
	[XmlType]
	public class Updater
	{
		/// <summary>
		/// A malformed version string makes the Version constructor throw during deserialization.
		/// An absent element leaves Version null.
		/// </summary>
		[XmlElement("version")]
		public string VersionString
		{
			get
			{
				if (Version == null)
				{
					return null;
				}
				return Version.ToString();
			}
			set
			{
				if (value == null)
				{
					Version = null;
				}
				else
				{
					Version = new Version(value);
				}
			}
		}

		[XmlIgnore]
		public Version Version { get; set; }

		/// <summary>
		/// Byte arrays are serialized as base64 text.
		/// </summary>
		[XmlElement("signature")]
		public byte[] Signature { get; set; }

		[XmlElement("distribution")]
		public Distribution Distribution { get; set; }
	}
}
