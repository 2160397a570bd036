using System;
using System.ComponentModel;
using System.Drawing;

namespace Xceed.Chart.Graphics2D.Shapes
{
  /// <summary>
  /// A measured piece of text: a word run, a line or a paragraph. m_Size is the measured size without
  /// the spaces before and after the text, which m_fLeadSpace and m_fTrailSpace hold.
  /// </summary>
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class TextElement : IDisposable
  {
    public SizeF m_Size;
    public float m_fLeadSpace;
    public float m_fTrailSpace;

    public TextElement()
    {
    }

    public virtual void Measure( Graphics g )
    {
    }

    public virtual void Dispose()
    {
    }
  }
}
