using System;
using System.Linq;
using Rallatro.Tools.ModemTune.Scheme;

namespace Rallatro.Tools.ModemTune
{
	/// <summary>
	/// Настройка диспетчерского модема без окна (режим /auto): поиск модема на порту,
	/// выбор модели из параметров программы и настройка.
	/// </summary>
	internal class ModemAutoTuner
	{
		/// <summary>
		/// Находит модем на порту и настраивает его как диспетчерский модем указанной модели.
		/// </summary>
		/// <param name="portName">Имя COM-порта.</param>
		/// <param name="modemName">Наименование модели модема из параметров программы.</param>
		/// <returns>Результат настройки.</returns>
		public ModemAutoTuneResultCode Tune(string portName, string modemName)
		{
			ModemType modemType = SettingsLoader.ModemTypes.FirstOrDefault(x => string.Equals(x.Title, modemName, StringComparison.OrdinalIgnoreCase));
			if (modemType == null)
			{
				AppLogger.LogError(string.Format("Модель модема \"{0}\" не найдена в параметрах программы. Известные модели: {1}.",
					modemName, string.Join(", ", SettingsLoader.ModemTypes.Select(x => "\"" + x.Title + "\""))));
				return ModemAutoTuneResultCode.UnknownModemModel;
			}

			using (var comPort = new ComPort())
			{
				var commandSender = new CommandSender(comPort);
				try
				{
					var finder = new ModemFinder(null, comPort, commandSender);
					Modem modem = finder.Find(portName);
					modem.SetType(modemType);

					using (var tuner = new ModemTuner(null, comPort, commandSender))
					{
						tuner.TuneDispatcherModem(modem, GsmProtocolType.v32);
					}
				}
				catch (ModemTuneException e)
				{
					AppLogger.LogError(e.Message);
					return e.ResultCode;
				}
			}

			return ModemAutoTuneResultCode.Success;
		}
	}
}
