using System;
using System.IO;
using Rallatro.Common;

namespace Rallatro.UpdateService.Control
{
	/// <summary>
	/// Формат сообщений между службой обновления и ее клиентами (агентом обновления).
	/// </summary>
	/// <remarks>
	/// Канал: локальный именованный канал <see cref="PipeName"/>; в Windows в режиме сообщений, на других системах в байтовом режиме
	/// (тогда каждое сообщение пишется в канал одним вызовом Write и читается одним чтением).
	/// Сообщение (все числа little-endian, без выравнивания): заголовок <see cref="MessageHeader"/> из <see cref="HeaderSize"/> байт —
	/// UInt32 Signature (<see cref="Signature"/>), Byte Version (<see cref="Version"/>), UInt32 Operation (код <see cref="IpcCommand"/>),
	/// Int32 DataLength — и за ним DataLength байт набора значений <see cref="PropertyBag"/> (см. <see cref="PropertyBag.ToArray"/>).
	/// Запросы и ответы переносятся в набор и из него через <see cref="PropertyBagSerializer"/>.
	/// </remarks>
	public static class UpdateServiceProtocol
	{
		/// <summary>
		/// Имя именованного канала службы обновления.
		/// </summary>
		public const string PipeName = "RALLATRO.UpdateService";

		/// <summary>
		/// Сигнатура сообщения ("RLUS").
		/// </summary>
		public const uint Signature = 0x53554C52;

		/// <summary>
		/// Версия протокола.
		/// </summary>
		public const byte Version = 1;

		/// <summary>
		/// Размер заголовка сообщения в байтах.
		/// </summary>
		public const int HeaderSize = 13;

		/// <summary>
		/// Создает сообщение с указанным кодом команды и набором значений.
		/// </summary>
		public static byte[] CreateMessage(uint operation, PropertyBag param)
		{
			var data = (param ?? new PropertyBag()).ToArray();
			using (var stream = new MemoryStream(HeaderSize + data.Length))
			using (var writer = new BinaryWriter(stream))
			{
				writer.Write(Signature);
				writer.Write(Version);
				writer.Write(operation);
				writer.Write(data.Length);
				writer.Write(data);
				writer.Flush();
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Разбирает сообщение. Возвращает false, если сигнатура, версия или длина данных неверны.
		/// </summary>
		public static bool ParseMessage(byte[] message, out MessageHeader header, out PropertyBag param)
		{
			header = null;
			param = null;
			if (message == null || message.Length < HeaderSize)
				return false;

			var h = new MessageHeader
			{
				Signature = BitConverter.ToUInt32(message, 0),
				Version = message[4],
				Operation = BitConverter.ToUInt32(message, 5),
				DataLength = BitConverter.ToInt32(message, 9),
			};
			if (h.Signature != Signature || h.Version != Version || h.DataLength < 0 || h.DataLength != message.Length - HeaderSize)
				return false;

			try
			{
				param = PropertyBag.FromArray(message, HeaderSize, h.DataLength);
			}
			catch (InvalidDataException)
			{
				return false;
			}
			header = h;
			return true;
		}
	}
}
