/*
 * Map records and the shapes used to request maps. A map lists placed objects, each with a
 * position, a size, text, an optional image reference and one or more appearances.
 */
using System;
using System.Xml.Serialization;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class MapInfoObject
	{
		public int Id { get; set; }
		public string Title { get; set; }
		public bool IsPublic { get; set; }
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class MapObject
	{
		/// <summary>
		/// XmlIgnore keeps Id and MapId out of XmlSerializer output, so an XML round trip loses
		/// them while the other public fields are kept.
		/// </summary>
		[XmlIgnore]
		public int Id;
		[XmlIgnore]
		public int MapId;

		public MapObjectType Type;
		public int MeasurePointId;
		public int X;
		public int Y;
		public int dX;
		public int dY;
		public string Text;
		public string Tag;
		/// <summary>
		/// Nullable, so a map object may have no image.
		/// </summary>
		public uint? Image;
		public string Parameter;
		public bool Locked;
		public int ZOrder;
		public int NodeSignalingId;

		public MapObjectAppearance[] Appearances;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class MapObjectAppearance
	{
		public MapObjectAppearanceType Type;
		public int BorderColor;
		public byte BorderWidth;
		public int FillColor;
		public byte TextVAlignment;
		public byte TextHAlignment;
		public int FontColor;
		public float FontSize;
		public string FontFamily;
		public byte FontStyle;
		public bool Visible;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetMapRequestParameters
	{
		public GetMapAction Action;
		public int MapId;
		/// <summary>
		/// Together with ImageOffset and ImageLength, these let the request describe a checksum and
		/// a byte range for an image.
		/// </summary>
		public uint ImageChecksum;
		public int ImageOffset;
		public int ImageLength;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetMapResponseParameters
	{
		public MapInfoObject[] MapList;
	}
}
