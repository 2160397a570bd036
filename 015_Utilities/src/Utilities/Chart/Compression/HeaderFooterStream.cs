using System;
using System.IO;
using Xceed.Utils.Exceptions;

namespace Xceed.Compression.Formats
{
  /// <summary>
  /// Passes calls through to the inner stream. When ReservedFooter is set, reads hold back the
  /// stream's trailing bytes so callers never see them as data; GetFooter returns them once the end
  /// is reached.
  /// </summary>
  internal class HeaderFooterStream : Stream
  {
    public HeaderFooterStream( Stream innerStream )
    {
      if( innerStream == null )
        throw new ArgumentNullException( "innerStream" );

      m_innerStream = innerStream;
    }

    public override bool CanRead
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.CanRead;
      }
    }

    public override bool CanSeek
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.CanSeek;
      }
    }

    public override bool CanWrite
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.CanWrite;
      }
    }

    public override long Length
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.Length;
      }
    }

    public override long Position
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.Position;
      }
      set
      {
        this.CheckIfDisposed();
        m_innerStream.Position = value;
      }
    }

    public Stream InnerStream
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream;
      }
    }

    public int ReservedFooter
    {
      get
      {
        this.CheckIfDisposed();

        return m_reservedFooter;
      }
      set
      {
        this.CheckIfDisposed();

        if( value < 0 )
          ThrowException.ThrowArgumentOutOfRangeException( "ReservedFooter", value, "The reserved footer size must be greater than zero." );

        // The size can only be set before any footer bytes have been buffered, because buffering
        // depends on it.
        if( m_bufferedFooterSize != 0 )
          throw new CompressionInternalException( "An attempt was made to set the reserved footer twice." );

        m_reservedFooter = value;
        m_bufferedFooter = new byte[ value ];
      }
    }

    public bool Transient
    {
      get
      {
        this.CheckIfDisposed();
        return m_transient;
      }
      set
      {
        this.CheckIfDisposed();
        m_transient = value;
      }
    }

    public override void Flush()
    {
      this.CheckIfDisposed();
      m_innerStream.Flush();
    }

    public override long Seek( long offset, System.IO.SeekOrigin origin )
    {
      this.CheckIfDisposed();
      return m_innerStream.Seek( offset, origin );
    }

    public override void SetLength( long value )
    {
      this.CheckIfDisposed();
      m_innerStream.SetLength( value );
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      // After a read has returned 0, later reads return 0 without touching the inner stream.
      if( m_endOfStream )
        return 0;

      int readBytes = 0;

      if( m_reservedFooter == 0 )
      {
        readBytes = m_innerStream.Read( buffer, offset, count );
      }
      else
      {
        // There's no way to read the footer bytes from the stream
        // Only way to do that is to read all bytes. Then we buffer
        // the last bytes, return the rest as valid data.
        // It's a stream : we can't return a value or bytes without reading.
        // But, we know what the number of characters to keep in reserve is
        // so we know how to buffer the footer.
        byte[] innerBuffer = buffer;
        int innerOffset = offset;
        int innerCount = count;

        // Check if we have enough data to return footer bytes
        // We need to return only "count" bytes through buffer.
        // We allocate a new buffer and return needed bytes.
        bool allocatedNewBuffer = false;
        // A small request cannot hold the data plus the reserve, so it is read into a temporary
        // buffer. For example, count 4 with an 8-byte reserve uses a 12-byte buffer.
        if( count <= m_reservedFooter )
        {
          innerBuffer = new byte[ m_reservedFooter + count ];
          innerOffset = 0;
          innerCount = m_reservedFooter + count;
          allocatedNewBuffer = true;
        }

        // If we have some buffered footer bytes, copy them
        if( m_bufferedFooterSize > 0 )
        {
          // Bytes held back by the previous call come first, since they precede anything still
          // unread.
          Array.Copy( m_bufferedFooter, 0, innerBuffer, innerOffset, m_bufferedFooterSize );
          innerOffset += m_bufferedFooterSize;
          innerCount -= m_bufferedFooterSize;
        }

        readBytes = m_bufferedFooterSize;

        // Read
        while( innerCount > 0 )
        {
          // Keeps reading until the request is filled or the inner stream ends. The held-back
          // bytes are the true footer only once the inner stream is exhausted.
          int bytesRead = m_innerStream.Read( innerBuffer, innerOffset, innerCount );
          if( bytesRead == 0 )
            break;

          readBytes += bytesRead;
          innerOffset += bytesRead;
          innerCount -= bytesRead;
        }

        // If we have read more than bufferedFooter size, there is some valid bytes in there,
        // and there might be the footer bytes
        // Buffer the last bytes to be returned
        if( readBytes < m_reservedFooter )
          throw new System.IO.IOException( "There is not enough data in the stream." );

        // The last reserve bytes read become the new held-back footer, and everything before them
        // is returned. For example, 20 bytes with an 8-byte reserve returns 12.
        Array.Copy( innerBuffer, innerOffset - m_reservedFooter, m_bufferedFooter, 0, m_reservedFooter );
        m_bufferedFooterSize = m_reservedFooter;
        readBytes -= m_reservedFooter;

        if( allocatedNewBuffer )
          Array.Copy( innerBuffer, 0, buffer, offset, readBytes );
      }

      // Zero data bytes means the inner stream is exhausted and the held-back bytes are the
      // footer.
      if( readBytes == 0 )
        m_endOfStream = true;

      return readBytes;
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      // No footer bytes are written here; only what's put through buffer.
      m_innerStream.Write( buffer, offset, count );
    }

    public int GetFooter( byte[] buffer, int index )
    {
      this.CheckIfDisposed();

      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( index < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "index", index, "The index cannot be less than zero." );

      // The buffer needs ReservedFooter bytes of room from index onward.
      if( ( buffer.Length - index ) < this.ReservedFooter )
        throw new ArgumentException( "The buffer cannot hold all the buffered footer.", "buffer" );

      if( this.ReservedFooter > 0 )
        Array.Copy( m_bufferedFooter, 0, buffer, index, this.ReservedFooter );

      return this.ReservedFooter;
    }

    ~HeaderFooterStream()
    {
      this.Dispose( false );
    }

    public override void Close()
    {
      this.Dispose( true );
      GC.SuppressFinalize( this );
    }

    protected virtual void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        // A transient stream leaves the inner stream open for its owner. The finalizer path never
        // closes the inner stream.
        if( disposing && !m_transient )
        {
          m_innerStream.Close();
        }

        // Clearing the reference makes any later call fail in CheckIfDisposed.
        m_innerStream = null;
        m_disposed = true;
      }
    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
        throw new System.ObjectDisposedException( "TransientStream", "Cannot access a stream once it has been closed." );

      if( m_innerStream == null )
        throw new InvalidOperationException( "An attempt was made to dispose of a non-initialized FormattedChecksumStream." );
    }

    private bool m_disposed = false;
    private Stream m_innerStream = null;

    private int m_reservedFooter = 0;
    private byte[] m_bufferedFooter = null;
    private int m_bufferedFooterSize = 0;

    private bool m_transient = false;

    // Once set, Read always returns 0.
    private bool m_endOfStream = false;
  }
}
