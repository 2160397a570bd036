/*
 * Keeps a toolbar's button list and the toolbar itself in step. Each add or insert registers the
 * button: it is pointed at the owning toolbar, its hosted control (if any) joins the toolbar's
 * child controls, it is refreshed from its command, the toolbar re-lays out its buttons and a
 * containing CommandBarRow repositions its bars. Each Remove or RemoveAt reverses this and
 * disposes the button. Clearing only detaches hosted controls, and after a removal the toolbar is
 * hidden once it is empty at run time, or otherwise re-arranged.
 */
using System;

namespace Xceed.Chart.UIControls
{
    [Serializable]
    public class ToolBarButtonCollection:CollectionWithEvents
    {
        /// <summary>
        /// Excluded from serialization, so a deserialized collection has no toolbar until one is
        /// supplied again; registering buttons dereferences it.
        /// </summary>
        [NonSerialized]
        internal ToolBar m_ToolBar;

        public ToolBarButtonCollection( ToolBar toolBar )
        {
            this.m_ToolBar=toolBar;
        }

        public int Add( ToolBarButton button )
        {
            // Returns the index List.Add gives; registration follows, so the button is already in
            // the list when the toolbar is re-laid out.
            int id = this.List.Add(button);
            this.RegisterButton (button);
            return id;
        }

        public void AddRange( ToolBarButton[] buttons )
        {
            // Goes through Add, so every button is registered and the toolbar is re-arranged once
            // per button.
            foreach(ToolBarButton button in buttons)
                this.Add(button);
        }

        public void Insert( int index, ToolBarButton button )
        {
            this.List.Insert(index, button);
            this.RegisterButton (button);
        }

        public ToolBarButton this[int index]
        {
            get
            {
                return (this.List[index]) as ToolBarButton;
            }
        }

        public void Remove( ToolBarButton button )
        {
            this.List.Remove(button);
            this.UnregisterButton(button);
        }

        public int IndexOf( ToolBarButton button )
        {
            return List.IndexOf(button);
        }

        public bool Contains ( ToolBarButton tbb )
        {
            return this.List.Contains ( tbb );
        }

        public new void RemoveAt(int index)
        {
            // Read before removal, because after base.RemoveAt the index no longer refers to this
            // button.
            ToolBarButton button = this[index] as ToolBarButton;
            base.RemoveAt(index);
            this.UnregisterButton(button);
        }

        protected override void OnClear()
        {
            //remove all the controls from this collection -
            //the controls are childs of this toolbar
            foreach(ToolBarButton button in this)
            {
                // Only hosted controls are detached here; the buttons are neither unparented nor
                // disposed.
                if (button.Control != null)
                    this.m_ToolBar.Controls.Remove(button.Control);
            }
            base.OnClear ();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete (index, value);
            if(m_ToolBar != null)
            {
                // Outside design time an empty toolbar is hidden; in the designer it stays visible
                // and is only re-arranged.
                if (Count == 0 && !this.m_ToolBar.DesignTime)
                {
                    this.m_ToolBar.Visible = false;
                }
                else
                {
                    this.m_ToolBar.ArrangeButtons();
                }
            }
        }


        public void RegisterButton ( ToolBarButton button )
        {
            // The parent is set first, and the hosted control is added to the toolbar's Controls
            // only when present.
            button.m_Parent = this.m_ToolBar;

            if (button.m_Control != null)
                this.m_ToolBar.Controls.Add(button.m_Control);

            if ( button.Command != null )
                button.UpdateFromCommand();

            this.m_ToolBar.ArrangeButtons();
            // resize the parent row, if needed
            if ( this.m_ToolBar.Parent != null && this.m_ToolBar.Parent is CommandBarRow )
            {
                ( ( CommandBarRow ) this.m_ToolBar.Parent ).RepositionBars ();
            }
        }

        public void UnregisterButton ( ToolBarButton button )
        {
            if (button.Control != null)
                this.m_ToolBar.Controls.Remove(button.Control);
            button.m_Parent = null;
            // Unregistering disposes the button, so a removed button is not meant to be added
            // again.
            button.Dispose();

            this.m_ToolBar.ArrangeButtons();
            // resize the parent row, if needed
            if ( this.m_ToolBar.Parent != null && this.m_ToolBar.Parent is CommandBarRow )
            {
                ( ( CommandBarRow ) this.m_ToolBar.Parent ).RepositionBars ();
            }
        }
    }
}
