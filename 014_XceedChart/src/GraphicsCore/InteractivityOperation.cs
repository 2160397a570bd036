/*
 * Base class for chart interactivity operations. It provides virtual hooks for rendering, mouse
 * actions and keys, all of which do nothing or return false here, plus the parent back-pointer
 * through which an operation reaches its owning collection. Clone makes a shallow copy, so a clone
 * shares the parent and any reference fields until UpdateBackpointers or SetParent rebinds it.
 * Operations start active.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using Design = System.ComponentModel.Design;
using Xceed.Chart.Utilities;


namespace Xceed.Chart.GraphicsCore
{
  [Serializable()]
  public abstract class InteractivityOperation: ICloneable, IDisposable, IRebindable
  {
    #region Constructors

    public InteractivityOperation()
    {
      m_bActive = true;
    }

    #endregion Constructors

    #region Methods
    /// <summary>
    /// MemberwiseClone copies fields as they are, including non-serialized state such as a derived
    /// drag operation's processing flag.
    /// </summary>
    public object Clone()
    {
      return this.MemberwiseClone();
    }

    public virtual void Dispose()
    {            
    }

    /// <summary>
    /// Stores the new parent before handing this object and the parent to ReflectorReplicator.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public void UpdateBackpointers(IRebindableParent parent)
    {
      m_Parent = parent;
      ReflectorReplicator reflectorReplicator = new ReflectorReplicator();
      reflectorReplicator.UpdateBackpointers(this, parent);
    }

    /// <summary>
    /// Clears the parent first, then lets ReflectorReplicator clear the rest.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual void ClearBackpointers()
    {
      m_Parent = null;
      ReflectorReplicator reflectorReplicator = new ReflectorReplicator();
      reflectorReplicator.ClearBackpointers(this);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public void CreateNonSerializedObjects()
    {
      ReflectorReplicator reflectorReplicator = new ReflectorReplicator();
      reflectorReplicator.CreateNonSerializedObjects(this);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual IRebindableParent GetParent()
    {
      return m_Parent;
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual void SetParent(IRebindableParent parent)
    {
      m_Parent = parent;
    }
  
    [CategoryAttribute ("General"), DefaultValue(true)]
    [Description("Indicates whether the interactivity operation is active.")]
    public bool Active
    {
      get
      {
        return (m_bActive);
      }

      set
      {
        m_bActive = value;
      }
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual void Render(GraphicsDeviceBase device)
    {
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual void OnMouseAction(ref EventDescription eventDescription, ref bool relayToParent)
    {
    }

    /// <summary>
    /// Default hooks: no object sink is needed, the operation is never exclusive, and keys and
    /// input characters are not handled.
    /// </summary>
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual bool RequiresObjectSink(ref EventDescription eventDescription)
    {
      return (false);
    }      

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual bool IsExclusive(ref EventDescription eventDescription)
    {
      return (false);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual bool ProcessKeyDown(KeyEventArgs e)
    {
      return (false);
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual bool ProcessKeyUp(KeyEventArgs e)
    {
      return (false);
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public virtual bool IsInputChar(char charCode)
    {
      return (false);
    }
    #endregion

    #region Members
    /// <summary>
    /// Not serialized, so it is null after deserialization until UpdateBackpointers or SetParent
    /// sets it; until then DragOperation.GetDevice returns null.
    /// </summary>
    [NonSerialized()][EditorBrowsableAttribute(EditorBrowsableState.Never)] public IRebindableParent m_Parent;
    [EditorBrowsableAttribute(EditorBrowsableState.Never)] public bool m_bActive;
    #endregion
  }
}
