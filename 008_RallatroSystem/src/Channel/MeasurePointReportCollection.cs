using System;
using System.Collections;
using System.Collections.Generic;
using Rallatro.Reports;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет коллекцию отчетов точки учета в Rallatro.System для прямого доступа по индексу.
	/// </summary>
	public class MeasurePointReportCollection : IList<MeasurePointReport>
	{
		/// <summary>
		/// Invariant: no two entries hold the same Report, compared with ==. Insert and the indexer
		/// setter enforce it.
		/// </summary>
		private readonly List<MeasurePointReport> innerList = new List<MeasurePointReport>();

		private readonly MeasurePoint measurePoint;
		/// <summary>
		/// This flag covers only changes to the list itself: insert, remove, replace and clear.
		/// Changes made inside an item are tracked by that item's own IsModified.
		/// </summary>
		private bool isModified;

		internal MeasurePointReportCollection(MeasurePoint measurePoint)
		{
			this.measurePoint = measurePoint ?? throw new ArgumentNullException("measurePoint");
		}

		internal MeasurePointReportCollection(MeasurePoint measurePoint, MeasurePointReport[] reports)
			: this(measurePoint)
		{
			if (reports == null) {
				throw new ArgumentNullException("reports");
			}

			// The reports are taken as given, without the server and duplicate checks that Insert
			// applies. isModified is not set, so the collection starts unmodified.
			innerList.AddRange(reports);
		}

		/// <summary>
		/// Возвращает набор связей стандартных отчетов с шаблонами отчетов по типу системы.
		/// </summary>
		/// <param name="systemType">Тип системы.</param>
		/// <returns>Набор связей стандартных отчетов с шаблонами отчетов.</returns>
		public static Dictionary<SystemReport, SystemReportTemplate> GetDefaultBinding(SystemType systemType)
		{
			// A new dictionary is built on each call, so callers may change it freely. Only the
			// ParamsReport binding depends on systemType. Unsupported system types throw
			// ArgumentOutOfRangeException.
			return new Dictionary<SystemReport, SystemReportTemplate> {
				{SystemReport.DayReport, SystemReportTemplate.PowerMetrology},
				{SystemReport.PeakNightReport, SystemReportTemplate.EnergyCoefficients},
				{SystemReport.AverageNormReport, SystemReportTemplate.RoomAverageNorm},
				{SystemReport.PeakDayReport, SystemReportTemplate.EnergyMetrology},
				{SystemReport.NightReport, SystemReportTemplate.EnergyMetrologyDay},
				{SystemReport.HoursReport, SystemReportTemplate.PowerMetrologyDay},
				{SystemReport.PeakHalfHourReport, SystemReportTemplate.EnergyMetrologyDayGraduated},
				{SystemReport.PeakHoursReport, SystemReportTemplate.PowerMetrologyDayGraduated},
				{SystemReport.ParamsReport, GetParameterSheetTemplateBySystemType(systemType)}
			};
		}

		private static SystemReportTemplate GetParameterSheetTemplateBySystemType(SystemType systemType)
		{
			// Only the five listed values are accepted, and Heat | HotWater is a case of its own.
			// HotWater alone, or any other combination such as Heat | ColdWater, throws.
			switch (systemType) {
				case SystemType.Heat:
					return SystemReportTemplate.ParameterSheetTcs;
				case SystemType.Heat | SystemType.HotWater:
					return SystemReportTemplate.ParameterSheetTosGvs;
				case SystemType.ColdWater:
					return SystemReportTemplate.ParameterSheetCws;
				case SystemType.Electricity:
					return SystemReportTemplate.ParameterSheetEs;
				case SystemType.Gas:
					return SystemReportTemplate.ParameterSheetGas;
				default:
					throw new ArgumentOutOfRangeException("systemType");
			}
		}

		/// <summary>
		/// Возвращает значение, указывающее, была ли коллекция изменена.
		/// </summary>
		/// <value>
		/// <c>true</c>, если коллекция изменена; в противном случае <c>false</c>.
		/// </value>
		public bool IsModified {
			get {
				if (isModified) {
					return true;
				}

				// The collection counts as modified when any item changed, even if the list itself
				// did not.
				foreach (var report in innerList) {
					if (report.IsModified) {
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Возвращает количество элементов в <see cref="Rallatro.Core.MeasurePointReportCollection"/>.
		/// </summary>
		/// <value>Количество элементов коллекции.</value>
		public int Count {
			get { return innerList.Count; }
		}

		/// <summary>
		/// Возвращает значение, указывающее, доступна ли коллекция только для чтения.
		/// </summary>
		/// <value>Всегда <c>false</c>.</value>
		public bool IsReadOnly {
			get { return false; }
		}

		/// <summary>
		/// Добавляет отчет точки учета в <see cref="Rallatro.Core.MeasurePointReportCollection"/>.
		/// </summary>
		/// <param name="item">Добавляемый в конец коллекции объект <see cref="Rallatro.Core.MeasurePointReport"/>. Значение не может быть равным <see langword="null"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="item"/> - это <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentException"><paramref name="item"/> объект уже принадлежит коллекции или <see cref="Rallatro.Core.MeasurePointReport.Report"/> принадлежит другому серверу.</exception>
		public void Add(MeasurePointReport item)
		{
			if (item == null) {
				throw new ArgumentNullException("item");
			}

			// Goes through Insert at index Count, so Add and Insert share the same server and
			// duplicate checks.
			Insert(innerList.Count, item);
		}

		/// <summary>
		/// Вставляет отчет точки учета в <see cref="Rallatro.Core.MeasurePointReportCollection"/> в указанном индексе.
		/// </summary>
		/// <param name="index">Отсчитываемый от нуля индекс, в который следует вставить объект <paramref name="item"/>.</param>
		/// <param name="item">Добавляемый объект <see cref="Rallatro.Core.MeasurePointReport"/>. Значение не может быть равным <see langword="null"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="item"/> - это <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentException"><paramref name="item"/> объект уже принадлежит коллекции или <see cref="Rallatro.Core.MeasurePointReport.Report"/> принадлежит другому серверу.</exception>
		public void Insert(int index, MeasurePointReport item)
		{
			if (item == null) {
				throw new ArgumentNullException("item");
			}

			// item.Report is never null, because MeasurePointReport rejects null in both its
			// constructor and its setter.
			if (!item.Report.BelongsTo(measurePoint.Server)) {
				throw new ArgumentException("Отчет принадлежит другому серверу.", "item.Report");
			}

			// Duplicates are detected by Report, not by wrapper, so a different MeasurePointReport
			// around an already listed Report is rejected.
			if (FindByReport(item.Report) != -1) {
				throw new ArgumentException("Такой отчет уже существует в коллекции.", "item.Report");
			}

			// An out-of-range index throws only here, after validation, and the list and flag stay
			// unchanged.
			innerList.Insert(index, item);
			isModified = true;
		}

		/// <summary>
		/// Удаляет указанный объект <see cref="Rallatro.Core.MeasurePointReport"/> из <see cref="Rallatro.Core.MeasurePointReportCollection"/>.
		/// </summary>
		/// <param name="item">Объект <see cref="Rallatro.Core.MeasurePointReport"/>, который необходимо удалить из <see cref="Rallatro.Core.MeasurePointReportCollection"/>.</param>
		/// <returns><c>true</c> если <paramref name="item"/> успешно удален из <see cref="Rallatro.Core.MeasurePointReportCollection"/>; в противном случае <c>false</c>.</returns>
		public bool Remove(MeasurePointReport item)
		{
			// MeasurePointReport does not override Equals, so only the same wrapper instance is
			// found. isModified changes only when something was actually removed.
			if (innerList.Remove(item)) {
				isModified = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Удаляет объект <see cref="Rallatro.Core.MeasurePointReport"/> указанном индексе <see cref="Rallatro.Core.MeasurePointReportCollection"/>.
		/// </summary>
		/// <param name="index">Отсчитываемый от нуля индекс <see cref="Rallatro.Core.MeasurePointReport"/>, который необходимо удалить.</param>
		public void RemoveAt(int index)
		{
			// An invalid index throws from List before the flag is set.
			innerList.RemoveAt(index);
			isModified = true;
		}

		/// <summary>
		/// Удаляет все объекты <see cref="Rallatro.Core.MeasurePointReport"/> из <see cref="Rallatro.Core.MeasurePointReportCollection"/>.
		/// </summary>
		public void Clear()
		{
			// Clearing an empty collection does not mark it modified.
			if (innerList.Count != 0) {
				innerList.Clear();
				isModified = true;
			}
		}

		/// <summary>
		/// Возвращает или задает объект <see cref="Rallatro.Core.MeasurePointReport"/>, расположенный с указанном индексом.
		/// </summary>
		/// <param name="index">Отсчитываемый от нуля индекс объекта <see cref="Rallatro.Core.MeasurePointReport"/>, который необходимо получить или задать.</param>
		/// <exception cref="System.ArgumentNullException">Свойство <see langword="set"/>, а задаваемое значение это <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentException">Свойство <see langword="set"/>, а <see cref="Rallatro.Core.MeasurePointReport.Report"/> принадлежит другому серверу.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> находится вне диапазона допустимых индексов для этой <see cref="Rallatro.Core.MeasurePointReport"/>.</exception>
		public MeasurePointReport this[int index] {
			get { return innerList[index]; }
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}

				if (!value.Report.BelongsTo(measurePoint.Server)) {
					throw new ArgumentException("Отчет принадлежит другому серверу.", "value.Report");
				}

				var foundIndex = FindByReport(value.Report);
				// Assigning a new wrapper for the same Report to the slot that already holds it is
				// allowed. A match at any other index is a duplicate.
				if (foundIndex >= 0 && foundIndex != index) {
					throw new ArgumentException("Такой отчет уже существует в коллекции.", "value.Report");
				}

				innerList[index] = value;
				isModified = true;
			}
		}

		/// <summary>
		/// Linear search by Report, used for the uniqueness rule. IndexOf and Contains instead
		/// compare wrappers.
		/// </summary>
		private int FindByReport(Report report)
		{
			for (int i = 0; i < innerList.Count; i++) {
				if (innerList[i].Report == report) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Определяет индекс первого вхождения указанного значения.
		/// </summary>
		/// <param name="item">Объект, индекс первого вхождения которого требуется определить в <see cref="Rallatro.Core.MeasurePointReportCollection"/>. Значение может быть равным <see langword="null"/>.</param>
		/// <returns>Новое значение <see cref="int"/>.</returns>
		public int IndexOf(MeasurePointReport item)
		{
			return innerList.IndexOf(item);
		}

		/// <summary>
		/// Определяет, содержится ли указанное значение в <see cref="Rallatro.Core.MeasurePointReportCollection"/>.
		/// </summary>
		/// <param name="item">Объект, который требуется найти в <see cref="Rallatro.Core.MeasurePointReportCollection"/>. Значение может быть равным <see langword="null"/>.</param>
		/// <returns>Новое значение <see cref="bool"/>.</returns>
		public bool Contains(MeasurePointReport item)
		{
			return innerList.Contains(item);
		}

		/// <summary>
		/// Копирует содержимое <see cref="Rallatro.Core.MeasurePointReportCollection"/> в составе <see cref="System.Array"/>, начиная с указанного индекса массива.
		/// </summary>
		/// <param name="array">Одномерный массив <see cref="System.Array"/> с индексами, начинающимися с нуля, в который копируются элементы из <see cref="Rallatro.Core.MeasurePointReportCollection"/>. Массив должен иметь нулевое значение нижней границы.</param>
		/// <param name="arrayIndex">Индекс <paramref name="array"/> в котором производится копирование.</param> 
		public void CopyTo(MeasurePointReport[] array, int arrayIndex)
		{
			innerList.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Возвращает перечислитель, который осуществляет перебор элементов в <see cref="Rallatro.Core.MeasurePointReportCollection"/>.
		/// </summary>
		/// <returns><see cref="System.Collections.Generic.IEnumerator{T}"/> структура, которая может использоваться для чтения всех элементов в <see cref="Rallatro.Core.MeasurePointReportCollection"/>.</returns>
		public IEnumerator<MeasurePointReport> GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		/// <summary>
		/// Clears the flags of the current items and of the list. Items already removed keep their
		/// own flags.
		/// </summary>
		internal void SetUnmodified()
		{
			foreach (var report in innerList) {
				report.SetUnmodified();
			}
			isModified = false;
		}
	}
}
