using System;
using System.ComponentModel;
using System.Drawing;

namespace Xceed.Chart.GraphicsCore
{
	#region SharedObject

	/// <summary>
	/// Base for objects a graphics device caches across display cycles. The defaults do nothing,
	/// return null, or report the object as compatible, so subclasses override only the hooks they
	/// need.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public abstract class SharedObject : IDisposable
	{
		// Bool used to track if the device has used the object
		// in the last display cycle. 
		//        -> true if the object is used by the device during the last display cycle
		//              -> set to false at a certain point in the device's class
		//
		//        -> false if the object is no longer used by the device and must be disposed of if there is a need to clean
		public bool m_bUsedInRender;

		public SharedObject()
		{
			m_bUsedInRender = false;
		}

		public virtual void Dispose()
		{
		}

		public virtual object GetObject()
		{
			return null;
		}

		public virtual void ClearDeviceSpecificResources()
		{
		}

		public virtual void CreateDeviceSpecificResources()
		{
		}

		public virtual bool IsObjectCompatibleWithDevice()
		{
			return true;
		}
	}

	#endregion SharedObject

	#region SharedBitmap

	[EditorBrowsable( EditorBrowsableState.Never )]
	public class SharedBitmap : SharedObject
	{
		protected Bitmap m_Bitmap;

		public SharedBitmap( Bitmap bitmap )
		{
			m_Bitmap = bitmap;
		}

		/// <summary>
		/// The field is nulled after disposal, so a second Dispose call does nothing.
		/// </summary>
		public override void Dispose()
		{
			if( m_Bitmap != null )
			{
				( (Image) m_Bitmap ).Dispose();
				m_Bitmap = null;
			}
		}

		public override object GetObject()
		{
			return m_Bitmap;
		}

		public Bitmap Bitmap
		{
			get
			{
				return m_Bitmap;
			}
		}
	}

	#endregion SharedBitmap

	#region SharedBrush

	[EditorBrowsable( EditorBrowsableState.Never )]
	public class SharedBrush : SharedObject
	{
		protected Size m_Size;
		protected Brush m_Brush;

		/// <summary>
		/// The brush is disposed together with this object, so the caller passes ownership of it
		/// here.
		/// </summary>
		public SharedBrush( Brush brush, Size size )
		{
			m_Brush = brush;
			m_Size = size;
		}

		public override void Dispose()
		{
			if( m_Brush != null )
			{
				m_Brush.Dispose();
				m_Brush = null;
			}
		}

		public Size Size
		{
			get
			{
				return m_Size;
			}
		}

		public override object GetObject()
		{
			return m_Brush;
		}

		public Brush Brush
		{
			get
			{
				return m_Brush;
			}
		}
	}

	#endregion SharedBrush
}
