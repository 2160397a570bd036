using System;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// Helper functions and constants shared by the chart library assemblies.
	/// </summary>
	public class CommonFunctions
	{
		public const float MILLIMETER_PER_INCH = 25.4f;
		public const float MILLIMETER_PER_CENTIMETER = 10f;

		/// <summary>
		/// Converts degrees to radians.
		/// </summary>
		public static float Degree2Rad( float fDegree )
		{
			return ( float )( fDegree * Math.PI / 180.0 );
		}

		/// <summary>
		/// Converts radians to degrees.
		/// </summary>
		public static float Rad2Degree( float fRad )
		{
			return ( float )( fRad * 180.0 / Math.PI );
		}

		/// <summary>
		/// Keeps fValue within [fMin, fMax].
		/// </summary>
		public static void ClampValueFloat( float fMin, float fMax, ref float fValue )
		{
			if( fValue < fMin )
				fValue = fMin;
			else if( fValue > fMax )
				fValue = fMax;
		}

		/// <summary>
		/// Limits a border size to what fits in the rectangle (half its smaller side) and returns it.
		/// </summary>
		public static int ClampSizeToRect( int nSize, ref RectangleF rc )
		{
			int nMax = ( int )( Math.Min( Math.Abs( rc.Width ), Math.Abs( rc.Height ) ) / 2 );

			if( nSize > nMax )
				nSize = nMax;

			if( nSize < 0 )
				nSize = 0;

			return nSize;
		}

		/// <summary>
		/// Rounds the corners of a rectangle to whole pixels.
		/// </summary>
		public static RectangleF RoundRectangle( ref RectangleF rc )
		{
			float fLeft = ( float )Math.Round( rc.Left );
			float fTop = ( float )Math.Round( rc.Top );

			return new RectangleF( fLeft, fTop, ( float )Math.Round( rc.Right ) - fLeft, ( float )Math.Round( rc.Bottom ) - fTop );
		}

		/// <summary>
		/// Formats a color as "RRGGBB" (hex, no alpha).
		/// </summary>
		public static string FormatColorNoAlpha( Color color )
		{
			return color.R.ToString( "X2" ) + color.G.ToString( "X2" ) + color.B.ToString( "X2" );
		}

		/// <summary>
		/// Formats a color as an SVG color value, "#RRGGBB".
		/// </summary>
		public static string SVGFormatColorNoAlpha( Color color )
		{
			return "#" + FormatColorNoAlpha( color );
		}

		/// <summary>
		/// The name of an enum value, or its number when the value has no name.
		/// </summary>
		public static string EnumValueToString( Type enumType, int nValue )
		{
			string sName = Enum.GetName( enumType, nValue );

			if( sName == null )
				return nValue.ToString( CultureInfo.InvariantCulture );

			return sName;
		}

		/// <summary>
		/// Joins an object's unique number (high 32 bits) and an ID (low 32 bits) into one key.
		/// </summary>
		public static long GetKeyFromUniqueNumberAndID( int nUniqueNumber, int nID )
		{
			return ( ( long )nUniqueNumber << 32 ) | ( uint )nID;
		}

		/// <summary>
		/// Writes a positive number in upper case roman numerals (I, II, ... MMMCMXCIX).
		/// </summary>
		public static string IntToRoman( int nNumber )
		{
			if( nNumber <= 0 || nNumber >= 4000 )
				return nNumber.ToString( CultureInfo.InvariantCulture );

			int[] arrValues = new int[] { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
			string[] arrDigits = new string[] { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
			StringBuilder sb = new StringBuilder();

			for( int i = 0; i < arrValues.Length; i++ )
			{
				while( nNumber >= arrValues[i] )
				{
					sb.Append( arrDigits[i] );
					nNumber -= arrValues[i];
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Writes a positive number as upper case letters: 1 = A, 26 = Z, 27 = AA ...
		/// </summary>
		public static string NumberToAlpha( int nNumber )
		{
			if( nNumber <= 0 )
				return nNumber.ToString( CultureInfo.InvariantCulture );

			string sResult = "";

			while( nNumber > 0 )
			{
				nNumber--;
				sResult = ( char )( 'A' + nNumber % 26 ) + sResult;
				nNumber /= 26;
			}

			return sResult;
		}

		/// <summary>
		/// Turns a name such as "DarkRed" into "Dark Red".
		/// </summary>
		public static string InsertSpacesBeforeUppers( string text )
		{
			if( text == null || text.Length == 0 )
				return text;

			StringBuilder sb = new StringBuilder( text.Length + 8 );
			sb.Append( text[0] );

			for( int i = 1; i < text.Length; i++ )
			{
				if( Char.IsUpper( text[i] ) && !Char.IsUpper( text[i - 1] ) && text[i - 1] != ' ' )
					sb.Append( ' ' );

				sb.Append( text[i] );
			}

			return sb.ToString();
		}

		/// <summary>
		/// Converts a stored value (number, date, numeric text) to a double; null and DBNull give 0.
		/// </summary>
		public static double ToDouble( object value )
		{
			if( value == null || value is DBNull )
				return 0;

			if( value is DateTime )
				return ( ( DateTime )value ).ToOADate();

			if( value is string )
				return Double.Parse( ( string )value, NumberStyles.Float, CultureInfo.InvariantCulture );

			return Convert.ToDouble( value, CultureInfo.InvariantCulture );
		}
	}
}
