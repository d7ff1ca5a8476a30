/*
 * Holds one piece of node equipment bound to a server: an EquipmentModel, a serial number and
 * optional calibration dates. It also carries counter readings to and from that server. Changing
 * the model or the serial number sets an internal modified flag, which stays set until
 * SetUnmodified clears it. Counter equipment can fetch the start and end totals for a reporting
 * month and submit manually entered totals. Both are synchronous requests that carry the
 * equipment's Id.
 */
using System;
using Rallatro.Common;
using Rallatro.Administration;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Serialization;
using CounterReportingMonthTotals = Rallatro.Data.CounterReportingMonthTotals;

namespace Rallatro.Core {
	public class NodeEquipment : ServerUniqueObject {
		/// <summary>
		/// Определяет максимально допустимую длину серийного номера.
		/// </summary>
		public static readonly int MaxSerialNumberLength = 20;

		private EquipmentModel model;
		private string serialNumber;
		private DateTime? lastCalibrationDate;
		private DateTime? scheduledCalibrationDate;

		public EquipmentModel Model {
			get { return this.model; }

			// Every setter here first calls EnsureNotDeleted; this one then requires a non-null
			// model belonging to the same server, and only a successful assignment marks the
			// object modified.
			set {
				EnsureNotDeleted();

				if (value == null)
					throw new ArgumentNullException("value");
				if (!value.BelongsTo(this.Server))
					throw new ArgumentException("Эта модель оборудования принадлежит другому серверу.", "value");

				this.model = value;
				this.SetModified();
			}
		}

		public string SerialNumber {
			get { return this.serialNumber; }

			// Accepts 1 to MaxSerialNumberLength characters, so with the limit of 20 a
			// 21-character value throws and leaves the stored number unchanged.
			set {
				EnsureNotDeleted();

				if (value == null)
					throw new ArgumentNullException("value");
				if (value.Length == 0)
					throw new ArgumentException("Серийный номер не может быть пустым.", "value");
				if (value.Length > NodeEquipment.MaxSerialNumberLength)
					throw new ArgumentException(string.Format("Длина серийного номера не может превышать {0} символов.", NodeEquipment.MaxSerialNumberLength), "value");

				this.serialNumber = value;
				this.SetModified();
			}
		}

		public DateTime? LastCalibrationDate {
			get { return this.lastCalibrationDate; }
			set {
				EnsureNotDeleted();

				this.lastCalibrationDate = value;
			}
		}

		public DateTime? ScheduledCalibrationDate {
			get { return this.scheduledCalibrationDate; }
			set {
				EnsureNotDeleted();

				this.scheduledCalibrationDate = value;
			}
		}

		/// <summary>
		/// Requires a non-null, non-empty serial number and a model from the same server; both
		/// calibration dates may be null.
		/// </summary>
		internal NodeEquipment(int id, EquipmentModel model, string serialNumber, DateTime? lastCalibrationDate, DateTime? scheduledCalibrationDate, RallatroServer server)
			: base(id, server) {
			if (model == null)
				throw new ArgumentNullException("model");
			if (serialNumber == null)
				throw new ArgumentNullException("serialNumber");
			if (serialNumber.Length == 0)
				throw new ArgumentException("Серийный номер не может быть пустым.", "serialNumber");
			if (!model.BelongsTo(server))
				throw new ArgumentException("Модель оборудования не относится к указанному серверу.", "model");

			this.model = model;
			this.serialNumber = serialNumber;
			this.lastCalibrationDate = lastCalibrationDate;
			this.scheduledCalibrationDate = scheduledCalibrationDate;
		}

		/// <summary>
		/// Formats as the model title, a space, '#' and the serial number, so title "A" with serial
		/// "17" gives "A #17".
		/// </summary>
		public override string ToString() {
			return string.Format("{0} #{1}", this.model.Title, this.serialNumber);
		}

		internal bool IsModified { get; private set; }

		private void SetModified() {
			this.IsModified = true;
		}

		internal void SetUnmodified() {
			this.IsModified = false;
		}

		/// <summary>
		/// Only counter equipment may be queried; year and month go to the server unchecked, and
		/// each of the start and end totals is converted only when the response includes it,
		/// otherwise left unassigned on the result.
		/// </summary>
		public CounterReportingMonthTotals GetTotalsForReportingMonth(int year, int month) {
			if (this.Model.Type != EquipmentType.Counter)
				throw new RallatroException("Показания могут быть получены только для счетчика.");

			GetCounterDataRequestParameters requestParams = new GetCounterDataRequestParameters();
			requestParams.Id = this.Id;
			requestParams.Year = year;
			requestParams.Month = month;
			PropertyBag responseParams = this.Server.ExecuteRequest(20285, SerializationHelper.ToPropertyBag(requestParams));
			var specificResponseParams = (GetCounterDataResponseParameters)SerializationHelper.FromPropertyBag(responseParams);

			var result = new CounterReportingMonthTotals();
			if (specificResponseParams.StartTotals != null)
				result.StartTotals = ConvertToCounterTotalsRecord(specificResponseParams.StartTotals);
			if (specificResponseParams.EndTotals != null)
				result.EndTotals = ConvertToCounterTotalsRecord(specificResponseParams.EndTotals);
			return result;
		}

		/// <summary>
		/// Single-value form: SetTotals(125.5) sends Value1 = 125.5 and Value2 = 0.
		/// </summary>
		public void SetTotals(double value) {
			this.SetTotalsInternal(value, 0);
		}

		public void SetTotals(double value1, double value2) {
			this.SetTotalsInternal(value1, value2);
		}

		/// <summary>
		/// Checks run in order: equipment type, then the manual-input permission, then non-negative
		/// values, so a non-counter fails on type even when the values are negative and the
		/// permission is missing.
		/// </summary>
		private void SetTotalsInternal(double value1, double value2) {
			if (this.Model.Type != EquipmentType.Counter)
				throw new RallatroException("Показания могут быть введены только для счетчика.");
			if (!this.Server.IsPermissionGranted(AccessRight.ManualInputCounterTotals))
				throw new PermissionDeniedException("Ручной ввод показаний запрещен для текущего пользователя.");
			if (value1 < 0)
				throw new ArgumentOutOfRangeException("value1", "Показание счетчика не может быть отрицательным.");
			if (value2 < 0)
				throw new ArgumentOutOfRangeException("value2", "Показание счетчика не может быть отрицательным.");

			SetCounterTotalsInputRequestParameters requestParams = new SetCounterTotalsInputRequestParameters();
			requestParams.Id = this.Id;
			requestParams.Value1 = value1;
			requestParams.Value2 = value2;
			PropertyBag responseParams = this.Server.ExecuteRequest(20295, SerializationHelper.ToPropertyBag(requestParams));

			// A Message entry in the response bag is treated as a rejection and raised as a
			// RallatroException with that text; a bag without it means the input was accepted.
			if (responseParams.Contains("Message"))
				throw new RallatroException((string)responseParams["Message"]);
		}

		/// <summary>
		/// Copies the date, both values and the trust flag from the transport record into a new
		/// CounterTotalsRecord.
		/// </summary>
		private static CounterTotalsRecord ConvertToCounterTotalsRecord(CounterTotalsRecordObject record) {
			CounterTotalsRecord result = new CounterTotalsRecord(record.Date);
			result.Date = record.Date;
			result.Value1 = record.Value1;
			result.Value2 = record.Value2;
			result.IsTrustedValue = record.IsTrustedValue;
			return result;
		}
	}
}
