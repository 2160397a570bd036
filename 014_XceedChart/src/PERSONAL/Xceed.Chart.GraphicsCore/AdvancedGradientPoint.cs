/*
 * Describes one control point of the gradient fill and computes its weight at a pixel: 1 minus the
 * pixel's distance divided by the point's reach, clamped to 0..1. The distance depends on the
 * shape. A circle uses Euclidean distance, a rectangle the larger of two distances along rotated
 * axes, and a line the perpendicular distance to a line through the point. The angle is supplied
 * in degrees but stored in radians.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using Xceed.Chart.Utilities;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GraphicsCore
{
	[ ClassInterface( ClassInterfaceType.AutoDual ) ]
	[Serializable]
  public class AdvancedGradientPoint : ICloneable
  {
    public AdvancedGradientPoint()
    {
      m_Color  = Color.White;
      m_fX  = 50f;
      m_fY  = 50f;
      m_fAngle = 0;
      m_fIntensity = 100;
      m_nShape = AGPointShape.Circle;
    }

    public AdvancedGradientPoint(Color color,float x,float y,float angle,
		      float intensity,AGPointShape shape)
    {
      m_Color  = color;
      m_fX   = x;
      m_fY   = y;
      // Stored in radians for Sin and Cos; the Angle property converts back to degrees.
      m_fAngle  = CommonFunctions.Degree2Rad(angle);
      m_fIntensity = intensity;
      m_nShape  = shape;
    }

    /// <summary>
    /// Every field is a value type, so the member-wise copy is fully independent of the original.
    /// </summary>
    public object Clone()
    {
  		return (MemberwiseClone());
  	}

    public Color Color
    {
      get
      {
        return m_Color;
      }
      set
      {
        m_Color = value;
      }
    }
  
    public float X
    {
      get
      {
        return m_fX;
      }
      set
      {
        m_fX = value;
      }
    }
  
    public float Y
    {
      get
      {
        return m_fY;
      }
      set
      {
        m_fY = value;
      }
    }
  
    public float Angle
    {
      get
      {
        return CommonFunctions.Rad2Degree(m_fAngle);
      }
      set
      {
        m_fAngle = CommonFunctions.Degree2Rad(value);
      }
    }
  
    public float Intensity
    {
      get
      {
        return m_fIntensity;
      }
      set
      {
        m_fIntensity = value;
      }
    }
  
    public AGPointShape Shape
    {
      get
      {
        return m_nShape;
      }
      set
      {
        m_nShape = value;
      }
    }


		//
		// Overrides
		//
		
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool Equals( AdvancedGradientPoint agPoint )
		{
			// Do NOT compare object references at this level!
			// It would render this implementation pointless.

      return( m_Color      == agPoint.m_Color &&
				      m_fX         == agPoint.m_fX &&
				      m_fY         == agPoint.m_fY &&
				      m_fAngle     == agPoint.m_fAngle &&
				      m_fIntensity == agPoint.m_fIntensity &&
				      m_nShape     == agPoint.m_nShape );
		}

		/// <summary>
		/// Encodes the same fields that Equals compares, with the angle in radians.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
    public string GetKey()
    {
      KeyCreator kc = new KeyCreator(0);
      kc.AddInt((int)m_nShape);
      kc.AddColor(m_Color);
      kc.AddFloat(m_fX);
      kc.AddFloat(m_fY);
      kc.AddFloat(m_fAngle);
      kc.AddFloat(m_fIntensity);
  
      return (kc.GetKeyString());
    }
  
  
    internal float GetIntensityForPixel(int nX,int nY)
    {
      // A zero reach would divide by zero below, so such a point contributes nothing.
      if (m_fIntensity == 0)
        return 0;
  
      float fracX,fracY,frac;
  
      // The position is truncated to whole pixels only for the circle distance; the rectangle and
      // line cases use the exact floats.
      fracX = Math.Abs((int)m_fX - nX);
      fracY = Math.Abs((int)m_fY - nY); 
  
      switch(m_nShape)
      {
        case AGPointShape.Circle:
          frac = (float)Math.Sqrt(fracX*fracX+fracY*fracY);
          break;
        case AGPointShape.Rectangle:
          float sin = (float)Math.Sin(m_fAngle);
          float cos = (float)Math.Cos(m_fAngle);
  
          // a and b shift the rotated axes so that both distances are zero at the point. At angle
          // 0 they reduce to the offsets along each coordinate, which gives square contours.
          float a = -(m_fX*sin - m_fY*cos );
          float b = -(m_fX*cos + m_fY*sin );

					float afracX = Math.Abs(nX*sin - nY*cos + a);
          float afracY = Math.Abs(nX*cos + nY*sin + b);

					frac = afracX > afracY ? afracX : afracY;
          break;
        case AGPointShape.Line:
          sin = (float)Math.Sin(m_fAngle);
          cos = (float)Math.Cos(m_fAngle);
  
          float temp = -(m_fX*sin - m_fY*cos );
  
          // At angle 0 this is |Y - nY|, so the weight falls off away from a line along the first
          // coordinate; at 90 degrees it is |nX - X|.
          frac = Math.Abs(nX*sin - nY*cos + temp);
          break;
        default:
          Debug.Assert(false,"Unknown advanced gradient point shape.");
          frac = 0;
          break;
      }
  
      // For example, a reach of 200 at a distance of 50 gives 0.75, and a distance of 200 or more
      // gives 0.
      float fIntensity = 1 - frac/(float)m_fIntensity;
      if (fIntensity > 1)
        return 1;
      else if (fIntensity<0)
        return 0;
      else
        return fIntensity;
    }

		//
		// Attributes
		//

    protected internal Color m_Color;
    protected internal float m_fX;
    protected internal float m_fY;
    protected internal float m_fAngle;
    protected internal float m_fIntensity;
    protected internal AGPointShape m_nShape;
  }
}
