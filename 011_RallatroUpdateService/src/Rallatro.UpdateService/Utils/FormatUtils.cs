using System.Text;

namespace Rallatro.Utils
{
	/// <summary>
	/// Преобразование массивов байтов (контрольных сумм) в шестнадцатеричные строки.
	/// </summary>
	internal static class FormatUtils
	{
		/// <summary>
		/// Возвращает шестнадцатеричную запись массива байтов.
		/// </summary>
		/// <param name="bytes">Массив байтов.</param>
		/// <param name="upperCase">Писать цифры A-F прописными буквами.</param>
		public static string ByteArrayToHex(byte[] bytes, bool upperCase)
		{
			var builder = new StringBuilder(bytes.Length * 2);
			foreach (byte b in bytes)
				builder.Append(b.ToString(upperCase ? "X2" : "x2"));
			return builder.ToString();
		}

		/// <summary>
		/// Возвращает шестнадцатеричную запись массива байтов строчными буквами.
		/// </summary>
		public static string ToHex(this byte[] bytes)
		{
			return ByteArrayToHex(bytes, false);
		}
	}
}
