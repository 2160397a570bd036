using System;
using System.IO;

namespace Xceed.Compression.Formats
{
  // A compressed stream framed by a header and a footer (GZipCompressedStream is one).
  // The header is read or written on first use; the header methods return the stream that carries
  // the data (InnerStream). The footer is written on Close, and read once the data runs out; a
  // HeaderFooterStream under the data holds back the reserved footer bytes while the data is read.
  internal abstract class FormattedCompressedStream : Stream
  {
    protected FormattedCompressedStream( Stream inner )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      m_headerFooterStream = new HeaderFooterStream( inner );
    }

    public bool Transient
    {
      get
      {
        return m_headerFooterStream.Transient;
      }
      set
      {
        m_headerFooterStream.Transient = value;
      }
    }

    public override bool CanRead
    {
      get
      {
        return ( m_state != StreamState.Writing ) && ( m_state != StreamState.Closed ) && m_headerFooterStream.CanRead;
      }
    }

    public override bool CanWrite
    {
      get
      {
        return ( m_state != StreamState.Reading ) && ( m_state != StreamState.Closed ) && m_headerFooterStream.CanWrite;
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
      this.CheckReadHeader();

      int read = m_innerStream.Read( buffer, offset, count );

      if( ( read == 0 ) && ( count > 0 ) && !m_footerDone )
      {
        m_footerDone = true;
        this.ReadFooter( m_headerFooterStream );
      }

      return read;
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.CheckWriteHeader();
      m_innerStream.Write( buffer, offset, count );
    }

    public override void Flush()
    {
      if( m_innerStream != null )
        m_innerStream.Flush();
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      throw new NotSupportedException();
    }

    public override void SetLength( long value )
    {
      throw new NotSupportedException();
    }

    protected Stream InnerStream
    {
      get
      {
        return m_innerStream;
      }
    }

    protected int FooterSize
    {
      get
      {
        return m_headerFooterStream.ReservedFooter;
      }
    }

    protected void SetReservedFooter( int size )
    {
      m_headerFooterStream.ReservedFooter = size;
    }

    protected int GetFooter( byte[] buffer, int index )
    {
      return m_headerFooterStream.GetFooter( buffer, index );
    }

    protected void CheckReadHeader()
    {
      if( m_state == StreamState.Reading )
        return;

      if( m_state != StreamState.None )
        throw new InvalidOperationException( "An attempt was made to read from a stream that is being written." );

      m_state = StreamState.Reading;
      m_innerStream = this.ReadHeader( m_headerFooterStream );
    }

    protected void CheckWriteHeader()
    {
      if( m_state == StreamState.Writing )
        return;

      if( m_state != StreamState.None )
        throw new InvalidOperationException( "An attempt was made to write to a stream that is being read." );

      m_state = StreamState.Writing;
      m_innerStream = this.WriteHeader( m_headerFooterStream );
    }

    protected abstract Stream ReadHeader( Stream stream );
    protected abstract Stream WriteHeader( Stream stream );
    protected abstract void ReadFooter( Stream stream );
    protected abstract void WriteFooter( Stream stream );

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( m_state != StreamState.Closed ) )
      {
        // Closed unused where it can only write (nothing to read from where it stands): an empty member.
        if( ( m_state == StreamState.None ) && m_headerFooterStream.CanWrite
          && ( !m_headerFooterStream.CanRead || ( m_headerFooterStream.CanSeek && ( m_headerFooterStream.Position == m_headerFooterStream.Length ) ) ) )
          this.CheckWriteHeader();

        // Nothing written yet: the compressed data is still to be started, so that it ends with its last block.
        if( m_state == StreamState.Writing )
          m_innerStream.Write( new byte[ 0 ], 0, 0 );

        StreamState state = m_state;
        m_state = StreamState.Closed;

        if( m_innerStream != null )
          m_innerStream.Close();

        if( state == StreamState.Writing )
          this.WriteFooter( m_headerFooterStream );

        m_headerFooterStream.Close();
      }

      base.Dispose( disposing );
    }

    private enum StreamState
    {
      None,
      Reading,
      Writing,
      Closed
    }

    private HeaderFooterStream m_headerFooterStream = null;
    private Stream m_innerStream = null;
    private StreamState m_state = StreamState.None;
    private bool m_footerDone = false;
  }
}
