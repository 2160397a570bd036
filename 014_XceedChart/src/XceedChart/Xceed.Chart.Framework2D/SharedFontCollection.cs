/*
 * Caches SharedFont objects under a string key built from every font attribute, so equal fonts
 * share one GDI+ Font and one set of metrics. The TextBase overload first tries the fast key
 * stored on the text properties, then writes back the key it finds or creates. The name-based
 * overload always builds the string key. Recreate2DFonts disposes fonts that were unused since the
 * last pass, then rescales the rest.
 */
using System.Drawing;
using Xceed.Chart.GraphicsCore.Primitives;
using Xceed.Chart.Utilities;
namespace Xceed.Chart.GraphicsCore 
{
	/// <summary>
	/// Summary description for SharedFontCollection.
	/// </summary>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class SharedFontCollection : SharedObjectCollection
	{
		public SharedFontCollection( GraphicsDeviceBase graphics ): base( graphics ) {}

		public SharedFont GetSharedFont( TextBase textProps)
		{
			SharedFont sharedFont = (SharedFont)GetObjectFromFastKey( textProps.m_nFastKey );
            
			if( sharedFont != null )
				return sharedFont;
			Font font;
			font = textProps.m_Font;
			string sSlowKey = GetKey( font );
			long lFastKey = GetFastKeyFromSlowKey( sSlowKey );
			// A value of 0 is GetFastKeyFromSlowKey's not-found result. In that case a new font is
			// built from the Font's size in points, measured on the device's Graphics, and
			// registered.
			if( lFastKey == 0 ) //The Font is not yet created.
			{
				sharedFont = CreateSharedFont(font.Name, font.SizeInPoints, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
				sharedFont.InitTextMetric( m_GraphicsDevice.m_Graphics );
				textProps.m_nFastKey = AddObject( sSlowKey , sharedFont );
			}
			else
			{
				textProps.m_nFastKey =lFastKey;
				sharedFont = (SharedFont) GetObjectFromFastKey( (long) lFastKey );
			}
			return sharedFont;
		}
		public SharedFont GetSharedFont( string sFontName, float emSize, FontStyle style, GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont)
		{
			string sSlowKey = GetKey( sFontName , emSize , style , unit , gdiCharSet , gdiVerticalFont );
			long lFastKey = GetFastKeyFromSlowKey( sSlowKey );
			SharedFont sharedFont;
			
			sharedFont = (SharedFont) GetObjectFromFastKey( (long) lFastKey );
			// Fast key 0 makes the lookup return null, so a missing entry falls through to
			// creation here.
			if( sharedFont == null )
			{
				sharedFont = CreateSharedFont( sFontName , emSize , style , unit , gdiCharSet , gdiVerticalFont );
				sharedFont.InitTextMetric( m_GraphicsDevice.m_Graphics );
				AddObject( sSlowKey , sharedFont );
			}
			return sharedFont;
		}
		public virtual void Recreate2DFonts( float fScale )
		{
			Graphics g = m_GraphicsDevice.m_Graphics;
			//Recreate the font usd by the text with the correct scale.
			DisposeUnusedObjects();
			foreach( SharedFont valueSharedFont in m_arrFastKeyToObject.Values )
			{
				valueSharedFont.ScaleFont( fScale , g );	
			}
		}
		protected virtual SharedFont CreateSharedFont( string sFontName, float emSize, FontStyle style, GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont )
		{
			// New fonts get the device's current 2D scale, while the key keeps the unscaled size.
			return new SharedFont( m_GraphicsDevice.m_fScale2DObjects,  sFontName, emSize, style, unit, gdiCharSet,  gdiVerticalFont );
		}
		protected string GetKey(string sFontName, float emSize, FontStyle style, GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont )
		{
			// Both GetKey overloads add the same fields in the same order, so the two paths give
			// the same key when emSize is in points.
			KeyCreator creator = new KeyCreator( 0 );
			creator.AddString( sFontName);
			creator.AddFloat( emSize);
			creator.AddInt( (int) style);
			creator.AddInt( (int) unit);
			creator.AddByte( gdiCharSet );
			creator.AddBool( gdiVerticalFont );
			return creator.GetKeyString();
		}
		protected string GetKey( Font font )
		{
			KeyCreator creator = new KeyCreator( 0 );
			creator.AddString( font.Name );
			creator.AddFloat( font.SizeInPoints );
			creator.AddInt((int) font.Style );
			creator.AddInt((int) font.Unit );
			creator.AddByte( font.GdiCharSet );
			creator.AddBool( font.GdiVerticalFont );
			return creator.GetKeyString();
		}
	}
}
