/*
 * Reads and writes the gzip container around deflate data. The constructors and static helpers set
 * the level and header. The header writer or reader then emits or parses the fixed 10-byte header
 * and its optional fields, and returns a CRC32 ChecksumStream over a Deflated CompressedStream on
 * the same stream. Read and Write count uncompressed bytes in m_uncompressedSize, which the footer
 * code pairs with the running CRC32 to write or verify the 8-byte trailer. Once a header has been
 * fully read or written, the GZipHeader object is locked against further changes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Streams;

namespace Xceed.Compression.Formats
{
  internal class GZipCompressedStream : FormattedCompressedStream
  {
    // GZipCompressedStream constructors
    #region Public Constructors

    public GZipCompressedStream( Stream inner )
      : base(inner)
    {
      // With this constructor the level stays at the Highest default and no header is read here;
      // compare the readHeader overload.
      if( inner == null )
        throw new ArgumentNullException( "inner" );
    }

    public GZipCompressedStream( Stream inner, CompressionLevel level )
      : base(inner)
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );
      // Validate the level value.
      if( !Enum.IsDefined( typeof( CompressionLevel ), level ) )
        throw new ArgumentException( "An attempt was made to use an unknown compression level.", "level" );

      // Kept only for the CompressedStream that ReadHeader or WriteHeader builds; nothing else in
      // this class reads it.
      m_level = level;
    }

    public GZipCompressedStream( Stream inner, GZipHeader header, CompressionLevel level )
      : base(inner)
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );
      // Writability is required up front because this overload writes the header at the end of the
      // constructor.
      if( !inner.CanWrite )
        throw new ArgumentException( "The inner stream must be writable when using this constructor.", "inner" );
      if (header == null)
        throw new ArgumentNullException( "header" );
      // Validate the level value.
      if( !Enum.IsDefined( typeof( CompressionLevel ), level ) )
        throw new ArgumentException( "An attempt was made to use an unknown compression level.", "level" );

      // The caller's header object itself is stored, not a copy, so once WriteHeader runs its Lock
      // also freezes the caller's instance and later property changes on it throw.
      m_gzipHeader = header;
      m_level = level;
      this.CheckWriteHeader();
    }

    public GZipCompressedStream( Stream inner, CompressionLevel level, bool readHeader )
      : base(inner)
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );
      // Validate the level value.
      if( !Enum.IsDefined( typeof( CompressionLevel ), level ) )
        throw new ArgumentException( "An attempt was made to use an unknown compression level.", "level" );
      // Checked only when readHeader is true; a write-only inner stream is accepted when
      // readHeader is false.
      if( readHeader && !inner.CanRead )
        throw new ArgumentException( "An attempt was made to read the header while the inner stream was not readable.", "inner" );

      m_level = level;
      if( readHeader )
        this.CheckReadHeader();
    }

    #endregion Public Constructors

    // GZipCompressedStream public properties
    #region Public Properties

    public GZipHeader Header
    {
      get
      {
        // Returns the live object, not a copy; when reading, its fields are those ReadHeader
        // filled in.
        return m_gzipHeader;
      }
    }

    #endregion Public Properties

    // GZipCompressedStream public static methods
    #region Public Static Methods

    public static byte[] Compress( byte[] buffer )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      // This overload always compresses the whole array at the Highest level.
      return GZipCompressedStream.Compress( buffer, 0, buffer.Length, CompressionLevel.Highest );
    }

    public static byte[] Compress( byte[] buffer, CompressionLevel level )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      return GZipCompressedStream.Compress( buffer, 0, buffer.Length, level );
    }

    public static byte[] Compress( byte[] buffer, int offset, int count, CompressionLevel level )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset parameter cannot be less than zero." );
      if( count < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter cannot be less than zero." );
      // Written as count > Length - offset so that, for example, Length 10, offset 4, count 7 is
      // rejected because only 6 bytes remain; offset is already known to be non-negative here.
      if( count > buffer.Length - offset )
        ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter exceeds the buffer's remaining length after offset." );

      using( MemoryStream outputStream = new MemoryStream() )
      {
        // ToArray is called only after this using block has disposed the gzip stream, so any
        // output the stream produces when disposed is included in the result.
        using( GZipCompressedStream stream = new GZipCompressedStream( outputStream, level ) )
        {
          stream.Write( buffer, offset, count );
          stream.Transient = true;
        }

        return outputStream.ToArray();
      }
    }

    public static byte[] Decompress( byte[] buffer )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      return GZipCompressedStream.Decompress( buffer, 0, buffer.Length );
    }

    public static byte[] Decompress( byte[] buffer, int offset, int count )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset parameter cannot be less than zero." );
      if( count < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter cannot be less than zero." );
      if( count > ( buffer.Length - offset ) )
        ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count parameter exceeds the buffer's remaining length after offset." );

      byte[] outputBytes = new byte[ 0 ];

      using( MemoryStream inputStream = new MemoryStream( buffer, offset, count ) )
      {
        using( MemoryStream outputStream = new MemoryStream() )
        {
          // Built with the one-argument constructor, so the level is the Highest default and no
          // header is read inside the constructor.
          using( GZipCompressedStream stream = new GZipCompressedStream( inputStream ) )
          {
            // Drains the stream in 32 KB chunks until Read returns 0; the chunk size changes only
            // how many Read calls are made, not the result.
            byte[] bytesRead = new byte[ 32768 ];
            int numberOfBytesRead = 0;
            while( ( numberOfBytesRead = stream.Read( bytesRead, 0, bytesRead.Length ) ) > 0 )
            {
              outputStream.Write( bytesRead, 0, numberOfBytesRead );
            }
          }

          outputBytes = outputStream.ToArray();
        }
      }

      return outputBytes;
    }

    #endregion Public Static Methods

    // GZipCompressedStream public methods
    #region Public Methods

    public override int Read( byte[] buffer, int offset, int count )
    {
      // Counts decompressed bytes actually handed to the caller; this is the total ReadFooter
      // compares with the stored size, so it only matches once every byte has been read.
      int bytesRead = base.Read( buffer, offset, count );
      m_uncompressedSize += bytesRead;
      return bytesRead;
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      base.Write( buffer, offset, count );
      // Counted after base.Write returns, so a Write that throws adds nothing; this is the
      // uncompressed length WriteFooter stores.
      m_uncompressedSize += count;
    }

    #endregion Public Methods

    // GZipCompressedStream protected methods
    #region Protected Methods

    protected override Stream ReadHeader( Stream stream )
    {
      Debug.Assert( stream != null, "The stream argument is null." );

      byte[] headerBytes = null;

      bool hasExtraHeader = false;
      bool hasFileName = false;
      bool hasComment = false;

      int calculatedHeaderChecksum = 0;

      // The header and the compressed data that follows come from the same stream, so the header
      // must be consumed first; the reader is closed in the finally block on every path, including
      // the early return and each throw.
      BinaryReader headerReader = new BinaryReader( new TransientStream( stream ) );
      try
      {
        // Read 10 bytes of header (fixed length portion)
        headerBytes = headerReader.ReadBytes( 10 );
        // Input with no bytes at all is not an error: it returns a plain TransientStream over
        // stream, skips the footer reservation below, and leaves the header at its defaults and
        // unlocked.
        if( ( headerBytes == null ) || ( headerBytes.Length == 0 ) )
          return new TransientStream( stream );

        // A partial fixed header, anything from 1 to 9 bytes, counts as truncated input.
        if( headerBytes.Length != 10 )
          throw new System.IO.IOException( "There is not enough data in the stream." );

        // Reached only after a full fixed header; 8 matches the CRC32 plus uncompressed size that
        // ReadFooter parses from the footer.
        this.SetReservedFooter( 8 );

        // Check for header signature
        if( ( headerBytes[ 0 ] != 31 ) || ( headerBytes[ 1 ] != 139 ) )
          throw new System.IO.IOException( "The compressed data contains an invalid header signature." );
        // Check for a valid compression method
        if( headerBytes[ 2 ] != 8 )
          throw new System.NotSupportedException( "An attempt was made to use an unsupported compression method. Only Deflate is supported by the GZipCompressedStream." );

        // Byte 3 holds the flag bits defined in the private constants; each is tested on its own
        // and any other bits are ignored.
        m_gzipHeader.IsTextFile = ( ( ( headerBytes[ 3 ] & IsTextFileBit ) != 0 ) ? true : false );
        m_gzipHeader.HasHeaderChecksum = ( ( ( headerBytes[ 3 ] & HasHeaderChecksumBit ) != 0 ) ? true : false );
        hasExtraHeader = ( ( ( headerBytes[ 3 ] & HasExtraHeaderBit ) != 0 ) ? true : false );
        hasFileName = ( ( ( headerBytes[ 3 ] & HasFilenameBit ) != 0 ) ? true : false );
        hasComment = ( ( ( headerBytes[ 3 ] & HasCommentBit ) != 0 ) ? true : false );

        // The 4-byte time at offset 4 is in seconds; multiplying by 10,000,000 turns it into the
        // 100-nanosecond ticks FromFileTime expects, and the added constant shifts the origin, the
        // same constant WriteHeader subtracts.
        uint unixTime = BitConverter.ToUInt32( headerBytes, 4 );
        long fileTime = (long)( unixTime ) * 10000000 + 116444736000000000;
        m_gzipHeader.LastWriteDateTime = DateTime.FromFileTime( fileTime ).ToLocalTime();

        // The header CRC is accumulated in stream order, fixed part first, then extra length and
        // data, then file name and comment with their zero terminators, matching the order
        // WriteHeader uses.
        if( m_gzipHeader.HasHeaderChecksum )
          calculatedHeaderChecksum = ChecksumStream.CalculateCrc32( headerBytes, 0, headerBytes.Length, calculatedHeaderChecksum );

        // Load extra header information
        m_gzipHeader.ExtraHeader = null;
        // Setting ExtraHeader to null above actually stores an empty array through the setter, so
        // a clear flag or a zero length both leave it empty rather than null.
        if( hasExtraHeader )
        {
          ushort extraHeaderSize = headerReader.ReadUInt16();
          if( extraHeaderSize > 0 )
            m_gzipHeader.ExtraHeader = headerReader.ReadBytes( (int)extraHeaderSize );

          if( m_gzipHeader.HasHeaderChecksum )
          {
            // The two length bytes feed the header CRC as well as the extra data they announce.
            byte[] sizeBytes = BitConverter.GetBytes( extraHeaderSize );
            calculatedHeaderChecksum = ChecksumStream.CalculateCrc32( sizeBytes, 0, sizeBytes.Length, calculatedHeaderChecksum );

            if( extraHeaderSize > 0 )
              calculatedHeaderChecksum = ChecksumStream.CalculateCrc32( m_gzipHeader.ExtraHeader, 0, extraHeaderSize, calculatedHeaderChecksum );
          }
        }

        // Read in the original filename (without path)
        m_gzipHeader.FileName = string.Empty;
        if( hasFileName )
        {
          using( MemoryStream fileNameBytes = new MemoryStream() )
          {
            byte nextByte = 0;
            // Collects bytes up to the zero terminator, which is not kept; if the stream ends
            // first, BinaryReader.ReadByte throws EndOfStreamException.
            while( ( nextByte = headerReader.ReadByte() ) != 0 )
            {
              fileNameBytes.WriteByte( nextByte );
            }
            byte[] fileName = fileNameBytes.ToArray();
            // One byte longer than the name, and the new array's last byte is already zero, so the
            // CRC covers the terminator exactly as it was stored.
            byte[] completeFileName = new byte[ fileName.Length + 1 ];
            fileName.CopyTo( completeFileName, 0 );

            if( m_gzipHeader.HasHeaderChecksum )
              calculatedHeaderChecksum = ChecksumStream.CalculateCrc32( completeFileName, 0, completeFileName.Length, calculatedHeaderChecksum );

            // Decoded with Encoding.Default, the same encoding WriteHeader uses for the name.
            m_gzipHeader.FileName = Encoding.Default.GetString( fileName, 0, fileName.Length );
          }
        }

        // Reset first so a header without the comment flag reports an empty string.
        m_gzipHeader.Comment = string.Empty;
        if( hasComment )
        {
          using( MemoryStream commentBytes = new MemoryStream() )
          {
            byte nextByte = 0;
            while( ( nextByte = headerReader.ReadByte() ) != 0 )
            {
              commentBytes.WriteByte( nextByte );
            }
            byte[] comment = commentBytes.ToArray();
            byte[] completeComment = new byte[ comment.Length + 1 ];
            comment.CopyTo( completeComment, 0 );

            if( m_gzipHeader.HasHeaderChecksum )
              calculatedHeaderChecksum = ChecksumStream.CalculateCrc32( completeComment, 0, completeComment.Length, calculatedHeaderChecksum );

            m_gzipHeader.Comment = Encoding.Default.GetString( comment, 0, comment.Length );
          }
        }

        if( m_gzipHeader.HasHeaderChecksum )
        {
          // Only the low 16 bits of the running CRC32 are stored, read back as a little-endian
          // ushort after all optional fields.
          ushort calculatedChecksum = (ushort)( calculatedHeaderChecksum & 0xffff );
          ushort actualChecksum = headerReader.ReadUInt16();

          if( actualChecksum != calculatedChecksum )
            throw new System.IO.IOException( "The compressed data contains an invalid header checksum." );
        }
      }
      finally
      {
        headerReader.Close();
      }
      // Reached only after a complete parse; the early return for empty input and any throw above
      // leave the header unlocked.
      m_gzipHeader.Lock();

      // Same chain as WriteHeader builds, level offset by 128 in both; decompressed bytes pass
      // through the ChecksumStream, whose Checksum ReadFooter later compares with the stored
      // CRC32.
      CompressedStream cstream = new CompressedStream( stream, CompressionMethod.Deflated, (CompressionLevel)( (int)m_level + 128 ) );
      cstream.Transient = true;
      return new ChecksumStream( cstream, ChecksumType.CRC32 );
    }

    protected override System.IO.Stream WriteHeader( System.IO.Stream stream )
    {
      Debug.Assert( stream != null, "The stream argument is null." );

      // Only the fixed part is built here; the optional fields follow in the order extra data,
      // file name, comment, then header CRC.
      byte[] headerBytes = new byte[ 10 ];

      bool hasExtraHeader = false;
      bool hasFileName = false;
      bool hasComment = false;

      int calculatedHeaderChecksum = 0;

      BinaryWriter headerWriter = new BinaryWriter( new TransientStream( stream ) );
      try
      {
        // Fixed portion of header.
        headerBytes[ 0 ] = 31; // Signature
        headerBytes[ 1 ] = 139;
        headerBytes[ 2 ] = 8; // Deflate Compression
        headerBytes[ 3 ] = 0;

        if( m_gzipHeader.IsTextFile )
          headerBytes[ 3 ] |= IsTextFileBit;
        if( m_gzipHeader.HasHeaderChecksum )
          headerBytes[ 3 ] |= HasHeaderChecksumBit;

        // ExtraHeader, FileName and Comment are never null because GZipHeader replaces null with
        // empty values, so each field is written only when non-empty and its flag bit follows from
        // that alone.
        if( m_gzipHeader.ExtraHeader.Length > 0 )
        {
          hasExtraHeader = true;
          headerBytes[ 3 ] |= HasExtraHeaderBit;
        }
        if( m_gzipHeader.FileName.Length > 0 )
        {
          hasFileName = true;
          headerBytes[ 3 ] |= HasFilenameBit;
        }
        if( m_gzipHeader.Comment.Length > 0 )
        {
          hasComment = true;
          headerBytes[ 3 ] |= HasCommentBit;
        }

        // Inverse of the ReadHeader conversion: if fileTime equals the constant plus 100,000,000
        // ticks, unixTime is 10; any fraction of a second is dropped by the integer division.
        DateTime univTime = m_gzipHeader.LastWriteDateTime.ToUniversalTime();
        long fileTime = univTime.ToFileTime();
        uint unixTime = (uint)( ( fileTime - 116444736000000000 ) / 10000000 );
        byte[] timeBytes = BitConverter.GetBytes( unixTime );
        timeBytes.CopyTo( headerBytes, 4 );

        headerBytes[ 9 ] = 0xff; // OS ID: unknown

        headerWriter.Write( headerBytes );

        if( m_gzipHeader.HasHeaderChecksum )
          calculatedHeaderChecksum = ChecksumStream.CalculateCrc32( headerBytes, 0, headerBytes.Length, calculatedHeaderChecksum );

        // Variable size extra headers
        if( hasExtraHeader )
        {
          // BinaryWriter writes the length as a 2-byte little-endian prefix followed by the bytes,
          // and both parts feed the header CRC in that same order.
          ushort extraHeaderSize = (UInt16)m_gzipHeader.ExtraHeader.Length;

          if( m_gzipHeader.HasHeaderChecksum )
          {
            byte[] sizeBytes = BitConverter.GetBytes( extraHeaderSize );
            calculatedHeaderChecksum = ChecksumStream.CalculateCrc32( sizeBytes, 0, sizeBytes.Length, calculatedHeaderChecksum );
            calculatedHeaderChecksum = ChecksumStream.CalculateCrc32( m_gzipHeader.ExtraHeader, 0, extraHeaderSize, calculatedHeaderChecksum );
          }

          headerWriter.Write( extraHeaderSize );
          headerWriter.Write( m_gzipHeader.ExtraHeader );
        }

        // Filename null-terminated
        if( hasFileName )
        {
          byte[] fileName = Encoding.Default.GetBytes( m_gzipHeader.FileName );
          // The extra array element stays zero and is the terminator ReadHeader stops at.
          byte[] completeFilename = new byte[ fileName.Length + 1 ];
          fileName.CopyTo( completeFilename, 0 );
          if( m_gzipHeader.HasHeaderChecksum )
            calculatedHeaderChecksum = ChecksumStream.CalculateCrc32( completeFilename, 0, completeFilename.Length, calculatedHeaderChecksum );

          headerWriter.Write( completeFilename );
        }

        // Comment null-terminated
        if( hasComment )
        {
          // Encoded with Encoding.Default as ReadHeader decodes it; characters that encoding
          // cannot represent do not round-trip.
          byte[] comment = Encoding.Default.GetBytes( m_gzipHeader.Comment );
          byte[] completeComment = new byte[ comment.Length + 1 ];
          comment.CopyTo( completeComment, 0 );

          if( m_gzipHeader.HasHeaderChecksum )
            calculatedHeaderChecksum = ChecksumStream.CalculateCrc32( completeComment, 0, completeComment.Length, calculatedHeaderChecksum );

          headerWriter.Write( completeComment );
        }

        if( m_gzipHeader.HasHeaderChecksum )
        {
          ushort checksum = (ushort)( calculatedHeaderChecksum & 0xffff );
          // Low 16 bits of the CRC32 of every header byte written before it, which ReadHeader
          // verifies.
          headerWriter.Write( checksum );
        }
      }
      finally
      {
        headerWriter.Close();
      }
      // From here on the GZipHeader rejects changes, since its bytes are already in the output.
      m_gzipHeader.Lock();

      // Written data passes through the ChecksumStream before reaching the compressor, so its
      // Checksum is the CRC32 of the uncompressed bytes that WriteFooter stores.
      CompressedStream cstream = new CompressedStream( stream, CompressionMethod.Deflated, (CompressionLevel)( (int)m_level + 128 ) );
      cstream.Transient = true;
      return new ChecksumStream( cstream, ChecksumType.CRC32 );
    }

    protected override void ReadFooter( System.IO.Stream stream )
    {
      // Skipped when FooterSize is zero; ReadHeader reserves the 8 bytes only after reading a full
      // fixed header.
      if( this.FooterSize > 0 )
      {
        byte[] footer = new byte[ 8 ];
        this.GetFooter( footer, 0 );

        // Bytes 0 to 3 hold the CRC32 of the uncompressed data, compared with the running checksum
        // of the inner ChecksumStream.
        uint footerChecksum = BitConverter.ToUInt32( footer, 0 );
        ChecksumStream checksumStream = this.InnerStream as ChecksumStream;
        if( (int)footerChecksum != checksumStream.Checksum )
          throw new System.IO.IOException( "The calculated checksum differs from the stored checksum." );

        uint footerSize = BitConverter.ToUInt32( footer, 4 );
        // The stored size is the uncompressed length modulo 2^32: for 5,368,709,120 bytes the low
        // 32 bits are 1,073,741,824, and that is the value that must match.
        if( (uint)( m_uncompressedSize & 0x00000000ffffffff ) != footerSize )
          throw new System.IO.IOException( "The calculated uncompressed size differs from the stored uncompressed size." );
      }
    }

    protected override void WriteFooter( System.IO.Stream stream )
    {
      ChecksumStream checksumStream = this.InnerStream as ChecksumStream;
      // CRC first, then size, the order ReadFooter expects; the size keeps only its low 32 bits,
      // so lengths of 4 GiB or more wrap.
      stream.Write( BitConverter.GetBytes( (uint)checksumStream.Checksum ), 0, 4 );
      stream.Write( BitConverter.GetBytes( (uint)( m_uncompressedSize & 0x00000000ffffffff ) ), 0, 4 );
    }

    #endregion Protected Methods

    // GZipCompressedStream private constants
    #region Private Constants

    private const byte IsTextFileBit = 1;
    /// <summary>
    /// Bit values within header byte 3; WriteHeader sets no higher bits and ReadHeader ignores
    /// them.
    /// </summary>
    private const byte HasHeaderChecksumBit = 2;
    private const byte HasExtraHeaderBit = 4;
    private const byte HasFilenameBit = 8;
    private const byte HasCommentBit = 16;

    #endregion

    // GZipCompressedStream private fields
    #region Private Fields

    private GZipHeader m_gzipHeader = new GZipHeader();
    /// <summary>
    /// Stays in effect unless a constructor with a level argument replaces it, which is the case
    /// for the one-argument constructor and for Decompress.
    /// </summary>
    private CompressionLevel m_level = CompressionLevel.Highest;
    /// <summary>
    /// A long, so counting does not overflow before the footer code reduces it to 32 bits.
    /// </summary>
    private long m_uncompressedSize = 0;

    #endregion Private Fields
  }
}
