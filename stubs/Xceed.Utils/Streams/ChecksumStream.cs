// Stand-in for Xceed.Utils.Streams.ChecksumStream and ChecksumType (Xceed.Utils.dll): a pass-through stream
// that keeps the running CRC-32 (ISO 3309, as gzip and zlib compute it) of the bytes read or written through it.
using System;
using System.IO;

namespace Xceed.Utils.Streams
{
  public enum ChecksumType
  {
    CRC32 = 0
  }

  public class ChecksumStream : Stream
  {
    public ChecksumStream( Stream inner, ChecksumType type )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      m_inner = inner;
      m_type = type;
    }

    public ChecksumType Type
    {
      get { return m_type; }
    }

    public int Checksum
    {
      get { return m_checksum; }
    }

    public override bool CanRead { get { return ( m_inner != null ) && m_inner.CanRead; } }
    public override bool CanSeek { get { return false; } }
    public override bool CanWrite { get { return ( m_inner != null ) && m_inner.CanWrite; } }
    public override long Length { get { throw new NotSupportedException(); } }

    public override long Position
    {
      get { throw new NotSupportedException(); }
      set { throw new NotSupportedException(); }
    }

    public override void Flush()
    {
      this.Inner.Flush();
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      int read = this.Inner.Read( buffer, offset, count );
      m_checksum = CalculateCrc32( buffer, offset, read, m_checksum );
      return read;
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.Inner.Write( buffer, offset, count );
      m_checksum = CalculateCrc32( buffer, offset, count, m_checksum );
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      throw new NotSupportedException();
    }

    public override void SetLength( long value )
    {
      throw new NotSupportedException();
    }

    // Continues the CRC-32 "seed" (0 to start) over buffer[offset .. offset + count).
    public static int CalculateCrc32( byte[] buffer, int offset, int count, int seed )
    {
      uint crc = ~(uint)seed;

      for( int i = offset; i < offset + count; i++ )
        crc = s_crcTable[ ( crc ^ buffer[ i ] ) & 0xff ] ^ ( crc >> 8 );

      return (int)~crc;
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( m_inner != null ) )
        m_inner.Close();

      m_inner = null;
      base.Dispose( disposing );
    }

    private static uint[] MakeCrcTable()
    {
      uint[] table = new uint[ 256 ];

      for( uint n = 0; n < 256; n++ )
      {
        uint c = n;
        for( int k = 0; k < 8; k++ )
          c = ( ( c & 1 ) != 0 ) ? ( 0xEDB88320 ^ ( c >> 1 ) ) : ( c >> 1 );

        table[ n ] = c;
      }

      return table;
    }

    private Stream Inner
    {
      get
      {
        if( m_inner == null )
          throw new ObjectDisposedException( "ChecksumStream", "Cannot access a stream once it has been closed." );

        return m_inner;
      }
    }

    private static readonly uint[] s_crcTable = MakeCrcTable();

    private Stream m_inner;
    private ChecksumType m_type;
    private int m_checksum = 0;
  }
}
