/*
 * Shows a Command as a toolbar button. The Command setter fetches a hosted control for
 * Control-style buttons and then calls UpdateFromCommand, which copies CanExecute and IsChecked
 * into the enabled and pushed flags and invalidates the button's rectangle on its parent ToolBar
 * when either flag changes. DrawButton paints into m_Rectangle, using the parent's hot and pressed
 * button fields, and GetImage takes the Command's image from its ImageList. Style has no public
 * setter, so it is fixed at construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
    /// <summary>
    /// A button of a ToolBar. Its image, tooltip, enabled and pushed state come from its Command.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class ToolBarButton : Component
    {
        internal ToolBarButtonStyle m_Style;
        internal bool m_bPushed;
        internal bool m_bEnabled;
        internal Command m_Command;
        internal Control m_Control;
        internal ToolBar m_Parent;
        /// <summary>
        /// Area on the parent ToolBar that DrawButton paints and UpdateFromCommand invalidates;
        /// nothing in this class assigns it.
        /// </summary>
        internal Rectangle m_Rectangle;

        public ToolBarButton()
        {
            this.m_Style = ToolBarButtonStyle.Push;
            this.m_bEnabled = true;
        }

        public ToolBarButton(Command command, ToolBarButtonStyle style) : this()
        {
            // The style is stored before Command is assigned because the Command setter fetches a
            // hosted control only when the style is already Control.
            this.m_Style = style;
            this.Command = command;
        }

        [DefaultValue(null)]
        public Command Command
        {
            get { return this.m_Command; }
            set
            {
                this.m_Command = value;
                if (value != null && this.m_Style == ToolBarButtonStyle.Control)
                    this.m_Control = value.GetCommandControl();
                this.UpdateFromCommand();
            }
        }

        [Browsable(false)]
        public Control Control
        {
            get { return this.m_Control; }
        }

        [DefaultValue(ToolBarButtonStyle.Push)]
        public ToolBarButtonStyle Style
        {
            get { return this.m_Style; }
        }

        [Browsable(false)]
        public Rectangle Rectangle
        {
            get { return this.m_Rectangle; }
        }

        [Browsable(false)]
        public bool Pushed
        {
            get { return this.m_bPushed; }
        }

        [Browsable(false)]
        public bool Enabled
        {
            get { return this.m_bEnabled; }
        }

        /// <summary>
        /// Takes the enabled and checked state of the Command, and repaints the button when it changed.
        /// </summary>
        public void UpdateFromCommand()
        {
            if (this.m_Command == null)
                return;

            bool enabled = this.m_Command.CanExecute();
            bool pushed = this.m_Command.IsChecked();

            // The hosted control's Enabled is refreshed on every call, even when the button's own
            // flags end up unchanged.
            if (this.m_Control != null)
                this.m_Control.Enabled = enabled;

            // Returns without invalidating when neither flag changed; without a parent the flags
            // still update but no repaint is requested.
            if (enabled == this.m_bEnabled && pushed == this.m_bPushed)
                return;

            this.m_bEnabled = enabled;
            this.m_bPushed = pushed;
            if (this.m_Parent != null)
                this.m_Parent.Invalidate(this.m_Rectangle);
        }

        public void DrawButton(Graphics g)
        {
            Rectangle r = this.m_Rectangle;

            if (this.m_Style == ToolBarButtonStyle.Control)
                return;

            if (this.m_Style == ToolBarButtonStyle.Separator)
            {
                // A separator is a dark line at the horizontal centre with a light line one pixel
                // to its right, inset 2 pixels at the top and 3 at the bottom; Control-style
                // buttons returned just before and draw nothing here.
                int x = r.Left + r.Width / 2;
                g.DrawLine(SystemPens.ControlDark, x, r.Top + 2, x, r.Bottom - 3);
                g.DrawLine(SystemPens.ControlLightLight, x + 1, r.Top + 2, x + 1, r.Bottom - 3);
                return;
            }

            bool hot = this.m_Parent != null && this.m_Parent.m_HotButton == this;
            bool down = hot && this.m_Parent.m_PressedButton == this;
            // One pixel smaller than r because DrawRectangle covers Width + 1 by Height + 1
            // pixels.
            Rectangle frame = new Rectangle(r.Left, r.Top, r.Width - 1, r.Height - 1);

            if (this.m_bEnabled && (hot || this.m_bPushed))
            {
                // Three blend levels go to CalculateColor: 110 when held down or pushed and hot,
                // 210 when pushed but not hot, 170 when only hot.
                SolidBrush b = new SolidBrush(DrawHelper.CalculateColor(SystemColors.ControlLightLight, SystemColors.Highlight, (down || (this.m_bPushed && hot)) ? 110 : (this.m_bPushed ? 210 : 170)));
                g.FillRectangle(b, frame);
                b.Dispose();
                g.DrawRectangle(SystemPens.Highlight, frame);
            }

            Rectangle rImage = r;
            if (this.m_Style == ToolBarButtonStyle.DropDown)
            {
                // Drop-down buttons give their rightmost 11 pixels to the arrow, so the image
                // centres in the remaining width; the divider line appears only when hot and
                // enabled.
                rImage.Width -= 11;
                Rectangle rArrow = new Rectangle(rImage.Right, r.Top, 11, r.Height);
                if (hot && this.m_bEnabled)
                    g.DrawLine(SystemPens.Highlight, rArrow.Left, r.Top, rArrow.Left, r.Bottom - 1);
                int x = rArrow.Left + 5, y = rArrow.Top + rArrow.Height / 2;
                g.FillPolygon(this.m_bEnabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                    new Point[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) });
            }

            Image image = this.GetImage();
            if (image != null)
            {
                // A 16 by 16 image centred in rImage, for example a 23 by 22 area gives an offset
                // of (3, 3).
                Rectangle rc = new Rectangle(rImage.Left + (rImage.Width - 16) / 2, rImage.Top + (rImage.Height - 16) / 2, 16, 16);
                if (!this.m_bEnabled)
                    DrawHelper.DrawImage(g, image, rc, 0, 0, true, false);
                else if (hot && !down)
                {
                    // A hot button that is not held down draws the image twice: at offset (1, 1)
                    // with the same flag the disabled case uses, then at (-1, -1) without it.
                    DrawHelper.DrawImage(g, image, rc, 1, 1, true, false);
                    DrawHelper.DrawImage(g, image, rc, -1, -1, false, false);
                }
                else
                    DrawHelper.DrawImage(g, image, rc, 0, 0, false, false);
            }
        }

        internal Image GetImage()
        {
            if (this.m_Command == null)
                return null;
            ImageList images = this.m_Command.ImageList;
            int index = this.m_Command.ImageIndex;
            // No image when there is no Command, no ImageList, or the index lies outside 0 to
            // Count - 1.
            if (images == null || index < 0 || index >= images.Images.Count)
                return null;
            return images.Images[index];
        }
    }
}
