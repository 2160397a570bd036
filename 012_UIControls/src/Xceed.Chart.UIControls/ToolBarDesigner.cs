/*
 * Windows Forms design-time support for the toolbar, built on ControlDesigner. Initialize hooks
 * the toolbar's button collection and the host's selection and component-change services; the
 * handlers keep buttons parented and laid out as components are added, and remove (and, when the
 * toolbar itself goes, destroy) buttons as components are deleted. Each change to the buttons is
 * wrapped in OnComponentChanging/OnComponentChanged so the designer records it. The designer also
 * hides some properties, blocks resizing, offers an Add Button verb, lets clicks on buttons reach
 * the toolbar and paints the buttons as adornments.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Xceed.Chart.UIControls
{
    internal class ToolBarDesigner:System.Windows.Forms.Design.ControlDesigner
    {
        internal ToolBar m_ToolBar;
        public ToolBarDesigner()
        {
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize (component);
            // Cast with as; the rest of the designer dereferences this field, so the component is
            // expected to be a ToolBar.
            this.m_ToolBar = component as ToolBar;
            this.m_ToolBar.Buttons.ObjectAdded += new EventHandler (Buttons_ObjectAdded);
            ISelectionService SS = (ISelectionService) GetService(typeof(ISelectionService));
            IComponentChangeService CCS = (IComponentChangeService) GetService(typeof(IComponentChangeService));
            SS.SelectionChanged +=new EventHandler(OnSelectionChanged);
            CCS.ComponentAdded += new ComponentEventHandler  (OnComponentAdded);
            CCS.ComponentRemoving += new ComponentEventHandler (OnComponentRemoving);
        }

        protected override void PreFilterProperties( IDictionary props )
        {
            // Hides these properties from the property grid before the base designer filters the
            // rest.
            props.Remove("Dock");
            props.Remove("Anchor");
            props.Remove("BackColor");
            props.Remove("Anchor");
            props.Remove("ContextMenu");
            base.PreFilterProperties (props);
        }

        public override ICollection AssociatedComponents
        {
            get
            {
                // Returning the button collection lets the designer treat the buttons as belonging
                // to the toolbar, for example when copying it.
                if (this.m_ToolBar.Buttons != null)
                    return this.m_ToolBar.Buttons;
                return base.AssociatedComponents;
            }
        }


        public override DesignerVerbCollection Verbs
        {
            get
            {
                DesignerVerbCollection col = new DesignerVerbCollection ();
                col.Add (new DesignerVerb ("&Add Button",new EventHandler (this.OnAddButton )));
                return col;
            }
        }

        public override SelectionRules SelectionRules
        {
            get
            {
                SelectionRules rules = base.SelectionRules;
                // Clears all four edge-sizing flags, so the toolbar can be selected and moved but
                // not resized with the mouse.
                rules &= ~SelectionRules.BottomSizeable;
                rules &= ~SelectionRules.LeftSizeable;
                rules &= ~SelectionRules.TopSizeable;
                rules &= ~SelectionRules.RightSizeable;

                return rules;

            }

        }

        protected override bool GetHitTest(Point point)
        {
            if(this.m_ToolBar != null && !this.m_ToolBar.Disposing )
            {
                foreach(ToolBarButton btn in this.m_ToolBar.Buttons)
                {
                    // The point arrives in screen coordinates and is converted to toolbar client
                    // coordinates before testing each button rectangle; returning true passes the
                    // mouse event to the toolbar instead of the designer.
                    if(btn.Rectangle.Contains(this.m_ToolBar.PointToClient(point)))
                        return true;
                }
            }
            return false;
        }



        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            base.OnPaintAdornments (pe);
            if(this.m_ToolBar != null)
            {
                // Buttons are drawn here so they show on the design surface.
                foreach(ToolBarButton btn in this.m_ToolBar.Buttons)
                {
                    btn.DrawButton(pe.Graphics);
                }
            }
        }

        protected override void Dispose( bool disposing )
        {
            // Unsubscribes the service handlers attached in Initialize.
            ISelectionService SS = (ISelectionService) GetService(typeof(ISelectionService));
            IComponentChangeService CCS = (IComponentChangeService) GetService(typeof(IComponentChangeService));
            SS.SelectionChanged -=new EventHandler (this.OnSelectionChanged);
            CCS.ComponentRemoving -= new ComponentEventHandler (this.OnComponentRemoving);
            CCS.ComponentAdded -= new ComponentEventHandler (this.OnComponentAdded);
            base.Dispose (disposing);
        }

        private void Buttons_ObjectAdded(object sender, EventArgs e)
        {
            // Treats the sender as the added button, adopts it and re-lays out the toolbar.
            ToolBarButton btn = sender as ToolBarButton;
            btn.m_Parent = this.m_ToolBar;
            this.m_ToolBar.ArrangeButtons();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Lets the toolbar react to the designer's selection, skipped while the toolbar is
            // being disposed.
            if( this.m_ToolBar != null && !this.m_ToolBar.Disposing )
                this.m_ToolBar.SelectedButtonChanged();
        }

        private void OnComponentAdded(object sender, ComponentEventArgs e)
        {
            IComponentChangeService CCS = (IComponentChangeService) GetService(typeof(IComponentChangeService));
            IDesignerHost designerHost = (IDesignerHost) GetService(typeof(IDesignerHost));
            // Any new button component is pointed at this toolbar, but layout is redone only for
            // buttons already in its collection.
            if ( e.Component is ToolBarButton)
            {
                ToolBarButton button = ( ToolBarButton ) e.Component;
                button.m_Parent = this.m_ToolBar;
                if(m_ToolBar.Buttons.Contains(button))
                {
                    CCS.OnComponentChanging(m_ToolBar, null);
                    this.m_ToolBar.ArrangeButtons();
                    CCS.OnComponentChanged(m_ToolBar, null, null, null);
                }
            }
        }

        private void OnComponentRemoving(object sender, ComponentEventArgs e)
        {
            IComponentChangeService CCS = (IComponentChangeService) GetService(typeof(IComponentChangeService));
            if(e.Component is ToolBarButton)
            {
                ToolBarButton btn = ((ToolBarButton)e.Component);
                // When one of this toolbar's buttons is deleted in the designer, it is taken out
                // of the collection, which also unregisters it, inside a change notification pair.
                if(m_ToolBar.Buttons.Contains(btn))
                {
                    CCS.OnComponentChanging(m_ToolBar, null);
                    this.m_ToolBar.Buttons.Remove(btn);
                    this.m_ToolBar.ArrangeButtons();
                    CCS.OnComponentChanged(m_ToolBar, null, null, null);
                }
            }

            // When the toolbar itself is being deleted, each button is removed and destroyed as a
            // designer component; walking from the last index down keeps the remaining indices
            // valid as entries drop out.
            if( e.Component == m_ToolBar && m_ToolBar.Buttons != null && m_ToolBar.Buttons.Count > 0 )
            {
                IDesignerHost designerHost = (IDesignerHost) GetService(typeof(IDesignerHost));
                for( int i = m_ToolBar.Buttons.Count - 1; i >= 0; i-- )
                {
                    ToolBarButton btn = m_ToolBar.Buttons[i];
                    CCS.OnComponentChanging(m_ToolBar, null);
                    this.m_ToolBar.Buttons.Remove(btn);
                    designerHost.DestroyComponent( btn );
                    CCS.OnComponentChanged(m_ToolBar, null, null, null);
                }
            }
        }

        private void OnAddButton(object sender, EventArgs e)
        {
            IDesignerHost designerHost = (IDesignerHost) GetService(typeof(IDesignerHost));
            // The transaction makes creating the button and adding it one undoable "Add Button"
            // step; Commit closes it after the change notification.
            DesignerTransaction dt = designerHost.CreateTransaction ("Add Button");
            ToolBarButton newButton = (ToolBarButton )designerHost.CreateComponent(typeof(ToolBarButton));
            IComponentChangeService CCS = (IComponentChangeService) GetService(typeof(IComponentChangeService));
            CCS.OnComponentChanging(m_ToolBar, null);
            this.m_ToolBar.Buttons.Add(newButton);
            CCS.OnComponentChanged( m_ToolBar, null, null, null );
            dt.Commit();
        }
    }
}
