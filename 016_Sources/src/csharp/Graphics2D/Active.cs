/*
 * Holds the per-element attribute state used when emitting SVG elements for chart objects: an
 * attribute table, a custom attribute string, the target device and flags for whether the style
 * was applied and whether the tag is open. The base class names its element "g". The anchor
 * subclass names it "a" and fills the table with link attributes taken from an event sink's URL
 * and new-window flag for one object index. It rebuilds the table only when the link settings
 * change, and then clears the applied flag. GetID builds an identifier from the sink's chart
 * element name and the object's indices.
 */
using System.Collections;
using dg2 = System.Drawing.Drawing2D;

using System.ComponentModel;
using Xceed.Chart.Utilities;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D
{
  [EditorBrowsableAttribute(EditorBrowsableState.Never)]
  public class ActiveStyleBaseSVG
  {
    // Attributes
    public Hashtable m_Attributes;
    public string m_sCustomAttributes;

    protected bool m_bStyleApplied;
    protected bool m_bTagOpen;

    protected GraphicsDeviceGDI m_Device;

    // Construction/destruction
    public ActiveStyleBaseSVG( GraphicsDeviceGDI device )
    {
      m_Attributes = new Hashtable();
      m_bStyleApplied = false;
      m_Device = device;
    }
    public virtual void UpdateAttributes()
    {
    }
    public virtual string GetElementName()
    {
      return "g";
    }

    // Misc.
    public virtual bool StyleApplied
    {
      get{ return m_bStyleApplied; }
      set{ m_bStyleApplied = value; }
    }
    public virtual bool TagOpen
    {
      get{ return m_bTagOpen; }
      set{ m_bTagOpen = value; }
    }
  }
  [EditorBrowsableAttribute(EditorBrowsableState.Never)]
  public class ActiveAnchorStyleSVG : ActiveStyleBaseSVG
  {
    // Attributes
    protected int m_nIndex;
    protected IObjectEventSink m_ObjectEventSink;
    // Construction/destruction
    public ActiveAnchorStyleSVG( GraphicsDeviceGDI device ) : base(device)
    {
    }
    public void SetEventSink( IObjectEventSink objectEventSink, int nIndex )
    {
      // A repeat call is skipped only when a sink is already held and the new sink reports the
      // same URL and new-window flag. A null new sink never matches, so it clears the table.
      if( m_ObjectEventSink != null && IsEqual( objectEventSink, nIndex ) )
        return;
      m_ObjectEventSink = objectEventSink;
      m_nIndex = nIndex;
      // Hashtable.Add throws on a duplicate key, so the table is emptied before the link
      // attributes are added again.
      m_Attributes.Clear();
      if( m_ObjectEventSink != null )
      {
        string sUrl = m_ObjectEventSink.GetURL( m_nIndex );
        // An empty URL leaves the table empty, so the element carries no link attributes.
        if( sUrl.Length != 0 )
        {
          m_Attributes.Add("xlink:href", sUrl );
          if( m_ObjectEventSink.GetOpenInNewWindow( m_nIndex ) )
          {
            m_Attributes.Add("xlink:show", "new" );
            m_Attributes.Add("target", "_blank" );
          }
          else
            m_Attributes.Add("xlink:show", "replace" );
        }
      }
      m_bStyleApplied = false;
    }
    public override string GetElementName()
    {
      return "a";
    }
    /// <summary>
    /// The indices from the object description are appended in order, each after an underscore; for
    /// an element name N and indices 2 and 5 the result is N_2_5, and with no index array it is
    /// just N.
    /// </summary>
    protected static string GetID( IObjectEventSink objectEventSink, int nIndex )
    {
      ChartElement elem = objectEventSink.GetChartElement();
      ObjectDescription objDescr = new ObjectDescription();
      string sID = CommonFunctions.EnumValueToString( typeof(ChartElement), (int)elem );
      objectEventSink.GetObjectDescription( nIndex, ref objDescr );
      if( objDescr.m_arrIndices != null )
        for( int i = 0; i < objDescr.m_arrIndices.Length; ++i )
          sID += "_" + objDescr.m_arrIndices[i].ToString();
      return sID;
    }
    /// <summary>
    /// Compares by URL and new-window flag only, not by sink identity or index. This means two
    /// different sinks that produce the same link count as equal.
    /// </summary>
    protected bool IsEqual( IObjectEventSink objectEventSink, int nIndex )
    {
      if( objectEventSink == null )
        return false;
      return objectEventSink.GetOpenInNewWindow(nIndex) == m_ObjectEventSink.GetOpenInNewWindow(m_nIndex) 
             && objectEventSink.GetURL(nIndex) ==  m_ObjectEventSink.GetURL(m_nIndex);
    }
  }
}
