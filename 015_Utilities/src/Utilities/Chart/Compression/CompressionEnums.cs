namespace Xceed.Compression
{
  // Zip method identifiers.
  internal enum CompressionMethod
  {
    Stored = 0,
    Deflated = 8,
    Deflated64 = 9
  }

  // zlib's levels. A level + 128, given to CompressedStream, asks for raw deflate (no zlib wrapper).
  internal enum CompressionLevel
  {
    None = 0,
    Lowest = 1,
    Normal = 6,
    Highest = 9
  }
}
