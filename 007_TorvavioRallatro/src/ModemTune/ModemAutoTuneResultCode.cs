namespace Rallatro.Tools.ModemTune
{
	/// <summary>
	/// Результат настройки модема в режиме /auto; он же код завершения программы
	/// (код 1 программа возвращает сама при неверной командной строке или без файла параметров).
	/// </summary>
	public enum ModemAutoTuneResultCode
	{
		/// <summary> Модем найден и настроен. </summary>
		Success = 0,
		/// <summary> Ошибка при поиске модема (порт не открывается, не существует или занят). </summary>
		FindError = 2,
		/// <summary> Модем не обнаружен на порту. </summary>
		ModemIsNotDetected = 3,
		/// <summary> Модем не обнаружен после смены скорости или параметров порта. </summary>
		ModemIsNotDetectedAfterChangePortParameters = 4,
		/// <summary> Модем не зарегистрирован в сети оператора. </summary>
		ModemIsNotRegisteredInTheNetwork = 5,
		/// <summary> Ошибка проверки состояния SIM-карты. </summary>
		SimCardCheckError = 6,
		/// <summary> SIM-карта не вставлена. </summary>
		SimCardNotInserted = 7,
		/// <summary> Ошибка при настройке модема. </summary>
		TuneError = 8,
		/// <summary> Модель модема не найдена в файле параметров программы. </summary>
		UnknownModemModel = 9
	}
}
