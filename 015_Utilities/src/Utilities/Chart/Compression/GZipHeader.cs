/*
 * Holds the gzip header fields that GZipCompressedStream writes or fills in: text flag, header-CRC
 * flag, modification time, extra bytes, file name and comment. Setters replace null with an empty
 * array or string, so readers never see null. Every setter throws once Lock has been called, which
 * the stream does after a header is fully written or read.
 */
using System;

namespace Xceed.Compression.Formats
{
  internal class GZipHeader
  {
    public GZipHeader()
    {
    }

    /// <summary>
    /// Null arguments keep the empty defaults instead of being stored, matching the setters.
    /// </summary>
    public GZipHeader( bool isTextFile, bool hasHeaderChecksum, DateTime lastWriteDateTime, byte[] extraHeader, string fileName, string comment )
    {
      m_isTextFile = isTextFile;
      m_hasHeaderChecksum = hasHeaderChecksum;
      m_lastWriteDateTime = lastWriteDateTime;

      if( extraHeader != null )
        m_extraHeader = extraHeader;

      if( fileName != null )
        m_fileName = fileName;

      if( comment != null )
        m_comment = comment;
    }

    /// <summary>
    /// Copies values only: the new header starts unlocked even if the template is locked, and its
    /// ExtraHeader is the same array as the template's.
    /// </summary>
    public GZipHeader( GZipHeader template )
      : this( template.IsTextFile, template.HasHeaderChecksum, template.LastWriteDateTime, template.ExtraHeader, template.FileName, template.Comment )
    {
    }

    public bool IsTextFile
    {
      get
      {
        return m_isTextFile;
      }
      set
      {
        this.CheckIfLocked();
        m_isTextFile = value;
      }
    }

    public bool HasHeaderChecksum
    {
      get
      {
        return m_hasHeaderChecksum;
      }
      set
      {
        this.CheckIfLocked();
        m_hasHeaderChecksum = value;
      }
    }

    public DateTime LastWriteDateTime
    {
      get
      {
        return m_lastWriteDateTime;
      }
      set
      {
        this.CheckIfLocked();
        m_lastWriteDateTime = value;
      }
    }

    public byte[] ExtraHeader
    {
      get
      {
        return m_extraHeader;
      }
      set
      {
        this.CheckIfLocked();

        if( value == null )
          m_extraHeader = new byte[ 0 ];
        else
          m_extraHeader = value;
      }
    }

    public string FileName
    {
      get
      {
        return m_fileName;
      }
      set
      {
        this.CheckIfLocked();

        if( value == null )
          m_fileName = string.Empty;
        else
          m_fileName = value;
      }
    }

    public string Comment
    {
      get
      {
        return m_comment;
      }
      set
      {
        this.CheckIfLocked();

        if( value == null )
          m_comment = string.Empty;
        else
          m_comment = value;
      }
    }

    /// <summary>
    /// One-way: nothing clears the flag, so a locked header stays read-only for its lifetime.
    /// </summary>
    internal void Lock()
    {
      m_lock = true;
    }

    private void CheckIfLocked()
    {
      if( m_lock )
        throw new InvalidOperationException( "An attempt was made to modify the header. Once data is written to the GZipCompressedStream, the header cannot be modified." );
    }

    private bool m_isTextFile = false;
    private bool m_hasHeaderChecksum = false;
    /// <summary>
    /// Captured in local time when the header object is created, not when it is written;
    /// WriteHeader converts it to UTC.
    /// </summary>
    private DateTime m_lastWriteDateTime = DateTime.Now;
    private byte[] m_extraHeader = new byte[ 0 ];
    private string m_fileName = string.Empty;
    private string m_comment = string.Empty;

    private bool m_lock = false;
  }
}
