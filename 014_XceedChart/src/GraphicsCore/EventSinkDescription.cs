/*
 * Pairs an object event sink with an element ID inside it. GetEventSinkDescriptionFromPoint
 * returns one, and CursorChangeInteractivityOperation queries the sink by that ID.
 */
using System.ComponentModel;


namespace Xceed.Chart.GraphicsCore
{
  #region EventSinkDescription

  [EditorBrowsableAttribute(EditorBrowsableState.Never)]
  public struct EventSinkDescription
  {
    #region Constructor

    public EventSinkDescription(IObjectEventSink oes, int id)
    {
      ObjectEventSink = oes;
      ID = id;
    }

    #endregion Constructor

    #region Members

    public IObjectEventSink ObjectEventSink;
    public int ID;

    #endregion Members
  }

  #endregion EventSinkDescription
}
