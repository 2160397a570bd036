/*
 * Implements zlib's DeflateInit2 and Deflate on top of a framework DeflateStream. DeflateInit2
 * checks the arguments, maps the level and attaches a DeflateState to the z_stream_s, and Deflate
 * reads that state on every call. Deflate pushes all of next_in into the deflater and keeps an
 * Adler-32 of the input when the zlib wrapper is on. It then copies bytes from the pending buffer
 * into next_out as far as avail_out allows. DeflateInit2 must be called first; after Z_FINISH,
 * further input is refused.
 */
using System;
using System.IO;

namespace Xceed.Compression.CompressionEngine.Managed
{
  internal enum ReturnCode
  {
    Z_OK = 0,
    Z_STREAM_END = 1,
    Z_STREAM_ERROR = -2,
    Z_BUF_ERROR = -5
  }

  internal enum FlushValue
  {
    Z_NO_FLUSH = 0,
    Z_SYNC_FLUSH = 2,
    Z_FULL_FLUSH = 3,
    Z_FINISH = 4
  }

  internal enum CompressionStrategy
  {
    Z_DEFAULT_STRATEGY = 0
  }

  // The zlib-style stream record the compressors drive: input window, output window, totals.
  internal class z_stream_s
  {
    public byte[] next_in = null;
    public uint next_in_index = 0;
    public uint avail_in = 0;
    public ulong total_in = 0;

    public byte[] next_out = null;
    public uint next_out_index = 0;
    public uint avail_out = 0;
    public ulong total_out = 0;

    internal DeflateState state = null;
  }

  // The engine's state: System.IO.Compression.DeflateStream does the deflating into "pending",
  // from which Deflate hands the bytes out as the caller's output window allows.
  internal class DeflateState
  {
    public MemoryStream pending = new MemoryStream();
    public int pendingStart = 0;
    public System.IO.Compression.DeflateStream deflate = null;
    public bool zlibWrapper = false;
    public uint adler = 1;
    public bool finished = false;
  }

  // zlib's deflate entry points over System.IO.Compression.DeflateStream (method 8 only: the framework has
  // no Deflate64 encoder). windowBits < 0 gives raw deflate, windowBits > 0 the zlib wrapper (RFC 1950).
  internal sealed class XZLib
  {
    private XZLib()
    {
    }

    public static ReturnCode DeflateInit2( z_stream_s strm, int level, int method, int windowBits, int memLevel, CompressionStrategy strategy )
    {
      // The sign of windowBits only chooses the wrapper, and its magnitude must lie in 8..15; for
      // example, -15 and 15 both pass.
      int bits = Math.Abs( windowBits );

      if( ( strm == null ) || ( method != 8 ) || ( bits < 8 ) || ( bits > 15 ) || ( level < -1 ) || ( level > 9 ) )
        return ReturnCode.Z_STREAM_ERROR;

      // Level -1 and levels 6..9 map to Optimal, 0 maps to NoCompression, and 1..5 map to Fastest;
      // for example, level 3 gives Fastest.
      System.IO.Compression.CompressionLevel frameworkLevel = System.IO.Compression.CompressionLevel.Optimal;
      if( level == 0 )
        frameworkLevel = System.IO.Compression.CompressionLevel.NoCompression;
      else if( ( level > 0 ) && ( level < 6 ) )
        frameworkLevel = System.IO.Compression.CompressionLevel.Fastest;

      DeflateState state = new DeflateState();
      state.zlibWrapper = ( windowBits > 0 );
      if( state.zlibWrapper )
      {
        // CMF: deflate with a 32K window; FLG: default level, check bits.
        state.pending.WriteByte( 0x78 );
        state.pending.WriteByte( 0x9C );
      }
      // leaveOpen is true so that closing the deflater on Z_FINISH leaves pending usable, both for
      // the trailer and for handing out its bytes.
      state.deflate = new System.IO.Compression.DeflateStream( state.pending, frameworkLevel, true );

      strm.state = state;
      strm.total_in = 0;
      strm.total_out = 0;
      return ReturnCode.Z_OK;
    }

    public static ReturnCode Deflate( z_stream_s strm, FlushValue flush )
    {
      if( ( strm == null ) || ( strm.state == null ) )
        return ReturnCode.Z_STREAM_ERROR;

      DeflateState state = strm.state;

      if( strm.avail_in > 0 )
      {
        // Input after Z_FINISH has nowhere to go, since the deflater has been closed.
        if( state.finished )
          return ReturnCode.Z_STREAM_ERROR;

        state.deflate.Write( strm.next_in, (int)strm.next_in_index, (int)strm.avail_in );
        if( state.zlibWrapper )
          state.adler = Adler32( state.adler, strm.next_in, (int)strm.next_in_index, (int)strm.avail_in );

        strm.total_in += strm.avail_in;
        strm.next_in_index += strm.avail_in;
        strm.avail_in = 0;
      }

      if( !state.finished )
      {
        if( flush == FlushValue.Z_FINISH )
        {
          // Closing writes the final deflate block into pending, and the Adler-32 of all input
          // follows it most significant byte first, the order RFC 1950 uses for the trailer.
          state.deflate.Close();
          if( state.zlibWrapper )
          {
            state.pending.WriteByte( (byte)( state.adler >> 24 ) );
            state.pending.WriteByte( (byte)( state.adler >> 16 ) );
            state.pending.WriteByte( (byte)( state.adler >> 8 ) );
            state.pending.WriteByte( (byte)state.adler );
          }
          state.finished = true;
        }
        else if( flush != FlushValue.Z_NO_FLUSH )
        {
          state.deflate.Flush();
        }
      }

      // Hand out the pending output.
      int available = (int)state.pending.Length - state.pendingStart;
      // Only what fits is copied, and the rest stays in pending for the next call. For example, 10
      // pending bytes with avail_out 4 copy 4 bytes, leave pendingStart at 4 and return Z_OK, so
      // the caller must call again with more output room.
      int copied = Math.Min( available, (int)strm.avail_out );
      if( copied > 0 )
      {
        Array.Copy( state.pending.GetBuffer(), state.pendingStart, strm.next_out, (int)strm.next_out_index, copied );
        state.pendingStart += copied;
        strm.next_out_index += (uint)copied;
        strm.avail_out -= (uint)copied;
        strm.total_out += (ulong)copied;
      }

      // The buffer is reset only once it has been fully handed out, and Z_STREAM_END is returned
      // only then, so a finished stream with output still left keeps returning Z_OK.
      if( state.pendingStart == state.pending.Length )
      {
        state.pending.SetLength( 0 );
        state.pending.Position = 0;
        state.pendingStart = 0;

        if( state.finished )
          return ReturnCode.Z_STREAM_END;
      }

      return ReturnCode.Z_OK;
    }

    private static uint Adler32( uint adler, byte[] buffer, int offset, int count )
    {
      // Both sums are reduced modulo 65521 after every byte, so neither can overflow the uint
      // before it is packed back as b in the high half and a in the low half.
      uint a = adler & 0xffff;
      uint b = adler >> 16;

      for( int i = offset; i < offset + count; i++ )
      {
        a = ( a + buffer[ i ] ) % 65521;
        b = ( b + a ) % 65521;
      }

      return ( b << 16 ) | a;
    }
  }
}
