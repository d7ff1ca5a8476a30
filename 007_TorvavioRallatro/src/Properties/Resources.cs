namespace Rallatro.Tools.ModemTune.Properties
{
	using System.Drawing;
	using System.Reflection;

	/// <summary>
	/// Ресурсы программы: изображения кнопок, вложенные в сборку (Properties/*.png).
	/// </summary>
	internal static class Resources
	{
		/// <summary> Кнопка "Отображать подписи на графике". </summary>
		internal static Bitmap showLables
		{
			// The picture is copied because a GDI+ Bitmap made from a stream needs that stream for
			// its whole life, and this stream is disposed on return.
			get { return GetBitmap("showLables.png"); }
		}

		/// <summary> Кнопка "Отображать уровень сигнала в процентах". </summary>
		internal static Bitmap showSignalPersent
		{
			get { return GetBitmap("showSignalPersent.png"); }
		}

		private static Bitmap GetBitmap(string name)
		{
			using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Rallatro.Tools.ModemTune.Properties." + name))
			{
				using (var source = new Bitmap(stream))
				{
					// The copy owns its own pixel data, so it stays valid after both the stream
					// and the source bitmap are disposed.
					return new Bitmap(source);
				}
			}
		}
	}
}
