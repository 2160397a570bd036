/*
 * Shows a popup color chooser in one of two layouts: a grid of fixed color items with a "More
 * Colors..." button, or an embedded InnerColorPicker with web, system and custom tabs. Each way of
 * picking a color (grid item, list box, band selector, or the standard ColorDialog) stores it in
 * m_Color and calls OnColorChanged, which hides the popup and raises ColorChanged. InitColor
 * pushes a color into whichever layout is active while m_bUpdating is set, so that programmatic
 * selection raises no events. Setting ColorMode swaps the layout by attaching or detaching the
 * picker and rebuilding the items.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
  [EditorBrowsable( EditorBrowsableState.Advanced )]
  [ToolboxItem( false )]
  public class ColorPopupWindow : PopupWindow
  {
    #region Public Events[]
    /// <summary>
    /// Raised by OnColorChanged after the popup has been hidden; it never fires while m_bUpdating
    /// is true.
    /// </summary>
    public event EventHandler ColorChanged;
    #endregion
    #region Internal Variables[]
    /// <summary>
    /// The last color the user picked, exposed read-only through Color; InitColor does not change
    /// it, only the click and selection handlers do.
    /// </summary>
    internal Color m_Color;
    internal InnerColorPicker m_Picker;
    /// <summary>
    /// Starts as MenuItems in the constructor, so the InitItems grid is used until ColorMode is set
    /// to ColorPicker.
    /// </summary>
    internal ColorSelectMode m_Mode;
    /// <summary>
    /// True only inside InitColor's picker branch; the handlers and OnColorChanged check it and
    /// return early.
    /// </summary>
    internal bool m_bUpdating;
    #endregion
    #region Constructors[]
    public ColorPopupWindow()
      : base()
    {
      m_Mode = ColorSelectMode.MenuItems;
      ButtonItemClicked += new EventHandler( This_ButtonItemClicked );
      MenuItemClicked += new EventHandler( This_MenuItemClicked );
      // With HasButton set, the base RecalcSize appends the button below the color grid.
      HasButton = true;
      InitItems();
    }
    #endregion
    #region Public Properties[]
    #region ColorMode[]
    public ColorSelectMode ColorMode
    {
      get{ return m_Mode; }
      set
      {
        // The early return keeps InitPicker from running again for the same mode, which would
        // subscribe its handlers a second time.
        if( m_Mode == value )
          return;
        m_Mode = value;
        switch ( m_Mode )
        {
          case ColorSelectMode.ColorPicker:
            InitPicker();
            break;
          case ColorSelectMode.MenuItems:
            UninitPicker();
            break;
          default:
            break;
        }
      }
    }
    #endregion
    #region Color[]
    public Color Color
    {
      get{ return m_Color; }
    }
    #endregion
    #endregion
    #region Color Size[]
    /// <summary>
    /// In picker mode the popup is the picker plus 2 px wide and 29 px tall, with a 25 px button
    /// under it; for a 200x150 picker that gives 202x179 and a button at (2,152) sized 198x25. Any
    /// other mode uses the base column layout.
    /// </summary>
    protected override Size RecalcSize()
    {
      switch( m_Mode )
      {
        case ColorSelectMode.ColorPicker:
          Size sz = new Size( m_Picker.Width + 2, m_Picker.Height + 29 );
          m_Button.SetBounds(
            new Rectangle(
            2,
            m_Picker.Height + 2,
            sz.Width - 4,
            25 ) );
          m_Button.Text = "More Colors...";
          return sz;
        case ColorSelectMode.MenuItems:
          return base.RecalcSize();
        default:
          return base.RecalcSize();
      }
    }
    #endregion
    #region Public Methods[]
    public void InitColor( Color colorOrg )
    {
      // Forcing alpha to 255 makes the ARGB comparison ignore transparency, so a half-transparent
      // red still checks the opaque Red item.
      Color color = Color.FromArgb( 255, colorOrg );
      switch( m_Mode )
      {
        // Modes other than the two below leave the UI untouched.
        default: return;
        case ColorSelectMode.MenuItems:
        foreach ( PopupItem i in this.MenuItems )
        {
          // Each ColorPopupItem is checked only if its ARGB equals the target, so at most the
          // matching item stays checked and every other one is cleared.
          if ( i is ColorPopupItem )
            i.Checked = ( i as ColorPopupItem ).Color.ToArgb() == color.ToArgb();
        }
        break;
        case ColorSelectMode.ColorPicker:
        // Set before any selection change so the list box and selector handlers ignore these
        // programmatic updates instead of overwriting m_Color and hiding the popup.
        m_bUpdating = true;
        // Both list boxes go back to their first entry before one of them is set to the new color.
        m_Picker.nColorListBox1.SelectedIndex = 0;
        m_Picker.nColorListBox2.SelectedIndex = 0;

        m_Picker.m_Selector.SetSelectedColor( color );
        // Named non-system colors open the web tab, system colors open the system tab, and
        // anything else opens the custom tab; the list boxes get the original color so its name is
        // kept, while the selector gets the opaque copy.
        if( !colorOrg.IsSystemColor && colorOrg.IsNamedColor )
        {
          m_Picker.tabControl1.SelectedTab = m_Picker.m_WebPage;
          m_Picker.nColorListBox1.SetSelectedColor( colorOrg );
        }
        else
        if( colorOrg.IsSystemColor )
        {
          m_Picker.tabControl1.SelectedTab = m_Picker.m_SystemPage;
          m_Picker.nColorListBox2.SetSelectedColor( colorOrg );
        }
        else
        {
          m_Picker.tabControl1.SelectedTab = m_Picker.m_CustomPage;
          m_Picker.m_Selector.SetSelectedColor( color );
        }

        m_bUpdating = false;
        break;
      }
    }
    #endregion
    #region Protected Methods[]
    #region OnColorChanged[]
    /// <summary>
    /// Hides the popup before raising ColorChanged, so subscribers always see it closed.
    /// </summary>
    protected virtual void OnColorChanged()
    {
      if ( m_bUpdating )
        return;
      HidePopupWindow();

      if ( ColorChanged != null )
        ColorChanged( this, new EventArgs () );
    }
    #endregion
    #endregion
    #region Internal Methods[]
    #region InitItems[]
    /// <summary>
    /// Appends 40 color items; every item with Break set starts a new column in the base layout,
    /// giving 8 columns of 5, with the button below.
    /// </summary>
    internal void InitItems()
    {
      ColorPopupItem c;
      // Blacks and Reds
      {
        c = new ColorPopupItem( Color.Black );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.DarkRed );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Red );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Pink );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.MistyRose );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Brown );
        c.Break = true;
        this.MenuItems.Add( c );
      }
      // Orange and Brown
      {
        c = new ColorPopupItem( Color.DarkOrange );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Orange );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Gold );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Tan );
        this.MenuItems.Add( c );
      }
      // Yellows
      {
        c = new ColorPopupItem( Color.DarkOliveGreen );
        c.Break = true;
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Olive );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Lime );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Yellow );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.LightYellow );
        this.MenuItems.Add( c );
      }
      // Greens
      {
        c = new ColorPopupItem( Color.DarkGreen );
        c.Break = true;
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Green );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.SeaGreen );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.LawnGreen );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.LightGreen );
        this.MenuItems.Add( c );
      }
      // Blues
      {
        c = new ColorPopupItem( Color.DarkSlateGray );
        c.Break = true;
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Teal );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Aqua );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Turquoise );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Aquamarine );
        this.MenuItems.Add( c );
      }
      // Blues/Purples
      {
        c = new ColorPopupItem( Color.DarkBlue );
        c.Break = true;
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Blue );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.LightBlue );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.SkyBlue );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.PaleTurquoise );
        this.MenuItems.Add( c );
      }
      // Gray/Purple
      {
        c = new ColorPopupItem( Color.Indigo );
        c.Break = true;
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.SlateGray );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Violet );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Plum );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Lavender );
        this.MenuItems.Add( c );
      }
      // Grays
      {
        c = new ColorPopupItem( Color.Gray );
        c.Break = true;
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.DarkGray );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.Silver );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.LightGray );
        this.MenuItems.Add( c );
        c = new ColorPopupItem( Color.White );
        this.MenuItems.Add( c );
      }
      this.Button.Text = "More Colors...";
    }
    #endregion

    #region InitPicker[]
    /// <summary>
    /// Creates the picker only once and reuses it on later calls. It hooks the three selection
    /// events and then leaves m_Button as the only menu item, so the base hit-testing and painting
    /// deal with the button alone.
    /// </summary>
    internal void InitPicker()
    {
      if( m_Picker == null )
        m_Picker = new InnerColorPicker();
      m_Picker.Location = new Point( 1, 1 );
      m_Picker.nColorListBox1.m_bHasLeftColumn = false;
      m_Picker.nColorListBox2.m_bHasLeftColumn = false;
      m_Picker.nColorListBox1.SelectedIndexChanged +=
      new EventHandler( ColorListBox_SelectedIndexChanged );
      m_Picker.nColorListBox2.SelectedIndexChanged +=
      new EventHandler( ColorListBox_SelectedIndexChanged );
      m_Picker.m_Selector.SelectedItemChanged +=
      new EventHandler( ColorSelectorItemChanged );
      this.Controls.Add( m_Picker );
      // Clearing the grid items keeps GetItemFromPoint from matching color cells hidden under the
      // picker.
      this.m_arrMenuItems.Clear();
      this.m_arrMenuItems.Add( m_Button );
    }
    #endregion
    #region UninitPicker[]
    /// <summary>
    /// Detaches the picker but keeps the instance for the next InitPicker. Unsubscribing with new
    /// delegates works because delegate equality compares target and method. The grid is then
    /// rebuilt.
    /// </summary>
    internal void UninitPicker()
    {
      if( m_Picker == null )
        return;
      this.Controls.Remove( m_Picker );
      m_Picker.nColorListBox1.SelectedIndexChanged -=
        new EventHandler( ColorListBox_SelectedIndexChanged );
      m_Picker.nColorListBox2.SelectedIndexChanged -=
        new EventHandler( ColorListBox_SelectedIndexChanged );
      m_Picker.m_Selector.SelectedItemChanged -=
        new EventHandler( ColorSelectorItemChanged );
      InitItems();
    }
    #endregion
    #endregion

    #region Event Handlers[]
    /// <summary>
    /// The base OnMouseUp has already hidden the popup before this runs. The dialog starts on the
    /// current color, and OK raises ColorChanged even if the color is unchanged.
    /// </summary>
    private void This_ButtonItemClicked( object sender, EventArgs e )
    {
      ColorDialog d = new ColorDialog();
      d.FullOpen = true;
      d.ShowHelp = false;
      d.Color = m_Color;
      if ( d.ShowDialog() == DialogResult.OK )
      {
        m_Color = d.Color;
        OnColorChanged();
      }
    }

    private void This_MenuItemClicked( object sender, EventArgs e )
    {
      // The base OnItemClicked passes the clicked item as sender, so sender is the ColorPopupItem
      // that was clicked.
      ColorPopupItem i = sender as ColorPopupItem;
      // Re-picking the current color raises no event, although the popup has already closed.
      if ( m_Color != i.m_Color )
      {
        m_Color = i.m_Color;
        OnColorChanged();
      }
    }

    private void ColorSelectorItemChanged( object sender, EventArgs e )
    {
      if( m_bUpdating )
        return;
      // Selections that are not a ColorBandItem are ignored.
      ColorBandItem b = m_Picker.m_Selector.SelectedPanel as ColorBandItem;
      if( b == null )
        return;
      m_Color = b.m_Color;
      OnColorChanged();
    }

    private void ColorListBox_SelectedIndexChanged( object sender, EventArgs e )
    {
      if( m_bUpdating )
        return;
      ColorListBox lb = sender as ColorListBox;
      Color c = lb.GetSelectedColor();
      // Color.Empty, for example when nothing is selected, is ignored, as is the color already
      // held.
      if( ( m_Color != c ) && (c != Color.Empty ))
      {
        m_Color = c;
        OnColorChanged();
      }
    }

    /// <summary>
    /// Hides the popup before opening the modal dialog and raises ColorChanged only when the chosen
    /// color differs.
    /// </summary>
    private void MoreColors_Click( object sender, EventArgs e )
    {
      ColorDialog d = new ColorDialog();
      d.Color = m_Color;
      d.FullOpen = true;
      d.ShowHelp = false;
      HidePopupWindow();
      if ( d.ShowDialog() == DialogResult.OK )
      {
        if ( m_Color != d.Color )
        {
          m_Color = d.Color;
          OnColorChanged();
        }
      }
    }
    #endregion
  }

}
