/*
 * Hosts a set of TabPage panels under a tab strip that can sit on any of the four edges, with
 * design-time support. TabControl owns a TabStripContainer whose inner strip keeps one Tab per
 * page. TabPageCollection.Add puts a page into Controls, OnControlAdded then builds its Tab, and
 * removal runs the reverse path through OnControlRemoved. Layout depends on tab height, border
 * offset and alignment: Init sets the DockPadding that keeps docked pages clear of the strip and
 * border, and UpdateTabStrip places the strip. TabControlDesigner and TabPageDesigner keep the
 * designer's component list, selection and property grid in step with the pages.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Xceed.Chart.UIControls
{
    #region Class TabControl

    /// <summary>
    /// Hidden from the toolbox; design-time behaviour comes from TabControlDesigner, which accepts
    /// only TabPage children when controls are dropped in.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(TabControlDesigner))]
    [DefaultProperty("TabPages")]
    public class TabControl : UserControl
    {
        #region Private Members

        // Miscellaneous
        internal Border m_Border;
        /// <summary>
        /// Border colors and the pens built from them; every setter and OnSystemColorsChanged keeps
        /// each pen's color equal to its field, and Dispose releases the pens.
        /// </summary>
        internal Color m_LightBorder;
        internal Color m_DarkBorder;
        internal Pen m_LightPen;
        internal Pen m_DarkPen;

        // Tab measurements
        internal int m_iTabHeight;
        /// <summary>
        /// Inset of the strip and pages from the control's edge, set by the Border setter to
        /// between 0 and 4 pixels.
        /// </summary>
        internal int m_iBorderOffset;

        // Tab placement
        internal TabAlign m_Layout;

        // Children
        internal TabStripContainer m_TabStrip;
        /// <summary>
        /// Pages in insertion order; the matching Tab objects live separately in the strip's
        /// m_arrTabs and are paired with pages by reference.
        /// </summary>
        internal TabPageCollection m_arrTabPages;

        #endregion Private Members

        #region Constructor / Destructor

        public TabControl()
        {
            // Cache the UserControl stuff
            this.SetStyle(ControlStyles.UserPaint, true);
            // Double buffering plus painting only in WM_PAINT avoids flicker when OnPaint draws
            // the border, and ResizeRedraw repaints the whole control on resize so the border
            // follows the new size.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.ResizeRedraw = true;

            // Sets up default size
            this.m_iTabHeight = 20;
            this.m_iBorderOffset = 1;

            // Init defaults
            this.m_Layout = TabAlign.Top;

            // Create TabStrip and related contents
            this.m_TabStrip = new TabStripContainer();
            this.m_TabStrip.Parent = this;
            // The strip's selection event is forwarded so callers can listen on the TabControl
            // itself.
            this.m_TabStrip.m_Strip.SelectedTabChanged += new EventHandler(TabStrip_SelectedTabChanged);
            // Init is called here before m_arrTabPages and the pens are created, so it must not
            // depend on them.
            this.Init();

            // Create TabPage Collection
            this.m_arrTabPages = new TabPageCollection(this);

            // Colors and pens
            this.m_LightBorder = SystemColors.ControlLightLight;
            this.m_DarkBorder = SystemColors.ControlDark;

            this.m_LightPen = new Pen(this.m_LightBorder);
            this.m_DarkPen = new Pen(this.m_DarkBorder);

            //Default look
            this.Border = Border.Flat;
        }

        protected override void Dispose(bool disposing)
        {
            // The pens are released whatever the value of disposing, since this control created
            // them in its constructor.
            this.m_LightPen.Dispose();
            this.m_DarkPen.Dispose();
            base.Dispose(disposing);
        }

        #endregion Constructor / Destructor

        #region Private Member Functions

        internal void Init()
        {
            // Set DockPadding                                           
            this.DockPadding.All = this.m_iBorderOffset + 1;

            switch (this.m_Layout)
            {
                case TabAlign.Top:
                    this.DockPadding.Top = this.m_iTabHeight + 4 + this.m_iBorderOffset;
                    // Top, Bottom and Left layouts add one pixel on the right; the Right layout
                    // assigns that side outright instead.
                    this.DockPadding.Right += 1;
                    this.m_TabStrip.Height = this.m_iTabHeight;
                    break;

                case TabAlign.Bottom:
                    this.DockPadding.Bottom = this.m_iTabHeight + 4 + this.m_iBorderOffset;
                    this.DockPadding.Right += 1;
                    this.m_TabStrip.Height = this.m_iTabHeight;
                    break;

                // Left and Right layouts use a vertical strip, so the tab height becomes its
                // width.
                case TabAlign.Left:
                    this.DockPadding.Left = this.m_iTabHeight + 4 + this.m_iBorderOffset;
                    this.DockPadding.Right += 1;
                    this.m_TabStrip.Width = this.m_iTabHeight;
                    break;

                case TabAlign.Right:
                    this.DockPadding.Right = this.m_iTabHeight + 4 + this.m_iBorderOffset;
                    this.m_TabStrip.Width = this.m_iTabHeight;
                    break;
            }

            // The inner strip goes back to the container's origin before the container is laid out
            // again.
            this.m_TabStrip.m_Strip.Location = new Point(0, 0);

            this.UpdateTabStrip();
        }

        /// <summary>
        /// Places the strip container along the aligned edge, inside the border offset, and
        /// stretches it along that edge; Init and every resize call it.
        /// </summary>
        internal void UpdateTabStrip()
        {
            switch (this.m_Layout)
            {
                case TabAlign.Top:
                    this.m_TabStrip.Location = new Point(this.m_iBorderOffset, this.m_iBorderOffset);
                    // Example: a control 200 wide with offset 1 gets the strip at (1, 1), 198
                    // wide.
                    this.m_TabStrip.Width = this.Width - 2 * this.m_iBorderOffset;
                    break;

                case TabAlign.Bottom:
                    // Bottom: y = Height − tab height − offset, e.g. 150 − 20 − 1 = 129; the width
                    // is one pixel less than for Top.
                    this.m_TabStrip.Location = new Point(this.m_iBorderOffset, this.Height - this.m_iTabHeight - this.m_iBorderOffset);
                    this.m_TabStrip.Width = this.Width - 2 * this.m_iBorderOffset - 1;
                    break;

                case TabAlign.Left:
                    this.m_TabStrip.Location = new Point(this.m_iBorderOffset, this.m_iBorderOffset);
                    this.m_TabStrip.Height = this.Height - 2 * this.m_iBorderOffset - 1;
                    break;

                case TabAlign.Right:
                    // Right: x = Width − tab height − offset − 1, e.g. 200 − 20 − 1 − 1 = 178.
                    this.m_TabStrip.Location = new Point(this.Width - this.m_iTabHeight - this.m_iBorderOffset - 1, this.m_iBorderOffset);
                    this.m_TabStrip.Height = this.Height - 2 * this.m_iBorderOffset - 1;
                    break;
            }
            
            // The container then lays out its inner strip and buttons for the new size.
            this.m_TabStrip.UpdateTabStripContainer();
        }

        #endregion Private Member Functions

        #region Protected Member Functions

        /// <summary>
        /// Init runs again at load so padding and strip placement use the size and property values
        /// the control has by then.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.Init();

            base.OnLoad(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // The strip is placed before the base raises Resize to handlers.
            this.UpdateTabStrip();

            base.OnResize(e);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Children are restricted: a TabPage gets a Tab in the strip, the strip container
            // passes through, and any other control is removed again without calling
            // base.OnControlAdded, so no ControlAdded event is raised for it.
            if (e.Control is TabPage)
            {
                TabPage page = e.Control as TabPage;
                // The Tab is made here, so a page shows a tab only once it reaches Controls, as
                // TabPageCollection.Add does.
                Tab tab = new Tab(page, this.m_TabStrip.m_Strip);
                this.m_TabStrip.m_Strip.m_arrTabs.Add(tab);

                base.OnControlAdded(e);
            }
            else if (e.Control is TabStripContainer)
            {
                base.OnControlAdded(e);
            }
            else
            {
                Controls.Remove(e.Control);
            }
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);

            if (e.Control is TabPage)
            {
                TabPage page = e.Control as TabPage;
                // The Tab is found by searching the strip's tabs for this page, so it has to be
                // looked up before it is taken out of m_arrTabs.
                Tab tab = this.m_arrTabPages.GetTabFromPage(page);

                this.m_TabStrip.m_Strip.m_arrTabs.Remove(tab);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Width − 1 and Height − 1 keep the right and bottom border lines inside the client
            // area. base.OnPaint is not called, so Paint handlers attached to this control are not
            // invoked.
            Rectangle bounds = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            DrawHelper.DrawBorder(e.Graphics, bounds, this.m_Border, m_LightPen, m_DarkPen);
        }

        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);

            // The colors go by ref so DrawHelper can replace them; the pens are updated afterwards
            // because they hold their own copy of the color.
            DrawHelper.ReInitSystemColor(ref this.m_LightBorder);
            DrawHelper.ReInitSystemColor(ref this.m_DarkBorder);

            this.m_LightPen.Color = this.m_LightBorder;
            this.m_DarkPen.Color = this.m_DarkBorder;
        }

        protected virtual void OnSelectedTabChanged()
        {
            if (this.SelectedTabChanged != null)
                this.SelectedTabChanged(this, new EventArgs());
        }

        /// <summary>
        /// Relays the strip's event with this control as sender.
        /// </summary>
        private void TabStrip_SelectedTabChanged(object sender, EventArgs e)
        {
            this.OnSelectedTabChanged();
        }

        #endregion Protected Member Functions

        #region Protected PP

        /// <summary>
        /// Exposes the protected DesignMode flag to other classes in the assembly.
        /// </summary>
        internal bool GetDesignMode()
        {
            return this.DesignMode;
        }

		#endregion Protected PP

		#region Public PP

		///// <summary>
		///// Gets or sets the border style.
		///// </summary>
		///// <value>
		///// The border style.
		///// </value>
		[DefaultValue(Border.Flat)]
        public Border Border
        {
            get
            {
                return this.m_Border;
            }
            set
            {
                // Setting the current style returns early, skipping layout and repaint.
                if (this.m_Border == value)
                    return;

                this.m_Border = value;
                // The offset feeds Init and UpdateTabStrip; e.g. Etched gives offset 2, so
                // DockPadding.All = 3 and a Top strip side of 20 + 4 + 2 = 26.
                switch (this.m_Border)
                {
                    // Tab boder offset summary
                    // Flat - 1px
                    // Raised - 1px
                    // Sunken - 1px
                    // Etched - 2px
                    // ModalFrame - 4px
                    // None - 0px

                    case Border.Flat:
                    case Border.Raised:
                    case Border.Sunken:
                        this.m_iBorderOffset = 1;
                        break;
                    case Border.Etched:
                        this.m_iBorderOffset = 2;
                        break;
                    case Border.ModalFrame:
                        this.m_iBorderOffset = 4;
                        break;
                    case Border.None:
                        this.m_iBorderOffset = 0;
                        break;
                }

                // Init recomputes padding and strip position for the new offset, and Refresh
                // repaints the border.
                this.Init();
                this.Refresh();
            }
        }

		///// <summary>
		///// Gets or sets the light border.
		///// </summary>
		///// <value>
		///// The light border.
		///// </value>
		public Color LightBorder
        {
            get { return this.m_LightBorder; }
            set
            {
                this.m_LightBorder = value;
                // The pen is kept in step with the field because OnPaint draws with the pen.
                this.m_LightPen.Color = value;
                this.Refresh();
            }
        }

        private bool ShouldSerializeLightBorder()
        {
            // The designer serializes the color only when it differs from the system default set
            // in the constructor.
            return (this.m_LightBorder != SystemColors.ControlLightLight);
        }

		///// <summary>
		///// Gets or sets the dark border.
		///// </summary>
		///// <value>
		///// The dark border.
		///// </value>
		public Color DarkBorder
        {
            get { return this.m_DarkBorder; }
            set
            {
                this.m_DarkBorder = value;
                this.m_DarkPen.Color = value;
                this.Refresh();
            }
        }

        private bool ShouldSerializeDarkBorder()
        {
            // Same rule as ShouldSerializeLightBorder, against the dark default.
            return (this.m_DarkBorder != SystemColors.ControlDark);
        }

		///// <summary>
		///// Gets the tab pages.
		///// </summary>
		///// <value>
		///// The tab pages.
		///// </value>
		public TabPageCollection TabPages
        {
            // Read-only: pages are added and removed through the collection, which also updates
            // Controls.
            get { return this.m_arrTabPages; }
        }

		/// <summary>
		/// Raised through OnSelectedTabChanged when the inner strip reports a selection change.
		/// </summary>
		public event EventHandler SelectedTabChanged;

		[DefaultValue(TabAlign.Top)]
        public TabAlign TabAlign
        {
            get { return this.m_Layout; }
            set
            {
                if (this.m_Layout == value)
                    return;

                this.m_Layout = value;

                // Init runs even before the control is created so padding is ready; re-arranging
                // tabs, button state and repaint wait until Created is true.
                this.Init();
                if (this.Created)
                {
                    this.m_TabStrip.m_Strip.ArrangeTabs();
                    this.m_TabStrip.UpdateButtonsState();
                 
                    this.Refresh();
                }
            }
        }

		///// <summary>
		///// Gets or sets whether or not to display scrolling controls.
		///// </summary>
		///// <value>
		///// <c>true</c> if controls should be shown.
		///// </value>
		[DefaultValue(true)]
        public bool HasArrows
        {
            get { return this.m_TabStrip.m_bHasArrows; }
            set
            {
                if (value == this.m_TabStrip.m_bHasArrows)
                    return;

                this.m_TabStrip.m_bHasArrows = value;

                // Only turning arrows off removes controls here; in both cases the container is
                // then laid out again.
                if(value == false)
                {
                    this.m_TabStrip.m_ButtonsPanel.Controls.Remove(this.m_TabStrip.m_ButtonScrollLeft);
                    this.m_TabStrip.m_ButtonsPanel.Controls.Remove(this.m_TabStrip.m_ButtonScrollRight);
                }

                this.m_TabStrip.UpdateTabStripContainer();
            }
        }

		///// <summary>
		///// Gets or sets the visiblity of the close button.
		///// </summary>
		///// <value>
		///// <c>true</c> if the control should be shown.
		///// </value>
		[DefaultValue(false)]
        public bool HasClose
        {
            get { return this.m_TabStrip.m_bHasClose; }
            set
            {
                if (value == this.m_TabStrip.m_bHasClose)
                    return;

                this.m_TabStrip.m_bHasClose = value;

                if (value == false)
                {
                    // Only turning the close button off removes it here; the container is re-laid
                    // out either way.
                    this.m_TabStrip.m_ButtonsPanel.Controls.Remove(this.m_TabStrip.m_ButtonClose);
                }

                this.m_TabStrip.UpdateTabStripContainer();
            }
        }

		///// <summary>
		///// Gets or sets the color of the tab.
		///// </summary>
		///// <value>
		///// The color of the tab.
		///// </value>
        public Color TabColor
        {
            get { return this.m_TabStrip.m_Strip.m_TabColor; }
            set
            {
                // The color is stored in the strip, so only the strip is repainted.
                if (value == this.m_TabStrip.m_Strip.m_TabColor)
                    return;

                this.m_TabStrip.m_Strip.m_TabColor = value;
                this.m_TabStrip.m_Strip.Refresh();
            }
        }

        private bool ShouldSerializeTabColor()
        {
            // Serialized only when it differs from SystemColors.Control.
            return (this.m_TabStrip.m_Strip.m_TabColor != SystemColors.Control);
        }

		///// <summary>
		///// Gets the height of the tab.
		///// </summary>
		///// <value>
		///// The height of the tab.
		///// </value>
		[DefaultValue(20)]
        public int TabHeight
        {
            // Read-only; the height is set only in the constructor, and DefaultValue matches that
            // 20.
            get { return this.m_iTabHeight; }
        }

		///// <summary>
		///// Gets or sets whether or not tooltips should be shown.
		///// </summary>
		///// <value>
		///// <c>true</c> if tooltips should be shown.
		///// </value>
		[DefaultValue(true)]
        public bool ShowToolTips
        {
            get { return this.m_TabStrip.m_Strip.m_bShowToolTips; }
            // Stored in the strip with no repaint or re-layout.
            set { this.m_TabStrip.m_Strip.m_bShowToolTips = value; }
        }

		///// <summary>
		///// Gets or sets the image list.
		///// </summary>
		///// <value>
		///// The image list.
		///// </value>
		[DefaultValue(null)]
        public ImageList ImageList
        {
            get { return this.m_TabStrip.m_Strip.m_ImageList; }
            set
            {
                this.m_TabStrip.m_Strip.m_ImageList = value;
                // Tabs are re-arranged after the list changes, since each page's ImageIndex refers
                // into it.
                this.m_TabStrip.m_Strip.ArrangeTabs();
            }
        }

		///// <summary>
		///// Gets or sets the selected tab page.
		///// </summary>
		///// <value>
		///// The selected tab page.
		///// </value>
		[Browsable(false)]
        public TabPage SelectedTab
        {
            // Reads the page of the strip's current Tab, so a selected tab must exist.
            get { return this.m_TabStrip.m_Strip.m_SelectedTab.m_TabPage; }
            set
            {
                // A page without a Tab in this strip yields null and is ignored.
                Tab selectedTab = this.m_arrTabPages.GetTabFromPage(value);
                if (selectedTab != null)
                    this.m_TabStrip.m_Strip.SetSelected(selectedTab);
            }
        }

		///// <summary>
		///// Gets or sets the index of the selected tab.
		///// </summary>
		///// <value>
		///// The index of the selected tab.
		///// </value>
		[Browsable(false)]
        public int SelectedIndex
        {
            // The index is taken in the strip's tab list, the same list the setter indexes.
            get { return this.m_TabStrip.m_Strip.m_arrTabs.IndexOf(this.m_TabStrip.m_Strip.m_SelectedTab); }
            set
            {
                // Out-of-range values are ignored: with 3 tabs only 0 to 2 select, and 3 or −1
                // leave the selection unchanged.
                if (value < 0 || value > this.m_TabStrip.m_Strip.m_arrTabs.Count - 1)
                    return;

                Tab selectedTab = this.m_TabStrip.m_Strip.m_arrTabs[value];
                this.m_TabStrip.m_Strip.SetSelected(selectedTab);
            }
        }

        public bool AllowTabReorder
        {
            get { return  this.m_TabStrip.m_Strip.m_bAllowTabReorder; }
            set
            {
                this.m_TabStrip.m_Strip.m_bAllowTabReorder = value;
            }
        }

		#endregion Public PP
    }
    #endregion Class TabControl

    #region Class TabControlDesigner

    /// <summary>
    /// Keeps the control's pages in step with TabPage components added or removed on the design
    /// surface, lets clicks reach the strip, and selects the clicked page.
    /// </summary>
    internal class TabControlDesigner : ParentControlDesigner
    {
        #region Attributes

        internal TabControl m_TabControl;

        #endregion Attributes

        #region Constructor

        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            this.m_TabControl = component as TabControl;

            // Mouse-downs on the strip make the selected tab's page the designer selection.
            this.m_TabControl.m_TabStrip.m_Strip.MouseDown += new MouseEventHandler(TabStrip_MouseDown);

            System.ComponentModel.Design.IComponentChangeService changeService = (System.ComponentModel.Design.IComponentChangeService)this.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
            // Every component added to or removed from the design host passes through these
            // handlers.
            changeService.ComponentAdding += new System.ComponentModel.Design.ComponentEventHandler(this.ComponentAdding);
            changeService.ComponentRemoving += new System.ComponentModel.Design.ComponentEventHandler(this.ComponentRemoving);
        }

        /// <summary>
        /// No grid is drawn on the TabControl itself, and assignments are ignored.
        /// </summary>
        protected override bool DrawGrid
        {
            get { return false; }
            set { }
        }

        protected override void Dispose( bool disposing )
        {
            System.ComponentModel.Design.IComponentChangeService changeService = (System.ComponentModel.Design.IComponentChangeService)this.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
            // A new delegate for the same method and target equals the one added, so these lines
            // unsubscribe it.
            changeService.ComponentAdding -= new System.ComponentModel.Design.ComponentEventHandler(this.ComponentAdding);
            changeService.ComponentRemoving -= new System.ComponentModel.Design.ComponentEventHandler(this.ComponentRemoving);
            base.Dispose (disposing);
        }

        #endregion Constructor

        #region Overide Methods

        /// <summary>
        /// Only TabPage controls may be dropped into the TabControl in the designer.
        /// </summary>
        public override bool CanParent(Control control)
        {
            if (control is TabPage)
                return true;

            return false;
        }

        /// <summary>
        /// Returning true lets the control take the mouse at design time, so tabs and strip buttons
        /// stay clickable. The point is in screen coordinates, so each rectangle is converted
        /// through its own parent: tab bounds through the strip, buttons through the buttons panel.
        /// </summary>
        protected override bool GetHitTest(Point point)
        {
            // Determine hittest for tabs
            Rectangle bounds;
            foreach (Tab tab in this.m_TabControl.m_TabStrip.m_Strip.m_arrTabs)
            {
                bounds = this.m_TabControl.m_TabStrip.m_Strip.RectangleToScreen(tab.m_Bounds);
                if (bounds.Contains(point))
                    return true;
            }

            //Close button
            bounds = this.m_TabControl.m_TabStrip.m_ButtonsPanel.RectangleToScreen(this.m_TabControl.m_TabStrip.m_ButtonClose.Bounds);
            if (bounds.Contains(point))
                return true;

            // Left scroll button
            bounds = this.m_TabControl.m_TabStrip.m_ButtonsPanel.RectangleToScreen(this.m_TabControl.m_TabStrip.m_ButtonScrollLeft.Bounds);
            if (bounds.Contains(point))
                return true;

            //Right scroll button
            bounds = this.m_TabControl.m_TabStrip.m_ButtonsPanel.RectangleToScreen(this.m_TabControl.m_TabStrip.m_ButtonScrollRight.Bounds);
            if (bounds.Contains(point))
                return true;

            // Anywhere else the base designer decides.
            return base.GetHitTest(point);
        }

        protected override void PreFilterProperties(IDictionary props)
        {
            // Hides these properties from the property grid; DockPadding is managed by Init.
            props.Remove("BackgroundImage");
            props.Remove("DockPadding");
            props.Remove("RightToleft");
            props.Remove("AutoScroll");
            props.Remove("AutoScrollMinSize");
            props.Remove("AutoScrollMargin");

            base.PreFilterProperties(props);
        }
        #endregion Overide Methods

        #region Private Methods

        /// <summary>
        /// Any TabPage component being added through the change service goes into m_TabControl's
        /// collection, and the add is wrapped in OnComponentChanging and OnComponentChanged so the
        /// designer records the change to the control.
        /// </summary>
        private void ComponentAdding( object sender, System.ComponentModel.Design.ComponentEventArgs e )
        {
            if (e.Component is TabPage)
            {
                // Add the new TabPagef to the collection
                TabPage newPage = e.Component as TabPage;
                System.ComponentModel.Design.IDesignerHost host = (System.ComponentModel.Design.IDesignerHost)this.GetService(typeof(System.ComponentModel.Design.IDesignerHost));
                System.ComponentModel.Design.IComponentChangeService changeService = (System.ComponentModel.Design.IComponentChangeService)this.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
                changeService.OnComponentChanging(m_TabControl, null); 
                // Add also gives the page a default caption if it has none and puts it into
                // Controls.
                m_TabControl.m_arrTabPages.Add(newPage);

                changeService.OnComponentChanged(m_TabControl, null, null, null);
            }
        }

        private void ComponentRemoving( object sender, System.ComponentModel.Design.ComponentEventArgs e )
        {
            System.ComponentModel.Design.IDesignerHost host = (System.ComponentModel.Design.IDesignerHost)this.GetService(typeof(System.ComponentModel.Design.IDesignerHost));
            System.ComponentModel.Design.IComponentChangeService changeService = (System.ComponentModel.Design.IComponentChangeService)this.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));

            if (e.Component is TabPage)
            {
                TabPage page = e.Component as TabPage;
                // Only pages in this control's collection are removed.
                if (m_TabControl.m_arrTabPages.Contains(page))
                {
                    changeService.OnComponentChanging(m_TabControl, null);
                    m_TabControl.m_arrTabPages.Remove(page);
                    changeService.OnComponentChanged(m_TabControl, null, null, null);
                }
            }

            // When the TabControl itself is deleted, its pages are removed and destroyed as well.
            if (e.Component == m_TabControl)
            {
                // Walks backwards because Remove shifts later pages down; with 3 pages i goes 2,
                // 1, 0 and each index stays valid.
                for (int i = m_TabControl.m_arrTabPages.Count - 1; i >= 0; --i)
                {
                    TabPage page = m_TabControl.m_arrTabPages[i];

                    changeService.OnComponentChanging(m_TabControl, null);
                    m_TabControl.m_arrTabPages.Remove(page);
                    // DestroyComponent takes the page out of the design host, not just the
                    // collection.
                    host.DestroyComponent(page);
                    changeService.OnComponentChanged(m_TabControl, null, null, null);
                }
            }
        }

        #endregion Private Methods

        #region Private EH

        /// <summary>
        /// Makes the page of the strip's selected tab the only selected component, so its
        /// properties show in the grid.
        /// </summary>
        private void TabStrip_MouseDown( object sender, MouseEventArgs e )
        {
            TabStrip myStip = sender as TabStrip;
            Tab selTab = myStip.m_SelectedTab as Tab;

            System.ComponentModel.Design.ISelectionService selService = (System.ComponentModel.Design.ISelectionService)this.GetService(typeof(System.ComponentModel.Design.ISelectionService));
            ArrayList arrSelComponents = new ArrayList();
            arrSelComponents.Add(selTab.m_TabPage);

            selService.SetSelectedComponents(arrSelComponents);
        }

        #endregion Private EH
    }
    #endregion Class TabControlDesigner

	#region Class TabPage

	/// <summary>
	/// A Panel used as one page of a TabControl; it stores the caption and tooltip text and always
	/// docks to fill its parent.
	/// </summary>
	[ToolboxItem(false)]
    [Designer(typeof(TabPageDesigner))]
	public class TabPage : Panel
	{
		#region Private Members

		internal string m_sText;
		internal string m_sToolTip;

		#endregion Private Members

		#region Constructor

		public TabPage()
		{
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.Dock = DockStyle.Fill;
			// Pages start hidden.
			this.Visible = false;

			// An empty caption lets TabPageCollection.Add assign a default name.
			this.m_sText = "";
			this.m_sToolTip = "";
		}

		#endregion Constructor

		#region Overrides

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
		}

		#endregion Overrides

		#region Public Properties

		public string Caption
		{
			get { return this.m_sText; }
			set
			{
				this.m_sText = value;
				// Once parented, the strip re-arranges its tabs for the new caption; the parent is
				// cast to TabControl, so it must be one.
				if (this.Parent != null)
					((TabControl)this.Parent).m_TabStrip.m_Strip.ArrangeTabs();
			}
		}

		///// <summary>
		///// Gets or sets the text that is displayed in a tool tip when the pointer hovers over the tab.
		///// </summary>
		///// <value>
		///// The text that is displayed in a tool tip when the pointer hovers over the tab.
		///// </value>
		[DefaultValue("")]
		public string ToolTipText
		{
			get
			{
				return this.m_sToolTip;
			}
			set
			{
				// Stored only; no re-layout follows.
				if (value == this.m_sToolTip)
					return;

				this.m_sToolTip = value;
			}
		}

		///// <summary>
		///// Indicates where the <see cref="TabPage"/> is anchored.
		///// </summary>
		///// <value>The <see cref="DockStyle"/>.</value>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new DockStyle Dock
		{
			get { return base.Dock; }
			set
			{
				// Any value other than Fill is ignored, so a page always fills the area its
				// parent's DockPadding leaves.
				if( value != DockStyle.Fill)
					return;

				base.Dock = value;
			}
		}

		///// <summary>
		///// Gets or sets the image index of the tab page.
		///// </summary>
		///// <value>
		///// A zero based value indicating the image of the tab page.
		///// </value>
		[DefaultValue(-1)]
		public int ImageIndex
		{
			get
			{
				// The index lives on the page's Tab, so the page must sit in a TabControl that has
				// a Tab for it.
				return ((TabControl)this.Parent).m_arrTabPages.GetTabFromPage(this).m_iImageIndex;
			}
			set
			{
				// Ignored when negative, when the parent has no ImageList, or past the last image;
				// with 4 images only 0 to 3 are stored.
				if (value < 0)
					return;

				if (((TabControl)this.Parent).ImageList == null)
					return;

				if (value > ((TabControl)this.Parent).ImageList.Images.Count - 1)
					return;

				((TabControl)this.Parent).m_arrTabPages.GetTabFromPage(this).m_iImageIndex = value;
				((TabControl)this.Parent).m_TabStrip.m_Strip.ArrangeTabs();
			}
		}

		#endregion Public Properties
	}

	#endregion Class TabPage

	#region .NET 1.0 TabPageCollection

	/// <summary>
	/// ArrayList of pages tied to one TabControl; its Add and Remove also update the control's
	/// Controls, and through them the strip's tabs.
	/// </summary>
	public class TabPageCollection : ArrayList
	{
		#region Private Members

		internal TabControl m_TabControl;

		#endregion Private Members

		#region Constructor

		public TabPageCollection(TabControl tabControl)
			:base()
		{
			this.m_TabControl = tabControl;
		}

		#endregion Constructor

		/// <summary>
		/// new hides ArrayList.Add, so calls through an ArrayList or IList reference reach the base
		/// method and skip the caption and Controls steps.
		/// </summary>
		public new int Add( TabPage page )
		{
			// A missing caption becomes "nTabPage" plus the 1-based position: the third page,
			// index 2, gets "nTabPage3".
			int i = base.Add( page );

			if(page.m_sText == "")
				page.m_sText = "nTabPage" + (i+1).ToString();

			// Adding to Controls runs OnControlAdded, which builds the page's Tab; the caption is
			// already set by then.
			this.m_TabControl.Controls.Add(page);
			
			return i;
		}

		/// <summary>
		/// Removing from Controls runs OnControlRemoved, which drops the page's Tab from the strip.
		/// </summary>
		public void Remove( TabPage page )
		{
			base.Remove( page );
			this.m_TabControl.Controls.Remove(page);
		}

		public new TabPage this[int index]
		{
			// Entries that are not TabPages come back as null.
			get { return base[index] as TabPage; }
		}

		#region Internal Methods

		/// <summary>
		/// Linear search of the strip's tabs by page reference; null when the page has no Tab.
		/// </summary>
		internal Tab GetTabFromPage(TabPage page)
		{
			foreach(Tab tab in this.m_TabControl.m_TabStrip.m_Strip.m_arrTabs)
				if (tab.m_TabPage == page)
					return tab;
			return null;
		}

		/// <summary>
		/// Returns the collection entry equal to tab.m_TabPage, or null if that page is not in this
		/// collection.
		/// </summary>
		internal TabPage GetPageFromTab(Tab tab)
		{
			foreach(TabPage page in this)
				if (tab.m_TabPage == page)
					return page;
			return null;
		}

		#endregion Internal Methods
	}
	#endregion .NET 1.0 TabPageCollection

	#region Class TabPageDesigner
	
	/// <summary>
	/// Design-time behaviour for a page: grid drawn, move and left-edge resize only, and layout
	/// properties hidden because the page always docks to fill.
	/// </summary>
	internal class TabPageDesigner : ParentControlDesigner
	{
		internal TabPage m_Page;

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize (component);
			this.m_Page = component as TabPage;
			this.DrawGrid = true;
		}

		public override System.Windows.Forms.Design.SelectionRules SelectionRules
		{
			get { return SelectionRules.Moveable | SelectionRules.LeftSizeable; }
		}

		protected override bool DrawGrid
		{
			get { return base.DrawGrid; }
			set { base.DrawGrid = value; }
		}

		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			base.OnPaintAdornments (pe);
		}

		protected override void PreFilterProperties(IDictionary props)
		{
			// Dock, Location, Size, Visible and Anchor are left out of the property grid, as the
			// TabControl owns page layout.
			props.Remove("Dock");
			props.Remove("Location");
			props.Remove("Size");
			props.Remove("Visible");
			props.Remove("Anchor");
			base.PreFilterProperties (props);
		}
	}
	#endregion Class TabPageDesigner
}
