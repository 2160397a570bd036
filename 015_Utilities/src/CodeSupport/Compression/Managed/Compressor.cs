namespace Xceed.Compression
{
  // A block compressor: each call hands back the compressed bytes produced so far.
  internal abstract class Compressor
  {
    // Compresses buffer[offset .. offset + count); "compressed" receives a buffer whose
    // first (return value) bytes are the output. endOfData finishes the compressed stream.
    public abstract int Compress( byte[] buffer, int offset, int count, bool endOfData, out byte[] compressed );
  }
}
