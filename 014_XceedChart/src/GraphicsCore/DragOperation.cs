/*
 * Implements a mouse drag as a three-phase state machine on top of InteractivityOperation;
 * DragEventArgs carries the pointer position to subscribers. A press of the configured button,
 * when the device has a view, starts the drag: it captures the mouse, shows the drag cursor and
 * sets m_bProcessing. Moves while processing fire DoDrag. Releasing the same button restores the
 * default cursor, releases capture, clears the device image map and fires EndDrag. Escape runs
 * CancelOperation, which does the same cleanup through the parent collection's device and fires
 * Cancel. While a drag is in progress, mouse events are not relayed to the parent.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Design = System.ComponentModel.Design;
using Xceed.Chart.Utilities;


namespace Xceed.Chart.GraphicsCore
{
  #region DragEventArgs

  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public class DragEventArgs: EventArgs
  {
    /// <summary>
    /// Built only inside this assembly; the Fire methods below pass 0 for nKeyState.
    /// </summary>
    internal DragEventArgs(int nX, int nY, int nKeyState)
    {
      m_nX = nX;
      m_nY = nY;
      m_nKeyState = nKeyState;
    }

    public int X
    {
      get
      {
        return (m_nX);
      }
    }

    public int Y
    {
      get
      {
        return (m_nY);
      }
    }

    public int KeyState
    {
      get
      {
        return (m_nKeyState);
      }
    }

    protected int m_nX;
    protected int m_nY;
    protected int m_nKeyState;
  }

  #endregion DragEventArgs

  #region DragOperation

  [Serializable()]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public abstract class DragOperation: InteractivityOperation
  {
    #region Events

    public event EventHandler BeginDrag;
    public event EventHandler DoDrag;
    public event EventHandler EndDrag;
    public event EventHandler Cancel;
    
    #endregion Events

    #region Constructors

    /// <summary>
    /// These defaults match the Cursor property's DefaultValue of SizeAll and make the left button
    /// start the drag.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public DragOperation(): base()
    {
      m_Cursor = Cursors.SizeAll;
      m_nMouseDragButton = MouseButtons.Left;
    }

    #endregion Constructors

    #region Properties

    [Category ("General")]
    [DefaultValue(typeof(Cursor), "SizeAll")]
    [Description("Controls the cursor displayed by the control when the operation is active.")]
    public Cursor Cursor
    {
      get
      {
        return (m_Cursor);
      }
      
      set
      {
        m_Cursor = value;
      }
    }

    [Category ("General")]
    [Description("The mouse button that starts this dragging operation.")]
    public MouseButtons MouseDragButton
    {
      get
      {
        return (m_nMouseDragButton);
      }

      set
      {
        m_nMouseDragButton = value;
      }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Does nothing unless a drag is in progress and the device can be found through the parent. It
    /// undoes what OnBeginDrag set up, fires Cancel with null event args, and clears m_bProcessing
    /// last.
    /// </summary>
    public virtual void CancelOperation()
    {
      GraphicsDeviceBase device = GetDevice();

      if((m_bProcessing == true) && (device != null))
      {
        device.m_RenderSurface.SetCursor(Cursors.Default);
        device.m_RenderSurface.ReleaseMouseCapture();
        device.ClearImageMap();

        FireCancel();

        m_bProcessing = false;
      }
    }

    /// <summary>
    /// Called by OnMouseAction after BeginDrag has fired, so BeginDrag handlers still see
    /// m_bProcessing as false. Requires m_EventArgs to be a MouseEventArgs.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual void OnBeginDrag(ref EventDescription eventDescription)
    {
      m_bProcessing = true;
      m_StartMouseEventArgs = (MouseEventArgs)eventDescription.m_EventArgs;
      eventDescription.m_Device.m_RenderSurface.CaptureMouse();
      eventDescription.m_Device.m_RenderSurface.SetCursor(m_Cursor);
      eventDescription.m_Device.m_RenderSurface.OuterControl.Focus();
    }

    /// <summary>
    /// Empty hook for derived operations; it runs on every exclusive mouse move, after DoDrag has
    /// fired.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual void OnDoDrag(ref EventDescription eventDescription)
    {
    }

    /// <summary>
    /// Runs before EndDrag fires, so EndDrag handlers see the mouse capture released and
    /// m_bProcessing already false.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual void OnEndDrag(ref EventDescription eventDescription)
    {
      eventDescription.m_Device.m_RenderSurface.SetCursor(Cursors.Default);
      eventDescription.m_Device.m_RenderSurface.ReleaseMouseCapture();
      eventDescription.m_Device.ClearImageMap();
      m_bProcessing = false;
    }

    /// <summary>
    /// OnMouseAction ignores any event for which this returns false. A press counts only when there
    /// is a view and the button is the drag button. A move counts only while dragging. A release
    /// counts only while dragging and with the drag button, so releasing another button does not
    /// end the drag. Any other action returns false.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public override bool IsExclusive(ref EventDescription eventDescription)
    {
      switch(eventDescription.m_nMouseAction)
      {
        case MouseAction.MouseDown:
        {
          if(eventDescription.m_Device.m_pFormControlCallback.GetView() == null)
            return (false);

          MouseEventArgs mouseEventArgs = (MouseEventArgs)eventDescription.m_EventArgs;

          if(mouseEventArgs.Button != m_nMouseDragButton)
            return (false);

          return (true);
        }

        case MouseAction.MouseMove:
        {
          if(m_bProcessing == false)
            return (false);

          return (true);
        }

        case MouseAction.MouseUp:
        {  
          if(m_bProcessing == false)
            return (false);

          MouseEventArgs mouseEventArgs = (MouseEventArgs)eventDescription.m_EventArgs;

          if(mouseEventArgs.Button != m_nMouseDragButton)
            return (false);

          return (true);
        }
      }
      
      return (false);
    }

    /// <summary>
    /// Escape is reported as handled even when no drag is active; in that case CancelOperation does
    /// nothing.
    /// </summary>
    public override bool ProcessKeyDown(KeyEventArgs e)
    {
      if(e.KeyCode != Keys.Escape) 
        return (false);

      CancelOperation();
      
      return (true);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public override void OnMouseAction(ref EventDescription eventDescription, ref bool bRelayToParent)
    {
      if(IsExclusive(ref eventDescription) == false)
        return;

      switch(eventDescription.m_nMouseAction)
      {
        case MouseAction.MouseDown:
        {
          FireBeginDrag(ref eventDescription);
          OnBeginDrag(ref eventDescription);
        }
        break;

        case MouseAction.MouseMove:
        {
          FireDoDrag(ref eventDescription);          
          OnDoDrag(ref eventDescription);
        }
        break;

        case MouseAction.MouseUp:
        {
          OnEndDrag(ref eventDescription);
          FireEndDrag(ref eventDescription);
        }
        break;
      }

      // After a press or move the drag is still processing, so the parent does not also get the
      // event. After a release m_bProcessing is false and bRelayToParent keeps its incoming value.
      if(m_bProcessing == true)
        bRelayToParent = false;
    }

    /// <summary>
    /// Each Fire method returns early when no handler is attached. Otherwise it copies the mouse X
    /// and Y into a DragEventArgs with key state 0; m_EventArgs must be a MouseEventArgs.
    /// </summary>
    protected void FireBeginDrag(ref EventDescription eventDescription)
    {
      if(BeginDrag == null)
        return;

      MouseEventArgs mouseEventArgs = (MouseEventArgs)eventDescription.m_EventArgs;
      DragEventArgs dragEventArgs = new DragEventArgs(mouseEventArgs.X, mouseEventArgs.Y, 0);
      BeginDrag(this, dragEventArgs);
    }

    protected void FireDoDrag(ref EventDescription eventDescription)
    {
      if(DoDrag == null)
        return;

      MouseEventArgs mouseEventArgs = (MouseEventArgs)eventDescription.m_EventArgs;
      DragEventArgs dragEventArgs = new DragEventArgs(mouseEventArgs.X, mouseEventArgs.Y, 0);
      DoDrag(this, dragEventArgs);
    }

    protected void FireEndDrag(ref EventDescription eventDescription)
    {
      if(EndDrag == null)
        return;

      MouseEventArgs mouseEventArgs = (MouseEventArgs)eventDescription.m_EventArgs;
      DragEventArgs dragEventArgs = new DragEventArgs(mouseEventArgs.X, mouseEventArgs.Y, 0);
      EndDrag(this, dragEventArgs);
    }

    protected void FireCancel()
    {
      if(Cancel == null)
        return;

      Cancel(this, null);    
    }

    /// <summary>
    /// Returns null when there is no parent or the parent cannot be converted to
    /// InteractivityOperationsCollectionBase; CancelOperation is then a no-op.
    /// </summary>
    protected GraphicsDeviceBase GetDevice()
    {
      if(m_Parent == null)
        return (null);

      if(m_Parent.CanConvertTo(typeof(InteractivityOperationsCollectionBase)) == false)
        return (null);

      return (((InteractivityOperationsCollectionBase)m_Parent.ConvertTo(typeof(InteractivityOperationsCollectionBase))).m_Device);
    }
    #endregion Methods
    #region Members
    /// <summary>
    /// Not serialized, so a deserialized operation starts with no drag in progress.
    /// </summary>
    [NonSerialized()][EditorBrowsableAttribute(EditorBrowsableState.Never)] protected bool m_bProcessing;
    [NonSerialized()][EditorBrowsableAttribute(EditorBrowsableState.Never)] protected MouseEventArgs m_StartMouseEventArgs;
    protected MouseButtons m_nMouseDragButton;
    protected Cursor m_Cursor;

    #endregion Members
  }

  #endregion DragOperation
}
