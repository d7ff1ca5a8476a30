using System;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Rallatro.Tools.ModemTune
{
	/// <summary>
	/// COM-порт модема поверх <see cref="SerialPort"/>. Принятые данные читает свой поток
	/// и передает событием <see cref="DataReceived"/> (Mono не вызывает SerialPort.DataReceived).
	/// </summary>
	internal class ComPort : IDisposable
	{
		/// <summary> Скорости порта, которые перебирает поиск модема. </summary>
		public static readonly int[] SupportedBoudRates = { 9600, 19200, 38400, 57600, 115200, 4800, 2400, 1200 };
		/// <summary> Бит данных. </summary>
		public static readonly int[] SupportedDataBits = { 8, 7 };
		/// <summary> Четность. </summary>
		public static readonly Parity[] SupportedParity = { Parity.None, Parity.Even, Parity.Odd };
		/// <summary> Стоповые биты. </summary>
		public static readonly StopBits[] SupportedStopBits = { StopBits.One, StopBits.Two };

		/// <summary> Делегат обработчика принятых данных. </summary>
		public delegate void DataReceivedEventHandler(string data);

		/// <summary> Возникает, когда из порта приняты данные (в потоке чтения). </summary>
		public event DataReceivedEventHandler DataReceived;

		private readonly SerialPort port = new SerialPort();
		private Thread readThread;
		private volatile bool reading;

		public bool IsOpen
		{
			get { return port.IsOpen; }
		}

		public string PortName
		{
			get { return port.PortName; }
		}

		public int BaudRate
		{
			get { return port.BaudRate; }
			set { port.BaudRate = value; }
		}

		public Parity Parity
		{
			get { return port.Parity; }
			set { port.Parity = value; }
		}

		public int DataBits
		{
			get { return port.DataBits; }
			set { port.DataBits = value; }
		}

		public StopBits StopBits
		{
			get { return port.StopBits; }
			set { port.StopBits = value; }
		}

		/// <summary> Закрывает порт, если он открыт, и переключается на порт с другим именем. </summary>
		public void Change(string portName)
		{
			Close();
			port.PortName = portName;
		}

		/// <summary> Открывает порт и запускает поток чтения. </summary>
		public void Open()
		{
			if (port.IsOpen)
				return;

			port.Open();
			port.DtrEnable = true;
			port.RtsEnable = true;

			reading = true;
			readThread = new Thread(ReadLoop) { IsBackground = true, Name = "ComPort " + port.PortName };
			readThread.Start();
		}

		/// <summary> Останавливает поток чтения и закрывает порт. </summary>
		public void Close()
		{
			reading = false;
			if (readThread != null && readThread != Thread.CurrentThread)
				readThread.Join(1000);
			readThread = null;

			if (port.IsOpen)
				port.Close();
		}

		/// <summary> Пишет строку в порт. </summary>
		public void Write(string text)
		{
			port.Write(text);
		}

		/// <summary> Очищает буферы приема и передачи порта. </summary>
		public void ClearBuffer()
		{
			port.DiscardInBuffer();
			port.DiscardOutBuffer();
		}

		private void ReadLoop()
		{
			while (reading)
			{
				string data;
				try
				{
					if (port.BytesToRead == 0)
					{
						Thread.Sleep(10);
						continue;
					}
					data = port.ReadExisting();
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

		public void Dispose()
		{
			Close();
			port.Dispose();
		}
	}
}
