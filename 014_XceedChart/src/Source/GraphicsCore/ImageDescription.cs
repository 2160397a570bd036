/*
 * Describes the format a rendered bitmap is written in: a bits-per-pixel setting plus virtual
 * hooks for MIME type, file extension and image type, which the format subclasses override.
 * CreateImageDescription maps an ImageType to the matching subclass. SaveImage writes to a file
 * through the GDI+ ImageFormat that matches GetImageType. StreamImage writes to a stream through
 * the installed encoder whose MIME type equals GetMimeType, passing whatever GetEncoderParameters
 * returns. GetPixelFormat turns the bit depth into a pixel format for internal use.
 */
namespace Xceed.Chart.GraphicsCore
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.IO;
  using System.Runtime.InteropServices;
  using System.Xml.Serialization;

  using ComponentModel = System.ComponentModel;

  /// <summary>
  /// XmlInclude lets XmlSerializer write and read any of the five format subclasses wherever an
  /// ImageDescription is declared.
  /// </summary>
  [
  Serializable(),
  ClassInterface( ClassInterfaceType.AutoDual ),
  XmlInclude( typeof( TIFFDescription ) ),
  XmlInclude( typeof( BitmapDescription ) ),
  XmlInclude( typeof( GIFDescription ) ),
  XmlInclude( typeof( JPEGDescription ) ),
  XmlInclude( typeof( PNGDescription ) )
  ]
  public class ImageDescription : ICloneable
  {
    #region protected variables

    /// <summary>
    /// Set to 24 by the constructor; read by GetImageDescription and GetPixelFormat, and not
    /// checked against any range on set.
    /// </summary>
    protected int m_nBitsPerPixel;

    protected static string c_sBitsPerPixel = "bitsPerPixel";
    public static string c_sImageType = "imageType";

    #endregion protected variables

    #region constructor

    public ImageDescription()
      : base()
    {
      this.m_nBitsPerPixel = 24;
    }

    #endregion constructor

    #region interfaces implementations

    [XmlAttribute]
    public int BitsPerPixel
    {
      get
      {
        return this.m_nBitsPerPixel;
      }
      set
      {
        this.m_nBitsPerPixel = value;
      }
    }

    /// <summary>
    /// Subclasses return their MIME type here, and GetImageCodecInfo compares it against the
    /// installed encoders to choose one for StreamImage.
    /// </summary>
    public virtual string GetMimeType()
    {
      return "";
    }

    public virtual string GetExtension()
    {
      return "";
    }

    public virtual ImageType GetImageType()
    {
      return ImageType.PNG;
    }

    /// <summary>
    /// MemberwiseClone gives a shallow copy, which for this class copies the bit depth plus any
    /// fields a subclass adds.
    /// </summary>
    public object Clone()
    {
      return this.MemberwiseClone();
    }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public virtual string GetImageDescription()
    {
      System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
      // With the default depth of 24 this yields "24bpp", which BitmapDescription wraps as "BMP
      // [24bpp]".
      strBuilder.AppendFormat( "{0}bpp", this.m_nBitsPerPixel );

      return strBuilder.ToString();
    }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public static ImageDescription CreateImageDescription( ImageType imageType )
    {
      ImageDescription imageDescription;
      // A value outside the five listed cases falls through to a PNGDescription, matching the base
      // GetImageType.
      switch( imageType )
      {
        case ImageType.BMP:
          imageDescription = new BitmapDescription();
          break;
        case ImageType.JPEG:
          imageDescription = new JPEGDescription();
          break;
        case ImageType.GIF:
          imageDescription = new GIFDescription();
          break;
        case ImageType.TIFF:
          imageDescription = new TIFFDescription();
          break;
        case ImageType.PNG:
          imageDescription = new PNGDescription();
          break;
        default:
          imageDescription = new PNGDescription();
          break;
      }//end switch

      return imageDescription;
    }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public virtual void SaveImage( Bitmap bitmap, string sFullFileName )
    {
      // The file path uses only the format picked from GetImageType and passes no encoder
      // parameters, unlike StreamImage.
      bitmap.Save( sFullFileName, this.ImageFormatFromImageType( this.GetImageType() ) );
    }

    private ImageFormat ImageFormatFromImageType( ImageType nImageType )
    {
      // Png is the starting value, so an image type with no case below is saved as PNG.
      ImageFormat imageFormat = ImageFormat.Png;

      switch( nImageType )
      {
        case ImageType.BMP:
          imageFormat = ImageFormat.Bmp;
          break;
        case ImageType.JPEG:
          imageFormat = ImageFormat.Jpeg;
          break;
        case ImageType.PNG:
          imageFormat = ImageFormat.Png;
          break;
        case ImageType.GIF:
          imageFormat = ImageFormat.Gif;
          break;
        case ImageType.TIFF:
          imageFormat = ImageFormat.Tiff;
          break;
      }//end switch

      return imageFormat;
    }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public virtual void StreamImage( Bitmap bitmap, Stream outputStream )
    {
      // The codec comes from a MIME-type lookup and the parameters from a virtual hook that
      // returns null in this base class, so subclasses can supply encoder settings by overriding
      // it.
      ImageCodecInfo imageCodecInfo = this.GetImageCodecInfo();
      bitmap.Save( outputStream, imageCodecInfo, this.GetEncoderParameters( imageCodecInfo ) );
    }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public virtual EncoderParameters GetEncoderParameters( ImageCodecInfo imageCodecInfo )
    {
      return null;
    }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public virtual ImageCodecInfo GetImageCodecInfo()
    {
      string sMimeType = this.GetMimeType();
      // GetImageEncoders lists the encoders installed with GDI+; the loop returns the first whose
      // MimeType string equals this description's exactly, or null when none matches.
      ImageCodecInfo[] arImageCodecInfo = ImageCodecInfo.GetImageEncoders();

      foreach( ImageCodecInfo imageCodecInfo in arImageCodecInfo )
      {
        // if the MIME type matches this description's MIME type, this is the encoder we 
        // want use to write the image.
        if( imageCodecInfo.MimeType == sMimeType )
        {
          return imageCodecInfo;
        }
      }

      return null;
    }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    internal virtual PixelFormat GetPixelFormat()
    {
      // Depths 1, 4, 8 and 16 all give 16-bit RGB565, 24 and 32 give their matching RGB formats,
      // and any other value gives 24-bit RGB.
      switch( this.m_nBitsPerPixel )
      {
        case 1:
          return PixelFormat.Format16bppRgb565;
        case 4:
          return PixelFormat.Format16bppRgb565;
        case 8:
          return PixelFormat.Format16bppRgb565;
        case 16:
          return PixelFormat.Format16bppRgb565;
        case 24:
          return PixelFormat.Format24bppRgb;
        case 32:
          return PixelFormat.Format32bppRgb;
      }

      return PixelFormat.Format24bppRgb;
    }

    #endregion interfaces implementations
  }

  [Serializable()]
  [ClassInterface( ClassInterfaceType.AutoDual )]
  public class BitmapDescription : ImageDescription
  {
    public BitmapDescription()
    {
    }

    public override string GetMimeType()
    {
      return "image/bmp";
    }

    public override string GetExtension()
    {
      return ".bmp";
    }

    public override ImageType GetImageType()
    {
      return ImageType.BMP;
    }

    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public override string GetImageDescription()
    {
      // Prefixes the base text, giving for example "BMP [24bpp]".
      return "BMP [" + base.GetImageDescription() + "]";
    }
  }
}
