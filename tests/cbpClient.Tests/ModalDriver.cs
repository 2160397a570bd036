using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace cbpClient.Tests
{
	/// <summary>
	/// Drives a window the program shows modally, from inside the window's own message loop: runs each
	/// step against the topmost window once it is up, answers every MessageBox (recording its text),
	/// and closes whatever is still open after 20 seconds, so that no test leaves a modal window open.
	/// </summary>
	public sealed class ModalDriver
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		public readonly List<string> Messages = new List<string>();
		/// <summary>
		/// Anything else (a text not ending in '?') is answered OK.
		/// </summary>
		public DialogResult Answer = DialogResult.No;	// the answer to Yes/No/Cancel questions

		readonly Queue<Action<Form>> _steps = new Queue<Action<Form>>();
		bool _busy;
		readonly List<Form> _running = new List<Form>();	// windows whose step is under way (it opened another window)
		int _ticks;
		Exception _error;

		/// <summary>Runs show (which opens the window modally), then the steps one by one.</summary>
		public void Run(Action show, params Action<Form>[] steps)
		{
			foreach (Action<Form> step in steps) _steps.Enqueue(step);
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate { Tick(); };
			timer.Start();
			Application.DoEvents();	// a quit left posted by Application.Exit would end the window's loop at once
			try { show(); }
			finally { timer.Stop(); timer.Dispose(); }
			// A step's exception is raised here, on the test's side, once the window's loop has
			// ended.
			if (_error != null) throw new Exception("step failed: " + _error.Message, _error);
		}

		void Tick()
		{
			if (Application.OpenForms.Count == 0) return;
			Form top = Application.OpenForms[Application.OpenForms.Count - 1];
			// 400 ticks of 50 ms is 20 seconds. Forms are closed from the top down so each modal
			// window ends before its owner.
			if (++_ticks > 400)
			{
				for (int i = Application.OpenForms.Count - 1; i >= 0; i--) Application.OpenForms[i].Close();
				return;
			}
			// Message boxes are answered before any step; a text ending in '?' counts as a
			// question.
			if (top.GetType().Name == "MessageBoxForm")
			{
				string text = (string)top.GetType().GetField("msgbox_text", Any).GetValue(top);
				Messages.Add(text);
				bool question = text.EndsWith("?");
				top.DialogResult = question ? Answer : DialogResult.OK;
				return;
			}
			// One step at a time. A window whose step opened the current one gets no new step
			// until that step returns.
			if (_busy || _steps.Count == 0 || !top.Visible || _running.Contains(top)) return;
			_busy = true;
			Action<Form> step = _steps.Dequeue();
			// BeginInvoke runs the step after Tick returns, inside the window's loop. A step that
			// opens a modal window then blocks only itself, not the timer.
			top.BeginInvoke((MethodInvoker)delegate
			{
				_busy = false;	// a step may open the next window modally
				_running.Add(top);
				try { step(top); }
				catch (Exception ex) { _error = ex; _steps.Clear(); top.Close(); }
				finally { _running.Remove(top); }
			});
		}

		/// <summary>A private field of a window (its controls).</summary>
		public static T Get<T>(object form, string name)
		{
			// Private fields of a base class are only returned for the type that declares them, so
			// each base is asked in turn.
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, Any | BindingFlags.DeclaredOnly);
				if (field != null) return (T)field.GetValue(form);
			}
			throw new MissingFieldException(form.GetType().Name, name);
		}

		/// <summary>Clicks a button of a window, as the user would.</summary>
		public static void Click(object form, string button)
		{
			Get<IButtonControl>(form, button).PerformClick();
		}

		/// <summary>Clicks a control that is no button (a picture box).</summary>
		public static void ClickControl(Control control)
		{
			// OnClick is protected, so it is reached by reflection.
			typeof(Control).GetMethod("OnClick", Any).Invoke(control, new object[] { EventArgs.Empty });
		}

		/// <summary>Sets a spinner of a window.</summary>
		public static void Set(object form, string spinner, decimal value)
		{
			Get<NumericUpDown>(form, spinner).Value = value;
		}
	}
}
