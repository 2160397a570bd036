/*
 * Writes a client-side HTML image map for a chart image. HTMLMapContext holds the output writer,
 * the map and image names, and script and attribute templates chosen for VBScript or JScript. For
 * each sink element it decides whether a click handler, a mouse-move handler and a title are
 * needed, and formats them. ImageMapBase.GenerateImageMap drives the output: first a script block
 * with one named function per needed handler, then a MAP element whose contents a derived class
 * writes, reusing the same handler names in onclick and onmousemove attributes. Custom area
 * attributes may embed #default_* placeholders, which are replaced with the generated attributes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Design = System.ComponentModel.Design;
using Xceed.Chart.Utilities;


namespace Xceed.Chart.GraphicsCore
{
  #region HTMLMapContext

  [EditorBrowsableAttribute(EditorBrowsableState.Never)]
  public class HTMLMapContext
  {
    #region Constructor

    /// <summary>
    /// The bUseVBScript flag picks the script language here. Calling either Init method again
    /// overwrites every script and attribute template.
    /// </summary>
    public HTMLMapContext(string sMapName, string sImageName, Size szControlDimensions, int nGridCellSize, TextWriter textWriter, ChartElement chartElementEvents, string sPostbackEventTemplate, bool bUseVBScript)
    {
      MapName = sMapName;
      ImageName = sImageName;
      GridCellSize = nGridCellSize;
      HTMLMap = textWriter;
      ChartElementEvents = chartElementEvents;
      PostbackEventTemplate = sPostbackEventTemplate;
      m_ControlDimensions = szControlDimensions;

      if (bUseVBScript == true)
      {
        InitTemplatesVBScript();
      }
      else
      {
        InitTemplatesJScript();
      }
    }

    #endregion Constructor

    #region Methods

    public void InitCommonTemplates()
    {
      SrciptEnd = "</script>";
      AttributeTitleTemplate = " title=\"{0}\"";
    }

    /// <summary>
    /// VBScript handlers are Subs, and the event attributes name the Sub without parentheses, e.g.
    /// onclick=E1aS3LB.
    /// </summary>
    public void InitTemplatesVBScript()
    {
      InitCommonTemplates();

      SrciptBegin = "<script LANGUAGE = \"VBScript\">";
      ScriptMouseMoveTemplate = "Sub {0}()\r\n  document.getElementById(\"{1}\").style.cursor = \"{2}\"\r\nEnd Sub";
      ScriptOpenInNewWindowTemplate = "Sub {0}()\r\n  window.open(\"{1}\")\r\nEnd Sub";
      ScriptNavigateTemplate = "Sub {0}()\r\n  window.navigate(\"{1}\")\r\nEnd Sub";
      ScriptPostpackTemplate = "Sub {0}()\r\n  {1}\r\nEnd Sub";
      AttributeMouseClickTemplate = " onclick={0}";
      AttributeMouseMoveTemplate = " onmousemove={0}";
    }

    /// <summary>
    /// Doubled braces are escapes for the format calls that fill these templates and come out as
    /// single braces. JScript attributes append () so the handler is called, e.g.
    /// onclick=E1aS3LB().
    /// </summary>
    public void InitTemplatesJScript()
    {
      InitCommonTemplates();

      SrciptBegin = "<script LANGUAGE = \"JScript\">";
      ScriptMouseMoveTemplate = "function {0}()\r\n{{\r\n  document.getElementById(\"{1}\").style.cursor = '{2}';\r\n}}";
      ScriptOpenInNewWindowTemplate = "function {0}()\r\n{{\r\n  window.open(\"{1}\");\r\n}}";
      ScriptNavigateTemplate = "function {0}()\r\n{{\r\n  window.navigate(\"{1}\");\r\n}}";
      ScriptNavigateTemplate = "function {0}()\r\n{{\r\n  window.navigate(\"{1}\");\r\n}}";
      ScriptPostpackTemplate = "function {0}()\r\n{{\r\n  {1};\r\n}}";
      AttributeMouseClickTemplate = " onclick={0}()";
      AttributeMouseMoveTemplate = " onmousemove={0}()";
    }

    /// <summary>
    /// An element is empty, and gets no script, only when all of these hold: it has no custom
    /// attributes, URL, tooltip or cursor change; its chart element type shares no flag with
    /// ChartElementEvents; and its ID is not int.MaxValue.
    /// </summary>
    public virtual bool IsEmpty(IObjectEventSink objectEventSink, int nID)
    {
      if(objectEventSink.GetCustomMapAreaAttributes(nID).Length > 0)
        return (false);

      return (objectEventSink.GetURL(nID).Length == 0 &&
              objectEventSink.GetTooltipText(nID).Length == 0 &&
              objectEventSink.GetChangeCursor(nID) == false &&
              ((objectEventSink.GetChartElement() & ChartElementEvents) == 0) &&
              (nID != int.MaxValue));
    }

    /// <summary>
    /// Returns an empty string unless HasMouseClick agrees. WriteMouseClickEvent uses the same
    /// test, so an attribute never names a handler that was not written.
    /// </summary>
    internal string GetOnMouseClickAttribute(IObjectEventSink objectEventSink, int nID)
    {
      if(HasMouseClick(objectEventSink, nID) == false)
        return("");

      return(string.Format(AttributeMouseClickTemplate, GetEventHandlerForMouseEvent(objectEventSink, nID, MouseAction.MouseDown)));
    }

    internal string GetOnMouseMoveAttribute(IObjectEventSink objectEventSink, int nID)
    {
      if(HasMouseMove(objectEventSink, nID) == false)
        return("");

      return(string.Format(AttributeMouseMoveTemplate, GetEventHandlerForMouseEvent(objectEventSink, nID, MouseAction.MouseMove)));
    }

    /// <summary>
    /// The tooltip is entity-encoded first, e.g. a"b becomes a&amp;quot;b, so a quote inside the
    /// text stays within the title value.
    /// </summary>
    internal string GetTitleAttribute(IObjectEventSink objectEventSink,int nID)
    {
      string sTooltip = objectEventSink.GetTooltipText(nID);

      if(sTooltip.Length == 0)
        return("");

      return(string.Format(AttributeTitleTemplate, EncodeAttributeText(sTooltip)));
    }

    /// <summary>
    /// Replaces the five HTML-special characters with entities and copies every other character
    /// unchanged; an empty input gives an empty string.
    /// </summary>
    private static string EncodeAttributeText(string sText)
    {
      StringBuilder sb = new StringBuilder(sText.Length);

      foreach(char c in sText)
      {
        switch(c)
        {
          case '&':  sb.Append("&amp;"); break;
          case '<':  sb.Append("&lt;"); break;
          case '>':  sb.Append("&gt;"); break;
          case '"':  sb.Append("&quot;"); break;
          case '\'': sb.Append("&#39;"); break;
          default:   sb.Append(c); break;
        }
      }

      return(sb.ToString());
    }

    /// <summary>
    /// Percent-encodes control characters, DEL, double quote and angle brackets as two upper-case
    /// hex digits, e.g. a tab becomes %09 and a double quote %22. The URL can then sit inside the
    /// double-quoted string of a script template.
    /// </summary>
    private static string EncodeScriptURL(string sURL)
    {
      StringBuilder sb = new StringBuilder(sURL.Length);

      foreach(char c in sURL)
      {
        if(c < ' ' || c == '\u007f' || c == '"' || c == '<' || c == '>')
          sb.AppendFormat("%{0:X2}", (int)c);
        else
          sb.Append(c);
      }

      return(sb.ToString());
    }

    /// <summary>
    /// With custom attributes, each placeholder is replaced by the matching generated attribute, or
    /// removed when that attribute is empty. Otherwise the click, move and title attributes are
    /// concatenated in that order.
    /// </summary>
    public string GetElementAttributes(IObjectEventSink objectEventSink, int nID)
    {
      string sAttributes;

      if(objectEventSink.GetCustomMapAreaAttributes(nID).Length > 0)
      {
        sAttributes = objectEventSink.GetCustomMapAreaAttributes(nID);
        sAttributes = sAttributes.Replace(ImageMapBase.c_sDefaultMouseClick, GetOnMouseClickAttribute(objectEventSink, nID));
        sAttributes = sAttributes.Replace(ImageMapBase.c_sDefaultMouseMove, GetOnMouseMoveAttribute(objectEventSink, nID));
        sAttributes = sAttributes.Replace(ImageMapBase.c_sDefaultTitle, GetTitleAttribute(objectEventSink, nID));
        return(sAttributes);
      }

      StringBuilder sb = new StringBuilder();
      sb.Append(GetOnMouseClickAttribute(objectEventSink, nID));
      sb.Append(GetOnMouseMoveAttribute(objectEventSink, nID));
      sb.Append(GetTitleAttribute(objectEventSink, nID));
      return(sb.ToString());
    }

    /// <summary>
    /// Without custom attributes, a click handler exists when there is a URL or the element type
    /// shares a flag with ChartElementEvents. With custom attributes, the same test applies only if
    /// they contain the click placeholder, so custom text without it suppresses the handler.
    /// </summary>
    protected bool HasMouseClick(IObjectEventSink objectEventSink, int nID)
    {
      string sAttributes = objectEventSink.GetCustomMapAreaAttributes(nID);

      //no custom attributes string
      if(sAttributes.Length == 0)
      {
        if(objectEventSink.GetURL(nID).Length > 0)
          return (true);

        if(ChartElementEvents != ChartElement.None)
          return ((objectEventSink.GetChartElement() & ChartElementEvents) != 0);

        return(false);
      }

      if (sAttributes.IndexOf(ImageMapBase.c_sDefaultMouseClick) == -1)
      {
        return(false);
      }

      if(objectEventSink.GetURL(nID).Length > 0)
        return(true);

      if(ChartElementEvents != ChartElement.None)
        return ((objectEventSink.GetChartElement() & ChartElementEvents) != 0);

      return(false);
    }

    /// <summary>
    /// Same placeholder rule as for clicks: custom attributes that lack the move placeholder
    /// disable the handler.
    /// </summary>
    protected virtual bool HasMouseMove(IObjectEventSink objectEventSink, int nID)
    {
      string sAttributes = objectEventSink.GetCustomMapAreaAttributes(nID);

      //true if we want to change the cursor type or if we are on a element that captured the mouse 
      bool bHasDefaultMouseMove = (objectEventSink.GetChangeCursor(nID) || (nID == int.MaxValue));

      if(sAttributes.Length == 0)    
        return(bHasDefaultMouseMove);

      if (sAttributes.IndexOf(ImageMapBase.c_sDefaultMouseMove) == -1)
      {
        return(false);
      }

      return(bHasDefaultMouseMove);
    }

    /// <summary>
    /// Follows HasMouseClick's placeholder rule, applied to the tooltip text.
    /// </summary>
    protected virtual bool HasTitle(IObjectEventSink objectEventSink, int nID)
    {
      string sAttributes = objectEventSink.GetCustomMapAreaAttributes(nID);

      //no custom attributes string
      if(sAttributes.Length == 0)
        return (objectEventSink.GetTooltipText(nID).Length > 0);

      //empty " #default_title" string
      if(sAttributes.IndexOf(ImageMapBase.c_sDefaultTitle) == -1)
        return(false);

      return(objectEventSink.GetTooltipText(nID).Length > 0);
    }

    /// <summary>
    /// Maps the cursor type to a CSS cursor keyword; unlisted types fall back to default.
    /// </summary>
    private static string GetCursorHTMLString(CursorType nCursorType)
    {
      switch(nCursorType)
      {
        case CursorType.Cross:      return "crosshair";
        case CursorType.Hand:       return "hand";
        case CursorType.Help:       return "help";
        case CursorType.IBeam:      return "text";
        case CursorType.SizeAll:    return "move";
        case CursorType.SizeNESW:   return "nesw-resize";
        case CursorType.SizeNS:     return "ns-resize";
        case CursorType.SizeNWSE:   return "nwse-resize";
        case CursorType.SizeWE:     return "we-resize";
        case CursorType.UpArrow:    return "n-resize";
        case CursorType.WaitCursor: return "wait";
        default:                    return "default";
      }
    }

    /// <summary>
    /// Builds a handler name from the sink's unique number and the element ID, both in lower-case
    /// hex, plus LB for MouseDown or MM for any other action. E.g. unique number 26, ID 3 and
    /// MouseDown give E1aS3LB. Script functions and area attributes both get their names here, so
    /// they always match.
    /// </summary>
    public string GetEventHandlerForMouseEvent(IObjectEventSink objectEventSink, int nID, MouseAction nMouseAction)
    {
      string sEventHandler = "E" + System.Convert.ToString(objectEventSink.GetUniqueNumber(), 16);
      sEventHandler += "S" + System.Convert.ToString(nID, 16);

      if(nMouseAction == MouseAction.MouseDown)
      {
        sEventHandler += "LB";
      }
      else
      {
        sEventHandler += "MM";
      }        

      return(sEventHandler);
    }

    public void WriteMouseMoveEvent(IObjectEventSink objectEventSink, int nID)
    {
      if (HasMouseMove(objectEventSink, nID) == false)
      {
        return;
      }

      // The generated function sets the cursor style of the page element whose id is ImageName.
      HTMLMap.WriteLine(ScriptMouseMoveTemplate, GetEventHandlerForMouseEvent(objectEventSink, nID, MouseAction.MouseMove), ImageName, GetCursorHTMLString(objectEventSink.GetCursorType(nID)));
    }

    public virtual void WriteMouseClickEvent(IObjectEventSink objectEventSink, int nID)
    {
      if (HasMouseClick(objectEventSink, nID) == false)
      {
        return;
      }

      string sURL = objectEventSink.GetURL(nID);

      //if url exists, navigate to it or open in a new window
      if (sURL.Length > 0)
      {
        // A URL takes precedence over a postback; GetOpenInNewWindow chooses between the
        // window.open and window.navigate templates.
        sURL = EncodeScriptURL(sURL);
        if (objectEventSink.GetOpenInNewWindow(nID))
        {
          HTMLMap.WriteLine(ScriptOpenInNewWindowTemplate, GetEventHandlerForMouseEvent(objectEventSink, nID, MouseAction.MouseDown), sURL);
          return;
        }
        else
        {
          HTMLMap.WriteLine(ScriptNavigateTemplate, GetEventHandlerForMouseEvent(objectEventSink, nID, MouseAction.MouseDown), sURL);
          return;
        }
      }

      //if there's no url, send a postpack
      ObjectDescription objectDescription;
      // Without a URL, the element's object description text replaces the PostbackEventArguments
      // marker in PostbackEventTemplate, and the result becomes the function body.
      objectDescription = new ObjectDescription();
      objectEventSink.GetObjectDescription(nID, ref objectDescription);
      string sPostpackEvent = PostbackEventTemplate.Replace(ImageMapBase.c_sPostbackArgumentsTemplate, objectDescription.ToString());

      HTMLMap.WriteLine(ScriptPostpackTemplate, GetEventHandlerForMouseEvent(objectEventSink, nID, MouseAction.MouseDown), sPostpackEvent);
    }
    #endregion

    #region Attributes

    public string MapName;
    public string ImageName;
    public int GridCellSize;
    /// <summary>
    /// Every script line and MAP tag is written to this writer; nothing here closes it.
    /// </summary>
    public TextWriter HTMLMap;
    public ChartElement ChartElementEvents;
    public string PostbackEventTemplate; //postback event - Generate the postback event accordingly to custom server-side logic.

    public Size m_ControlDimensions;

    //templates
    public string SrciptBegin;
    public string SrciptEnd;
    public string ScriptMouseMoveTemplate;
    public string ScriptOpenInNewWindowTemplate;
    public string ScriptNavigateTemplate;
    public string ScriptPostpackTemplate;

    public string AttributeMouseMoveTemplate;
    public string AttributeMouseClickTemplate;
    public string AttributeTitleTemplate;

    #endregion Attributes
  }

  #endregion HTMLMapContext

  #region ImageMapBase

  [EditorBrowsableAttribute(EditorBrowsableState.Never)]
  public abstract class ImageMapBase: IDisposable
  {
    #region Constants
    /// <summary>
    /// Placeholders that custom area attributes may contain; GetElementAttributes substitutes the
    /// generated attribute text for each.
    /// </summary>
    public const string c_sDefaultMouseClick = "#default_mouse_click";
    public const string c_sDefaultMouseMove = "#default_mouse_move";
    public const string c_sDefaultTitle = "#default_title";

    /// <summary>
    /// Marker inside PostbackEventTemplate that WriteMouseClickEvent replaces with the object
    /// description.
    /// </summary>
    public const string c_sPostbackArgumentsTemplate = "PostbackEventArguments";

    #endregion

    #region Public Methods

    public abstract UNandIDToObject GetUNandIDToObjectSinkMap();
    public abstract EventSinkDescription GetEventSinkDescriptionFromPoint(int nX, int nY);
    public abstract void GenerateHTMLMapContents(HTMLMapContext mapContext);

    public virtual void Dispose()
    {
    }

    /// <summary>
    /// In this base class, Reset and Clear both only clear m_bValid.
    /// </summary>
    public virtual void Reset()
    {
      m_bValid = false;
    }

    public virtual void Clear()
    {
      m_bValid = false;
    }

    /// <summary>
    /// Writes the script block, walking the sink map from the last index down. For each entry, the
    /// low 32 bits of the key give the element ID; empty elements are skipped, and the mouse-move
    /// handler is written before the click handler. Returns the same map it read.
    /// </summary>
    public virtual UNandIDToObject GenerateEventHandlers(HTMLMapContext mapContext)
    {
      mapContext.HTMLMap.WriteLine(mapContext.SrciptBegin);

      IObjectEventSink objectEventSink; 
      long UNandIDToObjectSinkKey;
      int nObjectID;

      //get the unique list of objects
      UNandIDToObject UNandIDToObjectSinkMap = GetUNandIDToObjectSinkMap();

      //descend through the list
      for(int i = UNandIDToObjectSinkMap.Count - 1; i >= 0; i--)
      {
        //calculate the info
        UNandIDToObjectSinkKey = (long) UNandIDToObjectSinkMap.GetKey(i);
        nObjectID = (int)(UNandIDToObjectSinkKey & 0xffffffff);
        objectEventSink = (IObjectEventSink) UNandIDToObjectSinkMap.GetByIndex(i);

        //check for empty element - do nothing on empty elements
        if(mapContext.IsEmpty(objectEventSink, nObjectID) == true)
          continue;

        mapContext.WriteMouseMoveEvent(objectEventSink, nObjectID);
        mapContext.WriteMouseClickEvent(objectEventSink, nObjectID);
      }
      
      //write script closing tag
      mapContext.HTMLMap.WriteLine(mapContext.SrciptEnd);

      //spit out the list for later processing
      return (UNandIDToObjectSinkMap);
    }

    /// <summary>
    /// Handlers are written first, so the script block comes before the MAP element in the output.
    /// </summary>
    public virtual void GenerateImageMap(HTMLMapContext mapContext)
    {
      //generates event handlers for the current management
      GenerateEventHandlers(mapContext);

      //write map open tag    
      mapContext.HTMLMap.WriteLine("<MAP NAME=\"" + mapContext.MapName + "\">");

      //write the map elements
      GenerateHTMLMapContents(mapContext);

      //write map close tag
      mapContext.HTMLMap.WriteLine("</MAP>");
    }

    #endregion Public Methods

    #region Members
    public bool m_bValid;

    #endregion Members
  }
  #endregion ImageMapBase
}
