// Stand-in for Xceed.Editors.ButtonType, ButtonBackgroundImageType and ButtonImageType (Xceed.Editors.dll):
// the glyph a WinButton draws. The designer builds new ButtonType((ButtonBackgroundImageType)2, (ButtonImageType)41)
// for the drop-down button of a WinDatePicker (BankRollEntryForm.cs).

namespace Xceed.Editors
{
	public enum ButtonBackgroundImageType
	{
		None = 0,
		Combo = 2
	}

	public enum ButtonImageType
	{
		None = 0,
		DropDown = 41
	}

	public class ButtonType
	{
		private ButtonImageType m_ImageType;

		// The background is the button's own themed face whatever its kind.
		public ButtonType(ButtonBackgroundImageType backgroundImageType, ButtonImageType imageType)
		{
			m_ImageType = imageType;
		}

		public ButtonImageType ImageType
		{
			get { return m_ImageType; }
		}
	}
}
