using System;
using System.Net;
using Rallatro.Common;

namespace Rallatro.Networking.Transport
{
    /// <summary>
    /// Предоставляет методы чтения и создания пакетов RALLATRO Network Protocol сообщений.
    /// </summary>
    internal class RallatroNetworkProtocol
    {
        #region Fields

        /// <summary>
        /// 52428800 is 50 × 1024 × 1024 bytes. It is the largest body length accepted from a
        /// received header, and it is checked before the body buffer is allocated.
        /// </summary>
        private const int MaxPacketLength = 52428800;
        private const uint RALLATRO_SIGNATURE = 0x5352454C; // RALLATRO (little-endian)
        private const byte RALLATRO_PROTOCOL_VERSION = 2;

        // Буфер заголовка пакета, который в данный момент размещается в памяти.
        private byte[] headerBuffer = new byte[PacketHeader.Length];
        // длина буфера заголовка пакета, который в данный момент размещается в памяти.
        private int headerBufferLength;

        // Буфер тела пакета, который в данный момент размещается в памяти.
        private byte[] bodyBuffer;
        // длина буфера тела пакета, который в данный момент размещается в памяти.
        private int bodyBufferLength;

        // Буфер контрольной суммы пакета, который в данный момент размещается в памяти.
        byte[] checksumBuffer = new byte[4];
        // длина буфера контрольной суммы пакета, который в данный момент размещается в памяти.
        int checksumBufferLength;
        // Объект, вычисляющий контрольную сумму пакета.
        private CRC32 crc32Calculator = new CRC32();

        // Текущий этап чтения пакета.
        private PacketReadStage readStage = PacketReadStage.Header;

        // Заголовок считанного пакета.
        private PacketHeader header;

        #endregion

        #region Events

        public delegate void PacketReceivedHandler(PacketHeader header, byte[] packetData);

        /// <summary>
        /// Происходит, когда вычитан полностью пакет с верной контрольной суммой.
        /// </summary>
        public event PacketReceivedHandler PacketReceived;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Вызывает событие <see cref="PacketReceived"/>.
        /// </summary>
        private void OnPacketReceived(PacketHeader header, byte[] packetData)
        {
            // The handler is copied to a local first, so a handler removed after the null check is
            // never invoked as null.
            var handler = PacketReceived;
            if (handler != null)
                handler(header, packetData);
        }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Вычитывает пакет нижнего уровня из буфера байт.
        /// </summary>
        /// <param name="dataBuffer">Буфер данных, содержащий байты пакета.</param>
        /// <param name="count">Кол-во вычитываемых байт пакета.</param>
        public void ProcessArrivedData(byte[] dataBuffer, int count)
        {
            if (dataBuffer == null)
                throw new ArgumentNullException("data");
            if (count <= 0)
                throw new ArgumentOutOfRangeException("count", count, "Размер данных задан неверно.");

            // Reading always starts at offset 0 of dataBuffer. When a stage finishes with bytes
            // left over, it passes them to the next stage itself, so one chunk can end one packet
            // and begin the next.
            if (readStage == PacketReadStage.Header)
                ReadHeader(dataBuffer, 0, count);
            else if (readStage == PacketReadStage.Body)
                ReadBody(dataBuffer, 0, count);
            else if (readStage == PacketReadStage.Checksum)
                ReadChecksum(dataBuffer, 0, count);
            else
                throw new InvalidOperationException();
        }

        /// <summary>
        /// Сборасывает промежуточные результаты вычитанных пакетов.
        /// </summary>
        public void Clear()
        {
            // This returns the reader to the start of a packet: partial header, body and checksum
            // bytes are dropped and the CRC restarts. The body array is replaced, never refilled,
            // so an array already passed to PacketReceived keeps its contents.
            header = null;
            bodyBuffer = null;
            headerBufferLength = 0;
            bodyBufferLength = 0;
            checksumBufferLength = 0;
            crc32Calculator.Reset();
            readStage = PacketReadStage.Header;
        }

        #endregion

        #region Static

        /// <summary>
        /// Формирует и возвращает пакет для передачи через сетевой протокол.
        /// </summary>
        /// <param name="operationId">Идентификатор операции.</param>
        /// <param name="requestId">Идентификатор запроса.</param>
        /// <param name="data">Данные пакета.</param>
        /// <returns>Пакет.</returns>
        public static byte[] CreatePacket(int operationId, int requestId, byte[] data)
        {
            // A packet is header, body and a 4-byte CRC, so a 10-byte body gives 17 + 10 + 4 = 31
            // bytes. data must not be null.
            var packatData = new byte[PacketHeader.Length + data.Length + 4];

            // Version is not set here because WriteHeader always writes RALLATRO_SIGNATURE and
            // RALLATRO_PROTOCOL_VERSION itself.
            var header = new PacketHeader()
            {
                OperationId = operationId,
                RequestId = requestId,
                Signature = RALLATRO_SIGNATURE,
                DataLength = data.Length
            };
            WriteHeader(header, packatData);
            Buffer.BlockCopy(data, 0, packatData, PacketHeader.Length, data.Length);
            var crc32Calculator = new CRC32();
            // The CRC covers the header and body but not the checksum field. The reader feeds the
            // same bytes in the same order.
            crc32Calculator.ProcessData(packatData, PacketHeader.Length + data.Length);
            // контрольная сумма
            Buffer.BlockCopy(BitConverter.GetBytes(crc32Calculator.Checksum), 0, packatData, packatData.Length - 4, 4);

            return packatData;
        }

        #endregion

        #region Private

        /// <summary>
        /// Считывает заголовок пакета из буфера данных.
        /// </summary>
        /// <param name="data">Буфер данных заголовка.</param>
        /// <returns>Заголовок пакета.</returns>
        private static PacketHeader ParseHeader(byte[] data)
        {
            var header = new PacketHeader();

            // The offsets mirror WriteHeader: signature 0–3, version 4, OperationId 5–8, RequestId
            // 9–12, DataLength 13–16. Both sides use BitConverter and therefore host byte order.
            header.Signature = BitConverter.ToUInt32(data, 0);
            header.Version = data[4];
            header.OperationId = BitConverter.ToInt32(data, 5);
            header.RequestId = BitConverter.ToInt32(data, 9);
            header.DataLength = BitConverter.ToInt32(data, 13);

            return header;
        }

        /// <summary>
        /// This fills bytes 0–16 of buffer. Only OperationId, RequestId and DataLength are taken
        /// from header.
        /// </summary>
        private static void WriteHeader(PacketHeader header, byte[] buffer)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(RALLATRO_SIGNATURE), 0, buffer, 0, 4);
            buffer[4] = RALLATRO_PROTOCOL_VERSION;
            Buffer.BlockCopy(BitConverter.GetBytes(header.OperationId), 0, buffer, 5, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(header.RequestId), 0, buffer, 9, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(header.DataLength), 0, buffer, 13, 4);
        }

        private void ReadHeader(byte[] data, int offset, int count)
        {
            // если мы уже можем собрать полный заголовок
            if (headerBufferLength + count >= PacketHeader.Length)
            {
                // Only the missing header bytes are copied; whatever follows them in data belongs
                // to the body.
                int headerBytesNeeded = PacketHeader.Length - headerBufferLength;
                // копируем недостающие байты заголовка
                Buffer.BlockCopy(data, offset, headerBuffer, headerBufferLength, headerBytesNeeded);

                // считаем заголовок
                header = ParseHeader(headerBuffer);

                // проверяем сигнатуру протокола (попали в сервер Rallatro?)
                if (header.Signature != RALLATRO_SIGNATURE)
                {
                    throw new ProtocolViolationException("Удаленный хост, к которому произведено подключение, не является сервером ЛЭРС УЧЕТ. Укажите правильный адрес сервера в настройках подключения.");
                }

                // проверяем версию протокола (клиент и сервер Rallatro могут нести разные версии ПО)
                if (header.Version != RALLATRO_PROTOCOL_VERSION)
                    throw new ProtocolViolationException("Сервер ЛЭРС УЧЕТ, к которому произведено подключение, несовместим. Попробуйте обновить ЛЭРС УЧЕТ.");

               // The check must come before the allocation below, because a negative DataLength
               // would make new byte[] throw OverflowException instead of a protocol error.
               if ((header.OperationId < 0) || (header.RequestId < 0) || (header.DataLength < 0))
                   throw new ProtocolViolationException("Нарушен протокола обмена с сервером.");

                if (header.DataLength > MaxPacketLength)
                    throw new ProtocolViolationException("Получен слишком большой пакет.");

                // считали заголовок - значит он корректный, запустим CRC32 для него отдельно.
                crc32Calculator.ProcessData(headerBuffer, headerBuffer.Length);

                // переходим к чтению тела
                readStage = PacketReadStage.Body;
                // A new array is allocated for every packet. When DataLength is 0 it is empty, and
                // the reader passes straight through ReadBody to the checksum.
                bodyBuffer = new byte[header.DataLength];

                // если байты остались недочитанными, то переходим к чтению тела..
                if (headerBytesNeeded != count)
                    ReadBody(data, offset + headerBytesNeeded, count - headerBytesNeeded);
            }
            else
            {
                // мы пока не можем собрать полный заголовок - копируем все из буфера.
                Buffer.BlockCopy(data, offset, headerBuffer, headerBufferLength, count);
                // For example, with chunks of 10 and 7 bytes, the first chunk is stored and the
                // second completes the header with headerBytesNeeded = 7.
                headerBufferLength += count;
            }
        }

        private void ReadBody(byte[] data, int offset, int count)
        {
            // есди мы уже можем собрать полное тело пакета
            if (bodyBufferLength + count >= header.DataLength)
            {
                // bytesNeeded is 0 only when DataLength is 0.
                var bytesNeeded = header.DataLength - bodyBufferLength;
                // копируем недостающие байты тела пакета.
                Buffer.BlockCopy(data, offset, bodyBuffer, bodyBufferLength, bytesNeeded);

                // считали body - отдадим crc32 элемент для обработки.
                crc32Calculator.ProcessData(bodyBuffer, bodyBuffer.Length);

                // The CRC receives the body once, as a whole, after the last chunk, not chunk by
                // chunk.
                readStage = PacketReadStage.Checksum;

                // если байты остались недочитанными, то переходим к чтению контрольной суммы..
                if (bytesNeeded != count)
                    ReadChecksum(data, offset + bytesNeeded, count - bytesNeeded);

            }
            else
            {
                // мы пока не можем собрать полное тело - копируем все из буфера.
                Buffer.BlockCopy(data, offset, bodyBuffer, bodyBufferLength, count);
                bodyBufferLength += count;
            }
        }

        private void ReadChecksum(byte[] data, int offset, int count)
        {
            // если мы уже можем собрать полную контрольную сумму
            if (checksumBufferLength + count >= 4)
            {
                int bytesNeeded = 4 - checksumBufferLength;
                // копируем недостающие байты контрольной суммы
                Buffer.BlockCopy(data, offset, checksumBuffer, checksumBufferLength, bytesNeeded);

                // проверяем контрольную сумму
                uint checksum = BitConverter.ToUInt32(checksumBuffer, 0);
                // The received value is read with BitConverter, the same way CreatePacket wrote
                // it.
                if (checksum != crc32Calculator.Checksum)
                    throw new ProtocolViolationException("Неверная контрольная сумма.");

                // The event is raised before Clear so the handler gets this packet's header and
                // body. If the handler throws, Clear is skipped and the reader stays in the
                // Checksum stage.
                OnPacketReceived(header, bodyBuffer);
                Clear();

                readStage = PacketReadStage.Header;
                // если байты остались недочитанными, то переходим к чтению заголовка следующего пакета..
                if (bytesNeeded != count)
                    ReadHeader(data, offset + bytesNeeded, count - bytesNeeded);
            }
            else
            {
                // мы пока не можем собрать полную контрольную сумму
                // значит недостающие ячейки копируем напрямую, больше ничего не делаем
                Buffer.BlockCopy(data, offset, checksumBuffer, checksumBufferLength, count);
                checksumBufferLength += count;
            }
        }


        #endregion


        #endregion

        #region Inner Types

        /// <summary>
        /// Every packet passes through these stages in this order, and the reader returns to Header
        /// after Checksum.
        /// </summary>
        private enum PacketReadStage
        {
            Header,
            Body,
            Checksum
        }

        #endregion
    }
}
