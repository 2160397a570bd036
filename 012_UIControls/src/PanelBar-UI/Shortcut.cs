/*
 * Serializable key plus modifier pair whose ToString builds menu-style text such as
 * "Ctrl+Shift+1".
 */
using System;
using System.Windows.Forms;

namespace Xceed.Chart.UIControls
{
	[ Serializable ]
	public class Shortcut
	{
		internal Keys m_Key;
		internal Keys m_Modifiers;

		public Shortcut( Keys key, Keys modifiers )
		{
			m_Key = key;
			m_Modifiers = modifiers;
		}

		public override string ToString()
		{
			string sz = string.Empty;

			// Prefixes always appear in Ctrl, Shift, Alt order, whatever order the flags were
			// combined in.
			if( ( m_Modifiers & Keys.Control ) != 0 )
				sz += "Ctrl+";

			if( ( m_Modifiers & Keys.Shift ) != 0 )
				sz += "Shift+";

			if( ( m_Modifiers & Keys.Alt ) != 0 )
				sz += "Alt+";

			string strKey = m_Key.ToString();
			// Number-row keys print their digit without the leading D. Example: Keys.D5 becomes
			// "5". Delete becomes "Del".
			if( strKey == "Delete" || ( strKey.Length == 2 && strKey[0] == 'D' && char.IsDigit( strKey[1] ) ) )
			{
				if( strKey == "Delete" )
					strKey = "Del";
				else
					strKey = strKey.Remove( 0, 1 );
			}

			// The numeric keypad plus and minus get their own names.
			if( m_Key == Keys.Add )
				strKey = "Numpad+";
			if( m_Key == Keys.Subtract )
				strKey = "Numpad-";

			return ( sz + strKey );

		}

		public Keys Key
		{
			get{ return m_Key; }
			set{ m_Key = value; }
		}

		public Keys Modifiers
		{
			get{ return m_Modifiers; }
			set{ m_Modifiers = value; }
		}
	}
}
