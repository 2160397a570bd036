using System;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
   /// <summary>
   /// A tab of an MdiTabStrip: it stands for an MDI child form and shows its caption.
   /// </summary>
   internal class MdiTab : Tab
   {
      internal MdiTab( TabStrip strip, Form form )
         : base( null, strip )
      {
         m_Form = form;
      }

      internal override string GetText()
      {
         return m_Form.Text;
      }

      internal override TabAlign GetLayout()
      {
         return TabAlign.Top;
      }

      internal Form m_Form;
   }
}
