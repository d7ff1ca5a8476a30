// Замена диаграмм System.Windows.Forms.DataVisualization для Mono, где Chart не реализован
// (BeginInit, ChartAreas.Add, Series.Add, Points.AddXY бросают NotImplementedException).
// Только члены, которые вызывает ModemTune (007): линия и гистограмма, заголовки, легенда, подписи точек.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
	public enum SeriesChartType { Column, Line }

	public enum ChartValueType { Auto, Single, String, Time }

	public enum Docking { Top, Right, Bottom, Left }

	/// <summary> Диаграмма: области, ряды, заголовки, легенды; рисует первую область и ее ряды. </summary>
	public class Chart : Control, ISupportInitialize
	{
		public Chart()
		{
			ChartAreas = new ChartAreaCollection();
			Series = new SeriesCollection(this);
			Titles = new TitleCollection();
			Legends = new LegendCollection();
			DoubleBuffered = true;
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public ChartAreaCollection ChartAreas { get; }
		public SeriesCollection Series { get; }
		public TitleCollection Titles { get; }
		public LegendCollection Legends { get; }
		public Color BorderlineColor { get; set; }

		public void BeginInit() { }
		public void EndInit() { Invalidate(); }

		/// <summary>
		/// Only ChartAreas[0] is laid out, and no gridlines are ever drawn, whatever
		/// MajorGrid.Enabled says. The library Chart draws every chart area and shows major
		/// gridlines by default.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			float top = 2;
			using (var titleFont = new Font(Font.FontFamily, 9f, FontStyle.Bold))
				foreach (Title title in Titles)
				{
					SizeF size = g.MeasureString(title.Text, titleFont);
					g.DrawString(title.Text, titleFont, Brushes.Black, (Width - size.Width) / 2, top);
					top += size.Height;
				}
			// Legends show only their CustomItems, in one centred row under the titles, with
			// Docking and Alignment ignored. The library legend also lists each series whose
			// IsVisibleInLegend is true and places itself by Docking, which defaults to the right
			// side.
			foreach (Legend legend in Legends)
			{
				float x = 0, width = legend.CustomItems.Sum(i => 20 + g.MeasureString(i.Name, Font).Width);
				x = (Width - width) / 2;
				foreach (LegendItem item in legend.CustomItems)
				{
					using (var brush = new SolidBrush(item.Color))
						g.FillRectangle(brush, x, top + 3, 12, 9);
					g.DrawString(item.Name, Font, Brushes.Black, x + 14, top);
					x += 20 + g.MeasureString(item.Name, Font).Width;
				}
				top += Font.Height + 2;
			}
			if (ChartAreas.Count == 0)
				return;

			ChartArea area = ChartAreas[0];
			var plot = new RectangleF(52, top + 4, Width - 62, Height - top - 4 - (string.IsNullOrEmpty(area.AxisX.Title) ? 22 : 36));
			if (plot.Width < 10 || plot.Height < 10)
				return;

			var points = Series.Where(s => s.ChartArea == area.Name || Series.Count == 1).SelectMany(s => s.Points).ToList();
			double min = double.IsNaN(area.AxisY.Minimum) ? Math.Min(0, points.Count == 0 ? 0 : points.Min(p => p.YValues[0])) : area.AxisY.Minimum;
			double max = double.IsNaN(area.AxisY.Maximum) ? (points.Count == 0 ? 100 : points.Max(p => p.YValues[0])) : area.AxisY.Maximum;
			if (max <= min)
				max = min + 1;
			Func<double, float> y = v => plot.Bottom - (float)((Math.Max(min, Math.Min(max, v)) - min) / (max - min)) * plot.Height;

			g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
			g.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
			for (int i = 0; i <= 4; i++)
			{
				double v = min + (max - min) * i / 4;
				string text = v.ToString("0.#", CultureInfo.CurrentCulture);
				SizeF size = g.MeasureString(text, Font);
				g.DrawString(text, Font, Brushes.Black, plot.Left - size.Width - 2, y(v) - size.Height / 2);
			}
			if (!string.IsNullOrEmpty(area.AxisY.Title))
				using (var format = new StringFormat(StringFormatFlags.DirectionVertical))
					g.DrawString(area.AxisY.Title, Font, Brushes.Black, 2, plot.Top, format);
			if (!string.IsNullOrEmpty(area.AxisX.Title))
			{
				SizeF size = g.MeasureString(area.AxisX.Title, Font);
				g.DrawString(area.AxisX.Title, Font, Brushes.Black, plot.Left + (plot.Width - size.Width) / 2, Height - size.Height - 2);
			}

			foreach (Series series in Series)
			{
				if (series.Points.Count == 0)
					continue;
				if (series.ChartType == SeriesChartType.Line)
					DrawLine(g, area, series, plot, y);
				else
					DrawColumns(g, series, plot, y);
			}
		}

		private void DrawLine(Graphics g, ChartArea area, Series series, RectangleF plot, Func<double, float> y)
		{
			double xMin = series.Points.Min(p => p.XValue), xMax = series.Points.Max(p => p.XValue);
			Func<double, float> x = v => xMax > xMin ? plot.Left + (float)((v - xMin) / (xMax - xMin)) * plot.Width : plot.Left + plot.Width / 2;
			var line = series.Points.Select(p => new PointF(x(p.XValue), y(p.YValues[0]))).ToArray();
			using (var pen = new Pen(series.Color, Math.Max(1, series.BorderWidth)))
			{
				if (line.Length > 1)
					g.DrawLines(pen, line);
				foreach (PointF p in line)
					g.DrawEllipse(pen, p.X - 1, p.Y - 1, 2, 2);
			}
			foreach (double v in new[] { xMin, xMax }.Distinct())
			{
				string text = FormatX(area.AxisX.LabelStyle.Format, series.XValueType, v);
				SizeF size = g.MeasureString(text, Font);
				g.DrawString(text, Font, Brushes.Black, Math.Min(x(v) - size.Width / 2, plot.Right - size.Width), plot.Bottom + 2);
			}
		}

		private void DrawColumns(Graphics g, Series series, RectangleF plot, Func<double, float> y)
		{
			float step = plot.Width / series.Points.Count;
			for (int i = 0; i < series.Points.Count; i++)
			{
				DataPoint point = series.Points[i];
				float top = y(point.YValues[0]);
				var bar = new RectangleF(plot.Left + step * i + step * 0.2f, top, step * 0.6f, plot.Bottom - top);
				using (var brush = new SolidBrush(point.Color.IsEmpty ? series.Color : point.Color))
					g.FillRectangle(brush, bar);
				if (point.BorderWidth > 0 && !point.BorderColor.IsEmpty)
					using (var pen = new Pen(point.BorderColor, point.BorderWidth))
						g.DrawRectangle(pen, bar.X, bar.Y, bar.Width, bar.Height);
				string axisLabel = point.AxisLabel ?? "";
				SizeF size = g.MeasureString(axisLabel, Font);
				g.DrawString(axisLabel, Font, Brushes.Black, bar.Left + (bar.Width - size.Width) / 2, plot.Bottom + 2);
				if (!string.IsNullOrEmpty(point.Label))
				{
					Font font = point.Font ?? Font;
					size = g.MeasureString(point.Label, font);
					var box = new RectangleF(bar.Left + (bar.Width - size.Width) / 2, Math.Max(plot.Top, top - size.Height - 1), size.Width, size.Height);
					if (!point.LabelBackColor.IsEmpty)
						using (var back = new SolidBrush(point.LabelBackColor))
							g.FillRectangle(back, box);
					g.DrawString(point.Label, font, Brushes.Black, box.Location);
				}
			}
		}

		private static string FormatX(string format, ChartValueType type, double value)
		{
			if (type == ChartValueType.Time)
			{
				DateTime time = DateTime.FromOADate(value);
				return string.IsNullOrEmpty(format) ? time.ToString("T") : string.Format(format, time);
			}
			return value.ToString(CultureInfo.CurrentCulture);
		}
	}

	/// <summary> Область диаграммы с осями. </summary>
	public class ChartArea
	{
		public string Name { get; set; }
		public Axis AxisX { get; } = new Axis();
		public Axis AxisY { get; } = new Axis();
	}

	/// <summary> Ось: заголовок, пределы (NaN - по данным), сетка, формат подписей. </summary>
	public class Axis
	{
		public string Title { get; set; }
		public double Maximum { get; set; } = double.NaN;
		public double Minimum { get; set; } = double.NaN;
		public Grid MajorGrid { get; } = new Grid();
		public LabelStyle LabelStyle { get; } = new LabelStyle();
	}

	public class Grid
	{
		public bool Enabled { get; set; } = true;
	}

	public class LabelStyle
	{
		public string Format { get; set; }
	}

	/// <summary> Ряд точек. </summary>
	public class Series
	{
		public Series()
		{
			Points = new DataPointCollection(this);
		}

		internal Chart Chart;
		public string Name { get; set; }
		public string ChartArea { get; set; }
		public SeriesChartType ChartType { get; set; }
		/// <summary>
		/// New series start with a fixed blue, whereas in the library Color defaults to Color.Empty
		/// and the chart palette picks the colour.
		/// </summary>
		public Color Color { get; set; } = Color.FromArgb(65, 140, 240);
		public int BorderWidth { get; set; } = 1;
		/// <summary>
		/// XValueMember and YValueMembers are stored but never read, and this Chart has no data
		/// source, so binding adds no points here, unlike the library, which fills Points from
		/// those members on DataBind.
		/// </summary>
		public string XValueMember { get; set; }
		public string YValueMembers { get; set; }
		public ChartValueType XValueType { get; set; }
		public ChartValueType YValueType { get; set; }
		public bool IsVisibleInLegend { get; set; } = true;
		public string Legend { get; set; }
		public DataPointCollection Points { get; }
	}

	/// <summary> Точка ряда. </summary>
	public class DataPoint
	{
		public double XValue { get; set; }
		public double[] YValues { get; set; }
		public string AxisLabel { get; set; }
		public string Label { get; set; }
		public Color Color { get; set; }
		public Color BorderColor { get; set; }
		public int BorderWidth { get; set; }
		public Color LabelBackColor { get; set; }
		public Font Font { get; set; }
	}

	public class DataPointCollection : Collection<DataPoint>
	{
		private readonly Series series;

		internal DataPointCollection(Series series)
		{
			this.series = series;
		}

		/// <summary> Добавляет точку: X - дата, строка (подпись оси) или число. Возвращает индекс точки. </summary>
		public int AddXY(object xValue, params object[] yValue)
		{
			var point = new DataPoint { YValues = yValue.Select(v => Convert.ToDouble(v, CultureInfo.InvariantCulture)).ToArray() };
			if (xValue is DateTime time)
				point.XValue = time.ToOADate();
			else if (xValue is string text)
			{
				point.AxisLabel = text;
				point.XValue = Count + 1;
			}
			else
				point.XValue = Convert.ToDouble(xValue, CultureInfo.InvariantCulture);
			Add(point);
			return Count - 1;
		}

		protected override void InsertItem(int index, DataPoint item)
		{
			base.InsertItem(index, item);
			series.Chart?.Invalidate();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			series.Chart?.Invalidate();
		}
	}

	public class Title
	{
		public string Name { get; set; }
		public string Text { get; set; }
	}

	public class Legend
	{
		public string Name { get; set; }
		public StringAlignment Alignment { get; set; }
		public Docking Docking { get; set; }
		public Collection<LegendItem> CustomItems { get; } = new Collection<LegendItem>();
	}

	public class LegendItem
	{
		public string Name { get; set; }
		public Color Color { get; set; }
		/// <summary>
		/// ToolTip is stored but never shown, unlike the library legend, which shows it when the
		/// pointer rests on the item.
		/// </summary>
		public string ToolTip { get; set; }
	}

	public class ChartAreaCollection : Collection<ChartArea> { }

	public class SeriesCollection : Collection<Series>
	{
		private readonly Chart chart;

		internal SeriesCollection(Chart chart)
		{
			this.chart = chart;
		}

		protected override void InsertItem(int index, Series item)
		{
			item.Chart = chart;
			base.InsertItem(index, item);
		}
	}

	public class TitleCollection : Collection<Title> { }

	public class LegendCollection : Collection<Legend> { }
}
