namespace Xceed.Chart.Graphics2D.Shapes
{
	using System.Drawing;
	using Xceed.Chart.GraphicsCore;

	public partial class Bullet
	{
		// Draws a disc, circle or square bullet, about half the font's ascent in size, centered on the
		// x-height of the text line that starts at ptPosition (its top left).
		protected void RenderBullet( TextRenderPass renderPass, GraphicsDeviceGDI device, ref PointF ptPosition )
		{
			if( renderPass == TextRenderPass.PassPaintShadow )
				return;

			float fSize = m_Font.m_fAscent * 0.45f;
			if( fSize < 2 )
				fSize = 2;

			RectangleF rcBullet = new RectangleF(
				ptPosition.X + fSize / 2,
				ptPosition.Y + m_Font.m_fAscent * 0.6f - fSize / 2,
				fSize, fSize );

			ShapeBase shape;
			if( m_ListStyleType == ListStyleType.Square )
				shape = device.Rectangle;
			else
				shape = device.Ellipse;

			Color color = ( m_FillEffect != null ) ? m_FillEffect.GetColor() : Color.Black;

			if( m_ListStyleType == ListStyleType.Circle )
			{
				device.ActivateFillEffect( null );
				device.ActivateLineProperties( color, 1, 0xFFFF, 1, 0 );
			}
			else
			{
				device.ActivateFillEffect( m_FillEffect );
				device.ActivateLineProperties( null, 0 );
			}

			shape.m_nOrientation = ShapeOrientation.Deg0;
			shape.m_Rect = rcBullet;
			shape.Render();
		}
	}
}
