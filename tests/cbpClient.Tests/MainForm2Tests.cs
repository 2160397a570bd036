using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using D = cbpClient.Tests.ModalDriver;

namespace cbpClient.Tests
{
	/// <summary>
	/// MainForm2.exe, the tab strip's designer window: Ejecutar fills the strip, a click on one of its buttons (not the active
	/// one: the strip reports a change) says which, Cancelar clears it.
	/// </summary>
	public class MainForm2Tests
	{
		/// <summary>
		/// The strip's buttons are the controls of Panel1 inside the ctlOutlookTab field named
		/// "ctl".
		/// </summary>
		static Panel Strip(Form form)
		{
			return D.Get<Panel>(D.Get<tellaNo.ctlOutlookTab>(form, "ctl"), "Panel1");
		}

		[Fact]
		public void Ejecutar_FillsTheTabStrip_ItsButtonsSayWhich_CancelarClearsIt()
		{
			D driver = new D();
			driver.Run(() => new MainForm2().ShowDialog(), f =>
			{
				D.Click(f, "btnEjecutar");
				List<string> buttons = new List<string>();
				foreach (Control button in Strip(f).Controls)
					buttons.Add(button.Text);
				Assert.Equal(new[] { "Conectar", "Conexiones", "Filtrar" }, buttons.ToArray());
				((Button)Strip(f).Controls[2]).PerformClick();
				D.Click(f, "btnCancelar");
				Assert.Empty(Strip(f).Controls);
				f.Close();
			});
			Assert.Equal(new[] { "Has hecho clic sobre el botón #2" }, driver.Messages.ToArray());
		}
	}
}
