namespace Xceed.Chart.GraphicsCore
{
using System;
using System.Runtime.InteropServices;
  using System.ComponentModel;
  using Xceed.Chart.GraphicsCore;
	
/// <summary>
/// Class containing light source infos
/// </summary>
  [ Serializable() , ClassInterface( ClassInterfaceType.AutoDual ) ]
  public class LightSourceBase : ICloneable
  {
  
  [EditorBrowsable(EditorBrowsableState.Never)]
    public Vector4D m_Position;
  [EditorBrowsable(EditorBrowsableState.Never)]
    public Vector4D m_Direction;
  [EditorBrowsable(EditorBrowsableState.Never)]
    public float m_fSpotCutoff;//Spot cutoff angle
  [EditorBrowsable(EditorBrowsableState.Never)]
    public float m_fConstantAttenuation;
  [EditorBrowsable(EditorBrowsableState.Never)]
    public float m_fLinearAttenuation;
  [EditorBrowsable(EditorBrowsableState.Never)]
    public float m_fQuadraticAttenuation;
  [EditorBrowsable(EditorBrowsableState.Never)]
    public float m_fSpotExponent;
  [EditorBrowsable(EditorBrowsableState.Never)]
    public InternalColor m_SpecularColor;
  [EditorBrowsable(EditorBrowsableState.Never)]
    public InternalColor m_AmbientColor;
  [EditorBrowsable(EditorBrowsableState.Never)]
    public InternalColor m_DiffuseColor;
    /// <summary>
    /// Returns a copy of the LightSource.
    /// </summary>
    /// <returns>System.Object</returns>
	public object Clone()
	{
        return this.MemberwiseClone();
	}
    /// <summary>
    /// Sets the light source type 
    /// <seealso cref="Xceed.Chart.GraphicsCore.LightSourceType">LightSourceType</seealso>
    /// </summary>
    /// <param name="lsType">The type of the light source.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void SetLightSourceType(LightSourceType lsType)
	{
      // A w component of exactly 1 marks a positional light, and 0 marks a directional one.
      // GetLightSourceType and both light methods treat only 1 as positional.
      if (lsType == LightSourceType.Positional)
        m_Position.t = 1; // POSITIONAL			
      else
        m_Position.t = 0; // DIRECTIONAL
	}
  /// <summary>
  /// Gets the type of the light source
  /// <seealso cref="Xceed.Chart.GraphicsCore.LightSourceType">LightSourceType</seealso>
  /// </summary>
  /// <returns>LightSourceType</returns>
  [EditorBrowsable(EditorBrowsableState.Never)]
    public LightSourceType GetLightSourceType()
	{
    return m_Position.t == 1 ? LightSourceType.Positional : LightSourceType.Directional;
	}

    /// <summary>
    /// Gives the unit vector from the point (x, y, z) toward the light. For a spotlight its length
    /// is scaled by the cone falloff, and it is zero outside the cone.
    /// </summary>
    internal void GetLightVectorAt(float x, float y, float z, ref Vector vecLight)
  {
    //!!!Only directional or positional + cutoff is supported now!!!
    if (m_Position.t != 1) 
    {//Directional
      //Compute the light vector
      vecLight.x = m_Direction.x;
      vecLight.y = m_Direction.y;
      vecLight.z = m_Direction.z;
      vecLight.Normalize();
    }
    else 
    {//Positional (+cutoff?)
      //Compute the light verctor from the current point to the light position
      vecLight.x = m_Position.x - x;
      vecLight.y = m_Position.y - y;
      vecLight.z = m_Position.z - z;
      vecLight.Normalize();
      //Check for spotlight
      if (m_fSpotCutoff != 180.0f)
      {//Have spotlight
        // vecLight points from the surface to the light, so it is negated to face along
        // m_Direction. fDot is the cosine between the spot axis and the point when m_Direction has
        // unit length.
        float fDot = -(vecLight.x * m_Direction.x + vecLight.y * m_Direction.y + vecLight.z * m_Direction.z);
        if (fDot > Math.Cos(m_fSpotCutoff * Math.PI / 180.0)) 
        {//Rendering point is in the cone
          // Inside the cone this ratio is below 1, and six squarings raise it to the 64th power. A
          // ratio of 0.9 gives about 0.0012, so the factor is about 0.999. At the cone edge the
          // ratio is 1 and the factor falls to 0, which softens the rim.
          float fDDiv = (float)Math.Cos(m_fSpotCutoff * Math.PI / 180.0) / fDot;
            fDDiv = fDDiv * fDDiv;
            fDDiv = fDDiv * fDDiv;
            fDDiv = fDDiv * fDDiv;
            fDDiv = fDDiv * fDDiv;
            fDDiv = fDDiv * fDDiv;
            fDDiv = fDDiv * fDDiv;
            fDDiv = 1.0f - fDDiv;
          // The spot exponent narrows the beam. The intensity is carried in the vector's length,
          // not in a separate scalar.
          fDot = fDDiv * (float)Math.Pow(fDot, m_fSpotExponent);
          vecLight.x = vecLight.x * fDot;
          vecLight.y = vecLight.y * fDot;
          vecLight.z = vecLight.z * fDot;
        }
        else 
        {//Rendering point is outside the cone
          vecLight.x = 0.0f;
          vecLight.y = 0.0f;
          vecLight.z = 0.0f;
        }
      }
    }
  }
		
    /// <summary>
    /// Fills lightRow[0 .. nWidth) for the points (fX + mx, fY, 0), so lightRow must hold at least
    /// nWidth entries.
    /// </summary>
    internal void GetLightRow(float fX, float fY, int nWidth, int nBumpRow, Vector[] lightRow)
		{
			Vector vecLight = new Vector();
			//!!!Only directional or positional + cutoff is supported now!!!
      if (m_Position.t != 1) 
			{//Directional
				//Compute the light vector
				vecLight.x = m_Direction.x;
				vecLight.y = m_Direction.y;
				vecLight.z = m_Direction.z;
				// A zero direction divides 0 by 0 and yields NaN components.
				float dMagnitude = (float)Math.Sqrt(vecLight.x * vecLight.x + vecLight.y * vecLight.y + vecLight.z * vecLight.z);
				vecLight.x = vecLight.x / dMagnitude;
				vecLight.y = vecLight.y / dMagnitude;
				vecLight.z = vecLight.z / dMagnitude;
				//Fill the light row
				for (int mx = 0; mx < nWidth; mx ++) 
				{
					lightRow[mx] = vecLight;
				}
			} 
			else 
			{//Positional (+cutoff?)
				if (m_fSpotCutoff == 180.0f) 
				{//Simple positional
					for (int mx = 0; mx < nWidth; mx ++) 
					{
						//Compute the light verctor from the current point to the light position
						vecLight.x = m_Position.x - (fX + mx);
						vecLight.y = m_Position.y - fY;
						// Surface points lie in the z = 0 plane, so the z difference is the
						// light's own z.
						vecLight.z = m_Position.z;
						float dMagnitude = (float)Math.Sqrt(vecLight.x * vecLight.x + vecLight.y * vecLight.y + vecLight.z * vecLight.z);
						vecLight.x = vecLight.x / dMagnitude;
						vecLight.y = vecLight.y / dMagnitude;
						vecLight.z = vecLight.z / dMagnitude;
						lightRow[mx] = vecLight;
					}
				}
			}
		}
  }
  }
