using System.Windows.Forms;
using garreBex;
using mitaVio;
using Xunit;

namespace cbpClient.Tests
{
	// The form helpers of 007 (WinFormFunctions, ComboFunctions in MitaVios.cs) on controls of a shown form.
	public class FormFunctionsTests
	{
		[Fact]
		public void SetControlEnterAndLeave_ColourAnEditableTextBox_NotAReadOnlyOne()
		{
			Form form = new Form();
			TextBox edit = new TextBox();
			TextBox readOnly = new TextBox();
			form.Controls.Add(edit);
			form.Controls.Add(readOnly);
			try
			{
				form.Show();
				edit.Text = "12.50";
				// Starting from the mandatory colour shows that Leave sets the default colour
				// rather than the previous one.
				edit.BackColor = ColorFunctions.Form_Control_BackColor_Mandatory;
				WinFormFunctions.SetControlReadOnly(readOnly);

				WinFormFunctions.SetControlEnter(edit);
				WinFormFunctions.SetControlEnter(readOnly);
				Assert.Equal(ColorFunctions.Form_Control_BackEnterColor, edit.BackColor);
				// Enter selects all of the text.
				Assert.Equal(edit.Text.Length, edit.SelectionLength);
				// A read-only box keeps its read-only colour on Enter.
				Assert.Equal(ColorFunctions.Form_Control_BackReadOnlyColor, readOnly.BackColor);

				WinFormFunctions.SetControlLeave(edit);
				Assert.Equal(ColorFunctions.Form_Control_BackDefaultColor, edit.BackColor);
			}
			finally
			{
				form.Close();
			}
		}

		[Fact]
		public void IsKey_Double_TakesOnePointOnly()
		{
			TextBox amount = new TextBox();
			amount.Text = "12";
			// A point is taken only while the text has none, and letters are refused.
			Assert.True(WinFormFunctions.IsKey_Double(amount, '.'));
			Assert.False(WinFormFunctions.IsKey_Double(amount, 'a'));
			amount.Text = "12.5";
			Assert.False(WinFormFunctions.IsKey_Double(amount, '.'));
		}

		[Fact]
		public void LoadGameTypes_ListsTheGameTypesAndSelectsTheDefault()
		{
			Form form = new Form();
			ComboBox combo = new ComboBox();
			form.Controls.Add(combo);
			try
			{
				form.Show();
				ComboFunctions.LoadGameTypes(combo, GameType.Table);

				// One entry per game type. The shown text comes from Game.GetTypeNameString.
				Assert.Equal(4, combo.Items.Count);
				Assert.Equal(GameType.Table, (GameType)combo.SelectedValue);
				Assert.Equal(Game.GetTypeNameString(GameType.Table), combo.Text);
			}
			finally
			{
				form.Close();
			}
		}
	}
}
