/*
 * Base control for rulers whose subclasses supply the drawing, hit testing, cursor, change and
 * auto-resize steps through the virtual methods. A drag exists only while m_CurrentChange is not
 * None, which ProcessMouseDown must set, together with m_fCurrentChangeValue. OnMouseDown then
 * records the start value and captures the mouse. Each move calls ApplyChange and raises RulerDrag
 * when ApplyChange returns true, and it runs the timer while the pointer is past the bottom or
 * right edge. Mouse up stops the timer and raises RulerChanged with the drag's start value as the
 * previous position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
    /// <summary>
    /// Base of the page rulers: paints through DrawRuler, and drags the margin or indent that
    /// ProcessMouseDown picks, raising RulerDrag while it moves and RulerChanged when it is
    /// released. Dragged past the control's edge, AutoResize is called on a timer.
    /// </summary>
    [ToolboxItem(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Ruler : Control
    {
        internal float m_fStep;
        internal Color m_IndentArea;
        internal Color m_MarginArea;
        internal StringFormat m_Format;
        internal bool m_bDrawBorder;
        /// <summary>
        /// None means no drag is in progress; a subclass's ProcessMouseDown sets another value to
        /// start one.
        /// </summary>
        internal RulerChange m_CurrentChange;
        internal float m_fCurrentChangeValue;
        /// <summary>
        /// Set to the start value on mouse down and passed as PreviousPosition with each RulerDrag.
        /// </summary>
        internal float m_fCurChangePrevValue;
        /// <summary>
        /// Passed as PreviousPosition with RulerChanged, so a listener sees the whole drag, not
        /// just its last step.
        /// </summary>
        internal float m_fDragStartValue;
        /// <summary>
        /// While true, timer ticks skip the Refresh even when AutoResize reports a change.
        /// </summary>
        internal bool m_bSuspendRefresh;
        /// <summary>
        /// Distance in pixels that the pointer was last seen past the edge.
        /// </summary>
        internal float m_fAutoResizeAmount;
        /// <summary>
        /// Counts ticks since the timer was last started from a stopped state.
        /// </summary>
        internal int m_iTimerTicks;
        internal float m_fMinMarginSpace;
        internal PointF m_Origin;
        internal Timer m_Timer;

        public event RulerEventHandler RulerDrag;
        public event RulerEventHandler RulerChanged;

        public Ruler()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            this.m_fStep = 10f;
            this.m_IndentArea = SystemColors.ControlDark;
            this.m_MarginArea = SystemColors.Window;
            this.m_Format = new StringFormat();
            this.m_Format.Alignment = StringAlignment.Center;
            this.m_Format.LineAlignment = StringAlignment.Center;
            this.m_bDrawBorder = true;
            this.m_CurrentChange = RulerChange.None;
            this.m_fMinMarginSpace = 10f;
            this.m_Origin = PointF.Empty;
            this.Font = new Font("Arial", 6.5f);

            this.m_Timer = new Timer();
            // AutoResize is attempted every 50 ms while the pointer stays past the edge.
            this.m_Timer.Interval = 50;
            this.m_Timer.Tick += new EventHandler(this.Timer_Tick);

            // This virtual call runs before a subclass constructor's body, so an override sees
            // only that subclass's field initializers.
            this.InitDefault();
        }

        protected virtual void InitDefault()
        {
        }

        protected virtual void DrawRuler(Graphics g)
        {
        }

        protected virtual void ProcessMouseDown(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Locks (locked = true) or frees the margins and indents named in change.
        /// </summary>
        public virtual void EnableRuler(RulerChange change, bool locked)
        {
        }

        protected virtual Cursor GetCursor(Point pt)
        {
            return Cursors.Default;
        }

        protected virtual bool ApplyChange(Point value)
        {
            return false;
        }

        protected virtual bool AutoResize()
        {
            return false;
        }

        /// <summary>
        /// Distance between two ticks: the small ticks are a quarter of a step.
        /// </summary>
        internal float GetTicks(bool small)
        {
            // With the default step of 10, small ticks fall every 2.5.
            return small ? this.m_fStep / 4f : this.m_fStep;
        }

        protected virtual void OnRulerDrag(RulerEventArgs e)
        {
            if (this.RulerDrag != null)
                this.RulerDrag(this, e);
        }

        protected virtual void OnRulerChanged(RulerEventArgs e)
        {
            if (this.RulerChanged != null)
                this.RulerChanged(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.m_Timer.Dispose();
                this.m_Format.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            this.DrawRuler(e.Graphics);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Reset first so a click that ProcessMouseDown does not claim starts no drag.
            this.m_CurrentChange = RulerChange.None;
            this.ProcessMouseDown(e);
            if (this.m_CurrentChange != RulerChange.None)
            {
                this.m_fDragStartValue = this.m_fCurrentChangeValue;
                this.m_fCurChangePrevValue = this.m_fCurrentChangeValue;
                // Capture keeps moves and the release coming after the pointer leaves the control,
                // which the past-edge auto-resize depends on.
                this.Capture = true;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);

            // With no drag in progress, moves only update the cursor.
            if (this.m_CurrentChange == RulerChange.None)
            {
                this.Cursor = this.GetCursor(pt);
                base.OnMouseMove(e);
                return;
            }

            if (this.ApplyChange(pt))
            {
                RulerEventArgs rea = new RulerEventArgs(this.m_fCurrentChangeValue, this.m_CurrentChange);
                rea.PreviousPosition = this.m_fCurChangePrevValue;
                this.OnRulerDrag(rea);
            }

            // past the bottom or right edge, keep growing on the timer
            float beyond = Math.Max(pt.Y - this.Height, pt.X - this.Width);
            // For example, with Height 30 and Width 500, a pointer at (200, 45) gives max(15,
            // −300) = 15, which starts the timer. Pointers past the top or left edge give negative
            // values and stop it.
            if (beyond > 0)
            {
                this.m_fAutoResizeAmount = beyond;
                // The timer is started only when it is stopped, so repeated moves past the edge
                // keep the tick count going.
                if (!this.m_Timer.Enabled)
                {
                    this.m_iTimerTicks = 0;
                    this.m_Timer.Start();
                }
            }
            else
                this.m_Timer.Stop();

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The timer and the capture end on every release, whether or not a drag was in
            // progress.
            this.m_Timer.Stop();
            this.Capture = false;

            if (this.m_CurrentChange != RulerChange.None)
            {
                RulerEventArgs rea = new RulerEventArgs(this.m_fCurrentChangeValue, this.m_CurrentChange);
                rea.PreviousPosition = this.m_fDragStartValue;
                // The drag state is cleared before the event is raised, so handlers see no drag in
                // progress.
                this.m_CurrentChange = RulerChange.None;
                this.OnRulerChanged(rea);
            }
            base.OnMouseUp(e);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            this.m_iTimerTicks++;
            // The ruler is repainted only when AutoResize reports a change and refresh is not
            // suspended.
            if (this.AutoResize() && !this.m_bSuspendRefresh)
                this.Refresh();
        }
    }
}
