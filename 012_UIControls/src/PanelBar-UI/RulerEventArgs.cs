/*
 * Event data for a ruler change: the new position, the kind of change, and a previous position
 * that the caller fills in after construction.
 */
using System;
using System.ComponentModel;

namespace Xceed.Chart.UIControls
{
	[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
	public class RulerEventArgs: EventArgs
	{
		/// <summary>
		/// Shared instance at position 0 with no change. ToString gives "Change: None; Curr Pos: 0;
		/// Prev Pos: 0".
		/// </summary>
		public static RulerEventArgs Empty = new RulerEventArgs( 0, RulerChange.None );
		private float m_iCurrentPos;
		private float m_iPreviousPos;
		private RulerChange m_RulerChange;

		public RulerEventArgs( float currentPos, RulerChange change )
		{
			m_iCurrentPos = currentPos;
			m_RulerChange = change;
		}

		public float CurrentPosition
		{
			get{ return m_iCurrentPos; }
		}

		public float PreviousPosition
		{
			get{ return m_iPreviousPos; }
			// Stays 0 unless set, since the constructor does not take it.
			set{ m_iPreviousPos = value; }
		}

		public RulerChange RulerChange
		{
			get{ return m_RulerChange; }
		}

		public override string ToString()
		{
			return "Change: " + m_RulerChange + "; Curr Pos: " + m_iCurrentPos + "; Prev Pos: " + m_iPreviousPos;
		}
	}
}
