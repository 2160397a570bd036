/*
 * Same managed deflate compressor, but the base constructor, through the virtual Method and
 * MaxWindowBits, passes method 9 and ±16 window bits to the engine instead of 8 and ±15.
 */
namespace Xceed.Compression
{
  internal class ManagedDeflate64Compressor : ManagedDeflateCompressor
  {
    public ManagedDeflate64Compressor( int compressionLevel )
      : base( compressionLevel )
    {
    }

    public ManagedDeflate64Compressor( int compressionLevel, bool useZlibHeaders )
      : base( compressionLevel, useZlibHeaders )
    {
    }

    public override int Method
    {
      get
      {
        return 9; // Deflate64 method identifier (Deflate is 8).
      }
    }

    public override int MaxWindowBits
    {
      get
      {
        return 16;
      }
    }
  }
}
