/*
 * Holds a backplane's settings (visibility, style, edge percent, inflate size, fill effect, shadow
 * and frames) and derives a cache key and device-space sizes from them. The constructor assigns
 * nothing, so m_FillEffect, m_Shadow and m_StandardFrame stay null until set, and GetKey,
 * RequiresTextureRendering and GetInvalidRect dereference them without checks. Clone goes through
 * ReflectorReplicator, and the IRebindable members do nothing here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	[ClassInterface(  ClassInterfaceType.AutoDual )]
	[Serializable  ( )]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class BackplaneBase : ICloneable, IRebindable
	{
		#region Public Member Data
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool                 m_bVisible;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public int                  m_nEdgePercent;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public SizeF                m_Inflate;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public BackplaneStyle       m_nStyle;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public FillEffectBase       m_FillEffect;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public ShadowBase           m_Shadow;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public StandardFrameBase    m_StandardFrame;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public ImageFrameBase       m_ImageFrame;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public FrameType            m_FrameType;
		#endregion Public Member Data

		#region Constructor
		public BackplaneBase()
		{
		}
		#endregion Constructor

		#region Public Methods
		/// <summary>
		/// m_bVisible, m_Inflate, m_ImageFrame and m_FrameType do not enter the key, so backplanes
		/// that differ only in those give equal strings; the fill key is taken without texture
		/// border info.
		/// </summary>
		public string GetKey()
		{
			KeyCreator kc = new KeyCreator(0);
			kc.AddInt((int)m_nStyle);
			kc.AddInt(m_nEdgePercent);
			kc.AddString(m_FillEffect.GetKey(false));
			kc.AddString(m_Shadow.GetKey());
			kc.AddString(m_StandardFrame.GetKey());
			return kc.GetKeyString();
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public SizeF GetBackplaneInflate(GraphicsDeviceBase device)
		{
			SizeF inflate = new SizeF();

			// A hidden backplane reports an empty (0, 0) inflate.
			if(m_bVisible)
			{
				// The scaled size is truncated to an int and rounded down to an even value, e.g.
				// width 5 at scale 1.5 gives 7.5, then 7, then 7 / 2 * 2 = 6.
				inflate.Width = (float)((int)(m_Inflate.Width * device.m_fScale2DObjects) / 2 * 2);
				inflate.Height = (float)((int)(m_Inflate.Height * device.m_fScale2DObjects) / 2 * 2);
			}

			return(inflate);
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool HasImageFrame()
		{
			return(false);
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool RequiresTextureRendering()
		{
			// Shadows other than None and Solid, or any image filter, send the backplane through
			// texture rendering.
			if(	(m_Shadow.m_nType != ShadowType.None && m_Shadow.m_nType != ShadowType.Solid)	||
				m_FillEffect.HasImageFilters())
				return(true);

			return(false);
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public RectangleF GetInvalidRect(RectangleF rect, GraphicsDeviceBase device)
		{
			RectangleF r = rect;
			float f = device.Scale2DObjects;
			// Unlike GetBackplaneInflate, the inflate is applied here without even rounding and
			// whether or not m_bVisible is set.
			r.Inflate(m_Inflate.Width * f, m_Inflate.Height * f);

			if(m_nStyle == BackplaneStyle.Circle)
			{
				// The circle is taken to pass through the rectangle's corners, so the rectangle
				// grows to a square whose side is the diagonal, e.g. 30×40 has d = 50 and is
				// inflated by 10 and 5 per side to 50×50.
				float d = (float)Math.Sqrt(Math.Pow(r.Width, 2) + Math.Pow(r.Height, 2));
				float nInflateWidth = (d - r.Width) / 2.0f;
				float nInflateHeight = (d - r.Height) / 2.0f;
				r.Inflate(nInflateWidth, nInflateHeight);
			}

			if(m_FillEffect.HasImageFilters())
			{
				SizeF filterInflate = (SizeF) m_FillEffect.m_ImageFiltersCollection.GetMaxRequiredExtraBitmapSize();
				int nMargin = 2;

				// Each side grows by half the largest extra filter bitmap size plus 2, e.g. an
				// extra size of 10×6 adds 7 and 5.
				r.Inflate(filterInflate.Width / 2 + nMargin, filterInflate.Height / 2 + nMargin);
			}

			// The shadow rectangle is computed from the already inflated area, so this step has to
			// come last.
			if(m_Shadow.m_nType != ShadowType.None)
				r = RectangleF.Union(r, m_Shadow.GetInvalidRect(r, device));

			return(r);
		}
		#endregion Public Methods

		#region ICloneable implementation
		public object Clone()
		{
			ReflectorReplicator replicator = new ReflectorReplicator();

			return(replicator.Replicate(this));
		}
		#endregion

		#region IRebindable implementation
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void UpdateBackpointers(IRebindableParent parent)
		{}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void ClearBackpointers()
		{}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void CreateNonSerializedObjects()
		{}
		
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual IRebindableParent GetParent()
		{
			return(null);
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void SetParent(IRebindableParent parent)
		{}
		#endregion IRebindable implementation
	}
}
