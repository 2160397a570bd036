/*
 * Lays buttons out left to right after an 8 px gripper and sizes the toolbar to fit them. Painting
 * draws a vertical gradient, a column of gripper dots, and the buttons that meet the clip area.
 * Mouse handling tracks a hot button and a pressed button. A drop-down acts on press, while any
 * other button acts on release, and only if the release is over that same button. Presses on the
 * gripper, separators, hosted controls or free space go to base.OnMouseDown, which raises
 * MouseDown for a dragging row. The position helpers keep a 2 px gap to neighbouring visible
 * toolbars in the same parent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
    /// <summary>
    /// A toolbar of a CommandBar row: a gripper to drag it by, then its buttons, which run
    /// their Commands, drop their menus, or host the Commands' controls.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(ToolBarDesigner))]
    public class ToolBar : Control
    {
        /// <summary>
        /// The first button starts at this x.
        /// </summary>
        internal const int GripperWidth = 8;

        internal Size m_ButtonSize;
        internal string m_Text;
        internal bool m_bDefaultToolBar;
        internal ToolBarButtonCollection m_Buttons;
        internal ToolBarButton m_HotButton;
        internal ToolBarButton m_PressedButton;
        internal ToolTip m_ToolTip;

        public ToolBar()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Selectable, false);

            // A drop-down button is 11 px wider than this width.
            this.m_ButtonSize = new Size(23, 22);
            this.m_Text = string.Empty;
            this.m_Buttons = new ToolBarButtonCollection(this);
            this.m_ToolTip = new ToolTip();
            // With no buttons yet, this sizes the toolbar to 11 × 26: 8 + 3 wide and 22 + 4 high.
            this.ArrangeButtons();
        }

        public ToolBar(string text) : this()
        {
            this.Text = text;
        }

        [Browsable(false)]
        public ToolBarButtonCollection Buttons
        {
            get { return this.m_Buttons; }
        }

        [Browsable(false)]
        public bool DesignTime
        {
            get { return this.DesignMode; }
        }

        /// <summary>
        /// The text is kept in m_Text as well as passed to base, and ToString returns it.
        /// </summary>
        public override string Text
        {
            get { return this.m_Text; }
            set
            {
                this.m_Text = value;
                base.Text = value;
            }
        }

        public override string ToString()
        {
            return this.m_Text;
        }

        /// <summary>
        /// Lays the buttons out from left to right after the gripper and sizes the toolbar to them.
        /// </summary>
        public void ArrangeButtons()
        {
            int x = GripperWidth;
            // The row height is the button height, or the tallest hosted control when one is
            // taller.
            int height = this.m_ButtonSize.Height;

            foreach (ToolBarButton button in this.m_Buttons)
            {
                if (button.m_Style == ToolBarButtonStyle.Control && button.m_Control != null)
                    height = Math.Max(height, button.m_Control.Height);
            }

            foreach (ToolBarButton button in this.m_Buttons)
            {
                int width;
                switch (button.m_Style)
                {
                    case ToolBarButtonStyle.Separator:
                        width = 6;
                        break;
                    case ToolBarButtonStyle.DropDown:
                        width = this.m_ButtonSize.Width + 11;
                        break;
                    case ToolBarButtonStyle.Control:
                        // A Control button with no control takes no width.
                        width = (button.m_Control != null) ? button.m_Control.Width + 2 : 0;
                        break;
                    default:
                        width = this.m_ButtonSize.Width;
                        break;
                }

                button.m_Rectangle = new Rectangle(x, 2, width, height);
                if (button.m_Control != null)
                    button.m_Control.Location = new Point(x + 1, 2 + (height - button.m_Control.Height) / 2);
                // For example, a normal button, a separator and a drop-down with default sizes
                // advance x from 8 to 31, 37 and 71, so the toolbar is 74 × 26.
                x += width;
            }

            this.Size = new Size(x + 3, height + 4);
            this.Invalidate();
        }

        /// <summary>
        /// Whether the toolbar can stand at this place of its row without covering another toolbar.
        /// </summary>
        public bool CanAcceptLocation(Point location)
        {
            // A toolbar with no parent accepts any location.
            if (this.Parent == null)
                return true;

            Rectangle r = new Rectangle(location, this.Size);
            foreach (Control other in this.Parent.Controls)
            {
                // Hidden siblings never block a location.
                if (other != this && other.Visible && other.Bounds.IntersectsWith(r))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The leftmost place towards x that the toolbar can take without covering a toolbar at its left.
        /// </summary>
        public int GetCorrectLeftPosition(int x)
        {
            // This needs a parent. Only visible siblings lying wholly left of the toolbar's
            // current position count, and each can only push the result right. For example, a
            // neighbour ending at 100 with this toolbar at 120 turns x = 90 into 102.
            int pos = x;
            foreach (Control other in this.Parent.Controls)
            {
                if (other != this && other.Visible && other.Right <= this.Left && other.Right + 2 > pos)
                    pos = other.Right + 2;
            }
            return pos;
        }

        /// <summary>
        /// The rightmost place towards x that the toolbar can take without covering a toolbar at its right.
        /// </summary>
        public int GetCorrectRightPosition(int x)
        {
            // This mirrors GetCorrectLeftPosition and can only push the result left. For example,
            // a neighbour starting at 300 with this toolbar 80 px wide turns x = 250 into 218.
            int pos = x;
            foreach (Control other in this.Parent.Controls)
            {
                if (other != this && other.Visible && other.Left >= this.Right && other.Left - 2 - this.Width < pos)
                    pos = other.Left - 2 - this.Width;
            }
            return pos;
        }

        public void SelectedButtonChanged()
        {
            this.Invalidate();
        }

        internal ToolBarButton ButtonFromPoint(Point pt)
        {
            foreach (ToolBarButton button in this.m_Buttons)
            {
                // ArrangeButtons gives buttons rectangles that do not overlap, so the first match
                // is the only one.
                if (button.m_Rectangle.Contains(pt))
                    return button;
            }
            return null;
        }

        /// <summary>
        /// Clicks a button: a drop-down button drops its Command's menu, any other runs its Command.
        /// </summary>
        internal void PerformClick(ToolBarButton button)
        {
            // A button with no Command, or one that is disabled, does nothing.
            if (button.m_Command == null || !button.m_bEnabled)
                return;

            if (button.m_Style == ToolBarButtonStyle.DropDown)
            {
                PopupWindow menu = button.m_Command.GetDropMenu();
                // The menu opens against the button's rectangle in screen coordinates.
                if (menu != null)
                    menu.ShowPopupWindow(this.RectangleToScreen(button.m_Rectangle), this);
                return;
            }

            button.m_Command.Execute(null);
            // The button reloads its state from the Command after running it.
            button.UpdateFromCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.m_ToolTip.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = this.ClientRectangle;
            // No gradient brush can be built over an empty rectangle, so a zero-size toolbar
            // paints nothing.
            if (r.Width <= 0 || r.Height <= 0)
                return;

            LinearGradientBrush br = new LinearGradientBrush(r, SystemColors.ControlLightLight, SystemColors.Control, LinearGradientMode.Vertical);
            g.FillRectangle(br, r);
            br.Dispose();

            // gripper: a column of dots
            for (int y = 4; y < this.Height - 4; y += 3)
            {
                // Dots repeat every 3 px from y = 4. For example, a toolbar 26 px high gets dots
                // at 4, 7, 10, 13, 16 and 19.
                g.FillRectangle(SystemBrushes.ControlDark, 3, y, 2, 2);
                g.FillRectangle(SystemBrushes.ControlLightLight, 4, y + 1, 1, 1);
            }

            foreach (ToolBarButton button in this.m_Buttons)
            {
                // Only buttons that meet the invalid area are redrawn.
                if (button.m_Rectangle.IntersectsWith(e.ClipRectangle))
                    button.DrawButton(g);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            ToolBarButton button = this.ButtonFromPoint(new Point(e.X, e.Y));
            // Separators and hosted controls never become hot.
            if (button != null && (button.m_Style == ToolBarButtonStyle.Separator || button.m_Style == ToolBarButtonStyle.Control))
                button = null;

            // The hot button changes only with no mouse button down, or while a toolbar button is
            // pressed, so dragging the toolbar lights nothing. During a press, moving off the
            // button clears the hot button and moving back restores it.
            if (button != this.m_HotButton && (e.Button == MouseButtons.None || this.m_PressedButton != null))
            {
                this.m_HotButton = button;
                // The tooltip follows the hot button's Command; null clears it.
                this.m_ToolTip.SetToolTip(this, (button != null && button.m_Command != null) ? button.m_Command.Tooltip : null);
                this.Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.m_HotButton = null;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ToolBarButton button = this.ButtonFromPoint(new Point(e.X, e.Y));
            if (button == null || button.m_Style == ToolBarButtonStyle.Separator || button.m_Style == ToolBarButtonStyle.Control)
            {
                // the gripper and the free space drag the toolbar (CommandBarRow listens)
                base.OnMouseDown(e);
                return;
            }

            // Right clicks and presses on disabled buttons are dropped here and not passed to
            // base, so they start no drag.
            if (e.Button != MouseButtons.Left || !button.m_bEnabled)
                return;

            // A drop-down opens its menu on press and is never marked pressed.
            if (button.m_Style == ToolBarButtonStyle.DropDown)
            {
                this.PerformClick(button);
                return;
            }

            // The click waits for mouse up; until then the button only shows as pressed.
            this.m_PressedButton = button;
            this.m_HotButton = button;
            this.Invalidate(button.m_Rectangle);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            ToolBarButton pressed = this.m_PressedButton;
            // Cleared before the click runs, so the click and later moves see no pressed button.
            this.m_PressedButton = null;

            if (pressed != null)
            {
                this.Invalidate(pressed.m_Rectangle);
                // Releasing outside the pressed button cancels the click.
                if (pressed.m_Rectangle.Contains(e.X, e.Y))
                    this.PerformClick(pressed);
            }
            base.OnMouseUp(e);
        }
    }
}
