/*
 * Holds the settings of a decorative image frame, with defaults for a 12-wide SimpleLight frame.
 * From these settings it derives what drawing needs: the viewport margin the frame takes up, a key
 * string built from every setting, and the bevel filter that lights the frame. AddSizesToKey
 * writes only the geometric part of the key and is public on its own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// The properties of a decorative image frame (simple, thin 3D, tube, divider, colonial ...):
	/// its type and thickness, edge proportions, colors, border lines, shadow, filling and light effect.
	/// </summary>
	[ClassInterface(  ClassInterfaceType.AutoDual )]
	[Serializable  ( )]
	public class ImageFrameBase : Frame
	{
		#region Public Member Data
		/// <summary>
		/// Default SimpleLight.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public ImageFrameType          m_nType;
		/// <summary>
		/// The frame's thickness, which is added to the border width to give the viewport margin;
		/// default 12.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public int                     m_nFrameWidth;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public ShadowBase              m_Shadow;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public FillEffectBase          m_FillEffect;
		/// <summary>
		/// Default white.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Color                   m_BackgroundColor;
		/// <summary>
		/// Lights the bevel from GetImageFiltersCollection; default white.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Color                   m_LightColor;
		/// <summary>
		/// Shades the bevel from GetImageFiltersCollection; default black.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Color                   m_ShadowColor;
		/// <summary>
		/// Default a 1-wide white line.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public LinePropertiesBase      m_BorderLight;
		/// <summary>
		/// Default a 1-wide dim gray line.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public LinePropertiesBase      m_BorderDark;
		/// <summary>
		/// Default 30, the same as the inner edge.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float                   m_fOuterEdgePercent;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float                   m_fInnerEdgePercent;
		/// <summary>
		/// Used as both sizes of the bevel filter; default 4.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public int                     m_nLightEffectSize;
		#endregion Public Member Data

		#region Constructor
		public ImageFrameBase()
		{
			m_nType = ImageFrameType.SimpleLight;
			m_nFrameWidth = 12;
			// m_Border is declared in Frame; here it gets a default line.
			m_Border = new LinePropertiesBase();
			m_Shadow = new ShadowBase();
			m_FillEffect = new FillEffectBase( Color.Gray );
			m_BackgroundColor = Color.White;
			m_LightColor = Color.White;
			m_ShadowColor = Color.Black;
			m_BorderLight = new LinePropertiesBase( 1, Color.White );
			m_BorderDark = new LinePropertiesBase( 1, Color.DimGray );
			m_fOuterEdgePercent = 30;
			m_fInnerEdgePercent = 30;
			m_nLightEffectSize = 4;
		}
		#endregion Constructor

		#region Frame implementation
		public override object Clone()
		{
			return( new ReflectorReplicator().Replicate( this ) );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void ConfigureViewportSettings(GraphicsDeviceBase device, Rectangle rcSurface)
		{
			// The frame and its border both take space inside the surface; for example, width 12
			// with a 1-wide border gives a margin of 13 as the first two values, and zero for the
			// other two.
			float fMargin = m_nFrameWidth + m_Border.m_nWidth;

			device.SetCameraViewportMargin( new RectangleF( fMargin, fMargin, 0, 0 ) );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public override string GetKey()
		{
			KeyCreator kc = new KeyCreator( 0 );

			// The "IF" string opens the key before any setting.
			kc.AddString( "IF" );
			kc.AddInt( (int)m_nType );
			// Every field of this class feeds the key. A field added later and left out here would
			// let frames that differ only in that field share a key.
			AddSizesToKey( kc );
			kc.AddKey( m_Border.GetKey() );
			kc.AddKey( m_BorderLight.GetKey() );
			kc.AddKey( m_BorderDark.GetKey() );
			kc.AddColor( m_BackgroundColor );
			kc.AddColor( m_LightColor );
			kc.AddColor( m_ShadowColor );
			kc.AddInt( m_nLightEffectSize );
			kc.AddKey( m_Shadow.GetKey() );
			kc.AddKey( m_FillEffect.GetKey( false ) );

			return( kc.GetKeyString() );
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Adds what sets the frame's geometry: its thickness and edge proportions.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void AddSizesToKey( KeyCreator kc )
		{
			kc.AddInt( m_nFrameWidth );
			kc.AddFloat( m_fOuterEdgePercent );
			kc.AddFloat( m_fInnerEdgePercent );
		}

		/// <summary>
		/// The filters that give the frame (drawn in black) its light effect: an inner bevel
		/// lit with the light color and shaded with the shadow color.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public ImageFiltersCollection GetImageFiltersCollection()
		{
			// Returns a new collection with a single bevel filter on each call, so a change to the
			// colors needs another call.
			ImageFiltersCollection filters = new ImageFiltersCollection();

			filters.Add( new BevelAndEmbossFilter( BevelType.Inner, 135, m_nLightEffectSize, m_nLightEffectSize,
				BlurType.Linear, 0, m_LightColor, m_ShadowColor ) );

			return( filters );
		}
		#endregion
	}
}
