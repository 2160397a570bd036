/*
 * Produces a list-item marker for text layout. The numbered styles turn an item number into text
 * such as "3. ", which is measured and drawn like any other text fragment. Every other style is
 * drawn by RenderBullet from the render calls. Measure folds the spaces trimmed from the marker
 * back into its width, so the marker's trailing space counts as part of its own size.
 */
namespace Xceed.Chart.Graphics2D.Shapes
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using Xceed.Chart.GraphicsCore;
	using Xceed.Chart.Utilities;

	[EditorBrowsableAttribute( EditorBrowsableState.Never )]
	public partial class Bullet : TextLineElement
	{
		public Bullet( ListStyleType listStyleType, int nNumber, string sText, SharedFont font,
					TextFontType textFontType, System.Drawing.StringFormat stringFormat, FillEffectBase fillEffect,
					LinePropertiesBase lineProperties, ShadowBase shadow ) :
					base( "", font, textFontType, stringFormat, fillEffect, lineProperties, shadow )
		{
			// Non-numbered styles keep the caller's sText; the switch below replaces it for the
			// five numbered styles, so nNumber matters only to those.
			m_ListStyleType = listStyleType;
			m_sText = sText;

			switch( m_ListStyleType )
			{
				case ListStyleType.Decimal:
					// For example, nNumber 3 gives "3. "; the roman and alpha cases append the
					// same ". " suffix.
					m_sText = nNumber.ToString() + ". ";
					break;

				case ListStyleType.LowerRoman:
					m_sText = CommonFunctions.IntToRoman( nNumber ).ToLower() + ". ";
					break;

				case ListStyleType.UpperRoman:
					m_sText = CommonFunctions.IntToRoman( nNumber ).ToUpper() + ". ";
					break;

				case ListStyleType.LowerAlpha:
					m_sText = CommonFunctions.NumberToAlpha( nNumber ).ToLower() + ". ";
					break;
				
				case ListStyleType.UpperAlpha:
					m_sText = CommonFunctions.NumberToAlpha( nNumber ).ToUpper() + ". ";
					break;
			}
		}

		public override void Measure( Graphics g )
		{
			base.Measure( g );
			
			// The base measure strips edge spaces into the lead and trail fields. Adding them back
			// and then zeroing them keeps them in m_Size only, so GetTotalWidth does not count
			// them twice. For "3. ", the width becomes the measured "3." plus one space size.
			m_Size.Width += m_fLeadSpace + m_fTrailSpace;

			m_fLeadSpace = 0.0f;
			m_fTrailSpace = 0.0f;
		}

		public override void RenderCenter( TextRenderPass renderPass, GraphicsDeviceGDI device, System.Drawing.PointF ptPosition )
		{
			// Text styles use the base text rendering. Drawn styles go to RenderBullet at the same
			// position, and only RenderNear moves that position one unit left first.
			if( IsCharacterBulltet() )
				base.RenderCenter( renderPass, device, ptPosition );
			else
				RenderBullet( renderPass, device, ref ptPosition );
		}

		public override void RenderFar( TextRenderPass renderPass, GraphicsDeviceGDI device, System.Drawing.PointF ptPosition )
		{
			if( IsCharacterBulltet() )
				base.RenderFar( renderPass, device, ptPosition );
			else
				RenderBullet( renderPass, device, ref ptPosition );
		}

		public override void RenderNear( TextRenderPass renderPass, GraphicsDeviceGDI device, System.Drawing.PointF ptPosition )
		{
			if( IsCharacterBulltet() )
				base.RenderNear( renderPass, device, ptPosition );
			else
			{
				ptPosition = new PointF( ptPosition.X - 1.0f, ptPosition.Y );
				RenderBullet( renderPass, device, ref ptPosition );
			}
		}

		protected bool IsCharacterBulltet()
		{
			return m_ListStyleType == ListStyleType.Decimal ||
				m_ListStyleType == ListStyleType.LowerRoman ||
				m_ListStyleType == ListStyleType.UpperRoman ||
				m_ListStyleType == ListStyleType.LowerAlpha ||
				m_ListStyleType == ListStyleType.UpperAlpha;
		}

		public ListStyleType m_ListStyleType;
	}
}
