/*
 * Holds a command bar's toolbars and makes each toolbar added through Add live inside a
 * CommandBarRow, creating a new row on the command bar when needed; removing a toolbar also takes
 * it out of its parent's controls.
 */
using System;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
    internal class ToolBarCollection:CollectionWithEvents
    {
        internal CommandBar m_Bar=null;
        public ToolBarCollection (CommandBar bar)
        {
            this.m_Bar = bar;
        }

        public int Add(ToolBar tb)
        {
            // Exact type comparison: a toolbar whose parent is a class derived from CommandBarRow
            // also gets a fresh row.
            if (tb.Parent == null || tb.Parent.GetType() != typeof(CommandBarRow))
            {
                Control newRow = new CommandBarRow();
                tb.Parent = newRow;
                m_Bar.Controls.Add(newRow);
            }

            int id = this.List.Add(tb);
            return id;
        }

        public void AddRange( ToolBar[] toolbars )
        {
            foreach(ToolBar toolbar in toolbars)
                this.Add(toolbar);
        }

        /// <summary>
        /// Unlike Add, this does not place the toolbar in a row.
        /// </summary>
        public void Insert( int index, ToolBar item )
        {
            this.List.Insert(index, item);
        }

        public ToolBar this[int index]
        {
            get
            {
                return (this.List[index]) as ToolBar;
            }
        }

        public int IndexOf( ToolBar tb )
        {
            return List.IndexOf(tb);
        }

        public void Remove(ToolBar tb)
        {
            this.List.Remove(tb);
        }

        public bool Contains ( ToolBar tb )
        {
            return this.List.Contains ( tb );
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete (index, value);
            ToolBar tb = value as ToolBar;
            // Detaches the toolbar from whatever control holds it, normally its row.
            tb.Parent.Controls.Remove(tb);
        }
    }
}
