namespace Xceed.Chart.Graphics2D.Shapes
{
	using System.Drawing;
	using Xceed.Chart.GraphicsCore;

	public partial class TextLineElement
	{
		// The position given to RenderNear, RenderCenter and RenderFar is the left of the element (its lead
		// space included) and the top of its line; the line has already placed it for its alignment.
		public virtual void RenderNear( TextRenderPass renderPass, GraphicsDeviceGDI device, PointF ptPosition )
		{
			RenderAt( renderPass, device, ptPosition );
		}

		public virtual void RenderCenter( TextRenderPass renderPass, GraphicsDeviceGDI device, PointF ptPosition )
		{
			RenderAt( renderPass, device, ptPosition );
		}

		public virtual void RenderFar( TextRenderPass renderPass, GraphicsDeviceGDI device, PointF ptPosition )
		{
			RenderAt( renderPass, device, ptPosition );
		}

		// An element without text that only takes room: the spaces split off a word, or a blank line.
		public TextLineElement CreateEmptyTextLineElement( float fWidth, float fHeight )
		{
			TextLineElement element = new TextLineElement( "", m_Font, m_TextFontType, m_StringFormat, m_FillEffect, m_LineProperties, m_Shadow );

			element.m_Size = new SizeF( fWidth, fHeight );
			element.m_fAccumBaseLineOffset = m_fAccumBaseLineOffset;

			return element;
		}

		protected void RenderAt( TextRenderPass renderPass, GraphicsDeviceGDI device, PointF ptPosition )
		{
			if( m_sText == null || m_sText.Length == 0 )
				return;

			TextLineDrawer drawer = device.TextLineDrawer;

			drawer.m_TextLineElement = this;
			drawer.m_nOrientation = ShapeOrientation.Deg0;
			drawer.m_Rect = new RectangleF( ptPosition.X + m_fLeadSpace, ptPosition.Y, m_Size.Width + 2, m_Size.Height + 2 );

			// in an image map a word is the rectangle it takes, not the outlines of its glyphs
			if( device.m_nRenderMode == DeviceRenderMode.ImageMap )
			{
				if( renderPass == TextRenderPass.PassPaintFill )
				{
					RectangleF rc = drawer.m_Rect;
					device.m_ImageMapGDI.AddShape( new Xceed.Chart.Geometry.GPolygon( new PointF[] {
						new PointF( rc.Left, rc.Top ), new PointF( rc.Right, rc.Top ), new PointF( rc.Right, rc.Bottom ), new PointF( rc.Left, rc.Bottom ) } ) );
				}
				return;
			}

			// a border is drawn along the glyph outlines, so the filling then follows the same outlines
			bool bNeedsPath = ( m_LineProperties != null && m_LineProperties.m_nWidth != 0 && m_LineProperties.m_nPattern != 0 );

			if( renderPass == TextRenderPass.PassPaintBorder && !bNeedsPath )
				return;

			StringAlignment nAlignment = m_StringFormat.Alignment;
			m_StringFormat.Alignment = StringAlignment.Near;

			RenderShape( device, drawer, renderPass, bNeedsPath );

			m_StringFormat.Alignment = nAlignment;

			if( m_arrPaths != null )
			{
				m_arrPaths.Dispose();
				m_arrPaths = null;
			}
		}
	}
}
