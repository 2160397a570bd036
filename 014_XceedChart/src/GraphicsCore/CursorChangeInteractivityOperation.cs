/*
 * Changes the mouse cursor while the pointer moves over chart objects. On each mouse move it asks
 * the object event sink in the event description for the cursor of that element ID, then applies
 * the cursor to the render surface. It asks for an object sink only for mouse moves. It never
 * claims exclusivity and leaves relayToParent as it was, so other operations still see the event.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Design = System.ComponentModel.Design;
using Xceed.Chart.Utilities;


namespace Xceed.Chart.GraphicsCore
{
  [Serializable()]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public class CursorChangeInteractivityOperation: InteractivityOperation
  {
    #region Constructors

    public CursorChangeInteractivityOperation(): base()
    {
    }

    #endregion Constructors

    #region Methods
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public override void OnMouseAction(ref EventDescription eventDescription, ref bool relayToParent)
    {
      if(eventDescription.m_nMouseAction == MouseAction.MouseMove)
      {
        // With no sink there is nothing to ask, so the cursor stays as it was.
        if(eventDescription.m_EventSinkDescription.ObjectEventSink != null)
        {
          Cursor cursor = eventDescription.m_EventSinkDescription.ObjectEventSink.GetCursor(eventDescription.m_EventSinkDescription.ID);
          eventDescription.m_Device.m_RenderSurface.SetCursor(cursor);
        }
      }
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public override bool RequiresObjectSink(ref EventDescription eventDescription)
    {
      return (eventDescription.m_nMouseAction == MouseAction.MouseMove);
    }      
    #endregion
  }
}
