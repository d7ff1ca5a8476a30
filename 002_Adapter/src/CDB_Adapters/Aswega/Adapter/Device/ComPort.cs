using System;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// COM-порт прибора поверх <see cref="SerialPort"/>, передающий байты. Принятые данные читает свой поток
    /// и передает событием <see cref="DataReceived"/> (Mono не вызывает SerialPort.DataReceived).
    /// </summary>
    class ComPort : IDisposable
    {
        /// <summary>
        /// Делегат обработчика принятых данных.
        /// </summary>
        public delegate void DataReceivedEventHandler(byte[] data);

        /// <summary>
        /// Возникает, когда из порта приняты данные (в потоке чтения).
        /// </summary>
        public event DataReceivedEventHandler DataReceived;

        private readonly SerialPort port;
        private Thread readThread;
        private volatile bool reading;

        /// <summary>
        /// Создает порт над настроенным последовательным портом (имя, скорость, четность задает вызывающий).
        /// </summary>
        public ComPort(SerialPort port)
        {
            this.port = port ?? throw new ArgumentNullException("port");
        }

        /// <summary>
        /// Открывает порт и запускает поток чтения.
        /// </summary>
        public void Open()
        {
            port.Open();
            reading = true;
            readThread = new Thread(ReadLoop) { IsBackground = true, Name = "ComPort " + port.PortName };
            readThread.Start();
        }

        /// <summary>
        /// Пишет байты в порт.
        /// </summary>
        public void Write(byte[] data)
        {
            port.Write(data, 0, data.Length);
        }

        private void ReadLoop()
        {
            while (reading)
            {
                byte[] data;
                try
                {
                    if (port.BytesToRead == 0)
                    {
                        Thread.Sleep(10);
                        continue;
                    }
                    data = new byte[port.BytesToRead];
                    Array.Resize(ref data, port.Read(data, 0, data.Length));
                }
                catch (Exception e) when (e is IOException || e is InvalidOperationException || e is TimeoutException)
                {
                    // Порт закрыт или пропал.
                    break;
                }

                if (data.Length > 0 && DataReceived != null)
                    DataReceived(data);
            }
        }

        /// <summary>
        /// Останавливает поток чтения и закрывает порт.
        /// </summary>
        public void Dispose()
        {
            reading = false;
            if (readThread != null && readThread != Thread.CurrentThread)
                readThread.Join(1000);
            port.Dispose();
        }
    }
}
