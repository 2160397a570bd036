/*
 * Shows a row of flat buttons inside Panel1 that act as tabs, with one active button drawn with
 * image 0 of an image list and the others with image 1. Form_Initialise sets the font size and
 * height used by buttons added after it, and the fontSize it stores picks imageList1 or imageList2
 * for every repaint. Each button keeps its position index in Tag, and click, hover and mouse-leave
 * handlers compare that index with Form_ActiveButton to choose the image. Clicking a button other
 * than the active one repaints every button and raises Event_ButtonClick with the new index.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;

namespace tellaNo
{
	//===============================================================================
	// Outlook control with a large or small size
	//===============================================================================
	public delegate void OutlookTab_ButtonClick_EventHandler(int index);
	public enum OutlookTab_Size
	{
		Normal,
		Small
	}

	public partial class ctlOutlookTab : UserControl
	{
		/// <summary>
		/// Normal uses imageList1 and Small uses imageList2 for all button images; the enum default
		/// is Normal, so it is used until Form_Initialise is called.
		/// </summary>
		OutlookTab_Size fontSize;
		/// <summary>
		/// Serves as the index given to the next added button and as its horizontal slot;
		/// Form_Clear sets it back to zero.
		/// </summary>
		public int Form_ButtonCount;
		public Color Form_FontColor = System.Drawing.Color.Navy;

		float outLookTab_FormLabel = 9.75F;
		int outLookTab_FormHeight = 24;

		/// <summary>
		/// -1 matches no button's Tag, so the first click on any button counts as a change.
		/// </summary>
		public int Form_ActiveButton = -1;

		//------------------------------------------------------------------------
		//  constructor: no index needed
		//------------------------------------------------------------------------
		public ctlOutlookTab()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Backing delegate for Event_ButtonClick; the add and remove accessors are marked
		/// Synchronized, so subscribers are changed under a lock on this control.
		/// </summary>
		OutlookTab_ButtonClick_EventHandler buttonClick;
		public event OutlookTab_ButtonClick_EventHandler Event_ButtonClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { buttonClick += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { buttonClick -= value; }
		}

		//===============================================================================
		// Initialise the control
		//===============================================================================
		public void Form_Initialise(OutlookTab_Size outLookTabSize)
		{
			// Only buttons added after this call get the new font and height; buttons already in
			// the panel keep their old size.
			this.fontSize = outLookTabSize;
			if (outLookTabSize == tellaNo.OutlookTab_Size.Normal)
			{
				outLookTab_FormLabel = 9.75F;
				outLookTab_FormHeight = 24;
			}
			else
			{
				outLookTab_FormLabel = 8.25F;
				outLookTab_FormHeight = 20;
			}
			Panel1.Height = outLookTab_FormHeight;
			this.Height = outLookTab_FormHeight;
		}

		//===============================================================================
		// Clear all buttons
		//===============================================================================
		public void Form_Clear()
		{
			// Form_ActiveButton is not reset here, so a new button that gets the same index is
			// treated as active by clicks and mouse-leave.
			this.Panel1.Controls.Clear();
			Form_ButtonCount = 0;
		}
		//===============================================================================
		// Add a new button
		//===============================================================================
		public void Form_AddButton(string text, bool activeButton)
		{
			global::System.Windows.Forms.Button b = new global::System.Windows.Forms.Button();
			b.UseVisualStyleBackColor = true;
			b.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			b.FlatAppearance.BorderSize = 0;
			b.ForeColor = Form_FontColor;
			b.Font = new System.Drawing.Font("Arial", outLookTab_FormLabel, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			b.Size = new Size(150, outLookTab_FormHeight);
			b.Text = text;
			// Tag holds the button's position index, which the click and mouse-leave handlers cast
			// back to int.
			b.Tag = Form_ButtonCount;
			b.Click += new global::System.EventHandler(this.Button_Click);
			b.MouseHover += new global::System.EventHandler(this.Button_Hover);
			b.MouseLeave += new global::System.EventHandler(this.Button_MouseLeave);
			ToolTip1.SetToolTip(b, text);
			if (activeButton)
			{
				Form_ActiveButton = Form_ButtonCount;
				if (fontSize == OutlookTab_Size.Normal)
				{
					b.BackgroundImage = this.imageList1.Images[0];
				}
				else
				{
					b.BackgroundImage = this.imageList2.Images[0];
				}
			}
			else
			{
				if (fontSize == OutlookTab_Size.Normal)
				{
					b.BackgroundImage = this.imageList1.Images[1];
				}
				else
				{
					b.BackgroundImage = this.imageList2.Images[1];
				}

			}
			// Buttons are placed side by side, 150 pixels apart; for example, the third button
			// (count 2) starts at x = 300.
			b.Location = new Point(150 * Form_ButtonCount, 0);
			Panel1.Controls.Add(b);
			Panel1.Refresh();
			Form_ButtonCount++;

		}

		/// <summary>
		/// activeButton 0 marks the first text as active and 1 marks the second; any other value
		/// adds both as inactive.
		/// </summary>
		public void Form_AddButton2(string text1, string text2, int activeButton)
		{
			if (activeButton == 0)
			{
				Form_AddButton(text1, true);
			}
			else { Form_AddButton(text1, false); }
			if (activeButton == 1)
			{
				Form_AddButton(text2, true);
			}
			else { Form_AddButton(text2, false); }

		}

		//===============================================================================
		// Update button text
		//===============================================================================
		public void Form_Update_ButtonText(string text, int index)
		{
			int button = 0;
			// Position in Panel1.Controls is used as the index, which matches Tag because buttons
			// are only appended; an index out of range changes nothing.
			foreach (Button b in Panel1.Controls)
			{
				if (button == index)
				{
					b.Text = text;
				}
				button += 1;
			}

		}

		//===============================================================================
		// Button clicked
		//===============================================================================
		private void Button_Click(object Sender, EventArgs e)
		{
			global::System.Windows.Forms.Button b = (global::System.Windows.Forms.Button)Sender;
			bool change = false;
			// Clicking the button that is already active neither repaints nor raises the event.
			if ((int)b.Tag != Form_ActiveButton)
			{
				change = true;
				Form_ActiveButton = (int)b.Tag;
				int tag;
				// Every button is repainted so the previously active one falls back to the
				// inactive image.
				foreach (Button b2 in this.Panel1.Controls)
				{
                    tag = (int)b2.Tag;
					if ( tag == Form_ActiveButton)
					{
						if (fontSize == OutlookTab_Size.Normal)
						{
							b2.BackgroundImage = this.imageList1.Images[0];
						}
						else
						{
							b2.BackgroundImage = this.imageList2.Images[0];
						}
					}
					else
					{
						if (fontSize == OutlookTab_Size.Normal)
						{
							b2.BackgroundImage = this.imageList1.Images[1];
						}
						else
						{
							b2.BackgroundImage = this.imageList2.Images[1];
						}

					}
				}
				Panel1.Refresh();

			}

			// The event fires only after a real change and passes the newly active index.
			if (change && buttonClick != null)
			{
				buttonClick(Form_ActiveButton);
			}

		}
		//===============================================================================
		// Button hover
		//===============================================================================
		private void Button_Hover(object Sender, EventArgs e)
		{
			global::System.Windows.Forms.Button b = (global::System.Windows.Forms.Button)Sender;

			// Hover always shows the active image, even on inactive buttons.
			if (fontSize == OutlookTab_Size.Normal)
			{
				b.BackgroundImage = this.imageList1.Images[0];
			}
			else
			{
				b.BackgroundImage = this.imageList2.Images[0];
			}

		}
		//===============================================================================
		// Button mouse leave
		//===============================================================================
		private void Button_MouseLeave(object Sender, EventArgs e)
		{
			global::System.Windows.Forms.Button b = (global::System.Windows.Forms.Button)Sender;

			// The active button keeps its image on leave; only other buttons revert to image 1.
			if ((int)b.Tag != Form_ActiveButton)
			{
				if (fontSize == OutlookTab_Size.Normal)
				{
					b.BackgroundImage = this.imageList1.Images[1];
				}
				else
				{
					b.BackgroundImage = this.imageList2.Images[1];
				}

			}

		}


	}

}
