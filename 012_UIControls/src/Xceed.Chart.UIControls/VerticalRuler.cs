/*
 * Vertical ruler that tracks four positions along its height, in pixels from the top: top indent,
 * top margin, bottom margin and bottom indent, kept in that order by the Set methods. The base
 * Ruler drives interaction: ProcessMouseDown picks which unlocked handle the left button grabbed
 * and stores it in m_CurrentChange, ApplyChange feeds the mouse Y into the matching clamping
 * setter, and AutoResize keeps growing the bottom indent while that handle is held. Each setter
 * records the previous and new values for drag events and returns whether anything moved, which
 * decides repainting. DrawRuler paints strips, ticks, labels and handles.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace Xceed.Chart.UIControls
{
    [ToolboxItem(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class VerticalRuler : Ruler
    {
        /// <summary>
        /// Positions in pixels from the top of the control; InitDefault sets them together,
        /// afterwards they change only through the clamping Set methods.
        /// </summary>
        internal float m_fTopMargin = 0f;
        internal float m_fBottomMargin = 0f;
        internal float m_fTopIndent = 0f;
        internal float m_fBottomIndent = 0f;
        internal float m_fMinDocumentHeight = 0f;
        internal float m_fDocumentHeight = 0f;

        /// <summary>
        /// A locked handle is not drawn, not hit-tested and cannot be dragged; EnableRuler sets
        /// these flags.
        /// </summary>
        internal bool m_bTopIndentLocked = false;
        internal bool m_bBottomIndentLocked = false;
        internal bool m_bTopMarginLocked = false;
        internal bool m_bBottomMarginLocked = false;

        public VerticalRuler()
            :
            base()
        {
            // Only the top indent starts locked, so by default it cannot be dragged.
            this.m_bTopIndentLocked = true;
            this.m_bBottomIndentLocked = false;
            this.m_bTopMarginLocked = false;
            this.m_bBottomMarginLocked = false;
        }

        protected override void InitDefault()
        {
            // Defaults trace as: top indent 2, bottom indent 2 + 500 = 502, top margin 12, bottom
            // margin 492, a 480-pixel margin area; m_fDocumentHeight is read right after the
            // DocumentHeight setter stores it.
            this.m_fTopIndent = 2;
            this.DocumentHeight = 500;
            this.m_fBottomIndent = this.m_fTopIndent + this.m_fDocumentHeight;
            this.m_fTopMargin = this.m_fTopIndent + 10;
            this.m_fBottomMargin = this.m_fBottomIndent - 10;
            this.m_fMinDocumentHeight = 10f;
            this.m_fStep = 20f;
            this.Width = 15;
        }

        protected override void DrawRuler( Graphics g )
        {
            // The inner strips are inset 4 pixels on each side; the external areas cover the full
            // width above the top indent and below the bottom indent.
            RectangleF topIndentArea = new RectangleF( 4,this.m_fTopIndent, this.Width - 8, this.m_fTopMargin - this.m_fTopIndent );
            RectangleF marginArea = new RectangleF(4,this.m_fTopMargin, this.Width - 8, this.m_fBottomMargin - this.m_fTopMargin);
            RectangleF bottomIndentArea = new RectangleF(4,this.m_fBottomMargin, this.Width - 8, this.m_fBottomIndent - this.m_fBottomMargin);
            RectangleF topExternalArea = new RectangleF(0,0,this.Width,this.m_fTopIndent);
            RectangleF bottomExternalArea = new RectangleF(0,this.m_fBottomIndent, this.Width, this.Height - this.m_fBottomIndent );

            // The indent colour fills everything outside the two margins; the margin colour fills
            // only the space between them and is drawn after the indent ticks, so those ticks do
            // not show there.
            SolidBrush sb1 = new SolidBrush(this.m_IndentArea);
            SolidBrush sb2 = new SolidBrush(this.m_MarginArea);
            g.FillRectangle(sb1,topExternalArea);
            g.FillRectangle(sb1,bottomExternalArea);
            g.FillRectangle(sb1, topIndentArea);
            g.FillRectangle(sb1, bottomIndentArea);
            this.DrawIndentTicks(g);

            g.FillRectangle(sb2, marginArea);

            // Margin labels use vertical text; the flag is subtracted again afterwards so later
            // text drawn with m_Format is horizontal.
            m_Format.FormatFlags = m_Format.FormatFlags | StringFormatFlags.DirectionVertical;
            this.DrawMarginTicks(g);
            m_Format.FormatFlags = m_Format.FormatFlags - (int)StringFormatFlags.DirectionVertical;

            // Unlocked handles are painted last so they sit above the strips; indent handles also
            // get an outline.
            if(!this.m_bTopMarginLocked)
                g.FillRectangle(SystemBrushes.Control, this.GetTopMargin());

            if (!this.m_bBottomMarginLocked)
                g.FillRectangle(SystemBrushes.Control, this.GetBottomMargin());

            if (!this.m_bTopIndentLocked)
            {
                g.FillRectangle(SystemBrushes.Control, this.GetTopIndent());
                g.DrawRectangle(SystemPens.ControlDarkDark, Rectangle.Round(this.GetTopIndent()));
            }

            if (!this.m_bBottomIndentLocked)
            {
                g.FillRectangle(SystemBrushes.Control, this.GetBottomIndent());
                g.DrawRectangle(SystemPens.ControlDarkDark, Rectangle.Round(this.GetBottomIndent()));
            }
            if (this.m_bDrawBorder)
                g.DrawRectangle(SystemPens.ControlDarkDark, 0, 0, Width - 1, Height - 1);

            // Only the brushes created above are released; system brushes and pens are shared.
            sb1.Dispose();
            sb2.Dispose();
        }

        protected override void ProcessMouseDown(MouseEventArgs e)
        {
            // Only the left button starts a drag; otherwise m_CurrentChange keeps its earlier
            // value.
            if (e.Button != MouseButtons.Left)
                return;

            Point pt = new Point(e.X, e.Y);

            RectangleF topMarginRect = this.GetTopMargin();
            RectangleF bottomMarginRect = this.GetBottomMargin();
            RectangleF topIndentRect = this.GetTopIndent();
            RectangleF bottomIndentRect = this.GetBottomIndent();

            // Checked in this order, so where handle rectangles overlap (top indent 2 spans 0 to
            // 4, top margin 4 spans 2 to 6) the margin wins; if none matches, nothing changes.
            if (topMarginRect.Contains(pt) && !this.m_bTopMarginLocked)
            {
                this.m_CurrentChange = RulerChange.TopMargin;
                this.m_fCurrentChangeValue = this.m_fTopMargin;
            }
            else if (bottomMarginRect.Contains(pt) && !this.m_bBottomMarginLocked)
            {
                this.m_CurrentChange = RulerChange.BottomMargin;
                this.m_fCurrentChangeValue = this.m_fBottomMargin;
            }
            else if (topIndentRect.Contains(pt) && !this.m_bTopIndentLocked)
            {
                this.m_CurrentChange = RulerChange.TopIndent;
                this.m_fCurrentChangeValue = this.m_fTopIndent;
            }
            else if (bottomIndentRect.Contains(pt) && !this.m_bBottomIndentLocked)
            {
                this.m_CurrentChange = RulerChange.BottomIndent;
                this.m_fCurrentChangeValue = this.m_fBottomIndent;
            }
        }

        public override void EnableRuler( RulerChange change, bool locked )
        {
            // Each flag in the mask is tested separately, so one call can lock or unlock several
            // handles; None and the left and right bits have no effect here.
            if ((change & RulerChange.TopMargin) != 0)
                this.m_bTopMarginLocked = locked;

            if ((change & RulerChange.TopIndent) != 0)
                this.m_bTopIndentLocked = locked;

            if ((change & RulerChange.BottomMargin) != 0)
                this.m_bBottomMarginLocked = locked;

            if ((change & RulerChange.BottomIndent) != 0)
                this.m_bBottomIndentLocked = locked;
        }

        protected override Cursor GetCursor(Point pt)
        {
            // Same order and lock rules as ProcessMouseDown, so the resize cursor shows exactly
            // where a drag would start.
            if (this.GetTopMargin().Contains(pt) && !this.m_bTopMarginLocked)
                return Cursors.SizeNS;
            else if (this.GetBottomMargin().Contains(pt) && !this.m_bBottomMarginLocked)
                return Cursors.SizeNS;
            else if (this.GetTopIndent().Contains(pt) && !this.m_bTopIndentLocked)
                return Cursors.SizeNS;
            else if (this.GetBottomIndent().Contains(pt) && !this.m_bBottomIndentLocked)
                return Cursors.SizeNS;
            return Cursors.Default;
        }

        protected override bool ApplyChange( Point value )
        {
            bool fRefresh = false;
            // Only the Y coordinate matters on a vertical ruler; any other m_CurrentChange leaves
            // fRefresh false.
            switch (this.m_CurrentChange)
            {
                case RulerChange.TopMargin:
                    fRefresh = this.SetTopMargin(value.Y);
                    break;
                case RulerChange.BottomMargin:
                    fRefresh = this.SetBottomMargin(value.Y);
                    break;
                case RulerChange.TopIndent:
                    fRefresh = this.SetTopIndent(value.Y);
                    break;
                case RulerChange.BottomIndent:
                    fRefresh = this.SetBottomIndent(value.Y);
                    break;
            }
            // Repaints only when a setter really moved a handle and refreshing is not suspended;
            // the result tells the caller whether the value changed.
            if (fRefresh && !this.m_bSuspendRefresh)
                this.Refresh();
            return fRefresh;
        }

        protected override bool AutoResize()
        {
            // Only a bottom-indent drag can extend the ruler, since SetBottomIndent has no upper
            // limit.
            if (this.m_CurrentChange != RulerChange.BottomIndent)
                return false;

            // The step grows with the timer: with m_fAutoResizeAmount 5 and 3 ticks the indent
            // moves by 5 + 6 = 11 pixels.
            float amount = this.m_fAutoResizeAmount + ( this.m_iTimerTicks * 2 );
            bool fRefresh = this.SetBottomIndent( this.m_fBottomIndent + amount );
            // Raised even when the setter made no change, in which case the current and previous
            // values are those of the last change.
            RulerEventArgs rea = new RulerEventArgs(this.m_fCurrentChangeValue, this.m_CurrentChange );
            rea.PreviousPosition = this.m_fCurChangePrevValue;
            this.OnRulerDrag(rea);
            return fRefresh;
        }

        /// <summary>
        /// The four position setters go through the clamping Set methods, so an assigned value may
        /// be adjusted, and none of them repaints.
        /// </summary>
        public float TopMargin
        {
            get
            {
                return this.m_fTopMargin;
            }
            set
            {
                this.SetTopMargin(value);
            }
        }

        public float BottomMargin
        {
            get
            {
                return this.m_fBottomMargin;
            }
            set
            {
                this.SetBottomMargin(value);
            }
        }

        public float TopIndent
        {
            get
            {
                return m_fTopIndent;
            }
            set
            {
                this.SetTopIndent(value);
            }
        }

        public float BottomIndent
        {
            get
            {
                return this.m_fBottomIndent;
            }
            set
            {
                this.SetBottomIndent(value);
            }
        }

        public float DocumentHeight
        {
            get
            {
                return this.m_fDocumentHeight;
            }
            set
            {
                // Stores the value only; the bottom indent is derived from it in InitDefault
                // alone.
                if (this.m_fDocumentHeight == value)
                    return;
                this.m_fDocumentHeight = value;
            }
        }

        public float MinDocumentHeight
        {
            get
            {
                return this.m_fMinDocumentHeight;
            }
            set
            {
                if (this.m_fMinDocumentHeight == value)
                    return;
                this.m_fMinDocumentHeight = value;
            }
        }

        internal RectangleF GetTopMargin()
        {
            // Handles are 4-pixel bands around each position; top handles start 2 pixels above it,
            // bottom handles 3 above. Margin handles are inset like the margin strip, indent
            // handles span the full width.
            return new RectangleF(4, this.m_fTopMargin - 2, this.Width - 8, 4);
        }

        internal RectangleF GetBottomMargin()
        {
            return new RectangleF(4, this.m_fBottomMargin - 3, this.Width - 8,4);
        }

        internal RectangleF GetTopIndent()
        {
            return new RectangleF(0, this.m_fTopIndent - 2, Width, 4);
        }

        internal RectangleF GetBottomIndent()
        {
            return new RectangleF(0, this.m_fBottomIndent - 3, Width, 4);
        }

        internal bool SetTopMargin(float pos)
        {
            // Keeps the top margin at or after the top indent and at least m_fMinMarginSpace
            // before the bottom margin; with top indent 2, bottom margin 492 and a minimum space
            // of 10, 490 becomes 482 and -5 becomes 2.
            if (pos < this.m_fTopIndent)
                pos = this.m_fTopIndent;
            else if (pos + this.m_fMinMarginSpace > this.m_fBottomMargin)
                pos = this.m_fBottomMargin - this.m_fMinMarginSpace;

            // An unchanged position returns false and leaves the recorded drag values alone.
            if (pos == this.m_fTopMargin)
                return false;

            // Previous and new values are kept for drag events such as the one AutoResize raises.
            this.m_fCurChangePrevValue = this.m_fTopMargin;
            this.m_fTopMargin = pos;
            this.m_fCurrentChangeValue = this.m_fTopMargin;
            return true;
        }

        internal bool SetBottomMargin(float pos)
        {
            // The lower bound keeps the minimum margin space after the top margin; the upper
            // bound, applied last, keeps it at or before the bottom indent and wins if the two
            // conflict.
            if (pos < this.m_fTopMargin + this.m_fMinMarginSpace)
                pos = this.m_fTopMargin + this.m_fMinMarginSpace;
            if (pos > this.m_fBottomIndent)
                pos = this.m_fBottomIndent;

            if (pos == this.m_fBottomMargin)
                return false;

            this.m_fCurChangePrevValue = this.m_fBottomMargin;
            this.m_fBottomMargin = pos;
            this.m_fCurrentChangeValue = this.m_fBottomMargin;
            return true;
        }

        internal bool SetTopIndent(float pos)
        {
            // The top indent stays at 0 or more and at least m_fMinDocumentHeight before the
            // bottom indent; with bottom indent 502 and minimum 10, 600 becomes 492.
            if (pos < 0)
                pos = 0;
            else if (pos + this.m_fMinDocumentHeight > this.m_fBottomIndent)
                pos = this.m_fBottomIndent - this.m_fMinDocumentHeight;

            if (pos == this.m_fTopIndent)
                return false;

            this.m_fCurChangePrevValue = this.m_fTopIndent;
            this.m_fTopIndent = pos;
            this.m_fCurrentChangeValue = this.m_fTopIndent;
            return true;
        }

        internal bool SetBottomIndent(float pos)
        {
            // Only a lower bound: the bottom indent stays at least m_fMinDocumentHeight pixels
            // past the top indent but can grow without limit.
            if (pos < this.m_fTopIndent + this.m_fMinDocumentHeight)
                pos = this.m_fTopIndent + this.m_fMinDocumentHeight;
            if (pos == this.m_fBottomIndent)
                return false;

            this.m_fCurChangePrevValue = this.m_fBottomIndent;
            this.m_fBottomIndent = pos;
            this.m_fCurrentChangeValue = this.m_fBottomIndent;
            return true;
        }
        internal void DrawIndentTicks(Graphics g)
        {
            // Spacing comes from the base GetTicks and is kept at 4 pixels or more, so the loop
            // always advances.
            float step = GetTicks(true);
            if (step < 4)
                step = 4;

            float pos = 0;
            while (pos < this.Height)
            {
                // Short 3-pixel marks in the middle of the ruler over its whole height; integer
                // division means width 15 gives marks from x 6 to x 9.
                g.DrawLine(SystemPens.ControlText, (this.Width - 3) / 2, pos, (this.Width - 3) / 2 + 3, pos);
                pos += step;
            }
        }

        internal void DrawMarginTicks(Graphics g)
        {
            // Labels count in steps of m_fStep from m_Origin.Y: the first pass walks upward from
            // the origin with 0, -1, -2 while above the top margin; the second walks downward from
            // origin plus one step with 1, 2, 3 while not past the bottom margin.
            int tickValue = 0;
            RectangleF lbl;
            if (this.m_Origin.Y > 0)
            {
                float start = this.m_Origin.Y;
                while (start > this.m_fTopMargin)
                {

                    // Thinning: a step under 2 labels nothing, above 2 up to 5 labels every fourth
                    // value, above 5 up to 10 every second, anything else every value; the counter
                    // advances either way so numbers still match positions.
                    if (this.m_fStep < 2f)
                        tickValue--;
                    else if (this.m_fStep <= 5f && this.m_fStep > 2f && (tickValue % 4) != 0)
                        tickValue--;
                    else if (this.m_fStep > 5f && this.m_fStep <= 10f && (tickValue % 2) != 0)
                        tickValue--;
                    else
                    {
                        // Upward labels are drawn only above the bottom indent; each label is a
                        // 10-pixel box centred on its position.
                        if (start < this.m_fBottomIndent)
                        {
                            lbl = new RectangleF(0, start - 5, this.Width - 3, 10);
                            g.DrawString(tickValue.ToString(), this.Font, SystemBrushes.ControlText, lbl, m_Format);
                        }
                        tickValue--;
                    }
                    start -= this.m_fStep;
                }
            }
            tickValue = 1;
            // With the default step of 20 and an origin at 12, labels 1, 2, 3 fall at 32, 52, 72
            // and so on.
            float pos = this.m_Origin.Y + this.m_fStep;

            while (pos <= this.m_fBottomMargin)
            {
                if (this.m_fStep < 2f)
                    tickValue++;
                else if (this.m_fStep <= 5f && this.m_fStep > 2f && (tickValue % 4) != 0)
                    tickValue++;
                else if (this.m_fStep > 5f && this.m_fStep <= 10f && (tickValue % 2) != 0)
                    tickValue++;
                else
                {
                    lbl = new RectangleF(0, pos - 5, this.Width - 3, 10);
                    g.DrawString(tickValue.ToString(), this.Font, SystemBrushes.ControlText, lbl, m_Format);
                    tickValue++;
                }
                pos += this.m_fStep;
            }
        }
    }
}
