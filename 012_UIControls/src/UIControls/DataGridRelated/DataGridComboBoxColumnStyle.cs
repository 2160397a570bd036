using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls 
{
	[ToolboxItem( false )]
	public class DataGridComboBoxColumnStyle : DataGridTextControlColumnStyleBase 
	{
		private bool	m_bStoreIndex = false;
        
		/// <summary>
		/// Specify a list of choice to display in the combobox, 
		/// will show the index of the choice if second parameter is set to true.
		/// </summary>
		public DataGridComboBoxColumnStyle( ArrayList arrOptions, bool bStoreIndex)
		{
			// Every option must be a string, or the foreach cast throws. DropDownList allows only
			// listed items, and Sorted = false keeps indices in arrOptions order, which index
			// storage relies on.
			m_bStoreIndex = bStoreIndex;
			m_Control = new ComboBox();
			m_Control.Visible = false;
			
			foreach(string sOption in arrOptions)
				((ComboBox)m_Control).Items.Add(sOption);

			((ComboBox)m_Control).SelectedIndexChanged += new EventHandler(OnEditedObjectChanged);
			((ComboBox)m_Control).DropDownStyle = ComboBoxStyle.DropDownList;
			((ComboBox)m_Control).Sorted = false;
		}

		// ***************************************************
		// COMBO BOX FUNCTIONS
		// ***************************************************
		
		/// <summary>
		/// Return the value of the combobox.
		/// If _bStoreIndex == true -> returns the index value
		/// </summary>
		public override object GetControlObject()
		{
			// With no selection (-1), the value the cell had before editing is returned.
			int nIndex = ((ComboBox)m_Control).SelectedIndex;
			if ( nIndex < 0 )
				return m_OldObject;
			if (m_bStoreIndex)
				return nIndex;
			else
			{
				if ( nIndex >= ((ComboBox)m_Control).Items.Count )
					return null;

				return ((ComboBox)m_Control).Items[nIndex];
			}
		}
	
		/// <summary>
		/// Set the combobox to its associated value
		/// </summary>
		public override void SetControlObject(object obj)
		{
			if (obj is IConvertible)
			{
				// DBNull clears the selection. Any other value is used as an index, and ComboBox
				// throws for an index outside the items. Values that are not IConvertible,
				// including null, leave the selection as it is.
				if (m_bStoreIndex)
					((ComboBox)m_Control).SelectedIndex = (obj is DBNull) ? -1 : ((IConvertible)obj).ToInt32( System.Globalization.CultureInfo.CurrentCulture );
				else
				{
					// FindString takes the first item starting with the text, ignoring case. When
					// nothing matches it gives -1, which clears the selection.
					string sValue = ((IConvertible)obj).ToString(System.Globalization.CultureInfo.CurrentCulture);
					((ComboBox)m_Control).SelectedIndex = ((ComboBox)m_Control).FindString(sValue);
				}
			}
		}
		
        /// <summary>
		/// DataGrid asks for height of the control.
		/// Adding margin for appearance.
		/// </summary>
        protected override int GetMinimumHeight()
        {
            // The combo's preferred height plus the margin above and below, e.g. 21 + 1 * 2 = 23.
            return ((ComboBox)m_Control).PreferredHeight + m_nYMargin * 2;
        }
    }
}
