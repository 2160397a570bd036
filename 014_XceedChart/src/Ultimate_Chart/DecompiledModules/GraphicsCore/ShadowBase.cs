/*
 * Describes a drop shadow by its type, colour, offset, scale and blur area. From these it derives
 * the geometry of the shadow: the rectangle to invalidate, the size of an off-screen buffer, the
 * scaled path size, and the part of a rectangle left for content once room is made for the shadow.
 * It also builds the brush that paints the shadow, fading linear blurs through a path gradient
 * whose focus comes from the blur area. A key string and a field-wise equality test let callers
 * compare shadow settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
	public class ShadowBase : ICloneable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ShadowType m_nType;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color m_Color;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public PointF m_Offset;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF m_Scale;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF m_ShadowArea;

		public void InitFromShadow(ShadowBase shadow)
		{
			// A null source leaves this shadow unchanged.
			if (shadow == null)
			{
				return;
			}
			this.m_nType = shadow.m_nType;
			this.m_Color = shadow.m_Color;
			this.m_Offset = shadow.m_Offset;
			this.m_Scale = shadow.m_Scale;
			this.m_ShadowArea = shadow.m_ShadowArea;
		}

		public object Clone()
		{
			ReflectorReplicator reflectorReplicator = new ReflectorReplicator();
			object result = reflectorReplicator.Replicate(this);
			return result;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool Equals(ShadowBase shadow)
		{
			if (shadow == null && this == null)
			{
				return true;
			}
			if (shadow == null)
			{
				return false;
			}
			// Compares every field by value; a null argument gives false.
			return this.m_nType == shadow.m_nType && this.m_Color == shadow.m_Color && this.m_Offset == shadow.m_Offset && this.m_Scale == shadow.m_Scale && this.m_ShadowArea == shadow.m_ShadowArea;
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public RectangleF GetInvalidRect(RectangleF rect, GraphicsDeviceBase device)
		{
			RectangleF rectangle = rect;
			// The offset is multiplied by the device's 2D object scale, or by 1 when there is no
			// device.
			float num = (device == null) ? 1f : device.Scale2DObjects;
			rectangle.Offset(this.m_Offset.X * num, this.m_Offset.Y * num);
			// Grows the rectangle by half the extra scale on each side, then by the blur area;
			// e.g. a 100-wide rect with scale 1.2 and no device gains 10 on each side, becoming
			// 120 wide before the blur area is added.
			float dx = rectangle.Width * (this.m_Scale.Width - 1f) / 2f;
			float dy = rectangle.Height * (this.m_Scale.Height - 1f) / 2f;
			rectangle.Inflate(dx, dy);
			rectangle.Inflate(this.m_ShadowArea);
			return rectangle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsSolid()
		{
			// A blur type whose area has zero width and height counts as solid.
			return this.m_nType == ShadowType.Solid || this.m_ShadowArea.IsEmpty;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string GetKey()
		{
			KeyCreator keyCreator = new KeyCreator(0);
			// The leading "S" tags the key as a shadow key.
			keyCreator.AddString("S");
			keyCreator.AddInt((int)this.m_nType);
			keyCreator.AddColor(this.m_Color);
			keyCreator.AddPointF(this.m_Offset);
			keyCreator.AddSizeF(this.m_Scale);
			keyCreator.AddSizeF(this.m_ShadowArea);
			return keyCreator.GetKeyString();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public PointF GetShadowAreaPercent(SizeF pathSize)
		{
			// Focus scale per axis is 1 minus twice the blur area over the scaled size, clamped to
			// 0..1; e.g. size 100, scale 1, area 10 gives 1 - 20/100 = 0.8, and a zero scaled size
			// gives 0.
			PointF focusScaleFromBackground = new PointF(
				pathSize.Width * this.m_Scale.Width,
				pathSize.Height * this.m_Scale.Height);

			float fRadialX;
			if (focusScaleFromBackground.X != 0)
			{
				fRadialX = 1 - 2 * this.m_ShadowArea.Width / focusScaleFromBackground.X;
				if (fRadialX < 0)
				{
					fRadialX = 0;
				}
				else if (fRadialX > 1)
				{
					fRadialX = 1;
				}
			}
			else
			{
				fRadialX = 0;
			}

			float fRadialY;
			if (focusScaleFromBackground.Y != 0)
			{
				fRadialY = 1 - 2 * this.m_ShadowArea.Height / focusScaleFromBackground.Y;
				if (fRadialY < 0)
				{
					fRadialY = 0;
				}
				else if (fRadialY > 1)
				{
					fRadialY = 1;
				}
			}
			else
			{
				fRadialY = 0;
			}

			return new PointF(fRadialX, fRadialY);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF GetBufferSizeNoOffset(SizeF pathSize)
		{
			if (this.m_nType == ShadowType.None)
			{
				return pathSize;
			}
			SizeF newPathSize;
			float dWidth;
			float dHeight;
			// compute max scale
			float fScaleX = this.m_Scale.Width;
			float fScaleY = this.m_Scale.Height;
			// Scales below 1 are raised to 1, so the buffer is never smaller than the path itself.
			if (fScaleX < 1)
			{
				fScaleX = 1;
			}
			if (fScaleY < 1)
			{
				fScaleY = 1;
			}
			newPathSize = new SizeF(pathSize.Width * fScaleX, pathSize.Height * fScaleY);
			// compute dimensions
			dWidth = newPathSize.Width + 2 * this.m_ShadowArea.Width;
			// Adds the blur area on both sides; e.g. 100x50 with scale 1.2x0.8 and area 5x5
			// becomes 120x50, then 130x60.
			dHeight = newPathSize.Height + 2 * this.m_ShadowArea.Height;
			// compute size
			if (dWidth < 0)
			{
				// A negative blur area can push a size below zero, so each size is clamped at 0.
				dWidth = 0;
			}
			if (dHeight < 0)
			{
				dHeight = 0;
			}
			return new SizeF(dWidth, dHeight);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF GetBufferSize(SizeF pathSize, int fAdditionalBufferSize)
		{
			if (this.m_nType == ShadowType.None)
			{
				// With no shadow only the extra size is added.
				return new SizeF(pathSize.Width + fAdditionalBufferSize, pathSize.Height + fAdditionalBufferSize);
			}
			SizeF newPathSize;
			float dWidth;
			float dHeight;
			// compute max scale
			float fScaleX = this.m_Scale.Width;
			float fScaleY = this.m_Scale.Height;
			if (fScaleX < 1)
			{
				fScaleX = 1;
			}
			if (fScaleY < 1)
			{
				fScaleY = 1;
			}
			newPathSize = new SizeF(pathSize.Width * fScaleX, pathSize.Height * fScaleY);
			// compute dimensions
			dWidth = newPathSize.Width + 2 * this.m_ShadowArea.Width + System.Math.Abs(this.m_Offset.X) + fAdditionalBufferSize;
			// Also adds the absolute offset and the extra size on each axis; continuing the
			// example above with offset (-3, 4) and extra 2 gives 135 by 66.
			dHeight = newPathSize.Height + 2 * this.m_ShadowArea.Height + System.Math.Abs(this.m_Offset.Y) + fAdditionalBufferSize;
			// compute size
			if (dWidth < 0)
			{
				dWidth = 0;
			}
			if (dHeight < 0)
			{
				dHeight = 0;
			}
			return new SizeF(dWidth, dHeight);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public System.Drawing.Brush GetBrush(GraphicsPath path, SizeF pathSize)
		{
			// Each returned brush is a new GDI+ object for the caller to dispose; the blur types
			// other than linear return a plain solid brush, and None returns null.
			switch (this.m_nType)
			{
				case ShadowType.Solid:
				{
					return new SolidBrush(this.m_Color);
				}
				case ShadowType.LinearBlur:
				{
					PathGradientBrush gradBrush = new PathGradientBrush(path);
					float[] afPositions = new float[2];
					Color[] aColors = new Color[2];
					// In a path gradient, position 0 is the path boundary and 1 its centre, so the
					// shadow fades from transparent at the edge to full colour inside the focus
					// area.
					aColors[0] = Color.FromArgb(0, this.m_Color);
					aColors[1] = this.m_Color;
					afPositions[0] = 0;
					afPositions[1] = 1;
					ColorBlend blend = new ColorBlend(1);
					blend.Colors = aColors;
					blend.Positions = afPositions;
					gradBrush.InterpolationColors = blend;
					gradBrush.CenterColor = this.m_Color;
					gradBrush.FocusScales = this.GetShadowAreaPercent(pathSize);

					return gradBrush;
				}
				case ShadowType.RadialBlur:
				{
					SolidBrush tmpSB = new SolidBrush(this.m_Color);
					return tmpSB;
				}
				case ShadowType.GaussianBlur:
				{
					SolidBrush tmpSB = new SolidBrush(this.m_Color);
					return tmpSB;
				}
				default:
				{
					return null;
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF GetScaledPathSize(SizeF pathSize)
		{
			// Unlike the buffer sizes, the scale is applied here without clamping.
			SizeF newPathSize = new SizeF(pathSize.Width * this.m_Scale.Width, pathSize.Height * this.m_Scale.Height);
			return newPathSize;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RectangleF GetInnerDrawRectangle(RectangleF rcRect)
		{
			if (this.m_nType == ShadowType.None || rcRect.IsEmpty)
			{
				return rcRect;
			}
			SizeF newPathSize = new SizeF(rcRect.Width, rcRect.Height);
			PointF scaledPath = new PointF(newPathSize.Width * this.m_Scale.Width, newPathSize.Height * this.m_Scale.Height);
			SizeF offsetPadding = new SizeF(0, 0);
			// A solid shadow has no blur spill, so only a blurred shadow reserves its area.
			if (this.m_nType != ShadowType.Solid)
			{
				offsetPadding = this.m_ShadowArea;
			}
			// calculare padding
			float fStretchWidth = (scaledPath.X - newPathSize.Width) / 2;
			float fStretchHeight = (scaledPath.Y - newPathSize.Height) / 2;
			float fPaddingLeft;
			float fPaddingRight;
			// On each axis, the side the offset points to loses offset + area + stretch, and the
			// opposite side loses only what the spill exceeds the offset by; e.g. solid, scale 1,
			// offset X 10 gives left 0 and right 10, so a 100-wide rect becomes 90 wide.
			if (this.m_Offset.X >= 0)
			{
				if (offsetPadding.Width + fStretchWidth > this.m_Offset.X)
				{
					fPaddingLeft = offsetPadding.Width + fStretchWidth - this.m_Offset.X;
				}
				else
				{
					fPaddingLeft = 0;
				}
				fPaddingRight = this.m_Offset.X + offsetPadding.Width + fStretchWidth;
			}
			else
			{
				if (offsetPadding.Width + fStretchWidth > -this.m_Offset.X)
				{
					fPaddingRight = offsetPadding.Width + fStretchWidth + this.m_Offset.X;
				}
				else
				{
					fPaddingRight = 0;
				}
				fPaddingLeft = -this.m_Offset.X + offsetPadding.Width + fStretchWidth;
			}
			float fPaddingTop;
			float fPaddingBottom;
			if (this.m_Offset.Y >= 0)
			{
				if (offsetPadding.Height + fStretchHeight > this.m_Offset.Y)
				{
					fPaddingTop = offsetPadding.Height + fStretchHeight - this.m_Offset.Y;
				}
				else
				{
					fPaddingTop = 0;
				}
				fPaddingBottom = this.m_Offset.Y + offsetPadding.Height + fStretchHeight;
			}
			else
			{
				if (offsetPadding.Height + fStretchHeight > -this.m_Offset.Y)
				{
					fPaddingBottom = offsetPadding.Height + this.m_Offset.Y + fStretchHeight;
				}
				else
				{
					fPaddingBottom = 0;
				}
				fPaddingTop = -this.m_Offset.Y + offsetPadding.Height + fStretchHeight;
			}
			// check full padding
			float fTotal = fPaddingLeft + fPaddingRight;
			if (fTotal > newPathSize.Width)
			{
				fPaddingLeft = fPaddingLeft - (fPaddingLeft / fTotal) * (fTotal - newPathSize.Width);
				fPaddingRight = fPaddingRight - (fPaddingRight / fTotal) * (fTotal - newPathSize.Width);
			}
			fTotal = fPaddingTop + fPaddingBottom;
			if (fTotal > newPathSize.Height)
			{
				fPaddingTop = fPaddingTop - (fPaddingTop / fTotal) * (fTotal - newPathSize.Height);
				fPaddingBottom = fPaddingBottom - (fPaddingBottom / fTotal) * (fTotal - newPathSize.Height);
			}
			return new RectangleF(rcRect.Left + fPaddingLeft, rcRect.Top + fPaddingTop, newPathSize.Width - fPaddingLeft - fPaddingRight, newPathSize.Height - fPaddingTop - fPaddingBottom);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public PathGradientBrush GetLinearPathBrush(GraphicsPath path, SizeF pathSize)
		{
			// Builds the same fading gradient as the linear blur case of GetBrush, whatever the
			// shadow type.
			PathGradientBrush gradBrush = new PathGradientBrush(path);

			float[] afPositions = new float[2];
			Color[] aColors = new Color[2];
			aColors[0] = Color.FromArgb(0, this.m_Color);
			aColors[1] = this.m_Color;
			afPositions[0] = 0;
			afPositions[1] = 1;
			ColorBlend blend = new ColorBlend(1);
			blend.Colors = aColors;
			blend.Positions = afPositions;
			gradBrush.InterpolationColors = blend;
			gradBrush.CenterColor = this.m_Color;
			gradBrush.FocusScales = this.GetShadowAreaPercent(pathSize);

			return gradBrush;
		}
	}
}
