using System;

namespace Xceed.Compression
{
  // A compression failure the caller is meant to see.
  internal class CompressionException : Exception
  {
    public CompressionException( string message )
      : base( message )
    {
    }
  }

  // A failure inside the compression engine, or an internal misuse of it.
  internal class CompressionInternalException : CompressionException
  {
    public CompressionInternalException( string message )
      : base( message )
    {
    }

    public CompressionInternalException( Exception inner )
      : base( "An internal error occurred in the compression engine: " + inner.Message )
    {
      m_inner = inner;
    }

    public Exception Inner
    {
      get
      {
        return m_inner;
      }
    }

    private Exception m_inner = null;
  }
}
