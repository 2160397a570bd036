/*
 * Wraps an inner stream in a framework DeflateStream that is created on the first Read or Write.
 * That first call fixes the direction, decompressing or compressing, and any call in the other
 * direction throws from then on. The constructor accepts only Deflated with a level of 128 or
 * more, and it keeps the level less 128. Dispose closes the deflater, adds an empty final block
 * when nothing was written, and closes the inner stream unless Transient is set.
 */
using System;
using System.IO;

namespace Xceed.Compression
{
  // Compresses what is written to it into its inner stream, and decompresses what is read from it.
  // The deflating and inflating is System.IO.Compression.DeflateStream's. It serves the raw deflate form
  // (CompressionMethod.Deflated with a level + 128), the one GZipCompressedStream asks for.
  internal class CompressedStream : Stream
  {
    public CompressedStream( Stream inner, CompressionMethod method, CompressionLevel level )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      if( method != CompressionMethod.Deflated )
        throw new NotSupportedException( "Only the Deflated compression method is supported." );

      if( (int)level < 128 )
        throw new NotSupportedException( "Only raw deflate (a compression level + 128) is supported." );

      m_inner = inner;
      // For example, Normal + 128 = 134 is stored as 6, which is Normal.
      m_level = (CompressionLevel)( (int)level - 128 );
    }

    /// <summary>
    /// When true, Dispose leaves the inner stream open for the caller.
    /// </summary>
    public bool Transient
    {
      get
      {
        return m_transient;
      }
      set
      {
        m_transient = value;
      }
    }

    public override bool CanRead
    {
      get
      {
        // Before the first call, CanRead and CanWrite can both be true; afterwards, only the one
        // matching the chosen direction can be.
        return ( m_inner != null ) && ( m_deflate == null || !m_writing ) && m_inner.CanRead;
      }
    }

    public override bool CanWrite
    {
      get
      {
        return ( m_inner != null ) && ( m_deflate == null || m_writing ) && m_inner.CanWrite;
      }
    }

    public override bool CanSeek
    {
      get
      {
        return false;
      }
    }

    public override long Length
    {
      get
      {
        throw new NotSupportedException();
      }
    }

    public override long Position
    {
      get
      {
        throw new NotSupportedException();
      }
      set
      {
        throw new NotSupportedException();
      }
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      // leaveOpen is true, so Dispose and Transient decide the inner stream's lifetime, not the
      // deflater.
      if( m_deflate == null )
        m_deflate = new System.IO.Compression.DeflateStream( m_inner, System.IO.Compression.CompressionMode.Decompress, true );
      else if( m_writing )
        throw new NotSupportedException( "An attempt was made to read from a stream that is being written." );

      return m_deflate.Read( buffer, offset, count );
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      if( m_deflate == null )
      {
        System.IO.Compression.CompressionLevel level = System.IO.Compression.CompressionLevel.Optimal;
        // None maps to NoCompression, Lowest up to 5 maps to Fastest, and Normal and Highest map
        // to Optimal.
        if( m_level == CompressionLevel.None )
          level = System.IO.Compression.CompressionLevel.NoCompression;
        else if( (int)m_level < (int)CompressionLevel.Normal )
          level = System.IO.Compression.CompressionLevel.Fastest;

        m_deflate = new System.IO.Compression.DeflateStream( m_inner, level, true );
        m_writing = true;
      }
      else if( !m_writing )
      {
        throw new NotSupportedException( "An attempt was made to write to a stream that is being read." );
      }

      // m_written records any non-empty write, and Dispose uses it to tell whether the deflater
      // was given any data.
      if( count > 0 )
        m_written = true;

      m_deflate.Write( buffer, offset, count );
    }

    public override void Flush()
    {
      this.CheckIfDisposed();

      if( m_deflate != null )
        m_deflate.Flush();

      // The deflater is flushed first so that its buffered compressed bytes reach the inner stream
      // before that stream is flushed.
      m_inner.Flush();
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      throw new NotSupportedException();
    }

    public override void SetLength( long value )
    {
      throw new NotSupportedException();
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( m_inner != null ) )
      {
        // Closing the deflater writes the last block into the inner stream.
        if( m_deflate != null )
          m_deflate.Close();

        // A deflater given no data writes nothing (Mono's and the .NET Framework's): the data must still end
        // with a last block, an empty one (fixed codes, end of block).
        if( m_writing && !m_written )
          m_inner.Write( new byte[] { 3, 0 }, 0, 2 );

        if( !m_transient )
          m_inner.Close();
      }

      // Clearing m_inner makes every later Read, Write or Flush throw through CheckIfDisposed, and
      // it makes a second Dispose skip the closing steps.
      m_deflate = null;
      m_inner = null;
      base.Dispose( disposing );
    }

    private void CheckIfDisposed()
    {
      if( m_inner == null )
        throw new ObjectDisposedException( "CompressedStream", "Cannot access a stream once it has been closed." );
    }

    private Stream m_inner = null;
    private CompressionLevel m_level = CompressionLevel.Highest;
    private System.IO.Compression.DeflateStream m_deflate = null;
    private bool m_writing = false;
    private bool m_written = false;
    private bool m_transient = false;
  }
}
