using Rallatro.Data;
using System;

namespace Rallatro.Core
{
	/// <summary>
	/// Объект, инкапсулирующий информацию о записи конфигурации.
	/// </summary>
	public class DeviceConfigRecordForUnloading
	{
		/// <summary>
		/// Получает или задает дату и время записи конфигурации.
		/// </summary>
		public DateTime DateTime { get; set; }

		/// <summary>
		/// Получает или задает идентификатор параметра.
		/// </summary>
		public int ParamterId { get; set; }

		/// <summary>
		///  Получает или задает значение параметра.
		/// </summary>
		public string ParameterValue { get; set; }

		internal DeviceConfigRecordForUnloading()
		{
			
		}

		/// <summary>
		/// Выполняет явное преобразование объекта <see cref="DeviceConfigRecord"/> 
		/// в объект <see cref="DeviceConfigRecordForUnloading"/>.
		/// </summary>
		/// <param name="record">Запись конфигурации, содержащий список параметров устройства.</param>
		public static explicit operator DeviceConfigRecordForUnloading(DeviceConfigRecord record)
		{
			// Only Param.Id is kept, so two records with different Param objects but the same id
			// and value turn out equal after conversion.
			return new DeviceConfigRecordForUnloading
			{
				DateTime = record.DateTime,
				ParamterId = record.Param.Id,
				ParameterValue = record.Value
			};
		}

		/// <summary>
		/// Определяет, равен ли указанный объект текущему экземпляру <see cref="DeviceConfigRecordForUnloading"/>.
		/// </summary>
		/// <param name="obj">Объект, с которым сравнивается текущий экземпляр.</param>
		public override bool Equals(object obj)
		{
			if (obj is DeviceConfigRecordForUnloading)
			{
				var record = (DeviceConfigRecordForUnloading)obj;
				// Equality covers exactly DateTime, ParameterValue and ParamterId. The string is
				// compared by value.
				return (this.DateTime == record.DateTime && this.ParameterValue == record.ParameterValue && this.ParamterId == record.ParamterId);
			}

			return false;
		}

		/// <summary>
		/// Возвращает хэш-код для текущего экземпляра <see cref="DeviceConfigRecordForUnloading"/>.
		/// </summary>
		public override int GetHashCode()
		{
			// The hash uses the same three fields as Equals, so equal records hash alike, as sets
			// and dictionaries need.
			return (DateTime.GetHashCode() ^ ParameterValue.GetHashCode() ^ ParamterId.GetHashCode());
		}
	}
}
