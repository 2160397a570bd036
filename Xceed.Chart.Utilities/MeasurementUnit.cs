namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// Units in which lengths are shown and entered. Inches and Centimeters are the names
	/// MeasurementNumericUpDown uses for Inch and Centimeter.
	/// </summary>
	public enum MeasurementUnit
	{
		Pixel,
		Millimeter,
		Centimeter,
		Inch,
		Points,
		Relative,
		Inches = Inch,
		Centimeters = Centimeter,
	}
}
