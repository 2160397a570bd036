// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart and PrintingManager
// (System.Windows.Forms.DataVisualization.dll): draws its titles, its visible chart areas (stacked top to bottom)
// with their line, spline, column and pie series, strip lines and axis titles, and a legend; prints the same picture.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace System.Windows.Forms.DataVisualization.Charting
{
	public class Chart : Control, ISupportInitialize
	{
		private ChartAreaCollection _ChartAreas = new ChartAreaCollection();
		private SeriesCollection _Series = new SeriesCollection();
		private LegendCollection _Legends = new LegendCollection();
		private TitleCollection _Titles = new TitleCollection();
		private PrintingManager _Printing;
		private DataManipulator _DataManipulator;

		public Chart()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			_Printing = new PrintingManager(this);
			_DataManipulator = new DataManipulator(this);
		}

		public ChartAreaCollection ChartAreas { get { return _ChartAreas; } }
		public SeriesCollection Series { get { return _Series; } }
		public LegendCollection Legends { get { return _Legends; } }
		public TitleCollection Titles { get { return _Titles; } }
		public PrintingManager Printing { get { return _Printing; } }
		public DataManipulator DataManipulator { get { return _DataManipulator; } }
		public Color BorderColor { get; set; }
		public int BorderlineWidth { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			DrawChart(e.Graphics, ClientRectangle);
		}

		internal void DrawChart(Graphics g, Rectangle bounds)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			using (SolidBrush back = new SolidBrush(BackColor))
				g.FillRectangle(back, bounds);

			Rectangle rest = bounds;
			foreach (Title title in _Titles)
			{
				Font font = title.Font ?? Font;
				int height = (int)g.MeasureString(title.Text, font, rest.Width).Height + 4;
				// Left and Right docking are laid out as Top here, since only Bottom is told
				// apart; the real chart docks such titles at the side.
				Rectangle box = title.Docking == Docking.Bottom ? new Rectangle(rest.Left, rest.Bottom - height, rest.Width, height) : new Rectangle(rest.Left, rest.Top, rest.Width, height);
				using (SolidBrush brush = new SolidBrush(title.ForeColor))
				using (StringFormat format = new StringFormat())
				{
					format.Alignment = StringAlignment.Center;
					g.DrawString(title.Text, font, brush, box, format);
				}
				if (title.Docking == Docking.Bottom)
					rest.Height -= height;
				else
				{
					rest.Y += height;
					rest.Height -= height;
				}
			}

			List<string> legendItems = new List<string>();
			List<Color> legendColors = new List<Color>();
			foreach (Series series in _Series)
			{
				if (series.ChartType == SeriesChartType.Pie)
				{
					for (int i = 0; i < series.Points.Count; i++)
					{
						DataPoint point = series.Points[i];
						legendItems.Add(point.LegendText.Length > 0 ? point.LegendText : point.AxisLabel);
						legendColors.Add(PointColor(series, i));
					}
				}
				else
				{
					legendItems.Add(series.LegendText.Length > 0 ? series.LegendText : series.Name);
					legendColors.Add(series.Color);
				}
			}
			// Only the first legend is drawn, and every series goes into it, because Series.Legend
			// is not read; the real chart places each series in the legend it names.
			if (_Legends.Count > 0 && legendItems.Count > 0)
				rest = PaintLegend(g, rest, _Legends[0], legendItems, legendColors);

			List<ChartArea> areas = new List<ChartArea>();
			foreach (ChartArea area in _ChartAreas)
				if (area.Visible)
					areas.Add(area);
			for (int i = 0; i < areas.Count; i++)
			{
				Rectangle box = new Rectangle(rest.Left + 4, rest.Top + i * rest.Height / areas.Count + 4, rest.Width - 8, rest.Height / areas.Count - 8);
				if (box.Width > 20 && box.Height > 20)
					PaintArea(g, box, areas[i]);
			}
		}

		private Rectangle PaintLegend(Graphics g, Rectangle rest, Legend legend, List<string> items, List<Color> colors)
		{
			Font font = legend.Font ?? Font;
			int line = font.Height + 2;
			int width = 0;
			foreach (string item in items)
				width = Math.Max(width, (int)g.MeasureString(item, font).Width + 20);
			Rectangle box;
			if (legend.Docking == Docking.Bottom || legend.Docking == Docking.Top)
			{
				int height = Math.Min(items.Count * line, rest.Height / 3);
				box = new Rectangle(rest.Left, legend.Docking == Docking.Bottom ? rest.Bottom - height : rest.Top, rest.Width, height);
				rest.Height -= height;
				if (legend.Docking == Docking.Top)
					rest.Y += height;
			}
			else
			{
				width = Math.Min(width, rest.Width / 3);
				box = new Rectangle(legend.Docking == Docking.Left ? rest.Left : rest.Right - width, rest.Top, width, rest.Height);
				rest.Width -= width;
				if (legend.Docking == Docking.Left)
					rest.X += width;
			}
			for (int i = 0; i < items.Count && (i + 1) * line <= box.Height; i++)
			{
				int y = box.Top + i * line;
				using (SolidBrush brush = new SolidBrush(colors[i]))
					g.FillRectangle(brush, box.Left + 2, y + 3, 12, line - 6);
				g.DrawString(items[i], font, Brushes.Black, box.Left + 18, y);
			}
			return rest;
		}

		private Color PointColor(Series series, int index)
		{
			Color color = series.Points[index].Color;
			if (!color.IsEmpty)
				return color;
			Color[] palette = { Color.SteelBlue, Color.ForestGreen, Color.Goldenrod, Color.IndianRed, Color.MediumPurple, Color.Teal, Color.Sienna, Color.SlateGray };
			return palette[index % palette.Length];
		}

		private void PaintArea(Graphics g, Rectangle box, ChartArea area)
		{
			// Any BackGradientStyle other than None gives a top-to-bottom gradient here, where the
			// real chart follows the chosen style (LeftRight runs across, Center spreads from the
			// middle).
			using (Brush back = area.BackGradientStyle == GradientStyle.None || area.BackSecondaryColor.IsEmpty
				? (Brush)new SolidBrush(area.BackColor)
				: new LinearGradientBrush(box, area.BackColor, area.BackSecondaryColor, LinearGradientMode.Vertical))
				g.FillRectangle(back, box);

			List<Series> series = new List<Series>();
			foreach (Series item in _Series)
				if (item.ChartArea == area.Name || (string.IsNullOrEmpty(item.ChartArea) && _ChartAreas.IndexOf(area) == 0))
					series.Add(item);

			foreach (Series item in series)
				if (item.ChartType == SeriesChartType.Pie)
				{
					PaintPie(g, box, item);
					return;
				}

			Font labelFont = area.AxisX.LabelStyle.Font ?? Font;
			Rectangle plot = new Rectangle(box.Left + 60, box.Top + 6, box.Width - 70, box.Height - 6 - 2 * labelFont.Height - 6);
			if (!string.IsNullOrEmpty(area.AxisX.Title))
				plot.Height -= (area.AxisX.TitleFont ?? Font).Height;
			if (plot.Width < 10 || plot.Height < 10)
				return;

			double minX = double.MaxValue, maxX = double.MinValue, minY = 0, maxY = 0;
			foreach (Series item in series)
				foreach (DataPoint point in item.Points)
				{
					minX = Math.Min(minX, point.XValue);
					maxX = Math.Max(maxX, point.XValue);
					minY = Math.Min(minY, point.YValues[0]);
					maxY = Math.Max(maxY, point.YValues[0]);
				}
			foreach (StripLine strip in area.AxisY.StripLines)
			{
				minY = Math.Min(minY, strip.IntervalOffset);
				maxY = Math.Max(maxY, strip.IntervalOffset + strip.StripWidth);
			}
			if (minX > maxX)
			{
				minX = 0;
				maxX = 1;
			}
			if (maxX == minX)
			{
				minX -= 1;
				maxX += 1;
			}
			if (maxY == minY)
				maxY = minY + 1;
			// Bar series are drawn here as vertical columns beside the Column series, where the
			// real chart draws bars horizontally.
			bool columns = series.Exists(delegate(Series s) { return s.ChartType == SeriesChartType.Column || s.ChartType == SeriesChartType.Bar; });
			double padX = columns ? 0.5 : 0;

			Func<double, float> px = delegate(double x) { return (float)(plot.Left + (x - minX + padX) / (maxX - minX + 2 * padX) * plot.Width); };
			Func<double, float> py = delegate(double y) { return (float)(plot.Bottom - (y - minY) / (maxY - minY) * plot.Height); };

			foreach (StripLine strip in area.AxisY.StripLines)
			{
				float top = py(strip.IntervalOffset + strip.StripWidth), bottom = py(strip.IntervalOffset);
				// Strips are filled at alpha 96 whatever the alpha of BackColor, and BorderColor
				// is never drawn; BorderWidth serves only as the least height. The real chart
				// draws the strip's own colours and its border.
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(96, strip.BackColor)))
					g.FillRectangle(brush, plot.Left, top, plot.Width, Math.Max(bottom - top, strip.BorderWidth));
				if (!string.IsNullOrEmpty(strip.Text))
					g.DrawString(strip.Text, strip.Font ?? Font, Brushes.Black, plot.Left + 2, top - (strip.Font ?? Font).Height);
			}

			using (Pen grid = new Pen(Color.FromArgb(64, Color.Black)))
			using (StringFormat right = new StringFormat())
			{
				right.Alignment = StringAlignment.Far;
				Font yFont = area.AxisY.LabelStyle.Font ?? Font;
				// The Y axis always gets five labelled grid lines at quarters of its range, not
				// the rounded intervals the real chart picks.
				for (int i = 0; i <= 4; i++)
				{
					double y = minY + (maxY - minY) * i / 4;
					g.DrawLine(grid, plot.Left, py(y), plot.Right, py(y));
					g.DrawString(y.ToString(area.AxisY.LabelStyle.Format ?? string.Empty), yFont, Brushes.Black, new RectangleF(box.Left, py(y) - yFont.Height / 2, 56, yFont.Height), right);
				}
			}
			g.DrawRectangle(Pens.Gray, plot);

			int columnCount = 0, columnIndex = 0;
			foreach (Series item in series)
				if (item.ChartType == SeriesChartType.Column || item.ChartType == SeriesChartType.Bar)
					columnCount++;
			Dictionary<double, string> labels = new Dictionary<double, string>();
			foreach (Series item in series)
			{
				List<PointF> points = new List<PointF>();
				for (int i = 0; i < item.Points.Count; i++)
				{
					DataPoint point = item.Points[i];
					PointF at = new PointF(px(point.XValue), py(point.YValues[0]));
					points.Add(at);
					if (!labels.ContainsKey(point.XValue))
						labels[point.XValue] = point.AxisLabel.Length > 0 ? point.AxisLabel : XLabel(item, point.XValue, area.AxisX.LabelStyle.Format);
					if (item.ChartType == SeriesChartType.Column || item.ChartType == SeriesChartType.Bar)
					{
						float slot = (float)(plot.Width / (maxX - minX + 1)) * 0.8f;
						float width = Math.Max(2, slot / columnCount);
						float left = at.X - slot / 2 + columnIndex * width;
						float zero = py(0);
						using (SolidBrush brush = new SolidBrush(item.Color.IsEmpty ? PointColor(item, i) : item.Color))
							g.FillRectangle(brush, left, Math.Min(at.Y, zero), width, Math.Abs(zero - at.Y));
					}
				}
				if (item.ChartType == SeriesChartType.Column || item.ChartType == SeriesChartType.Bar)
				{
					columnIndex++;
					continue;
				}
				// A line series without a Color is drawn black here (columns fall back to the
				// per-point palette instead), whereas the real chart gives each such series the
				// next colour of its palette.
				using (Pen pen = new Pen(item.Color.IsEmpty ? Color.Black : item.Color, Math.Max(1, item.BorderWidth)))
				{
					if (points.Count > 1 && item.ChartType == SeriesChartType.Spline)
						g.DrawCurve(pen, points.ToArray());
					else if (points.Count > 1 && item.ChartType != SeriesChartType.Point)
						g.DrawLines(pen, points.ToArray());
				}
				if (item.MarkerStyle != MarkerStyle.None)
					using (SolidBrush marker = new SolidBrush(item.MarkerColor.IsEmpty ? item.Color : item.MarkerColor))
						foreach (PointF at in points)
						{
							// Every marker style is drawn as a filled circle at least 4 pixels
							// wide, unlike the real chart's squares, diamonds, triangles, crosses
							// and stars.
							float size = Math.Max(4, item.MarkerSize);
							g.FillEllipse(marker, at.X - size / 2, at.Y - size / 2, size, size);
						}
			}

			Font xFont = area.AxisX.LabelStyle.Font ?? Font;
			foreach (KeyValuePair<double, string> label in labels)
				g.DrawString(label.Value, xFont, Brushes.Black, px(label.Key) - g.MeasureString(label.Value, xFont).Width / 2, plot.Bottom + 2);
			if (!string.IsNullOrEmpty(area.AxisX.Title))
				using (StringFormat center = new StringFormat())
				{
					center.Alignment = StringAlignment.Center;
					Font titleFont = area.AxisX.TitleFont ?? Font;
					g.DrawString(area.AxisX.Title.Trim(), titleFont, Brushes.Black, new RectangleF(plot.Left, plot.Bottom + 4 + xFont.Height, plot.Width, titleFont.Height + 2), center);
				}
		}

		private static string XLabel(Series series, double x, string format)
		{
			if (series.XValueType == ChartValueType.Date || series.XValueType == ChartValueType.DateTime)
				return DateTime.FromOADate(x).ToString(string.IsNullOrEmpty(format) ? "d" : format);
			return x.ToString();
		}

		private void PaintPie(Graphics g, Rectangle box, Series series)
		{
			double total = 0;
			foreach (DataPoint point in series.Points)
				total += Math.Abs(point.YValues[0]);
			int size = Math.Min(box.Width, box.Height) - 20;
			if (total == 0 || size < 10)
				return;
			Rectangle pie = new Rectangle(box.Left + (box.Width - size) / 2, box.Top + (box.Height - size) / 2, size, size);
			float start = -90;
			for (int i = 0; i < series.Points.Count; i++)
			{
				float sweep = (float)(Math.Abs(series.Points[i].YValues[0]) / total * 360);
				using (SolidBrush brush = new SolidBrush(PointColor(series, i)))
					g.FillPie(brush, pie, start, sweep);
				g.DrawPie(Pens.White, pie, start, sweep);
				start += sweep;
			}
		}
	}

	public class PrintingManager
	{
		private readonly Chart _Chart;
		private readonly PrintDocument _PrintDocument = new PrintDocument();

		internal PrintingManager(Chart chart)
		{
			_Chart = chart;
			_PrintDocument.PrintPage += new PrintPageEventHandler(this.PrintDocument_PrintPage);
		}

		public PrintDocument PrintDocument { get { return _PrintDocument; } }

		public void PrintPreview()
		{
			using (PrintPreviewDialog dialog = new PrintPreviewDialog())
			{
				dialog.Document = _PrintDocument;
				// Mono's preview has nothing behind its Print button (the first of its tool bar): it prints here
				foreach (Control control in dialog.Controls)
				{
					if (control is ToolBar)
						((ToolBar)control).ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e)
						{
							if (e.Button == ((ToolBar)sender).Buttons[0])
								Print(true);
						};
				}
				dialog.ShowDialog(_Chart.FindForm());
			}
		}

		public void Print(bool showPrintDialog)
		{
			if (showPrintDialog)
			{
				using (PrintDialog dialog = new PrintDialog())
				{
					dialog.Document = _PrintDocument;
					if (dialog.ShowDialog(_Chart.FindForm()) != DialogResult.OK)
						return;
				}
			}
			// a preview leaves its own controller on the document
			_PrintDocument.PrintController = new StandardPrintController();
			_PrintDocument.Print();
		}

		private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			_Chart.DrawChart(e.Graphics, e.MarginBounds);
			e.HasMorePages = false;
		}
	}
}
