using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Core;
using Rallatro.Data.PollState;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Data;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Serialization;
using Rallatro.Utils;

namespace Rallatro.Data
{
	/// <summary>
	/// Groups data import, export and last-value queries. Requests go through the server's shared
	/// Client or through a disposable copy of it.
	/// </summary>
	public class ServerData : ServerObject
	{
		#region Constructors ...........................................................................................

		internal ServerData( RallatroServer server )
			: base( server )
		{
		}

		#endregion

		/// <summary>
		/// All arguments are checked before any request is sent, so a bad option fails without a
		/// round trip. A startDate equal to endDate is accepted.
		/// </summary>
		public Task<byte[]> ExportElectricPowerToXml80020Async(
			int[] measurePointIds,
			DateTime startDate,
			DateTime endDate,
			ExportElectricPowerToXml80020Options options )
		{
			if( measurePointIds == null )
			{
				throw new ArgumentNullException( nameof( measurePointIds ) );
			}
			if( measurePointIds.Length == 0 )
			{
				ThrowHelper.ThrowEmptyValueException( nameof( measurePointIds ) );
			}
			if( startDate > endDate )
			{
				ThrowHelper.ThrowStartDateIsGreaterThanEndDateException( startDate, endDate );
			}
			// Only hourly and half-hourly averaging can be exported in this format. Any other
			// interval throws.
			if( options.AveragingInterval != ElectricPowerAveraging.Hourly && options.AveragingInterval != ElectricPowerAveraging.HalfHourly )
			{
				throw new ArgumentException( "Экспорт данных в формате Xml80020 возможен только для часового или получасового осреднения.", "options.AveragingInterval" );
			}
			// DigitCount is inclusive from 0 to 4. For example, 4 gives values such as 1.2345.
			if( options.DigitCount < 0 || options.DigitCount > 4 )
			{
				throw new ArgumentException( "Значение параметра кол-ва знаков после запятой должно быть в диапазоне от 0 до 4", "options.DigitCount" );
			}
			// When UseInnFromAttribute is set, AttributeCode must be non-empty.
			if( options.UseInnFromAttribute && string.IsNullOrEmpty( options.AttributeCode ) )
			{
				throw new ArgumentException( "Т.к. выбрано использование атрибута точки учета, то он должен быть задан." );
			}

			var parameters = new ExportToXml80020RequestParameters
			{
				MeasurePointIds = measurePointIds,
				Options = new Xml80020ExportOptions
				{
					ElectricDataKind = options.ElectricDataKind,
					AveragingInterval = options.AveragingInterval,
					DigitCount = options.DigitCount,
					VatAttributeCode = options.AttributeCode,
					CodeAttributeCode = options.CodeAttributeCode,
					DecimalSeparator = options.DecimalSeparator
				}
			};
			return Client.ExportDataXml80020( startDate, endDate, parameters );
		}

		/// <summary>
		/// Each call builds a new MeasurePointLastDataClient over the shared Client.
		/// </summary>
		public async Task<MeasurePointLastDataList> GetLastDataAsync()
		{
			var measurePointLastDataClient = new MeasurePointLastDataClient( Client );
			var result = await measurePointLastDataClient.GetLastDataAsync().ConfigureAwait( false );
			return MeasurePointManager.__CreateLastConsumptionFromResponse( result );
		}

		public async Task<MeasurePointLastDataList> GetLastTotalsAsync( int[] measurePoints )
		{
			var measurePointLastDataClient = new MeasurePointLastDataClient( Client );
			// With showDeleted false, deleted measure points are left out of the result.
			var result = await measurePointLastDataClient.GetLastDataAsync( measurePoints, showDeleted: false ).ConfigureAwait( false );
			return MeasurePointManager.__CreateLastConsumptionFromResponse( result );
		}

		public async Task<MeasurePointLastDataList> GetLastTotalsByHouseAsync( int houseId )
		{
			var measurePointLastDataClient = new MeasurePointLastDataClient( Client );
			var result = await measurePointLastDataClient.GetLastDataByHouseAsync( houseId, showDeleted: false ).ConfigureAwait( false );
			return MeasurePointManager.__CreateLastConsumptionFromResponse( result );
		}

		#region Методы для импорта данных.

		/// <summary>
		/// Импортирует в систему данные, собранные в сторонних приложениях (Polymath, ПО ИКП и пр.).
		/// </summary>
		/// <param name="importData">Данные в формате ASUTPXml.</param>
		/// <param name="overwriteExisting">Указывает, что при импорте существующие в системе данные будут перезаписаны (true), или наоборот (false).</param>
		/// <returns>Описание результата операции импорта данных.</returns>
		/// <remarks>
		/// Данные должны быть представлены в формате ASUTPXml.
		/// </remarks>
		public Task<ImportDataResponseParameters> Import( byte[] importData, bool overwriteExisting, CancellationToken cancellationToken = default )
		{
			// The default timeout is twenty times Server.DefaultRequestTimeout, counted in
			// seconds. For example, 30 gives 600 s.
			return Import( importData, overwriteExisting, Server.DefaultRequestTimeout * 20, cancellationToken );
		}

		/// <summary>
		/// Импортирует в систему данные, собранные в сторонних приложениях (Polymath, ПО ИКП и пр.).
		/// </summary>
		/// <param name="importData">Данные в формате ASUTPXml.</param>
		/// <param name="overwriteExisting">Указывает, что при импорте существующие в системе данные будут перезаписаны (true), или наоборот (false).</param>
		/// <param name="timeout">Время ожидания ответа, с.</param>
		/// <returns>Описание результата операции импорта данных.</returns>
		/// <remarks>
		/// Данные должны быть представлены в формате ASUTPXml.
		/// </remarks>
		public async Task<ImportDataResponseParameters> Import( byte[] importData, bool overwriteExisting, int timeout, CancellationToken cancellationToken = default )
		{
			if( importData == null )
			{
				throw new ArgumentNullException( nameof( importData ) );
			}
			if( importData.Length == 0 )
			{
				throw new ArgumentException( "Данные для импорта пустые." );
			}

			// The request carries the gzip form of the data, not the raw bytes.
			byte[] compressedData = CompressData( importData );
			// A disposable copy of Client carries the longer timeout. It is released when the call
			// ends, whether it succeeds or throws.
			using( RestClient client = Client.CreateCopy( TimeSpan.FromSeconds( timeout ) ) )
			{
				var api = new ImportClient( client );
				var parameters = new ImportDataRequestParameters { ImportData = compressedData };
				var result = await api.ImportAsync( overwriteExisting, parameters, cancellationToken );

				return result;
			}
		}

		/// <summary>
		/// Returns the gzip form of data as a new array.
		/// </summary>
		private static byte[] CompressData( byte[] data )
		{
			var compressedStream = new MemoryStream();
			// leaveOpen true keeps compressedStream readable after the gzip stream is closed.
			using( var gzipStream = new GZipStream( compressedStream, CompressionMode.Compress, true ) )
			{
				gzipStream.Write( data, 0, data.Length );
				// Closing writes the remaining compressed blocks and the gzip footer. Reading
				// before this would give an incomplete stream.
				gzipStream.Close();
				var compressedData = new byte[ compressedStream.Length ];
				// Rewinds the stream, because writing left the position at the end.
				compressedStream.Position = 0;
				compressedStream.Read( compressedData, 0, compressedData.Length );
				return compressedData;
			}
		}

		/// <summary>
		/// Возвращает результат предварительного просмотра импортируемых данных в формате ASUTPXml.
		/// </summary>
		/// <param name="importData">Данные в формате ASUTPXml.</param>
		/// <returns>Предварительный просмотр данных для импорта в виде коллекции данных по точкам учета.</returns>
		public async Task<List<ImportDataPreview>> GetPreviewImportData( byte[] importData, CancellationToken cancellationToken = default )
		{
			if( importData == null )
			{
				throw new ArgumentNullException( nameof( importData ) );
			}
			if( importData.Length == 0 )
			{
				throw new ArgumentException( "Данные для импорта пустые." );
			}

			// Preview uses the same twenty-fold timeout as Import, but callers cannot override it.
			using( RestClient restCopy = Client.CreateCopy( TimeSpan.FromSeconds( Server.DefaultRequestTimeout * 20 ) ) )
			{
				var api = new ImportClient( restCopy );
				var parameters = new ImportDataRequestParameters { ImportData = CompressData(importData) };
				GetImportDataPreviewResponse result = await api.PreviewAsync( parameters, cancellationToken );

				var preview = new List<ImportDataPreview>();
				// Server records are grouped by MeasurePointNumber. The first record for a number
				// creates the entry and fixes its title and resource kind. Later records only
				// append their data, in server order. The lookup is a linear scan for each record.
				foreach( MeasurePointImportDataPreview data in result.DataCollection )
				{
					ImportDataPreview importPreview = preview.FirstOrDefault( x => x.MeasurePointNumber == data.MeasurePointNumber );
					if( importPreview == null )
					{
						importPreview = new ImportDataPreview
						{
							MeasurePointFullTitle = data.MeasurePointFullTitle,
							MeasurePointNumber = data.MeasurePointNumber,
							ResourceKind = data.ResourceKind
						};

						preview.Add( importPreview );
					}

					importPreview.Hour.AddRange( MeasurePointData.ConvertToConsumptionRecordCollection( data.HourConsumption.ToArray(), DeviceDataType.Hour, data.ResourceKind ) );
					importPreview.Current.AddRange( MeasurePointData.ConvertToConsumptionRecordCollection( data.CurrentConsumption.ToArray(), DeviceDataType.Current, data.ResourceKind ) );
					importPreview.Day.AddRange( MeasurePointData.ConvertToConsumptionRecordCollection( data.DayConsumption.ToArray(), DeviceDataType.Day, data.ResourceKind ) );
					importPreview.Month.AddRange( MeasurePointData.ConvertToConsumptionRecordCollection( data.MonthConsumption.ToArray(), DeviceDataType.Month, data.ResourceKind ) );
					importPreview.Totals.AddRange( MeasurePointData.ConvertToTotalsRecordCollection( data.Totals, data.ResourceKind ) );
				}
				return preview;
			}

		}

		#endregion

		#region Методы для экспорта данных.

		/// <summary>
		/// Выполняет экспорт данных по точкам учета за заданный период.
		/// </summary>
		/// <param name="measurePointNumbers">Идентификаторы точек учета, данные которых необходимо экспортировать.</param>
		/// <param name="startDate">Начальная дата периода.</param>
		/// <param name="endDate">Конечная дата периода.</param>
		/// <param name="dataType">Типы экспортируемых данных.</param>
		/// <returns>Экспортированные данные в виде ZIP-архива.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="measurePointNumbers"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException"><paramref name="measurePointNumbers"/> is empty.</exception>
		/// <exception cref="ArgumentException"><paramref name="dataType"/> is invalid.</exception>
		/// <exception cref="ArgumentException"><paramref name="startDate"/> is greater than <paramref name="endDate"/>.</exception>
		public async Task<byte[]> Export( int[] measurePointNumbers, DateTime startDate, DateTime endDate, DeviceDataType dataType, CancellationToken cancellationToken = default )
		{
			if( measurePointNumbers == null )
			{
				throw new ArgumentNullException( nameof( measurePointNumbers ) );
			}
			if( measurePointNumbers.Length == 0 )
			{
				throw new ArgumentException( "Коллекция объектов учета для экспорта данных пуста." );
			}
			// The data type is checked before the date order. If both are invalid, the data type
			// error is the one reported.
			CheckDataType( dataType );
			if( startDate > endDate )
			{
				throw new ArgumentException( "Начальная дата периода превышает конечную." );
			}

			var api = new ExportClient( Client );
			// Splits the combined dataType flags into single values and drops None. For example,
			// Hour | Day becomes [Hour, Day].
			var parameters = new ExportDataRequestParameters
			{
				DataTypes = dataType.DeconstructFlags( x => x != DeviceDataType.None ).ToArray(),
				MeasurePointNumbers = measurePointNumbers
			};
			var result = await api.ExportDataAsync( startDate, endDate, parameters ).ConfigureAwait( false );

			// The server sends gzip-compressed bytes. The caller gets the decompressed content.
			return UncompressData( result.FileData );

		}

		/// <summary>
		/// Выполняет экспорт всех данных, доступных в базе данных всем точкам учета.
		/// </summary>
		/// <param name="measurePointNumbers">Идентификаторы точек учета, данные которых необходимо экспортировать.</param>
		/// <param name="dataType">Типы экспортируемых данных.</param>
		/// <returns>Экспортированные данные в виде ZIP-архива.</returns>
		public async Task<byte[]> ExportAll( int[] measurePointNumbers, DeviceDataType dataType, CancellationToken cancellationToken = default )
		{
			// No period is sent with this request.
			var api = new ExportClient( Client );
			var parameters = new ExportDataRequestParameters
			{
				DataTypes = dataType.DeconstructFlags( x => x != DeviceDataType.None ).ToArray(),
				MeasurePointNumbers = measurePointNumbers
			};
			var result = await api.ExportAllDataAsync( parameters ).ConfigureAwait( false );

			return UncompressData( result.FileData );
		}

		/// <summary>
		/// Passes if at least one of Current, Month, Totals, Hour, Day or Events is set. None, or
		/// only other flags, throws.
		/// </summary>
		private void CheckDataType( DeviceDataType dataType )
		{
			if( (dataType & DeviceDataType.Current) <= 0 &&
				(dataType & DeviceDataType.Month) <= 0 &&
				(dataType & DeviceDataType.Totals) <= 0 &&
				(dataType & DeviceDataType.Hour) <= 0 &&
				(dataType & DeviceDataType.Day) <= 0 &&
				(dataType & DeviceDataType.Events) <= 0 )
			{
				throw new ArgumentException( $"Тип данных должен быть текущий и/или месячный и/или суточный и/или часовой и/или события устройств и/или показания интеграторов.", "DataType" );
			}
		}

		// Распаковка данных, полученных от сервера.
		private static byte[] UncompressData( byte[] data )
		{
			// Throws InvalidDataException if data is not valid gzip.
			using( var memoryStream = new MemoryStream( data ) )
			using( var gzipStream = new GZipStream( memoryStream, CompressionMode.Decompress ) )
			{
				var outputStream = new MemoryStream();
				gzipStream.CopyTo( outputStream );
				outputStream.Flush();
				return outputStream.ToArray();
			}
		}

		#endregion
	}
}
