/*
 * Says how a fill is laid onto a surface: a map mode, a layout and horizontal and vertical scale
 * factors, defaulting to RelativeToObject, Stretched and 1. The properties read and write the
 * fields without checks. Clone is a member-wise copy, which is a complete copy because every field
 * is a value type.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GraphicsCore
{
	[ClassInterface(  ClassInterfaceType.AutoDual ) ]
	[Serializable  ( )]
	public class FillEffectMapping : ICloneable
	{
		#region Public Member Data
		[EditorBrowsable( EditorBrowsableState.Never )]
		public MapMode   m_nMapMode;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public MapLayout m_nMapLayout;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float     m_fHorizontalScale;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float     m_fVerticalScale;
		#endregion Public Member Data

		#region Constructor
		public FillEffectMapping()
		{
			m_nMapMode = MapMode.RelativeToObject;
			m_nMapLayout = MapLayout.Stretched;

			m_fHorizontalScale = 1.0f;
			m_fVerticalScale = 1.0f;
		}
		#endregion Constructor		

		#region ICloneable implementation
		public object Clone()
		{
			return(this.MemberwiseClone());
		}
		#endregion	

		#region Public Methods
		public MapLayout MapLayout
		{
			get
			{
				return(m_nMapLayout);
			}
			set
			{
				m_nMapLayout = value;
			}
		}

		public MapMode MapMode
		{
			get
			{
				return(m_nMapMode);
			}
			set
			{
				m_nMapMode = value;
			}
		}

		public float HorizontalScale
		{
			get
			{
				return(m_fHorizontalScale);
			}

			set
			{
				m_fHorizontalScale = value;
			}
		}

		public float VerticalScale
		{
			get
			{
				return(m_fVerticalScale);
			}

			set
			{
				m_fVerticalScale = value;
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool Equals(FillEffectMapping feMapping)
		{
			// Floats are compared exactly, so 1.0 and 0.9999999 differ; a null argument throws
			// NullReferenceException.
			return(this.m_nMapMode  == feMapping.m_nMapMode  &&
					this.m_nMapLayout == feMapping.m_nMapLayout &&
					this.m_fHorizontalScale == feMapping.m_fHorizontalScale &&
					this.m_fVerticalScale == feMapping.m_fVerticalScale);

		}
		#endregion Public Methods	
	}
}
