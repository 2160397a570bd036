/*
 * A data grid column style that edits date/time cells with a hidden DateTimePicker and writes
 * edited values back to the row as OLE Automation doubles. The constructor maps a
 * DataGridDateTimeFormat to a display format string for the cell text and to a matching picker
 * format. GetColumnValueAtRow turns stored values back into DateTime, and SetColumnValueAtRow
 * converts an edited DateTime to a double. Null and DBNull become DBNull in both directions.
 * Picker edits reach the base class through the ValueChanged handler attached at the end of the
 * constructor.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
  [System.ComponentModel.ToolboxItem(false)]
  public class DataGridDateTimeColumnStyle : DataGridTextControlColumnStyleBase
  {
    public DataGridDateTimeColumnStyle( DataGridDateTimeFormat format, string customFormat, CultureInfo ci )
    {
      this.FormatInfo = ci;
      // Defaults for any format without its own settings below: CustomDateTime keeps a Long picker
      // with an empty custom string, so only the cell text follows customFormat.
      DateTimePickerFormat dateTimePickerFormat = DateTimePickerFormat.Long;
      string s = "";
      bool showUpDown = false;

      switch( format )
      {
        case DataGridDateTimeFormat.CustomDateTime:
          this.Format = customFormat;
          break;

        case DataGridDateTimeFormat.Date:
          this.Format = "d";
          dateTimePickerFormat = DateTimePickerFormat.Short;
          break;

        case DataGridDateTimeFormat.LongDate:
          this.Format = "D";
          dateTimePickerFormat = DateTimePickerFormat.Long;
          break;

        case DataGridDateTimeFormat.Time:
          this.Format = "T";
          // The picker uses its built-in Time format here, so the custom string is stored but not
          // shown; ShowUpDown replaces the drop-down calendar with spin buttons.
          s = "HH-mm-ss";
          dateTimePickerFormat = DateTimePickerFormat.Time;
          showUpDown = true;
          break;

        case DataGridDateTimeFormat.DateTime:
          this.Format = "F";
          // DateTime is the only case that sets the picker to Custom, so its editor shows the
          // string set below.
          dateTimePickerFormat = DateTimePickerFormat.Custom;
          s = "yyyy-MM-dd HH-mm-ss";
          showUpDown = true;
          break;
      }

      m_Control = new DateTimePicker();
      m_Control.Visible = false;
      ( (DateTimePicker) m_Control ).Format = dateTimePickerFormat;
      ( (DateTimePicker) m_Control ).CustomFormat = s;
      ( (DateTimePicker) m_Control ).ShowUpDown = showUpDown;
      ( (DateTimePicker) m_Control ).ValueChanged += new EventHandler( OnEditedObjectChanged );
    }

    public override object GetControlObject()
    {
      // An untouched cell whose original value was not a DateTime, such as DBNull, is returned as
      // it was, so opening and leaving the editor does not write the picker's current date into
      // it.
      if( !m_bObjectChanged && !( m_OldObject is DateTime ) )
        return m_OldObject;
      return ( (DateTimePicker) m_Control ).Value;
    }

    public override void SetControlObject( object obj )
    {
      // Non-DateTime values, such as DBNull, leave the picker showing whatever value it held
      // before.
      if( obj is DateTime )
        ( (DateTimePicker) m_Control ).Value = (DateTime) obj;
    }

    protected override void SetColumnValueAtRow( CurrencyManager source, int rowNum, object value )
    {
      if( value == null || value == global::System.DBNull.Value )
      {
        base.SetColumnValueAtRow( source, rowNum, global::System.DBNull.Value );
        return;
      }

      // The direct cast throws for any non-DateTime value. For example, 1900-01-01 00:00 is stored
      // as 2.0.
      DateTime dt = (DateTime) value;
      base.SetColumnValueAtRow( source, rowNum, dt.ToOADate() );
    }

    protected override object GetColumnValueAtRow( CurrencyManager source, int rowNum )
    {
      object value = base.GetColumnValueAtRow( source, rowNum );

      if( value == null || value == global::System.DBNull.Value )
        return global::System.DBNull.Value;

      // A value that is already a DateTime is passed through without conversion.
      if( value is DateTime )
        return value;

      DateTime result;

      try
      {
        result = global::System.DateTime.FromOADate( Xceed.Chart.Utilities.CommonFunctions.ToDouble( value ) );
      }
      catch( global::System.Exception )
      {
        return global::System.DBNull.Value;
      }

      return result;
    }

    protected override int GetMinimumHeight()
    {
      // The row height is the picker's preferred height plus the margin above and below it.
      return ( (DateTimePicker) m_Control ).PreferredHeight + m_nYMargin * 2;
    }
  }
}
