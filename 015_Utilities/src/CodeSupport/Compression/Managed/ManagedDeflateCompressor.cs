using System;
using Xceed.Compression.CompressionEngine.Managed;

namespace Xceed.Compression
{
  internal class ManagedDeflateCompressor : Compressor
  {
    public ManagedDeflateCompressor( int compressionLevel )
      : this( compressionLevel, false )
    {
    }

    public ManagedDeflateCompressor( int compressionLevel, bool useZlibHeaders )
    {
      try
      {
        m_zstream = new z_stream_s();

        // A negative window size asks the engine for a raw deflate stream with no zlib header or
        // trailer; a positive one adds them. For plain Deflate, that is -15 or 15.
        int windowsBits = ( useZlibHeaders ) ? this.MaxWindowBits : -this.MaxWindowBits;

        // The arguments are memory level 8 and the default strategy. Any result other than Z_OK
        // leaves the engine unusable, so construction fails.
        if( XZLib.DeflateInit2( m_zstream, compressionLevel, this.Method, windowsBits, 8, CompressionStrategy.Z_DEFAULT_STRATEGY ) != ReturnCode.Z_OK )
          throw new CompressionException( "Unable to initialize the managed deflate compression engine." );
      }
      catch( CompressionException )
      {
        // Compression errors pass through unchanged. Other exceptions are wrapped unless the
        // filter marks them as public.
        throw;
      }
      catch( Exception ex )
      {
        if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( ex ) )
          throw;

        throw new CompressionInternalException( ex );
      }
    }

    public virtual int Method
    {
      get
      {
        return 8;
      }
    }

    public virtual int MaxWindowBits
    {
      get
      {
        return 15;
      }
    }

    private z_stream_s m_zstream = null;
    private byte[] m_compressionBuffer = null;
    private bool m_flushCalled = false;

    /// <summary>
    /// Returns how many bytes at the start of 'compressed' are valid. The array is the reused
    /// internal buffer, so it may be longer than that and is overwritten by the next call.
    /// </summary>
    public override int Compress( byte[] buffer, int offset, int count, bool endOfData, out byte[] compressed )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer", "The buffer parameter cannot be null." );
      if( offset < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset parameter must be zero." );
      if( count < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter cannot be less than zero." );
      if( count > ( buffer.Length - offset ) )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter exceeds the buffer's remaining length after offset." );

      try
      {
        int retLength = 0;

        // Some compressors (classic zlib compressor for example), will call Flush as often 
        // as they can, giving 0 bytes of data and FlushMode as FullFlush.
        // This would make the compressor create empty, but still, some headers+footers per call.
        // We don't want that !
        // To prevent it, in the case of classic zlib compressor 2 consecutive 
        // compress calls qith 0 length and no endOfData are made when flush == true.
        if( ( count == 0 ) && m_flushCalled && ( !endOfData ) )
        {
          compressed = new byte[ 0 ];
          return 0;
        }

        // z_stream
        if( count > 0 )
        {
          // First guess at the output size is the input plus a ninth plus 12. For example, count
          // 900 gives 900 + 100 + 12 = 1012 bytes. The loops below grow the buffer if this is not
          // enough.
          retLength = count + ( count / 9 + 12 );
          m_zstream.next_in = buffer;
          m_zstream.next_in_index = (uint)offset;
          m_zstream.avail_in = (uint)count;
        }
        else
        {
          // Make the array initialized with 0 bytes
          // to enter the loops below at least once.
          retLength = 65536;
          m_zstream.next_in = null;
          m_zstream.next_in_index = 0;
          m_zstream.avail_in = 0;
        }

        // The buffer only ever grows. When it is already big enough, its whole length is offered
        // as output space.
        if( ( m_compressionBuffer == null ) || ( m_compressionBuffer.Length < retLength ) )
        {
          m_compressionBuffer = new byte[ retLength ];
        }
        else
        {
          // allocate at least the length of a previously allocated block.
          retLength = m_compressionBuffer.Length;
        }

        m_zstream.next_out = m_compressionBuffer;
        m_zstream.next_out_index = 0;
        m_zstream.avail_out = (uint)retLength;

        // Save total_out for the call
        // We need it to know what was the output of the call.
        // And also, the total_out is not reset between calls,
        // so we need to remember where we were.
        ulong tableOffset = m_zstream.total_out;

        if( endOfData )
        {
          // Z_FINISH keeps returning Z_OK while it still needs output space. Each pass adds 64 KB
          // and resumes after the bytes already produced by this call.
          ReturnCode ret = XZLib.Deflate( m_zstream, FlushValue.Z_FINISH );
          while( ret == ReturnCode.Z_OK )
          {
            retLength += 65536;
            byte[] newArray = new byte[ retLength ];
            m_compressionBuffer.CopyTo( newArray, 0 );
            m_compressionBuffer = newArray;

            m_zstream.next_out = m_compressionBuffer;
            // Positions are measured from tableOffset because total_out counts across all calls,
            // while the buffer holds only this call's output.
            m_zstream.next_out_index = (uint)( m_zstream.total_out - tableOffset );
            m_zstream.avail_out = (uint)( retLength ) - (uint)( m_zstream.total_out - tableOffset );

            ret = XZLib.Deflate( m_zstream, FlushValue.Z_FINISH );
          }

          // Any result other than Z_STREAM_END after finishing is reported as a failure.
          if( ret == ReturnCode.Z_STREAM_END )
            retLength = (int)( m_zstream.total_out - tableOffset );
          else
            throw new Xceed.Compression.CompressionException( "Expected end of stream not found" );
        }
        else
        {
          FlushValue flushValue = FlushValue.Z_NO_FLUSH;

          // Handle the Flush of the internal compressor here,
          // so we stay synchronized.
          m_flushCalled = false;
          // A zero-length, non-final call is a flush request. The flag makes the next zero-length
          // call return nothing.
          if( count == 0 )
          {
            m_flushCalled = true;

            // We need to give either Z_SYNC_FLUSH or Z_FULL_FLUSH as FlushValue.
            // See comment at the beginning of this call.
            flushValue = FlushValue.Z_SYNC_FLUSH;
          }

          ReturnCode ret = XZLib.Deflate( m_zstream, flushValue );
          // The buffer is grown only while input is still pending and the output space is full.
          while( ( m_zstream.avail_out == 0 ) && ( m_zstream.avail_in != 0 ) )
          {
            retLength += 65536;
            byte[] newArray = new byte[ retLength ];
            m_compressionBuffer.CopyTo( newArray, 0 );
            m_compressionBuffer = newArray;

            m_zstream.next_out = m_compressionBuffer;
            m_zstream.next_out_index = (uint)( m_zstream.total_out - tableOffset );
            m_zstream.avail_out = (uint)( retLength ) - (uint)( m_zstream.total_out - tableOffset );

            ret = XZLib.Deflate( m_zstream, flushValue );
          }

          if( ret == ReturnCode.Z_OK )
            retLength = (int)( m_zstream.total_out - tableOffset );
          else
            throw new Xceed.Compression.CompressionException( "Expected end of stream not found" );
        }

        // The caller receives the internal buffer itself, not a copy.
        compressed = m_compressionBuffer;

        return retLength;
      }
      catch( CompressionException )
      {
        throw;
      }
      catch( Exception ex )
      {
        if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( ex ) )
          throw;

        throw new Xceed.Compression.CompressionInternalException( ex );
      }
    }
  }
}
