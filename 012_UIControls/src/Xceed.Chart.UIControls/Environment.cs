/*
 * Environment helpers for the UI controls: an operating-system and visual-style check, conversions
 * between pixels and centimetres, inches or millimetres, and formatting of values with unit
 * suffixes. Every unit conversion passes through millimetres. MeasureUnitToPixels scales to
 * millimetres and then calls MMToPixels, and PixelsToMeasureUnit runs the same steps in reverse.
 * The Graphics DPI, horizontal or vertical as chosen by dpiY, sets the pixel size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using Xceed.Chart.Utilities;


namespace Xceed.Chart.UIControls
{
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class Environment
  {
    public static bool IsOperatingSystemWinXP()
    {
      global::System.OperatingSystem os = global::System.Environment.OSVersion;

      if( os.Platform == global::System.PlatformID.Win32NT )
      {
        global::System.Version verOS = os.Version;

        // True for NT-platform versions 5.1 and higher: 5.0 gives false, while 5.1 and 6.0 give
        // true. Other platforms always give false.
        if( ( verOS.Major > 5 ) || ( ( verOS.Major == 5 ) && ( verOS.Minor >= 1 ) ) )
          return true;
      }

      return false;
    }

    public static bool IsXPAppearance()
    {
      if( !IsOperatingSystemWinXP() )
        return false;

      //Check if the XP style is actually on
      StringBuilder sb1 = new StringBuilder( 256 );
      StringBuilder sb2 = new StringBuilder( 256 );
      int n = Interop.GetCurrentThemeName( sb1, sb1.Capacity, sb2, sb2.Capacity, null, 0 );

      string blah = sb2.ToString();
      // Only the second buffer is checked; an empty string there counts as no active visual style.
      if( blah == String.Empty )
        return false;
      return true;
    }

    internal static void MMToPixels( Graphics g, ref float value, bool dpiY )
    {
      //Conversion formula: 
      //One pixel is 1/dpi inches or MILLIMETER_PER_INCH/dpi mm

      float dpi;
      if( dpiY )
        dpi = g.DpiY;
      else
        dpi = g.DpiX;

      // At 96 dpi, one inch's worth of millimetres converts to 96 pixels.
      value = value * ( dpi / CommonFunctions.MILLIMETER_PER_INCH );
    }

    internal static void PixelsToMM( Graphics g, ref float value, bool dpiY )
    {
      float dpi;
      if( dpiY )
        dpi = g.DpiY;
      else
        dpi = g.DpiX;

      value = ( value / dpi ) * CommonFunctions.MILLIMETER_PER_INCH;
    }

    public static void MeasureUnitToPixels( Graphics g, MeasurementUnit unit, ref float value, bool dpiY )
    {
      // Pixels return unchanged, so no Graphics DPI is read.
      if( unit == MeasurementUnit.Pixel )
        return;

      switch( unit )
      {
        case MeasurementUnit.Centimeter:
          value = value * CommonFunctions.MILLIMETER_PER_CENTIMETER;
          break;

        case MeasurementUnit.Inch:
          value = value * CommonFunctions.MILLIMETER_PER_INCH;
          break;

        // Millimetres are already the intermediate unit, so they go to MMToPixels as they are.
        case MeasurementUnit.Millimeter:
          break;
      }
      MMToPixels( g, ref value, dpiY );
    }

    public static void PixelsToMeasureUnit( Graphics g, MeasurementUnit unit, ref float value, bool dpiY )
    {
      if( unit == MeasurementUnit.Pixel )
        return;

      // Pixels are first turned into millimetres, then divided into centimetres or inches;
      // millimetres fall through unchanged.
      PixelsToMM( g, ref value, dpiY );

      switch( unit )
      {
        case MeasurementUnit.Centimeter:
          value = value / CommonFunctions.MILLIMETER_PER_CENTIMETER;
          break;

        case MeasurementUnit.Inch:
          value = value / CommonFunctions.MILLIMETER_PER_INCH;
          break;
      }
    }

    public static string GetMeasurementString( MeasurementUnit unit )
    {
      string measurement = "";
      switch( unit )
      {
        case MeasurementUnit.Pixel:
          measurement = "px";
          break;

        case MeasurementUnit.Inch:
          // Inches use two single quotes as the suffix; any unit not listed gets an empty suffix.
          measurement = "''";
          break;

        case MeasurementUnit.Millimeter:
          measurement = "mm";
          break;

        case MeasurementUnit.Centimeter:
          measurement = "cm";
          break;
      }
      return measurement;
    }

    public static string FormatValue( float value, MeasurementUnit unit, short places )
    {
      StringBuilder sb = new StringBuilder();

      // Values below 1, including any negative value, use "0." so a leading zero is shown;
      // otherwise no digit is forced before the point.
      if( value < 1.0f )
        sb.Append( "0." );
      else
        sb.Append( "#########." );

      // places sets the fixed digits after the point: 0.5 with 2 gives "0.50", and 12.345 with 2
      // gives "12.35". The current culture supplies the decimal separator.
      for( int i = 0; i < places; i++ )
        sb.Append( "0" );

      string format = sb.ToString();

      return value.ToString( format ) + GetMeasurementString( unit );
    }

    public static string FormatValue( float value, short decimalPlaces )
    {
      StringBuilder sb = new StringBuilder();

      // Unlike the overload above, only values strictly between -1 and 1 get the forced leading
      // zero.
      if( value < 1f && value > -1f )
        sb.Append( "0." );
      else
        sb.Append( "#########." );

      for( int i = 0; i < decimalPlaces; i++ )
        sb.Append( "0" );

      string format = sb.ToString();

      return value.ToString( format );
    }
  }
}
