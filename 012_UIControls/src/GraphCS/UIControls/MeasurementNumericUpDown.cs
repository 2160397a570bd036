/*
 * An up-down box whose value is shown in a measurement unit. Setting the unit chooses the step
 * size and the number of decimals, and the displayed text is built by Environment.FormatValue. On
 * key up, the typed text is parsed back into a number with a trailing unit suffix dropped. Values
 * are clamped to Minimum..Maximum, and only the Fixed3D border style is accepted.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Chart.Utilities;

#endregion


namespace Xceed.Chart.UIControls
{
  [ToolboxItem( false )]
  public class MeasurementNumericUpDown : NumericUpDown
  {
    internal MeasurementUnit m_Measurement;
    internal short m_DecimalPlaces;

    public MeasurementNumericUpDown()
    {
      MeasurementUnit = MeasurementUnit.Points;
      m_DecimalPlaces = 0;
      this.Minimum = 0;
      this.Maximum = 10000;
    }
    
    protected override void UpdateEditText()
    {
      Text = Environment.FormatValue( (float)Value, m_Measurement, m_DecimalPlaces );
    }
		
		protected override void OnKeyUp( KeyEventArgs e )
		{
			base.OnKeyUp(e);

			if( Text.Length == 0 ) 
				return;

			System.Text.StringBuilder sbNumber = new System.Text.StringBuilder();
			char[] arText = Text.ToCharArray();

			try
			{
				for( int i = 0; i < arText.Length; i++ )
				{
					char c = arText[i];
					
					// Copies characters until it meets a non-digit at the second-to-last position,
					// treating the last two characters as a unit suffix: "12pt" stops at 'p' and
					// gives "12", and "1.5in" gives "1.5".
					if( !char.IsNumber( c ) && ( i == arText.Length - 2 ) )
					{
						break;
					}

					sbNumber.Append( c );
				}

				// A parse failure is swallowed by the empty catch and a number outside the range
				// is ignored; in both cases Value stays unchanged.
				decimal d = decimal.Parse( sbNumber.ToString() );

				if( d >= Minimum && d <= Maximum )
					Value = d;
			}
			catch
			{
			}
		}
		
		protected override void OnValueChanged( EventArgs e )
		{
			if( Value < Minimum ) 
				Value = Minimum;

			if( Value > Maximum ) 
				Value = Maximum;

			base.OnValueChanged(e);
		}

		new public BorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}

			set
			{
				// Any style other than Fixed3D is silently ignored.
				if( value != BorderStyle.Fixed3D ) 
					return;

				base.BorderStyle = value;
			}
		}

    [DefaultValue(MeasurementUnit.Points)]    
    public MeasurementUnit MeasurementUnit
    {
      get
      {
        return m_Measurement;
      }

      set
      {
        if ( m_Measurement == value )
          return;

        m_Measurement = value;

        // Inches step by 0.10 with two decimals and centimeters by 0.20 with one; Relative and
        // Points step by 1 with none.
        switch ( value )
        {
        case MeasurementUnit.Relative:
          this.Increment = 1;
          m_DecimalPlaces = 0;
          break;
        case MeasurementUnit.Points:
          this.Increment = 1;
          m_DecimalPlaces = 0;
          break;
        case MeasurementUnit.Inches:
          this.Increment = 0.10M;
          m_DecimalPlaces = 2;
          break;
        case MeasurementUnit.Centimeters:
          this.Increment = 0.20M;
          m_DecimalPlaces = 1;
          break;
        }

        // Reformats at once so the displayed text reflects the new unit and its number of
        // decimals.
        UpdateEditText();
      }
    }

    [Browsable( false )]
    public short DecimalPlaces
    {
      get
      {
        return m_DecimalPlaces;
      }
    }
  }
}
