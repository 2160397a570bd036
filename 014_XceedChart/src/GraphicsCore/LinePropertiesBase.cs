namespace Xceed.Chart.GraphicsCore
{
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing;
  using Xceed.Chart.GraphicsCore;
  using Xceed.Chart.Utilities;
	
	/// <summary>
	/// Class containing line infos ( color , width , pattern )
	/// </summary>
	/// <remarks>
	/// This call is used to specified how to render a line, it
  /// defines the color, width and pattern to be used to render lines.
  /// </remarks>
  [ Serializable() , ClassInterface( ClassInterfaceType.AutoDual ) ]
  public class LinePropertiesBase : ICloneable
  {
		/// <summary>
		/// Line color
		/// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public System.Drawing.Color m_Color;

		/// <summary>
		/// Line width
		/// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public int m_nWidth;

		/// <summary>
		/// Line pattern
		/// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public int m_nPattern;

		/// <summary>
		/// Line factor
		/// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public int m_nFactor;

    /// <summary>
    /// Constructor
    /// </summary>
    public LinePropertiesBase () 
    {
      m_nWidth = 1;
      m_Color = Color.Black;
      // All 16 bits set means a solid line with no gaps.
      m_nPattern = 0xFFFF;
      m_nFactor = 1;
    }

    /// <summary>
    /// Line constructor
    /// </summary>
    /// <param name="nWidth">The width of the lines.</param>
    /// <param name="c">The pen color.</param>
    public LinePropertiesBase (int nWidth, Color c) 
    {
      m_nWidth = nWidth;
      m_Color = c;
      m_nPattern = 0xFFFF;
      m_nFactor = 1;
    }

    /// <summary>
    /// Line constructor
    /// </summary>
    /// <param name="nWidth">The width of the lines.</param>
    /// <param name="c">The pen color.</param>
    /// <param name="nPattern">
    /// Line pattern is an array of 1's and 0's set together on a 16 bit value.
    /// Where 1 means that the pixels are rendered and 0 means that the pixels
    /// are not. Each 1 or zero is repeated nFactor times, thus the pattern is
    /// as wide as 16 * nFactor. The nPattern int32 is splited into two bytes,
    /// first the high byte then the low one. Thus 0x00FF is made of 0000 0000
    /// which means first the low byte then 1111 1111 repeated so the pattern is
    /// 0+0+0+00000000 1+1+1+11111111 0+0+0+00000000 1+1+1+11111111 ( the '+'
    /// are only here to split clearfully each bytes of the subpattern ) but
    /// each bytes is repeated (nFactor) times. So if we were to note this
    /// pattern '_' for 0 and '#' for 1 and we subdivide the pattern by the
    /// factor it would look like this for nFactor = 4
    /// 3,,,,,+3,,,,,+3,,,,,+,,#### 3####+3####+3####+####3 ( [3] is nFactor ).
    /// </param>
    /// <param name="nFactor">
    /// Line factor, set the width and discontinuity of the pattern.
    /// </param>
    public LinePropertiesBase (int nWidth, Color c, int nPattern, int nFactor) 
    {
      // Unlike the other constructors, this one applies no defaults, so a factor of 0 or a pattern
      // of 0 is stored as given.
      m_nPattern = nPattern;
      m_nFactor = nFactor;
      m_nWidth = nWidth;
      m_Color = c;
    }

		/// <summary>
		/// Returns a deep copy of this LineProperties.
		/// </summary>
		/// <returns>System.Object</returns>
    public virtual object Clone() 
    {
	    ReflectorReplicator rep = new ReflectorReplicator();
	    return rep.Replicate(this);
		}
		
    public bool Equals(LinePropertiesBase lineProperties)
    {
      if(lineProperties == null && this == null)
      {
        return true;
      }
      else if(lineProperties == null)
      {
        return false;
      }

      // These are the same four fields that GetKey encodes. Equals(object) is not overridden here,
      // so this overload is used only for a LinePropertiesBase argument.
      return (m_Color == lineProperties.m_Color && 
        m_nWidth == lineProperties.m_nWidth && 
        m_nPattern == lineProperties.m_nPattern &&
        m_nFactor == lineProperties.m_nFactor);
		}

		/// <summary>
		/// This translates a static pattern value into a windows.DashStyle.
		/// </summary>
		/// <param name="nPattern">The int value of the pattern.</param>
		/// <returns>System.Drawing.Drawing2D.DashStyle.</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static System.Drawing.Drawing2D.DashStyle DashStyleFromPattern(LinePattern nPattern) 
    {
		  // Any LinePattern value other than these five maps to Custom. The dash array then has to
		  // come from CreateCustomLinePattern.
		  switch(nPattern) 
      {
        case LinePattern.Solid :
          return System.Drawing.Drawing2D.DashStyle.Solid;
        case LinePattern.Dot :
          return System.Drawing.Drawing2D.DashStyle.Dot;
        case LinePattern.Dash :
          return System.Drawing.Drawing2D.DashStyle.Dash;
        case LinePattern.DashDot :
          return System.Drawing.Drawing2D.DashStyle.DashDot;
        case LinePattern.DashDotDot :
          return System.Drawing.Drawing2D.DashStyle.DashDotDot;
        default :
          return System.Drawing.Drawing2D.DashStyle.Custom;
      }
    }

		/// <summary>
		/// Get a string containing the values of all properties.
		/// </summary>
		/// <returns>System.String.</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string GetKey() 
    {
			KeyCreator kc = new KeyCreator(0);
			kc.AddColor( m_Color );
			kc.AddInt( m_nWidth );
			kc.AddInt( m_nPattern );
			kc.AddInt( m_nFactor );
			return kc.GetKeyString();
    }

		/// <summary>
		/// Turns a 16 bit line pattern (1 = drawn, read from the high bit down), each bit
		/// repeated nFactor times, into a GDI+ dash pattern (dash, gap, dash ... in pen widths).
		/// </summary>
		/// <returns>System.Single[].</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static float[] CreateCustomLinePattern(int nWidth, int nFactor, int nPattern)
    {
      // Clamping keeps the run lengths below finite and non-zero.
      if (nWidth < 1)
        nWidth = 1;
      if (nFactor < 1)
        nFactor = 1;
      // start at a drawn bit, GDI+ patterns begin with a dash
      int nStart = 15;
      while (nStart >= 0 && ((nPattern >> nStart) & 1) == 0)
        nStart--;
      // An empty or full pattern becomes one 16 * factor / width dash with a 0.001 gap. This keeps
      // the array in dash/gap pairs with no zero element.
      if (nStart < 0 || (nPattern & 0xFFFF) == 0xFFFF)
        return new float[] { 16.0f * nFactor / nWidth, 0.001f };
      System.Collections.ArrayList runs = new System.Collections.ArrayList();
      int nBit = 1;
      int nRun = 0;
      for (int i = 0; i < 16; i++)
      {
        // Bits are read downward from nStart and wrap from bit 0 to bit 15. For 0x00FF, nStart is
        // 7, so bits 7..0 give 8 ones and bits 15..8 give 8 zeros. With factor 2 and width 4 the
        // runs are {4, 4}.
        int nIndex = (nStart - i + 16) % 16;
        int nCurrent = (nPattern >> nIndex) & 1;
        // nBit starts at 1 and bit nStart is always set, so the first run is a dash and is never
        // empty.
        if (nCurrent != nBit)
        {
          runs.Add((float)nRun * nFactor / nWidth);
          nBit = nCurrent;
          nRun = 0;
        }
        nRun++;
      }
      runs.Add((float)nRun * nFactor / nWidth);
      // An odd count ends on a dash and gets a 0.001 gap. For 0x8001 the runs are {1, 14, 1},
      // which becomes {1, 14, 1, 0.001}.
      if (runs.Count % 2 != 0)
        runs.Add(0.001f);
      return (float[])runs.ToArray(typeof(float));
    }
		/// <summary>
		/// Computes the length a specified pattern in pixels
		/// </summary>
		/// <returns>System.Single.</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public float GetPatternLength() 
    {
      float fLength = 0;

			System.Drawing.Drawing2D.DashStyle ds = 
				DashStyleFromPattern( (LinePattern)m_nPattern );

			// The raw pattern is cast to LinePattern. Values that match no member yield Custom,
			// and their length is 16 * factor, so factor 3 gives 48.
			if( m_nFactor == 1 && ds != System.Drawing.Drawing2D.DashStyle.Custom ) 
			{
				switch(ds) 
				{
					case System.Drawing.Drawing2D.DashStyle.Dash :
						fLength = 4.0f;
						break;    
					case System.Drawing.Drawing2D.DashStyle.DashDot :
						fLength = 6.0f;
						break;    
					case System.Drawing.Drawing2D.DashStyle.DashDotDot :
						fLength = 8.0f;
						break;    
					case System.Drawing.Drawing2D.DashStyle.Dot :
						fLength = 2.0f;
						break;    
          case System.Drawing.Drawing2D.DashStyle.Solid :
            // 0
            break;    
				}
			} 
			else 
			{
				fLength = 16 * m_nFactor;
			}
			
			return fLength;
		}

		/// <summary>
		/// Copies the member of another LinePropertiesBase into this one.
		/// </summary>
		/// <param name="lp">The line properties to copy from.</param>
		/// <remarks>
    /// The use of this method has been deprecated, you should consider
    /// using the Clone() method instead.
    /// </remarks>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void InitFromLineProperties(LinePropertiesBase lp) 
    {
      // lp must not be null. The four fields are copied one by one.
      m_Color = lp.m_Color;
      m_nWidth = lp.m_nWidth;
      m_nPattern = lp.m_nPattern;
      m_nFactor = lp.m_nFactor;
    }

		/// <summary>
		/// Returns true if the special attributes indicate that the element can be displayed.
		/// </summary>
		/// <returns>System.Boolean</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool CanRender() 
    {
      // A zero width or an all-zero pattern draws nothing.
      return (m_nWidth > 0 && m_nPattern != 0x0000);
    }
  }
}
