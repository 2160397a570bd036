/*
 * Wraps a GDI+ Font as a shared object, creating it at a scaled size while keeping the unscaled
 * size, and caches pixel metrics measured on a Graphics. The metric fields are filled only by
 * InitTextMetric, so it must run after the font is created or replaced. ScaleFont rebuilds the
 * font from the original size and then refreshes the metrics. Clone also clones the Font, so a
 * clone can be disposed without affecting the source.
 */
using System;
using System.Drawing;
using Xceed.Chart.GraphicsCore.Primitives;
using Xceed.Chart.GraphicsCore.SVG;
namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// Summary description for SharedFont.
	/// </summary>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class SharedFont : SharedObject, ICloneable
	{
		public Font m_Font;   
		public float m_fSpaceSize;
		public float m_fAscent;
		public float m_fDescent;
		public float m_fLineSpacing;
		public float m_fBaseLineOffset;
		public float m_fFontSizeInPixels;
		protected float m_fOriginalSize;
    
		public SharedFont(float fScaleRatio,string familyName,float emSize,FontStyle style,GraphicsUnit unit,byte gdiCharSet,bool gdiVerticalFont)
		{
			// Scale the font if needed.
			float fScaledSize = emSize * fScaleRatio;
			// Clamped to 1 so GDI+ never gets a zero or negative size; for example 8 * 0.1 = 0.8
			// becomes 1.
			if( fScaledSize < 1.0F )
				fScaledSize = 1.0F;

			m_Font = new Font( familyName , fScaledSize ,style , unit , gdiCharSet , gdiVerticalFont );

			// Save the original font size.
			m_fOriginalSize = emSize;
		}
		public override object GetObject()
		{
			return m_Font;
		}
		public object Clone()
		{
			SharedFont newFont = (SharedFont)this.MemberwiseClone();                                
			if (this.m_Font != null)
				newFont.m_Font = (Font) this.m_Font.Clone();
			return newFont;
		}

		public override void Dispose()
		{
			if( m_Font != null )
			{
				m_Font.Dispose();
				m_Font = null;
			}
            
		}
		public Font Font
		{
			get
			{
				return m_Font;
			}

			set
			{
                m_Font = value;
			}
		}
		
		public float OriginalSize
		{
			get
			{
				return m_fOriginalSize;
			}
		}
		
		public void InitTextMetric( Graphics g )
		{
			SizeF sizeSpaceF = g.MeasureString( "o o" , m_Font , 10000 );
			SizeF sizeOnly2O = g.MeasureString( "oo" , m_Font , 10000 );
			// Subtracting the width of "oo" from "o o" leaves only the space's contribution; the
			// 10000 layout width keeps the strings from wrapping.
			m_fSpaceSize = sizeSpaceF.Width - sizeOnly2O.Width;
			
			FontFamily fontFamily = m_Font.FontFamily;			
			float fEmHeight = fontFamily.GetEmHeight( m_Font.Style );
			
			// Font.Size is converted as points. Design-unit metrics are then scaled by pixel size
			// over em height: a 12pt font at 96 DPI gives 16 px, so an ascent of 1536 with an em
			// height of 2048 gives 12 px.
			m_fFontSizeInPixels = ConvertYValueToPixel( m_Font.Size , GraphicsUnit.Point , g );
			
			float point = fontFamily.GetCellAscent( m_Font.Style );
			m_fAscent = point * m_fFontSizeInPixels / fEmHeight;
			
			point = fontFamily.GetCellDescent( m_Font.Style );
			m_fDescent = point * m_fFontSizeInPixels / fEmHeight;
		
			point = fontFamily.GetLineSpacing( m_Font.Style );
			m_fLineSpacing = point * m_fFontSizeInPixels / fEmHeight;

			m_fBaseLineOffset = m_fAscent;
		}
		protected float ConvertYValueToPixel( float fValue , GraphicsUnit unit , Graphics g )
		{
			// Units that are not listed in the switch return the value unchanged, as Pixel does.
			float dotsPerPixelY = g.DpiY;

			// convert position into floating point pixel coordinates 
			switch( unit ) 
			{
				case GraphicsUnit.Millimeter:
					fValue = fValue * dotsPerPixelY / 25.4F;
					break;
                
				case GraphicsUnit.Display:
					fValue = fValue * dotsPerPixelY / 75.0F;
					break;

				case GraphicsUnit.Document:
					fValue = fValue * dotsPerPixelY / 300.0F;
					break;

				case GraphicsUnit.Inch :
					fValue *= dotsPerPixelY;
					break;

				case GraphicsUnit.Pixel:
					break;

				case GraphicsUnit.Point:
					fValue = fValue * dotsPerPixelY / 72.0F;
					break;

				case GraphicsUnit.World: 
				{
					PointF[] arrPoint = new PointF[1];
					arrPoint[0] = new PointF( 0.0F , 1.0F );
					g.Transform.TransformVectors( arrPoint );
					float vecLength = (float)Math.Sqrt(arrPoint[0].X * arrPoint[0].X + arrPoint[0].Y * arrPoint[0].Y );

					fValue *= vecLength;
					break;
				}
			}
			return fValue;
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void ScaleFont( float fScale , Graphics g )
		{
			// Rounds the scaled original size to a whole number: 1.5 * 9 + 0.5 = 14.0 gives 14. If
			// that equals the current size in points, the font and its metrics are left as they
			// are.
			float fNewSize = (int) ( fScale * m_fOriginalSize + 0.5F );
			if( fNewSize < 1.0f )
				fNewSize = 1.0f;
			if( fNewSize == m_Font.SizeInPoints )
				return;

			Font fontOld = m_Font;
			m_Font = new Font( fontOld.Name , fNewSize , fontOld.Style , fontOld.Unit , fontOld.GdiCharSet , fontOld.GdiVerticalFont );
			fontOld.Dispose();
			InitTextMetric( g );
		}
	}
}
