/*
 * Describes the raster formats a chart can be exported to. GIF, JPEG, PNG and TIFF each report
 * their MIME type, file extension, ImageType value, and a description that wraps the base
 * ImageDescription text in the format name. JPEGDescription also carries a quality setting, which
 * it passes to the encoder as a Quality parameter when saving to a file or stream. The other
 * formats add no encoder settings of their own here.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Text;
using System.Xml.Serialization;

namespace Xceed.Chart.GraphicsCore
{
  [Serializable()]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public class GIFDescription: ImageDescription, ICloneable
  {
    #region Constructor
    public GIFDescription(): base()
    {
    }
    #endregion

    #region Methods
    public override string GetMimeType()
    {
      return ("image/gif"); 
    }

    public override string GetExtension()
    {
      return (".gif");      
    }

    public override ImageType GetImageType()
    {
      return ImageType.GIF;  
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override string GetImageDescription() 
    { 
      // E.g. base text X gives GIF [X]; PNG and TIFF follow the same pattern.
      return "GIF [" + base.GetImageDescription() + "]"; 
    }
    #endregion
  }

  [Serializable()]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public class JPEGDescription: ImageDescription
  {
    #region Constructor
    public JPEGDescription(): base()
    {
      m_nQuality = c_nDefaultQuality ;
    }
    #endregion

	  #region Attributes
    protected static string c_sQuality = "quality";
    /// <summary>
    /// The constructor uses this, so a new JPEG description encodes at the top of GDI+'s 0 to 100
    /// quality scale. Values set through Quality are passed on unchecked.
    /// </summary>
    protected static int c_nDefaultQuality  = 100;
    /// <summary>
    /// XmlAttribute makes XmlSerializer write Quality as an attribute rather than as an element.
    /// </summary>
    [XmlAttribute] public int Quality { set { m_nQuality = value; } get { return m_nQuality; } }

    protected int m_nQuality;
	  #endregion

    #region Methods
    public override string GetMimeType()
    {
      return ("image/jpeg"); 
    }

    public override string GetExtension()
    {
      return (".jpg");  
    }

    public override ImageType GetImageType()
    {
      return ImageType.JPEG;  
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public override string GetImageDescription() 
    { 
      StringBuilder sb = new StringBuilder();
      // E.g. quality 85 gives JPEG [Quality: 85, followed by the base text and a closing bracket.
      sb.AppendFormat("JPEG [Quality: {0}, ", m_nQuality);
      sb.Append(base.GetImageDescription());
      sb.Append("]");
      return (sb.ToString()); 
    }

    /// <summary>
    /// Looks up the codec, builds the quality parameter, saves, then disposes the parameters;
    /// StreamImage does the same to a stream.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public override void SaveImage(Bitmap bitmap, string sFullFileName)
    {
      ImageCodecInfo imageCodeInfo = GetImageCodecInfo();
      EncoderParameters encoderParameters = GetEncoderParameters(imageCodeInfo);
      bitmap.Save(sFullFileName, imageCodeInfo, encoderParameters);

      if(encoderParameters != null)
        encoderParameters.Dispose();
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public override void StreamImage(Bitmap bitmap, Stream outputStream)
    {
      ImageCodecInfo imageCodeInfo = GetImageCodecInfo();
      EncoderParameters encoderParameters = GetEncoderParameters(imageCodeInfo);
      bitmap.Save(outputStream, imageCodeInfo, encoderParameters);

      if(encoderParameters != null)
        encoderParameters.Dispose();

    }

    /// <summary>
    /// Returns a new one-entry parameter set that the caller disposes. The quality is widened to
    /// long because this EncoderParameter constructor takes a long value.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public override EncoderParameters GetEncoderParameters(ImageCodecInfo imageCodecInfo)
    {

      EncoderParameters encoderParameters = new EncoderParameters(1);
      EncoderParameter quality = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)m_nQuality);
      encoderParameters.Param[0] = quality;

      return (encoderParameters);
    }

    #endregion
  }

  [Serializable()]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public class PNGDescription: ImageDescription
  {
    #region Constructor
    public PNGDescription(): base()
    {
    }
    #endregion

    #region Methods
    public override string GetMimeType()
    {
      return ("image/png");    
    }

    public override string GetExtension()
    {
      return (".png");  
    }

    public override ImageType GetImageType()
    {
      return ImageType.PNG;   
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public override string GetImageDescription() 
    { 
      return "PNG [" + base.GetImageDescription() + "]"; 
    }
    #endregion
  }

  [Serializable()]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public class TIFFDescription: ImageDescription
  {
    #region Constructor
    public TIFFDescription(): base()
    {
    }
    #endregion

    #region Methods
    public override string GetMimeType()
    {
      return ("image/tiff");   
    }

    public override string GetExtension()
    {
      return (".tif");  
    }

    public override ImageType GetImageType()
    {
      return ImageType.TIFF;  
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public override string GetImageDescription() 
    { 
      return "TIFF [" + base.GetImageDescription() + "]"; 
    }
    #endregion
  }
}
