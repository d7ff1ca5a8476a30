using System.Runtime.InteropServices;

namespace Rallatro.UpdateService.Control
{
    /// <summary>
    /// Pack = 1 removes padding: 4 + 1 + 4 + 4 = 13 bytes in this field order. Changing the order
    /// or the field types changes the wire format.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MessageHeader
    {
        /// <summary>
        /// Сигнатура сообщения, используется для определения правильности фрейма данных.
        /// </summary>
        public uint Signature;
        
        /// <summary>
        /// Версия протокола. Если фрейм данных содержит неподдерживаемую версию, то он должен быть проигнорирован.
        /// </summary>
        public byte Version;
        
        /// <summary>
        /// Код команды.
        /// </summary>
        public uint Operation;
        
        /// <summary>
        /// Длина данных, если данные есть
        /// </summary>
        public int DataLength;
    }
}
