/*
 * Turns an HTML-like markup string into a paragraph of styled text lines and list bullets, and
 * also declares a base class for image-frame parts. HTMLParser wraps the text in a root element,
 * loads it as XML and walks the nodes recursively. Each recognised tag pushes new style entries
 * onto the stacks held by HTMLParserContext, and each text node becomes a line element built from
 * the top entry of every stack. The context records one flag set per node describing what that
 * node pushed, and pops exactly those entries after the node's children have been walked. Init
 * must seed every stack with a base entry before parsing, and Clear keeps that entry.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml;

using System.ComponentModel;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
  [EditorBrowsable( EditorBrowsableState.Never )]
  public partial class HTMLParser
  {
    /// <summary>
    /// Created on the first parse and reused after that. XmlResolver is set to null so that loading
    /// does not resolve external references.
    /// </summary>
    protected XmlDocument m_XmlDocument;

    public HTMLParser()
    {
    }

    /// <summary>
    /// Any exception during parsing falls back to plain text. That includes malformed markup, an
    /// unknown color format and a bad number in an attribute. The context is trimmed back to its
    /// base entries, the paragraph is emptied, and the whole raw string becomes one element. Clear
    /// also empties the recorded context changes, which an exception in mid-recursion can leave
    /// unbalanced.
    /// </summary>
    public void ParseHTML(string sText, HTMLParserContext context)
    {
      try
      {
        if (m_XmlDocument == null)
        {
          m_XmlDocument = new XmlDocument();
          m_XmlDocument.XmlResolver = null;
        }
        // The synthetic root lets bare text and several top-level tags form one well-formed
        // document. For example, "Hello<br/>World" becomes <xml>Hello<br/>World</xml>, whose root
        // has three children. Newlines are stripped so they never reach the output as text.
        m_XmlDocument.LoadXml("<xml>" + sText.Replace("\n", "") + "</xml>");

        foreach (XmlNode node in m_XmlDocument.ChildNodes[0].ChildNodes)
          ParseNode(node, context);
      }
      catch (Exception)
      {
        // In case the parsing fails simply write the text has if.
        context.Clear();
        context.InitBlankParagraph();
        context.CreateTextLineElement(sText);
      }
    }

    /// <summary>
    /// Splits on every comma and trims each part, so "1, 2" gives "1" and "2". An empty string
    /// gives one empty part.
    /// </summary>
    protected string[] ParseCommas(string sValue)
    {
      string[] arrParams = sValue.Split(new char[] {','});
      for (int i = 0; i < arrParams.Length; i++)
        arrParams[i] = arrParams[i].Trim();
      return arrParams;
    }

    /// <summary>
    /// A leading '#' reads six hex digits as red, green and blue pairs with full alpha, so
    /// "#FF8000" gives 255, 128, 0. Anything else is treated as a color name. An empty string or a
    /// short hex value throws, and ParseHTML's fallback catches that.
    /// </summary>
    protected Color ConvertStringToColor(string sValue)
    {
      if (sValue[0] != '#')
        return Color.FromName(sValue);
      else
        return Color.FromArgb(
          int.Parse(sValue.Substring(1, 2), NumberStyles.HexNumber),
          int.Parse(sValue.Substring(3, 2), NumberStyles.HexNumber),
          int.Parse(sValue.Substring(5, 2), NumberStyles.HexNumber));
    }

    /// <summary>
    /// Needs exactly two comma-separated parts, otherwise it returns 0,0. The invariant culture
    /// makes "." the decimal separator in every locale, so "2.5, 4" gives 2.5 by 4.
    /// </summary>
    protected SizeF ConvertStringToSize(string sValue)
    {
      string[] arr = ParseCommas(sValue);
      if (arr.Length != 2)
        return new SizeF(0, 0);
      return new SizeF(float.Parse(arr[0], CultureInfo.InvariantCulture), float.Parse(arr[1], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Same rules as ConvertStringToSize: "3, 1.5" gives the point 3,1.5 and a single value gives
    /// 0,0.
    /// </summary>
    protected PointF ConvertStringToPoint(string sValue)
    {
      string[] arr = ParseCommas(sValue);
      if (arr.Length != 2)
        return new PointF(0, 0);
      return new PointF(float.Parse(arr[0], CultureInfo.InvariantCulture), float.Parse(arr[1], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Returns an enum's integer value from either a number or a member name. Any input that does
    /// not resolve returns 0.
    /// </summary>
    protected int ConvertStringToTypeValue(Type type, string sValue)
    {
      if (sValue.Length == 0)
        return 0;

      // A leading digit means a number, and it is accepted only if it is a defined member of the
      // enum. Text like "12x" throws in int.Parse, and "-1" goes to the name search and returns 0.
      if (char.IsDigit(sValue[0]))
      {
        int nValue = int.Parse(sValue);
        if (Enum.IsDefined(type, nValue))
          return nValue;
      }
      else
      {
        string[] arrNames = Enum.GetNames(type);
        Array arrValues = Enum.GetValues(type);
        // The name match ignores case by lowering both sides.
        string sLowerValue = sValue.ToLower();
        for (int i = 0; i < arrNames.Length; i++)
        {
          if (arrNames[i].ToLower() == sLowerValue)
            return (int)arrValues.GetValue(i);
        }
      }
      return 0;
    }

    /// <summary>
    /// Each border attribute edits one clone of the current top border. The clone is made on first
    /// use, so attributes the node does not set inherit from the enclosing style. The ref parameter
    /// lets several attributes on one node share that clone. Names that are not border attributes
    /// are ignored.
    /// </summary>
    protected void ParseBorder(HTMLParserContext context, string sAttributeName, string sAttributeValue, ref LinePropertiesBase lineProperties)
    {
      switch (sAttributeName)
      {
      case "border":
      {
        if (lineProperties == null)
          lineProperties = context.CreateNewLineProperties();
        lineProperties.m_nWidth = int.Parse(sAttributeValue);
        break;
      }
      case "bordercolor":
      {
        if (lineProperties == null)
          lineProperties = context.CreateNewLineProperties();
        lineProperties.m_Color = ConvertStringToColor(sAttributeValue);
        break;
      }
      case "borderpattern":
      {
        if (lineProperties == null)
          lineProperties = context.CreateNewLineProperties();
        lineProperties.m_nPattern = int.Parse(sAttributeValue);
        break;
      }
      case "borderfactor":
      {
        if (lineProperties == null)
          lineProperties = context.CreateNewLineProperties();
        lineProperties.m_nFactor = int.Parse(sAttributeValue);
        break;
      }
      }
    }

    /// <summary>
    /// Unlike borders, a fill starts from a new FillEffectBase rather than a clone of the enclosing
    /// fill.
    /// </summary>
    protected void ParseFilling(HTMLParserContext context, string sAttributeName, string sAttributeValue, ref FillEffectBase fillEffect)
    {
      switch (sAttributeName)
      {
      case "color":
      {
        if (fillEffect == null)
          fillEffect = new FillEffectBase();
        fillEffect.SetSolidColorNH(ConvertStringToColor(sAttributeValue));
        break;
      }
      case "gradient":
      {
        if (fillEffect == null)
          fillEffect = new FillEffectBase();
        // The gradient value is style, variant, first color and second color. With a wrong part
        // count the method returns after the fill was already created, so the caller still applies
        // that fresh, unset fill.
        string[] arr = ParseCommas(sAttributeValue);
        if (arr.Length != 4)
          return;
        fillEffect.SetGradientNH(
          (GradientStyle) ConvertStringToTypeValue(typeof(GradientStyle), arr[0]),
          (GradientVariant) ConvertStringToTypeValue(typeof(GradientVariant), arr[1]),
          ConvertStringToColor(arr[2]),
          ConvertStringToColor(arr[3]));
        break;
      }
      case "image":
      {
        if (fillEffect == null)
          fillEffect = new FillEffectBase();
        fillEffect.SetImageNH(sAttributeValue);
        break;
      }
      case "pattern":
      case "hatch":
      {
        if (fillEffect == null)
          fillEffect = new FillEffectBase();
        // "pattern" and "hatch" both take a hatch style followed by two colors.
        string[] arr = ParseCommas(sAttributeValue);
        if (arr.Length != 3)
          return;
        fillEffect.SetPatternNH(
          (HatchStyle) ConvertStringToTypeValue(typeof(HatchStyle), arr[0]),
          ConvertStringToColor(arr[1]),
          ConvertStringToColor(arr[2]));
        break;
      }
      // "advancedgradient" is matched but changes nothing, and it does not create a fill.
      case "advancedgradient":
      {
        break;
      }
      }
    }

    /// <summary>
    /// Attributes on a list item style its bullet. Values are collected first and then pushed at
    /// most once per aspect. This matters because each Apply call sets one flag bit, and
    /// RestoreContext pops only one entry per bit.
    /// </summary>
    protected void ParseListElementNode(XmlNode node, HTMLParserContext context)
    {
      if (node.Attributes == null)
        return;
      string sAttributeName;
      FillEffectBase fillEffect = null;
      LinePropertiesBase lineProperties = null;
      ShadowBase shadow = null;
      foreach (XmlAttribute attribute in node.Attributes)
      {
        sAttributeName = attribute.Name.ToLower();
        ParseFilling(context, sAttributeName, attribute.Value, ref fillEffect);
        ParseBorder(context, sAttributeName, attribute.Value, ref lineProperties);
        ParseShadow(context, sAttributeName, attribute.Value, ref shadow);
      }
      
      // Apply the new line properties.
      if (fillEffect != null)
        context.ApplyFillEffect(fillEffect);
      if (lineProperties != null)
        context.ApplyLineProperties(lineProperties);
      if (shadow != null)
        context.ApplyShadow(shadow);
    }

    /// <summary>
    /// The counter restarts at 1 for every list, even one with no attributes, so a nested list does
    /// not continue the outer numbering. The counter is popped when the list node is restored.
    /// </summary>
    protected void ParseListNode(XmlNode node, HTMLParserContext context)
    {
      context.StartNewListElementCount();
      if (node.Attributes == null)
        return;
      string sAttributeName;
      FillEffectBase fillEffect = null;
      LinePropertiesBase lineProperties = null;
      ShadowBase shadow = null;
      foreach (XmlAttribute attribute in node.Attributes)
      {
        sAttributeName = attribute.Name.ToLower();
        // The list style accepts a member name in any case or a defined number. An unmatched value
        // applies the enum's 0 value.
        if (sAttributeName == "liststyletype")
          context.ApplyListStyleType((ListStyleType) ConvertStringToTypeValue(typeof(ListStyleType), attribute.Value.ToString()));
        else
        {
          ParseFilling(context, sAttributeName, attribute.Value, ref fillEffect);
          ParseBorder(context, sAttributeName, attribute.Value, ref lineProperties);
          ParseShadow(context, sAttributeName, attribute.Value, ref shadow);
        }
      }

      // Apply the new line properties.
      if (fillEffect != null)
        context.ApplyFillEffect(fillEffect);
      if (lineProperties != null)
        context.ApplyLineProperties(lineProperties);
      if (shadow != null)
        context.ApplyShadow(shadow);
    }

    /// <summary>
    /// Reads "face" and "size" and passes every other attribute to the fill, border and shadow
    /// handlers. A size of -1 marks the size as unset.
    /// </summary>
    protected void ParseFontNode(XmlNode node, HTMLParserContext context)
    {
      if (node.Attributes == null)
        return;
      string sFontName = "";
      string sAttributeName;
      float fFontSize = -1;
      FillEffectBase fillEffect = null;
      LinePropertiesBase lineProperties = null;
      ShadowBase shadow = null;
      foreach (XmlAttribute attribute in node.Attributes)
      {
        sAttributeName = attribute.Name.ToLower();
        switch (sAttributeName)
        {
        case "face":
        {
          sFontName = attribute.Value;
          break;
        }
        case "size":
        {
          // The size is parsed with the invariant culture, so "10.5" works in every locale. A
          // non-number throws into ParseHTML's fallback.
          fFontSize = float.Parse(attribute.Value, CultureInfo.InvariantCulture);
          break;
        }
        default:
        {
          ParseFilling(context, sAttributeName, attribute.Value, ref fillEffect);
          ParseBorder(context, sAttributeName, attribute.Value, ref lineProperties);
          ParseShadow(context, sAttributeName, attribute.Value, ref shadow);
          break;
        }
        }
      }

      // Always called, but it pushes a font only when a face or a size was given. For example,
      // <font size="12"> keeps the current face.
      context.ApplyFontChange(sFontName, fFontSize);
      if (fillEffect != null)
        context.ApplyFillEffect(fillEffect);
      if (lineProperties != null)
        context.ApplyLineProperties(lineProperties);
      if (shadow != null)
        context.ApplyShadow(shadow);
    }

    /// <summary>
    /// Static and shared by all parsers. It is built on the first ParseNode call and maps a
    /// lower-case tag name to its case number below.
    /// </summary>
    private static Hashtable m_TagTable;

    /// <summary>
    /// Everything a tag applies lands between StartRecordContextChange and EndRecordContextChange,
    /// so the node's flags capture exactly what it pushed. A flag set is recorded even when it is
    /// empty, so the RestoreContext at the end always pops the matching record. Children are walked
    /// after the record is closed, so they inherit the node's style. For example,
    /// "&lt;b&gt;x&lt;/b&gt;y" gives a bold "x", after which restore pops the bold font and "y"
    /// uses the base font.
    /// </summary>
    protected void ParseNode(XmlNode node, HTMLParserContext context)
    {
      // This avoids a creation operation always
      if (m_TagTable == null)
      {
        Hashtable tagTable = new Hashtable(24, 0.5f);
        tagTable.Add("font", 0);
        tagTable.Add("b", 1);
        tagTable.Add("strong", 2);
        tagTable.Add("i", 3);
        tagTable.Add("em", 4);
        tagTable.Add("u", 5);
        tagTable.Add("strike", 6);
        tagTable.Add("br", 7);
        tagTable.Add("sup", 8);
        tagTable.Add("sub", 9);
        tagTable.Add("ul", 10);
        tagTable.Add("li", 11);
        m_TagTable = tagTable;
      }

      context.StartRecordContextChange();
      // Tag names are matched case-insensitively. An unknown tag such as "p" applies nothing, but
      // its children are still parsed.
      object nTag = m_TagTable[node.Name.ToLower()];
      if (nTag != null)
      {
        switch ((int)nTag)
        {
        case 0:
        {
          ParseFontNode(node, context);
          break;
        }
        case 1:
        {
          context.ApplyFontStyle(FontStyle.Bold);
          break;
        }
        case 2:
        {
          context.ApplyFontStyle(FontStyle.Bold);
          break;
        }
        case 3:
        {
          context.ApplyFontStyle(FontStyle.Italic);
          break;
        }
        case 4:
        {
          context.ApplyFontStyle(FontStyle.Italic);
          break;
        }
        case 5:
        {
          context.ApplyFontStyle(FontStyle.Underline);
          break;
        }
        case 6:
        {
          context.ApplyFontStyle(FontStyle.Strikeout);
          break;
        }
        case 7:
        {
          context.CreateNewLine();
          break;
        }
        case 8:
        {
          context.ApplyFontType(TextFontType.SuperScript);
          break;
        }
        case 9:
        {
          context.ApplyFontType(TextFontType.SubScript);
          break;
        }
        case 10:
        {
          ParseListNode(node, context);
          break;
        }
        case 11:
        {
          ParseListElementNode(node, context);
          // The item's attributes are pushed before the bullet is built, so the bullet takes them.
          context.CreateBullet();
          break;
        }
        }
      }

      context.EndRecordContextChange();

      // Text nodes carry the name "#text", and only they produce visible elements.
      if (node.Name == "#text")
        context.CreateTextLineElement(node.Value);

      if (node.HasChildNodes)
      {
        // A child's StartRecordContextChange resets the current flags. That does not disturb this
        // node, because its flags were already saved by EndRecordContextChange.
        foreach (XmlNode subNode in node.ChildNodes)
          ParseNode(subNode, context);
      }

      context.RestoreContext();
    }
  }

  [EditorBrowsable( EditorBrowsableState.Never )]
  public partial class HTMLParserContext
  {
    /// <summary>
    /// Only allocates the stacks. Init must add the base entries before any other method reads a
    /// stack top.
    /// </summary>
    public HTMLParserContext()
    {
      m_arrFonts = new ArrayList();
      m_arrStringFormats = new ArrayList();
      m_arrFillEffects = new ArrayList();
      m_arrBorders = new ArrayList();
      m_arrShadows = new ArrayList();
      m_arrParserContextChanges = new ArrayList();
      m_arrTextFontTypes = new ArrayList();
      m_arrListStyleTypes = new ArrayList();
      m_arrListElementCounts = new ArrayList();
    }

    /// <summary>
    /// Clear runs first so string formats above the base are disposed. The Clear calls that follow
    /// then drop the base entries as well, and each stack is re-seeded with a single base entry.
    /// The render passes start at fill only, add border when the base border width is non-zero, and
    /// add shadow when the shadow type is not None. The first line's height starts at the font
    /// ascent.
    /// </summary>
    public void Init(GraphicsDeviceGDI graphicsDevice, SharedFont font, StringFormat stringFormat,
      string sDefaultBulletText, FillEffectBase fillEffect, LinePropertiesBase border, ShadowBase shadow, 
      TextParagraph textParagraph, TextLine firstTextLine)
    {
      Clear();
      m_arrFonts.Clear();
      m_nRequiredTextRenderPasses = TextRenderPass.PassPaintFill;

      m_arrStringFormats.Clear();
      m_arrFillEffects.Clear();
      m_arrBorders.Clear();
      m_arrShadows.Clear();
      m_arrTextFontTypes.Clear();
      m_arrListStyleTypes.Clear();
      m_arrListElementCounts.Clear();

      m_GraphicsDeviceGDI = graphicsDevice;
      m_Graphics = graphicsDevice.m_Graphics;

      m_arrFonts.Add(font);
      m_arrStringFormats.Add(stringFormat);
      m_arrFillEffects.Add(fillEffect);
      m_arrBorders.Add(border);
      if (border.m_nWidth != 0)
        m_nRequiredTextRenderPasses |= TextRenderPass.PassPaintBorder;
      m_arrShadows.Add(shadow);
      if (shadow.m_nType != ShadowType.None)
        m_nRequiredTextRenderPasses |= TextRenderPass.PassPaintShadow;
      m_arrTextFontTypes.Add(TextFontType.Normal);
      m_arrListStyleTypes.Add(ListStyleType.Decimal);
      m_arrListElementCounts.Add(1);

      textParagraph.m_arrTextElements.Add(firstTextLine);
      m_CurrentTextLine = firstTextLine;
      m_CurrentTextLine.m_Size.Height = font.m_fAscent;
      m_TextParagraph = textParagraph;
      m_sDefaultBulletText = sDefaultBulletText;
    }

    /// <summary>
    /// Snapshots the top of every style stack into a new element on the current line.
    /// </summary>
    public void CreateTextLineElement(string sText)
    {
      m_CurrentTextLine.m_arrTextElements.Add(new TextLineElement(
        sText, (SharedFont)m_arrFonts[m_arrFonts.Count - 1],
        (TextFontType)m_arrTextFontTypes[m_arrTextFontTypes.Count - 1],
        (StringFormat)m_arrStringFormats[m_arrStringFormats.Count - 1],
        (FillEffectBase)m_arrFillEffects[m_arrFillEffects.Count - 1],
        (LinePropertiesBase)m_arrBorders[m_arrBorders.Count - 1],
        (ShadowBase)m_arrShadows[m_arrShadows.Count - 1]
      ));
    }

    /// <summary>
    /// A line holds at most one bullet, at its start. If the current line already has elements or a
    /// bullet, a new line is started first.
    /// </summary>
    public void CreateBullet()
    {
      if (m_CurrentTextLine.m_arrTextElements.Count != 0 || m_CurrentTextLine.m_Bullet != null)
        CreateNewLine();
      m_CurrentTextLine.m_Bullet = new Bullet(
        (ListStyleType)m_arrListStyleTypes[m_arrListStyleTypes.Count - 1],
        (int)m_arrListElementCounts[m_arrListElementCounts.Count - 1],
        m_sDefaultBulletText,
        (SharedFont)m_arrFonts[m_arrFonts.Count - 1],
        (TextFontType)m_arrTextFontTypes[m_arrTextFontTypes.Count - 1],
        (StringFormat)m_arrStringFormats[m_arrStringFormats.Count - 1],
        (FillEffectBase)m_arrFillEffects[m_arrFillEffects.Count - 1],
        (LinePropertiesBase)m_arrBorders[m_arrBorders.Count - 1],
        (ShadowBase)m_arrShadows[m_arrShadows.Count - 1]);
      // The number goes to the bullet first and then the counter increments. For example, three
      // items in one list get 1, 2 and 3, and the counter ends at 4.
      m_arrListElementCounts[m_arrListElementCounts.Count - 1] = (int)m_arrListElementCounts[m_arrListElementCounts.Count - 1] + 1;
    }

    /// <summary>
    /// Render-pass flags are only ever added. RestoreContext does not remove them, so one bordered
    /// span turns on the border pass for the whole text until the next Init.
    /// </summary>
    public void ApplyLineProperties(LinePropertiesBase linePropertiesBase)
    {
      m_arrBorders.Add(linePropertiesBase);
      if (linePropertiesBase.m_nWidth != 0)
        m_nRequiredTextRenderPasses |= TextRenderPass.PassPaintBorder;
      m_CurrentParserContextChange |= ParserContextChange.Border;
    }

    /// <summary>
    /// Pushes the shadow and enables the shadow pass when its type is not None.
    /// </summary>
    public void ApplyShadow(ShadowBase shadowBase)
    {
      m_arrShadows.Add(shadowBase);
      if (shadowBase.m_nType != ShadowType.None)
        m_nRequiredTextRenderPasses |= TextRenderPass.PassPaintShadow;
      m_CurrentParserContextChange |= ParserContextChange.Shadow;
    }

    /// <summary>
    /// Pushes the fill and flags it, so RestoreContext pops it.
    /// </summary>
    public void ApplyFillEffect(FillEffectBase fillEffectBase)
    {
      m_arrFillEffects.Add(fillEffectBase);
      m_CurrentParserContextChange |= ParserContextChange.FillEffect;
    }

    public void ApplyListStyleType(ListStyleType listStyleType)
    {
      m_arrListStyleTypes.Add(listStyleType);
      m_CurrentParserContextChange |= ParserContextChange.ListStyle;
    }

    /// <summary>
    /// Pushed by each list node and popped when that node is restored. An item outside any list
    /// uses the base counter from Init.
    /// </summary>
    public void StartNewListElementCount()
    {
      m_arrListElementCounts.Add(1);
      m_CurrentParserContextChange |= ParserContextChange.ListNumber;
    }

    /// <summary>
    /// Pushes nothing and sets no flag when neither value is given, so restore pops nothing. A
    /// missing name comes from the current font and a missing size from its original size. Style,
    /// unit, charset and vertical setting are carried over, and the font comes from the device's
    /// shared font cache.
    /// </summary>
    public void ApplyFontChange(string sFontName, float fFontSize)
    {
      SharedFont currFont = (SharedFont)m_arrFonts[m_arrFonts.Count - 1];
      if (sFontName.Length == 0 && fFontSize == -1)
        return;
      if (sFontName.Length == 0)
        sFontName = currFont.m_Font.Name;
      if (fFontSize == -1)
        fFontSize = currFont.OriginalSize;

      Font currActualFont = currFont.Font;
      m_arrFonts.Add(m_GraphicsDeviceGDI.m_SharedFonts.GetSharedFont(sFontName, fFontSize, currActualFont.Style,
        currActualFont.Unit, currActualFont.GdiCharSet, currActualFont.GdiVerticalFont));
      m_CurrentParserContextChange |= ParserContextChange.Font;
    }


    /// <summary>
    /// ORs the new style into the current one, so nested &lt;b&gt;&lt;i&gt; gives bold italic.
    /// </summary>
    public void ApplyFontStyle(FontStyle fontStyle)
    {
      SharedFont currFont = (SharedFont)m_arrFonts[m_arrFonts.Count - 1];
      Font currActualFont = currFont.Font;
      m_arrFonts.Add(m_GraphicsDeviceGDI.m_SharedFonts.GetSharedFont(currActualFont.Name, currFont.OriginalSize, fontStyle | currActualFont.Style,
        currActualFont.Unit, currActualFont.GdiCharSet, currActualFont.GdiVerticalFont));
      m_CurrentParserContextChange |= ParserContextChange.Font;
    }

    /// <summary>
    /// Superscript and subscript halve the current font's original size, so 10 becomes 5. Text
    /// metrics are initialised right away. Both the font and the type are pushed and both flags are
    /// set, so restore pops both.
    /// </summary>
    public void ApplyFontType(TextFontType textType)
    {
      SharedFont currFont = (SharedFont)m_arrFonts[m_arrFonts.Count - 1];
      Font currActualFont = currFont.Font;
      float fSize = currFont.OriginalSize;
      if (textType == TextFontType.SuperScript || textType == TextFontType.SubScript)
        fSize /= 2;

      currFont = m_GraphicsDeviceGDI.m_SharedFonts.GetSharedFont(currActualFont.Name, fSize, currActualFont.Style,
        currActualFont.Unit, currActualFont.GdiCharSet, currActualFont.GdiVerticalFont);
      currFont.InitTextMetric(m_Graphics);
      m_arrFonts.Add(currFont);
      m_arrTextFontTypes.Add(textType);
      m_CurrentParserContextChange |= ParserContextChange.Font | ParserContextChange.FontType;
    }

    /// <summary>
    /// Clones the top border so that edits do not alter the entry the enclosing style still uses.
    /// </summary>
    public LinePropertiesBase CreateNewLineProperties()
    {
      return (LinePropertiesBase)((LinePropertiesBase)m_arrBorders[m_arrBorders.Count - 1]).Clone();
    }

    /// <summary>
    /// Clones the top shadow, for the same reason as CreateNewLineProperties.
    /// </summary>
    public ShadowBase CreateNewShadow()
    {
      return (ShadowBase)((ShadowBase)m_arrShadows[m_arrShadows.Count - 1]).Clone();
    }

    /// <summary>
    /// Trims every stack back to its base entry at index 0, disposing string formats above the base
    /// before removing them. The record of context changes is emptied completely. The paragraph and
    /// the render passes are left untouched.
    /// </summary>
    public void Clear()
    {
      if (m_arrFonts.Count > 1)
        m_arrFonts.RemoveRange(1, m_arrFonts.Count - 1);
      if (m_arrStringFormats.Count > 1)
      {
        for (int i = 1; i < m_arrStringFormats.Count; i++)
          ((StringFormat)m_arrStringFormats[i]).Dispose();
        m_arrStringFormats.RemoveRange(1, m_arrStringFormats.Count - 1);
      }
      if (m_arrFillEffects.Count > 1)
        m_arrFillEffects.RemoveRange(1, m_arrFillEffects.Count - 1);
      if (m_arrBorders.Count > 1)
        m_arrBorders.RemoveRange(1, m_arrBorders.Count - 1);
      if (m_arrShadows.Count > 1)
        m_arrShadows.RemoveRange(1, m_arrShadows.Count - 1);
      if (m_arrTextFontTypes.Count > 1)
        m_arrTextFontTypes.RemoveRange(1, m_arrTextFontTypes.Count - 1);
      if (m_arrListStyleTypes.Count > 1)
        m_arrListStyleTypes.RemoveRange(1, m_arrListStyleTypes.Count - 1);
      if (m_arrListElementCounts.Count > 1)
        m_arrListElementCounts.RemoveRange(1, m_arrListElementCounts.Count - 1);
      m_arrParserContextChanges.Clear();
    }

    /// <summary>
    /// Empties the paragraph and starts one fresh line. The fallback path writes the raw text into
    /// that line.
    /// </summary>
    public void InitBlankParagraph()
    {
      m_TextParagraph.Clear();

      m_CurrentTextLine = new TextLine();
      m_TextParagraph.m_arrTextElements.Add(m_CurrentTextLine);
    }

    /// <summary>
    /// Flags accumulate with |= in every Apply call until EndRecordContextChange saves them.
    /// </summary>
    public void StartRecordContextChange()
    {
      m_CurrentParserContextChange = ParserContextChange.None;
    }

    public void EndRecordContextChange()
    {
      m_arrParserContextChanges.Add(m_CurrentParserContextChange);
    }

    /// <summary>
    /// Pops the most recently saved flags. Because children push and pop their own entries in
    /// between, these flags belong to the node that is finishing. One entry is removed from each
    /// stack whose flag is set, and an empty record list throws.
    /// </summary>
    public void RestoreContext()
    {
      int nIndex = m_arrParserContextChanges.Count - 1;
      m_CurrentParserContextChange = (ParserContextChange)m_arrParserContextChanges[nIndex];
      m_arrParserContextChanges.RemoveAt(nIndex);
      // A node that changed nothing pops nothing.
      if (m_CurrentParserContextChange == 0)
        return;
      if ((m_CurrentParserContextChange & ParserContextChange.Font) != 0)
        m_arrFonts.RemoveAt(m_arrFonts.Count - 1);
      if ((m_CurrentParserContextChange & ParserContextChange.StringFormat) != 0)
        m_arrStringFormats.RemoveAt(m_arrStringFormats.Count - 1);
      if ((m_CurrentParserContextChange & ParserContextChange.FillEffect) != 0)
        m_arrFillEffects.RemoveAt(m_arrFillEffects.Count - 1);
      if ((m_CurrentParserContextChange & ParserContextChange.Border) != 0)
        m_arrBorders.RemoveAt(m_arrBorders.Count - 1);
      if ((m_CurrentParserContextChange & ParserContextChange.Shadow) != 0)
        m_arrShadows.RemoveAt(m_arrShadows.Count - 1);
      if ((m_CurrentParserContextChange & ParserContextChange.FontType) != 0)
        m_arrTextFontTypes.RemoveAt(m_arrTextFontTypes.Count - 1);
      if ((m_CurrentParserContextChange & ParserContextChange.ListStyle) != 0)
        m_arrListStyleTypes.RemoveAt(m_arrListStyleTypes.Count - 1);
      if ((m_CurrentParserContextChange & ParserContextChange.ListNumber) != 0)
        m_arrListElementCounts.RemoveAt(m_arrListElementCounts.Count - 1);
    }

    /// <summary>
    /// Read after parsing to learn which text passes must be drawn. It only grows between Inits.
    /// </summary>
    public TextRenderPass m_nRequiredTextRenderPasses;

    /// <summary>
    /// Flags for the node currently recording.
    /// </summary>
    protected ParserContextChange   m_CurrentParserContextChange;
    /// <summary>
    /// One saved flag set per node being walked, used as a stack.
    /// </summary>
    protected ArrayList             m_arrParserContextChanges;

    protected TextParagraph         m_TextParagraph;
    /// <summary>
    /// Line that receives new elements and bullets; CreateBullet may replace it with a new line.
    /// </summary>
    protected TextLine              m_CurrentTextLine;
    protected string                m_sDefaultBulletText;

    protected GraphicsDeviceGDI     m_GraphicsDeviceGDI;
    protected Graphics              m_Graphics;
    /// <summary>
    /// Each of these style stacks keeps its current value on top and the base entry from Init at
    /// index 0.
    /// </summary>
    protected ArrayList             m_arrFonts;
    protected ArrayList             m_arrStringFormats;
    protected ArrayList             m_arrFillEffects;
    protected ArrayList             m_arrBorders;
    protected ArrayList             m_arrShadows;
    protected ArrayList             m_arrTextFontTypes;
    protected ArrayList             m_arrListStyleTypes;
    protected ArrayList             m_arrListElementCounts;
  }

  /// <summary>
  /// Base for image-frame parts, with virtual hooks that do nothing here. Only Offset and
  /// DrawColumn have bodies.
  /// </summary>
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class ImageFrameComponent
	{
		/// <summary>
		/// Bounds of the part. Offset moves it.
		/// </summary>
		public RectangleF m_Rect;
    
    public virtual void DrawShading(GraphicsDeviceBase device, Bitmap bitmapShading, ref ShadingDrawContext shadowContext)
    {
    }

    public virtual void CreateOuterPaths(PathArray arrPaths, GraphicsDeviceGDI device)
    {
    }

    public virtual void CreateInnerPaths(PathArray arrPaths, GraphicsDeviceGDI device)
    {
    }

    public virtual void Draw(GraphicsDeviceGDI device, ImageFrameBase imageFrameProperties)
    {
    }

    public virtual void DrawFillingGL(GraphicsDeviceBase device, ImageFrameDrawerBase imageFrameDrawer, float fZ)
    {
		}

    public virtual void DrawShadowGL(GraphicsDeviceBase device, ref ShadingDrawContext shadowContext, float fZ)
    {
    }

    public virtual void DrawLightEffectGL(GraphicsDeviceBase device, object textureShadow, float fZ)
    {
    }

    public virtual void RepositionEdge()
    {
    }

    public virtual void RepositionCorner(ref RectangleF rcBounds)
    {
    }

    public virtual void Inflate(SizeF size)
    {
    }

    public virtual void Offset(SizeF size)
    {
      m_Rect.Offset(size.Width, size.Height);
    }

    /// <summary>
    /// Draws three vertical lines with the light border pen, each one pixel right of and below its
    /// base position. It then draws three more with the dark pen at the base positions, so each
    /// dark line sits one pixel up and left of its light partner. Each step moves x by
    /// startPointChange.Width, the top by its Height, and the bottom by that Height plus
    /// fHeightChange.
    /// </summary>
    protected void DrawColumn(GraphicsDeviceGDI device, PointF ptStart, 
      SizeF startPointChange, float fHeight, float fHeightChange, 
      ImageFrameBase imageFrameProperties)
    {
      Graphics g = device.m_Graphics;

      device.ActivateLineProperties(imageFrameProperties.m_BorderLight, 0);

      float fRight = ptStart.X + 1;
      float fTop = ptStart.Y + 1;
      float fBottom = ptStart.Y + fHeight + 1;

      // For example, ptStart 10,20, height 50, change 1,1 and height change -2 give light lines at
      // x 11, 12, 13 with tops 21, 22, 23 and bottoms 71, 70, 69.
      for (int nCount = 0; nCount < 3; nCount++)
      {
        g.DrawLine(device.m_ActivePen.PrimaryPen,
          fRight, fTop, fRight, fBottom);
        fTop += startPointChange.Height;
        fRight += startPointChange.Width;
        fBottom += startPointChange.Height + fHeightChange;
      }

      device.ActivateLineProperties(imageFrameProperties.m_BorderDark, 0);

      // Continuing the example, the dark lines fall at x 10, 11, 12 with tops 20, 21, 22 and
      // bottoms 70, 69, 68.
      fRight = ptStart.X;
      fTop = ptStart.Y;
      fBottom = ptStart.Y + fHeight;

      for (int nCount = 0; nCount < 3; nCount++)
      {
        g.DrawLine(device.m_ActivePen.PrimaryPen,
          fRight, fTop, fRight, fBottom);
        fTop += startPointChange.Height;
        fRight += startPointChange.Width;
        fBottom += startPointChange.Height + fHeightChange;
      }
    }
	}
}
