// Stand-in for Xceed.Utils.Streams.TransientStream (Xceed.Utils.dll): a pass-through stream
// whose Close leaves its inner stream open.
using System;
using System.IO;

namespace Xceed.Utils.Streams
{
  public class TransientStream : Stream
  {
    public TransientStream( Stream inner )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      m_inner = inner;
    }

    public override bool CanRead { get { return ( m_inner != null ) && m_inner.CanRead; } }
    public override bool CanSeek { get { return ( m_inner != null ) && m_inner.CanSeek; } }
    public override bool CanWrite { get { return ( m_inner != null ) && m_inner.CanWrite; } }
    public override long Length { get { return this.Inner.Length; } }

    public override long Position
    {
      get { return this.Inner.Position; }
      set { this.Inner.Position = value; }
    }

    public override void Flush()
    {
      this.Inner.Flush();
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      return this.Inner.Read( buffer, offset, count );
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.Inner.Write( buffer, offset, count );
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      return this.Inner.Seek( offset, origin );
    }

    public override void SetLength( long value )
    {
      this.Inner.SetLength( value );
    }

    protected override void Dispose( bool disposing )
    {
      // The inner stream stays open: that is the point of this stream.
      if( disposing && ( m_inner != null ) && m_inner.CanWrite )
        m_inner.Flush();

      m_inner = null;
      base.Dispose( disposing );
    }

    private Stream Inner
    {
      get
      {
        if( m_inner == null )
          throw new ObjectDisposedException( "TransientStream", "Cannot access a stream once it has been closed." );

        return m_inner;
      }
    }

    private Stream m_inner;
  }
}
