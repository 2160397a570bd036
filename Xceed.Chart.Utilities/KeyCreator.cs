using System;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// Builds the string keys under which the chart caches its brushes, bitmaps and fonts.
	/// Every value is written with a type tag and ends with a separator, so that two different
	/// value sequences never give the same key.
	/// </summary>
	public class KeyCreator
	{
		private StringBuilder m_Key;

		public KeyCreator( int nCapacity )
		{
			m_Key = new StringBuilder( nCapacity > 0 ? nCapacity : 16 );
		}

		public void AddBool( bool bValue )
		{
			Append( 'b', bValue ? "1" : "0" );
		}

		public void AddByte( byte nValue )
		{
			Append( 'y', nValue.ToString( CultureInfo.InvariantCulture ) );
		}

		public void AddColor( Color color )
		{
			Append( 'c', color.ToArgb().ToString( "X8" ) );
		}

		public void AddFloat( float fValue )
		{
			Append( 'f', fValue.ToString( "R", CultureInfo.InvariantCulture ) );
		}

		public void AddInt( int nValue )
		{
			Append( 'i', nValue.ToString( CultureInfo.InvariantCulture ) );
		}

		public void AddKey( string sKey )
		{
			AddString( sKey );
		}

		public void AddPointF( PointF pt )
		{
			AddFloat( pt.X );
			AddFloat( pt.Y );
		}

		public void AddSize( Size size )
		{
			AddInt( size.Width );
			AddInt( size.Height );
		}

		public void AddSizeF( SizeF size )
		{
			AddFloat( size.Width );
			AddFloat( size.Height );
		}

		public void AddString( string sValue )
		{
			if( sValue == null )
				sValue = "";

			// the length keeps strings that hold the separator apart
			Append( 's', sValue.Length.ToString( CultureInfo.InvariantCulture ) + ":" + sValue );
		}

		public string GetKeyString()
		{
			return m_Key.ToString();
		}

		private void Append( char cTag, string sValue )
		{
			m_Key.Append( cTag );
			m_Key.Append( sValue );
			m_Key.Append( ';' );
		}
	}
}
