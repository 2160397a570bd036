// Stand-in for System.Windows.Forms.DataVisualization.Charting (System.Windows.Forms.DataVisualization.dll): the chart
// elements ctlChart (002) builds - areas, axes, series, points, legends, titles, strip lines - holding what Chart draws.

using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
	public enum SeriesChartType { Point, Line, Spline, Column, Bar, Pie }
	public enum ChartValueType { Auto, Double, Single, Int32, Int64, String, DateTime, Date, Time }
	public enum MarkerStyle { None, Square, Circle, Diamond, Triangle, Cross, Star4, Star5, Star6, Star10 }
	public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }
	public enum Docking { Top, Right, Bottom, Left }
	[Flags]
	public enum AreaAlignmentOrientations { None = 0, Vertical = 1, Horizontal = 2, All = 3 }
	public enum LegendStyle { Column, Row, Table }

	public abstract class ChartElement
	{
		public string Name = string.Empty;
	}

	// A collection whose items are also found by name, as chart.ChartAreas["ChartArea_Bar"].
	public class ChartNamedElementCollection<T> : Collection<T> where T : ChartElement
	{
		public T this[string name]
		{
			get
			{
				// Add accepts duplicate names here, and the first match wins; the real collection
				// refuses a second element with the same name.
				foreach (T item in this)
					if (item.Name == name)
						return item;
				throw new ArgumentException("No chart element named " + name);
			}
		}
	}

	public class ChartAreaCollection : ChartNamedElementCollection<ChartArea> { }
	public class SeriesCollection : ChartNamedElementCollection<Series> { }
	public class LegendCollection : ChartNamedElementCollection<Legend> { }
	public class StripLinesCollection : Collection<StripLine> { }

	public class TitleCollection : Collection<Title>
	{
		/// <summary>
		/// The string becomes the title's Text here, whereas the real TitleCollection.Add(string)
		/// takes it as the new title's Name and leaves Text empty.
		/// </summary>
		public Title Add(string text)
		{
			Title title = new Title(text);
			Add(title);
			return title;
		}
	}

	public class ChartArea3DStyle
	{
		public int Inclination { get; set; }
		public bool IsClustered { get; set; }
		public bool IsRightAngleAxes { get; set; }
		public int Perspective { get; set; }
		public int Rotation { get; set; }
		public int WallWidth { get; set; }
	}

	public class LabelStyle
	{
		public Font Font { get; set; }
		public string Format { get; set; }
		/// <summary>
		/// Angle is kept but never read by Chart, which draws X labels level; the real chart
		/// rotates them by this angle.
		/// </summary>
		public int Angle { get; set; }
	}

	public class Axis
	{
		private LabelStyle _LabelStyle = new LabelStyle();
		private StripLinesCollection _StripLines = new StripLinesCollection();

		public LabelStyle LabelStyle { get { return _LabelStyle; } set { _LabelStyle = value; } }
		public StripLinesCollection StripLines { get { return _StripLines; } }
		public bool IsLabelAutoFit { get; set; }
		public string Title { get; set; }
		public Font TitleFont { get; set; }
	}

	public class ChartArea : ChartElement
	{
		private ChartArea3DStyle _Area3DStyle = new ChartArea3DStyle();
		private Axis _AxisX = new Axis();
		private Axis _AxisY = new Axis();

		public ChartArea()
		{
			Visible = true;
			BackColor = Color.White;
		}

		public ChartArea3DStyle Area3DStyle { get { return _Area3DStyle; } }
		public Axis AxisX { get { return _AxisX; } set { _AxisX = value; } }
		public Axis AxisY { get { return _AxisY; } set { _AxisY = value; } }
		public Color BackColor { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public Color BackSecondaryColor { get; set; }
		public Color BorderColor { get; set; }
		public Color ShadowColor { get; set; }
		public bool Visible { get; set; }
		public AreaAlignmentOrientations AlignmentOrientation { get; set; }
	}

	public class DataPoint
	{
		public double XValue;
		public double[] YValues;

		public DataPoint()
		{
			YValues = new double[] { 0 };
			AxisLabel = string.Empty;
			Label = string.Empty;
			LegendText = string.Empty;
		}

		public DataPoint(double xValue, double yValue) : this()
		{
			XValue = xValue;
			YValues[0] = yValue;
		}

		public string CustomProperties { get; set; }
		public string AxisLabel { get; set; }
		public string Label { get; set; }
		public string LegendText { get; set; }
		public Color Color { get; set; }
		public bool IsValueShownAsLabel { get; set; }
	}

	public class DataPointCollection : Collection<DataPoint>
	{
		public int AddXY(object xValue, params object[] yValue)
		{
			DataPoint point = new DataPoint();
			point.XValue = xValue is DateTime ? ((DateTime)xValue).ToOADate() : (xValue is string ? Count + 1 : Convert.ToDouble(xValue));
			if (xValue is string)
				point.AxisLabel = (string)xValue;
			// Only the first Y value is kept and the others are dropped, where the real AddXY
			// stores each one in YValues.
			point.YValues[0] = Convert.ToDouble(yValue[0]);
			Add(point);
			return Count - 1;
		}
	}

	public class Series : ChartElement
	{
		private DataPointCollection _Points = new DataPointCollection();

		public Series()
		{
			ChartType = SeriesChartType.Column;
			BorderWidth = 1;
			Legend = string.Empty;
			LegendText = string.Empty;
			Label = string.Empty;
		}

		public Series(string name) : this()
		{
			Name = name;
		}

		public DataPointCollection Points { get { return _Points; } }
		public string ChartArea { get; set; }
		public SeriesChartType ChartType { get; set; }
		public Color BorderColor { get; set; }
		public int BorderWidth { get; set; }
		public Color Color { get; set; }
		public int MarkerSize { get; set; }
		public MarkerStyle MarkerStyle { get; set; }
		public Color MarkerColor { get; set; }
		public Color MarkerBorderColor { get; set; }
		public Color ShadowColor { get; set; }
		public int ShadowOffset { get; set; }
		public ChartValueType XValueType { get; set; }
		public ChartValueType YValueType { get; set; }
		public string CustomProperties { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public string Legend { get; set; }
		public string LegendText { get; set; }
		public string Label { get; set; }
		/// <summary>
		/// Chart never reads this, so no value labels appear at the points, unlike the real chart.
		/// </summary>
		public bool IsValueShownAsLabel { get; set; }
		public Font Font { get; set; }
	}

	public class Legend : ChartElement
	{
		public Legend()
		{
			Docking = Docking.Right;
			BackColor = Color.Transparent;
		}

		public bool IsTextAutoFit { get; set; }
		public Docking Docking { get; set; }
		public LegendStyle LegendStyle { get; set; }
		public StringAlignment Alignment { get; set; }
		public Color BackColor { get; set; }
		public Font Font { get; set; }
		public Font TitleFont { get; set; }
		/// <summary>
		/// Chart never draws this legend title, nor does it read LegendStyle or Alignment; the real
		/// chart shows all three.
		/// </summary>
		public string Title { get; set; }
	}

	public class Title : ChartElement
	{
		public Title()
		{
			Docking = Docking.Top;
			ForeColor = Color.Black;
			Text = string.Empty;
		}

		public Title(string text) : this()
		{
			Text = text;
		}

		public Title(string text, Docking docking, Font font, Color color) : this(text)
		{
			Docking = docking;
			Font = font;
			ForeColor = color;
		}

		public string Text { get; set; }
		public Docking Docking { get; set; }
		public Font Font { get; set; }
		public Color ForeColor { get; set; }
	}

	public class StripLine
	{
		public Color BackColor { get; set; }
		public Color BorderColor { get; set; }
		public int BorderWidth { get; set; }
		public Font Font { get; set; }
		public string Text { get; set; }
		public StringAlignment TextAlignment { get; set; }
		public StringAlignment TextLineAlignment { get; set; }
		public double IntervalOffset { get; set; }
		public double StripWidth { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
	}

	// Chart.DataManipulator.Statistics: the figures ctlChart draws its average and deviation bands from.
	public class DataManipulator
	{
		private readonly Chart _Chart;
		private readonly StatisticFormula _Statistics;

		internal DataManipulator(Chart chart)
		{
			_Chart = chart;
			_Statistics = new StatisticFormula(this);
		}

		public StatisticFormula Statistics { get { return _Statistics; } }

		internal double[] Values(string seriesName)
		{
			DataPointCollection points = _Chart.Series[seriesName].Points;
			double[] values = new double[points.Count];
			for (int i = 0; i < values.Length; i++)
				values[i] = points[i].YValues[0];
			return values;
		}
	}

	public class StatisticFormula
	{
		private readonly DataManipulator _Owner;

		internal StatisticFormula(DataManipulator owner)
		{
			_Owner = owner;
		}

		public double Mean(string inputSeriesName)
		{
			double[] values = _Owner.Values(inputSeriesName);
			double sum = 0;
			foreach (double value in values)
				sum += value;
			return values.Length == 0 ? 0 : sum / values.Length;
		}

		public double Variance(string inputSeriesName, bool sampleVariance)
		{
			double[] values = _Owner.Values(inputSeriesName);
			double mean = Mean(inputSeriesName), sum = 0;
			foreach (double value in values)
				sum += (value - mean) * (value - mean);
			int n = sampleVariance ? values.Length - 1 : values.Length;
			return n <= 0 ? 0 : sum / n;
		}

		public double Median(string inputSeriesName)
		{
			double[] values = _Owner.Values(inputSeriesName);
			if (values.Length == 0)
				return 0;
			Array.Sort(values);
			int middle = values.Length / 2;
			return values.Length % 2 == 1 ? values[middle] : (values[middle - 1] + values[middle]) / 2;
		}
	}
}
