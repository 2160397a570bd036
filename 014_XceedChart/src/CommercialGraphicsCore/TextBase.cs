/*
 * Holds the appearance of a text label: font, string format, orientation, offset, fill, shadow,
 * border, backplane and tab handling. It builds a key string from the rendering settings. Several
 * predicates decide whether the text qualifies as simple text, each testing its own set of
 * conditions. Two helpers turn the horizontal and vertical alignment of the string format into
 * integer offsets for the text origin and for its backplane. The constructor leaves the fill,
 * shadow, border and backplane unset, so they must be assigned before the key or the predicates
 * are used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
	public class TextBase : ICloneable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public TextType m_nTextType;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Font m_Font;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public StringFormat m_StringFormat;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float m_fOrientation;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public PointF m_Offset;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public FillEffectBase m_FillEffect;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ShadowBase m_Shadow;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public LinePropertiesBase m_Border;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int m_nTabSizeInSpaces;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool m_bReplaceTabsWithSpaces;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public BackplaneBase m_Backplane;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool m_bTextOverlapsImage;
		/// <summary>
		/// Not serialized, so a deserialized instance starts with 0 here.
		/// </summary>
		[NonSerialized, EditorBrowsable(EditorBrowsableState.Never)]
		public long m_nFastKey;

		public TextBase()
		{
			this.m_nTextType = TextType.Simple;
			this.m_Font = new Font("Arial", 9);
			this.m_fOrientation = 0;
			// Works on a copy of the typographic format so the centring below applies only to this
			// text.
			this.m_StringFormat = (StringFormat)StringFormat.GenericTypographic.Clone();
			this.m_StringFormat.Alignment = StringAlignment.Center;
			this.m_StringFormat.LineAlignment = StringAlignment.Center;
			this.m_nTabSizeInSpaces = 3;
			this.m_bReplaceTabsWithSpaces = true;
			this.m_bTextOverlapsImage = true;
			this.m_nFastKey = 0L;
		}

		public object Clone()
		{
			ReflectorReplicator reflectorReplicator = new ReflectorReplicator();
			object result = reflectorReplicator.Replicate(this);
			return result;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string GetKey()
		{
			// Covers type, font, format, tab settings and the fill, shadow and border keys;
			// orientation, offset, backplane, the overlap flag and the fast key do not affect it.
			KeyCreator keyCreator = new KeyCreator(0);
			keyCreator.AddInt((int)this.m_nTextType);
			keyCreator.AddString(this.m_Font.ToString());
			keyCreator.AddString(this.m_StringFormat.ToString());
			keyCreator.AddInt(this.m_nTabSizeInSpaces);
			keyCreator.AddBool(this.m_bReplaceTabsWithSpaces);
			keyCreator.AddKey(this.m_FillEffect.GetKey(false));
			keyCreator.AddKey(this.m_Shadow.GetKey());
			keyCreator.AddKey(this.m_Border.GetKey());
			return keyCreator.GetKeyString();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsSimpleText()
		{
			// Also requires the backplane to be hidden; the two predicates below leave the
			// backplane out and otherwise test the same conditions.
			return this.m_nTextType == TextType.Simple && !this.m_Backplane.m_bVisible && this.m_FillEffect.m_nType == FillEffectType.Color && !this.m_FillEffect.HasImageFilters() && this.m_Shadow.m_nType == ShadowType.None && this.m_Border.m_nWidth == 0;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsSimpleTextForRectangleDrawing()
		{
			return this.m_nTextType == TextType.Simple && this.m_FillEffect.m_nType == FillEffectType.Color && !this.m_FillEffect.HasImageFilters() && this.m_Shadow.m_nType == ShadowType.None && this.m_Border.m_nWidth == 0;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsOpenGLSimpleText()
		{
			return this.m_nTextType == TextType.Simple && this.m_FillEffect.m_nType == FillEffectType.Color && !this.m_FillEffect.HasImageFilters() && this.m_Shadow.m_nType == ShadowType.None && this.m_Border.m_nWidth == 0;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void TextDimensions2BackplaneDimensions(ref SizeF TextDimensions, ref Vector vecDimensions)
		{
			// Truncates each dimension to an integer and rounds it up to the next even number;
			// e.g. width 7.6 becomes 7, then 3 + 1 = 4, doubled to 8, and height 10.2 becomes 10.
			int nDim = (int)TextDimensions.Width / 2 + (int)TextDimensions.Width % 2;
			vecDimensions.x = nDim * 2;
			nDim = (int)TextDimensions.Height / 2 + (int)TextDimensions.Height % 2;
			vecDimensions.y = nDim * 2;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF GetOriginOffset(ref SizeF szDimensions)
		{
			SizeF vec = default(SizeF);
			// Near moves the origin by the full width, Far by the negative full width, Center not
			// at all; the cast truncates toward zero, so width 20.4 gives +20 or -20.
			switch (this.m_StringFormat.Alignment)
			{
				case StringAlignment.Center://center
				{
					vec.Width = 0;
					break;
				}
				case StringAlignment.Near://left
				{
					vec.Width = (float)(int)(szDimensions.Width + 0.5f);
					break;
				}
				case StringAlignment.Far://Far
				{
					vec.Width = (float)(int)(-(szDimensions.Width + 0.5f));										
					break;
				}
				default:
				{
					break;
				}
			}
			// The line alignment gives the vertical offset by the same rule, using the height.
			switch (this.m_StringFormat.LineAlignment)
			{
				case StringAlignment.Center://center
				{
					vec.Height = 0;
					break;
				}
				case StringAlignment.Near://top
				{
					vec.Height = (float)(int)(szDimensions.Height + 0.5f);
					break;
				}
				case StringAlignment.Far://bottom
				{
					vec.Height = (float)(int)(-(szDimensions.Height + 0.5f));										
					break;
				}
				default:
				{
					break;
				}
			}
			return vec;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF GetBackplaneOffset(ref SizeF szDimensions)
		{
			SizeF vec = default(SizeF);
			// Uses half the dimension, rounded: width 15 gives +8 for Near, and -8 for Far because
			// the cast truncates -8.0.
			switch (this.m_StringFormat.Alignment)
			{
				case StringAlignment.Center://center
				{
					vec.Width = 0;
					break;
				}
				case StringAlignment.Near://left
				{
					vec.Width = (float)(int)(szDimensions.Width / 2 + 0.5f);
					break;
				}
				case StringAlignment.Far://right
				{
					vec.Width = (float)(int)(-(szDimensions.Width / 2 + 0.5f));
					break;
				}
				default:
				{
					break;
				}
			}
			// The line alignment gives the vertical offset by the same half-size rule, using the
			// height.
			switch (this.m_StringFormat.LineAlignment)
			{
				case StringAlignment.Center://center
				{
					vec.Height = 0;
					break;
				}
				case StringAlignment.Near://top
				{
					vec.Height = (float)(int)(szDimensions.Height / 2 + 0.5f);
					break;
				}
				case StringAlignment.Far://bottom
				{
					vec.Height = (float)(int)(-(szDimensions.Height / 2 + 0.5f));
					break;
				}
				default:
				{
					break;
				}
			}
			return vec;
		}
	}
}
