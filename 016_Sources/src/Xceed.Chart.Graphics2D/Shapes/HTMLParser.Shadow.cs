using System;
using System.Drawing;

using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
  public partial class HTMLParser
  {
    // The shadow attributes of font, ul and li, as ParseBorder reads the border ones:
    // shadow="GaussianBlur", shadowcolor, shadowoffset="x,y", shadowscale="w,h", shadowarea="w,h".
    protected void ParseShadow(HTMLParserContext context, string sAttributeName, string sAttributeValue, ref ShadowBase shadow)
    {
      // Each attribute edits the one shadow a tag builds. The first shadow attribute of a tag
      // starts it from a Clone of the shadow in effect, so fields the tag leaves unset are
      // inherited.
      switch (sAttributeName)
      {
      case "shadow":
      {
        if (shadow == null)
          shadow = context.CreateNewShadow();
        // An unknown name or an undefined number gives type 0.
        shadow.m_nType = (ShadowType) ConvertStringToTypeValue(typeof(ShadowType), sAttributeValue);
        break;
      }
      case "shadowcolor":
      {
        if (shadow == null)
          shadow = context.CreateNewShadow();
        shadow.m_Color = ConvertStringToColor(sAttributeValue);
        break;
      }
      case "shadowoffset":
      {
        if (shadow == null)
          shadow = context.CreateNewShadow();
        // A value without exactly two comma parts gives 0,0.
        shadow.m_Offset = ConvertStringToPoint(sAttributeValue);
        break;
      }
      case "shadowscale":
      {
        if (shadow == null)
          shadow = context.CreateNewShadow();
        shadow.m_Scale = ConvertStringToSize(sAttributeValue);
        break;
      }
      case "shadowarea":
      {
        if (shadow == null)
          shadow = context.CreateNewShadow();
        shadow.m_ShadowArea = ConvertStringToSize(sAttributeValue);
        break;
      }
      }
    }
  }

  public partial class HTMLParserContext
  {
    // Ends the current line (<br>, or a new list item) and starts a new one. A line left empty keeps
    // the height of its font, as a blank line does.
    public void CreateNewLine()
    {
      // The space gives an empty line an element. A line that holds only a bullet needs none.
      if (m_CurrentTextLine.m_arrTextElements.Count == 0 && m_CurrentTextLine.m_Bullet == null)
        CreateTextLineElement(" ");

      m_CurrentTextLine = new TextLine();
      m_TextParagraph.m_arrTextElements.Add(m_CurrentTextLine);
    }
  }
}
