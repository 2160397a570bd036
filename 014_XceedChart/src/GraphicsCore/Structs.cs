using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// A 3D vector (light directions, positions and projected points).
	/// </summary>
	[Serializable]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public struct Vector
	{
		public float x;
		public float y;
		public float z;

		public Vector( float fX, float fY, float fZ )
		{
			x = fX;
			y = fY;
			z = fZ;
		}

		/// <summary>
		/// Scales the vector to length 1 (a zero vector stays zero).
		/// </summary>
		public void Normalize()
		{
			float fLength = ( float )Math.Sqrt( x * x + y * y + z * z );

			if( fLength == 0 )
				return;

			x /= fLength;
			y /= fLength;
			z /= fLength;
		}
	}

	/// <summary>
	/// A homogeneous 4D vector; t is 1 for a position and 0 for a direction. The four floats
	/// lie in this order in memory, as the bump map code reads them through pointers.
	/// </summary>
	[Serializable]
	[StructLayout( LayoutKind.Sequential )]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public struct Vector4D
	{
		public float x;
		public float y;
		public float z;
		public float t;
	}

	/// <summary>
	/// A color with float channels. Materials and lights keep them in 0..1 (the Color property
	/// converts that scale); the per-pixel bitmap code keeps them in 0..255.
	/// </summary>
	[Serializable]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public struct InternalColor
	{
		public float R;
		public float G;
		public float B;
		public float A;

		/// <summary>
		/// The color for channels in 0..1.
		/// </summary>
		public Color Color
		{
			get
			{
				return Color.FromArgb( ToByte( A ), ToByte( R ), ToByte( G ), ToByte( B ) );
			}
			set
			{
				R = value.R / 255.0f;
				G = value.G / 255.0f;
				B = value.B / 255.0f;
				A = value.A / 255.0f;
			}
		}

		/// <summary>
		/// Sets every channel to zero.
		/// </summary>
		public void Init()
		{
			R = 0;
			G = 0;
			B = 0;
			A = 0;
		}

		/// <summary>
		/// Keeps every channel within 0..255.
		/// </summary>
		public void Clamp255()
		{
			R = Clamp( R, 255 );
			G = Clamp( G, 255 );
			B = Clamp( B, 255 );
			A = Clamp( A, 255 );
		}

		private static float Clamp( float fValue, float fMax )
		{
			if( fValue < 0 )
				return 0;

			if( fValue > fMax )
				return fMax;

			return fValue;
		}

		private static int ToByte( float fValue )
		{
			return ( int )Math.Round( Clamp( fValue, 1 ) * 255 );
		}
	}

	/// <summary>
	/// A mouse event handed to the interactivity operations.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public struct EventDescription
	{
		public MouseAction m_nMouseAction;
		public EventArgs m_EventArgs;
		public GraphicsDeviceBase m_Device;
		public EventSinkDescription m_EventSinkDescription;
	}
}
