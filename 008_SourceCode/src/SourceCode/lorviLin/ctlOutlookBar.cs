/*
 * Builds a side navigation panel with three parts: a header label at the top, a tree of bank-roll,
 * game and settings entries in the middle, and an OutlookBar button strip docked at the bottom. It
 * reports the user's choices to its host through events. Form_Display must run first, because it
 * wires the handlers and builds the context menus that mouse and selection handling later use.
 * Form_Display_Refresh, Form_Display_UpdateNode and Form_Resize then rebuild the tree, update its
 * counts or redo the layout. The current view and the selected tree context live in
 * ralbeMex.AppSettings, which this control both reads and writes: a selection or menu click stores
 * a TreeView_ViewState there before an event is raised, so the host learns what was chosen by
 * reading the setting. Node labels carry record counts from UserGameServices and
 * TransactionServices, limited to AppSettings.App_CampaignCtx.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using cbpApplication;
using garreBex;
using ralbeMex;
using OutlookStyleControls;

namespace lorviLin
{
	public class ctlOutlookBar : UserControl
	{
		/// <summary>
		/// Menu shown for game nodes (UserGame_* tags); it is built in
		/// OutlookBar_TreeView_New_ContextMenuBuild and put on the tree by
		/// OutlookBar_TreeView_New_ContextMenuSet.
		/// </summary>
		private ContextMenuStrip menuStrip_TreeView;
		/// <summary>
		/// Menu shown for bank-roll transaction nodes (Transaction_* tags); it is also the tree's
		/// menu right after the menus are built, until OutlookBar_TreeView_New_ContextMenuSet picks
		/// one.
		/// </summary>
		private ContextMenuStrip menuStrip_TreeView_BankRollView_Menu;
		/// <summary>
		/// Group nodes are kept after each rebuild so that OutlookBar_TreeView_Update can rewrite
		/// their children's counts and Form_Display_UpdateNode can reach the memory settings child;
		/// OutlookBar_TreeView_Refresh replaces all three each time it runs.
		/// </summary>
		private TreeNode node_BankRoll;
		private TreeNode node_Sessions;
		private TreeNode node_Settings;
		
		#region "Declarations"
		/// <summary>
		/// This is the only button added to the bar; its Tag holds the OutlookViewState that
		/// ctlOutlookBar_Click reads back. mybtnReports only has its image changed, by
		/// OutlookBar_Buttons_ChangeView.
		/// </summary>
		private OutlookBarButton mybtnBankRoll = new OutlookBarButton();
		private OutlookBarButton mybtnReports = new OutlookBarButton();
		/// <summary>
		/// Set while Form_Display or Form_Display_Refresh rebuilds the control.
		/// ctlOutlookBar_Resize and OutlookBar_TreeView_AfterSelect do nothing while it is set, so
		/// a node selected during a rebuild raises no events to the host.
		/// </summary>
		private bool m_DisplayFlag;
		/// <summary>
		/// Applied to the header label only when Form_Display runs, so a colour set later shows
		/// only after the next Form_Display.
		/// </summary>
		public Color Form_FontColor = Color.Navy;
		
		/// <summary>
		/// Backing delegates for the public events below. Each custom add and remove accessor
		/// combines a handler into, or removes it from, one of these fields, and the control raises
		/// them by calling Invoke on the field directly.
		/// </summary>
		private event OutlookBar_MenuClick_EventHandler Event_OutlookBar_ItemClickEvent;

		
		private event OutlookBar_MenuClick_EventHandler Event_OutlookBar_NewClickEvent;

		
		private event OutlookBar_MenuClick_EventHandler Event_OutlookBar_EditClickEvent;

		
		private event OutlookBar_MenuClick_EventHandler Event_OutlookBar_DeleteClickEvent;

		
		private event OutlookBar_MenuClick_EventHandler Event_OutlookBar_Group_CtxChangedEvent;

		
		private event OutlookBar_StatusBarUpdate_EventHandler Event_StatusBar_UpdateTextEvent;

		
		private IWin32Window m_Owner;

        private System.ComponentModel.IContainer components;

		private OutlookStyleControls.OutlookBar ctlSessionTracker_OutlookBar;
		private Panel panOutlookBar_Panel;
		private Panel panOutlookBar_Header;
		private Label Label_Application;
		private ImageList imageList1;
		private TreeView OutlookBar_TreeView;
		private ImageList imageList3;

		
		/// <summary>
		/// Raised from OutlookBar_TreeView_AfterSelect after the selected node's tag has been
		/// written to AppSettings.OutlookBar_TreeView_BankRollCtx, and only when that value
		/// changed.
		/// </summary>
		public event OutlookBar_MenuClick_EventHandler Event_OutlookBar_ItemClick
		{
			add
			{
				Event_OutlookBar_ItemClickEvent = (OutlookBar_MenuClick_EventHandler) System.Delegate.Combine(Event_OutlookBar_ItemClickEvent, value);
			}
			remove
			{
				Event_OutlookBar_ItemClickEvent = 
				    (OutlookBar_MenuClick_EventHandler) System.Delegate.Remove
				    (Event_OutlookBar_ItemClickEvent, value);
			}
		}
		
		/// <summary>
		/// Raised by every context-menu item and by Ctrl-N. The menu items first store the kind of
		/// record to create in AppSettings.OutlookBar_TreeView_BankRollCtx; Ctrl-N leaves the
		/// stored context as it is.
		/// </summary>
		public event OutlookBar_MenuClick_EventHandler Event_OutlookBar_NewClick
		{
			add
			{
				Event_OutlookBar_NewClickEvent = (OutlookBar_MenuClick_EventHandler) System.Delegate.Combine(Event_OutlookBar_NewClickEvent, value);
			}
			remove
			{
				Event_OutlookBar_NewClickEvent =
				    (OutlookBar_MenuClick_EventHandler) System.Delegate.Remove(Event_OutlookBar_NewClickEvent, value);
			}
		}
		
		public event OutlookBar_MenuClick_EventHandler Event_OutlookBar_EditClick
		{
        add {
		            Event_OutlookBar_EditClickEvent = (OutlookBar_MenuClick_EventHandler) System.Delegate.Combine(Event_OutlookBar_EditClickEvent, value);
        }
        remove {
		            Event_OutlookBar_EditClickEvent = (OutlookBar_MenuClick_EventHandler) System.Delegate.Remove(Event_OutlookBar_EditClickEvent, value);
        }
		}
		
		public event OutlookBar_MenuClick_EventHandler Event_OutlookBar_DeleteClick
		{
			add
			{
				Event_OutlookBar_DeleteClickEvent = (OutlookBar_MenuClick_EventHandler) System.Delegate.Combine(Event_OutlookBar_DeleteClickEvent, value);
			}
			remove
			{
				Event_OutlookBar_DeleteClickEvent = 
				    (OutlookBar_MenuClick_EventHandler) System.Delegate.Remove(Event_OutlookBar_DeleteClickEvent, value);
			}
		}
		
		/// <summary>
		/// Raised by ctlOutlookBar_Click after a different bar button has switched
		/// AppSettings.OutlookBar_ViewState and the tree has been rebuilt.
		/// </summary>
		public event OutlookBar_MenuClick_EventHandler Event_OutlookBar_Group_CtxChanged
		{
			add
			{
				Event_OutlookBar_Group_CtxChangedEvent = (OutlookBar_MenuClick_EventHandler) System.Delegate.Combine(Event_OutlookBar_Group_CtxChangedEvent, value);
			}
			remove
			{
				Event_OutlookBar_Group_CtxChangedEvent = 
				    (OutlookBar_MenuClick_EventHandler) System.Delegate.Remove(Event_OutlookBar_Group_CtxChangedEvent, value);
			}
		}
		
		/// <summary>
		/// Carries the selected node's text, count included, each time a node is selected in the
		/// BankRoll view outside a rebuild.
		/// </summary>
		public event OutlookBar_StatusBarUpdate_EventHandler Event_StatusBar_UpdateText
		{
			add
			{
				Event_StatusBar_UpdateTextEvent = (OutlookBar_StatusBarUpdate_EventHandler) System.Delegate.Combine(Event_StatusBar_UpdateTextEvent, value);
			}
			remove
			{
				Event_StatusBar_UpdateTextEvent =
				    (OutlookBar_StatusBarUpdate_EventHandler) System.Delegate.Remove(Event_StatusBar_UpdateTextEvent, value);
			}
		}
		
		public IWin32Window Form_Owner
		{
			get
			{
				return m_Owner;
			}
			set
			{
				m_Owner = value;
			}
		}
		#endregion

		public ctlOutlookBar()
		{
			InitializeComponent();
		}

		#region "Internal Sub Procedures"
		/// <summary>
		/// Lays the child controls out again for the control's current size; unlike
		/// ctlOutlookBar_Resize, it does not check m_DisplayFlag.
		/// </summary>
		public void Form_Resize()
		{
			ctlOutlookBar_Layout();
		}

		/// <summary>
		/// The order of these steps matters. The bar's click handler and button come first. The
		/// menus are built before the tree handlers are hooked, because MouseDown and AfterSelect
		/// use those menus. The tree is filled before the layout runs, so the layout sees the bar's
		/// final button count and height. Form_Display_Refresh clears m_DisplayFlag on its way out,
		/// so the layout call runs with the flag already false; it is a direct call, not the Resize
		/// handler, so the flag would not stop it anyway.
		/// </summary>
		public void Form_Display()
		{
			m_DisplayFlag = true;
			Label_Application.ForeColor = Form_FontColor;
			ctlOutlookBar_Control_Register();
			OutlookBar_Buttons_AddInit();
			OutlookBar_TreeView_New_ContextMenuBuild();
			OutlookBar_TreeView_AddInit();
			Form_Display_Refresh();
			ctlOutlookBar_Layout();
			m_DisplayFlag = false;
		}

		/// <summary>
		/// Rebuilds the tree from fresh counts while m_DisplayFlag is true. The node it selects
		/// therefore raises neither the ItemClick nor the status-bar event, so the host is not told
		/// of a change it caused itself.
		/// </summary>
		public void Form_Display_Refresh()
		{
			m_DisplayFlag = true;
			OutlookBar_TreeView_Refresh();
			Label_Application.Text = "cbpDk v1.85";
			// The bank-roll button is selected here whatever value
			// AppSettings.OutlookBar_ViewState holds.
			ctlSessionTracker_OutlookBar.SelectedButton = mybtnBankRoll;
			OutlookBar_TreeView.Visible = true;
			m_DisplayFlag = false;
		}

		/// <summary>
		/// Acts only in the BankRoll view. When the stored context is the memory settings entry, it
		/// selects the first child of node_Settings, which OutlookBar_TreeView_Refresh created as
		/// that entry, and skips the count update. If the selection moves, AfterSelect runs with
		/// m_DisplayFlag false and raises the status-bar event, but no ItemClick, since the context
		/// is unchanged. For any other context the counts are rewritten in place.
		/// </summary>
		public void Form_Display_UpdateNode()
		{
			if (ralbeMex.AppSettings.OutlookBar_ViewState == OutlookViewState.BankRoll)
			{
				if (ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.BankRoll_Group_Datagrid_Memory_Limits)
				{
					OutlookBar_TreeView.SelectedNode = node_Settings.Nodes[0];
					return;
				}
				OutlookBar_TreeView_Update();
			}
		}
		#endregion
		
		#region "Internal Functions"
		/// <summary>
		/// Returns true only when the current view has a positive context id. BankRoll checks
		/// App_BankRollCtx and Report checks App_ReportCtx; any other view returns false. For
		/// example, BankRoll with App_BankRollCtx 0 gives false, and with 4 gives true.
		/// </summary>
		private bool Form_Call_Owner_Resize()
		{
			bool retVal = false;
			
			switch (ralbeMex.AppSettings.OutlookBar_ViewState)
			{
				case OutlookViewState.BankRoll:
					if (ralbeMex.AppSettings.App_BankRollCtx > 0)
						retVal = true;
					break;
					
                case OutlookViewState.Report:
                    if (ralbeMex.AppSettings.App_ReportCtx > 0)
                        retVal = true;
                    break;
			}
			
			return retVal;
		}
		#endregion
		
		#region "Internal Sub Procedures"
		/// <summary>
		/// Stacks the three areas vertically: the header at the top, the button bar at the bottom,
		/// and the panel holding the tree in the height between them. The bar is sized one slot
		/// larger than its button count, so one button at ButtonHeight 39 gives (1 + 1) * 39 = 78.
		/// With the control 260 high and the 20-pixel designer header, the panel gets 260 - (20 +
		/// 78) = 162.
		/// </summary>
		private void ctlOutlookBar_Layout()
		{
            // Header
            panOutlookBar_Header.Width = this.Width;
            panOutlookBar_Header.Top = 0;
            panOutlookBar_Header.Left = 0;

            // OutlookBar
            ctlSessionTracker_OutlookBar.Height = (ctlSessionTracker_OutlookBar.Buttons.Count + 1) * ctlSessionTracker_OutlookBar.ButtonHeight;
			// Only Left is set, because the bar is docked to the bottom in InitializeComponent and
			// docking fixes its vertical position and width.
			ctlSessionTracker_OutlookBar.Left = 0;
			
			// Panel
            panOutlookBar_Panel.Width = this.Width;
            panOutlookBar_Panel.Top = panOutlookBar_Header.Height;
            panOutlookBar_Panel.Height = this.Height - (panOutlookBar_Header.Height + ctlSessionTracker_OutlookBar.Height);
            panOutlookBar_Panel.Left = 0;

			// Form.OutlookBar
			OutlookBar_TreeView.Width = this.Width;
			OutlookBar_TreeView.Top = 0;
			OutlookBar_TreeView.Left = 0;
            // The tree sits at the panel's origin, so giving it the panel's height fills the panel
            // exactly.
            OutlookBar_TreeView.Height = panOutlookBar_Panel.Height;
		}

		private void ctlOutlookBar_StatusBarChanged()
		{
		}

		/// <summary>
		/// Each call adds one more handler for the bar's Click event.
		/// </summary>
		private void ctlOutlookBar_Control_Register()
		{
			ctlSessionTracker_OutlookBar.Click += ctlOutlookBar_Click;
		}

		/// <summary>
		/// Clearing the buttons first means repeated calls leave exactly one button. The gradient
		/// colours and the ButtonHeight of 39 replace the designer values (the designer height is
		/// 30), and ctlOutlookBar_Layout sizes the bar from this height. Invalidate repaints the
		/// bar with the new colours.
		/// </summary>
		private void OutlookBar_Buttons_AddInit()
		{
			ctlSessionTracker_OutlookBar.Buttons.Clear();
			ctlSessionTracker_OutlookBar.GradientButtonNormalDark = Color.FromArgb(126, 166, 225);
			ctlSessionTracker_OutlookBar.GradientButtonNormalLight = Color.FromArgb(203, 225, 252);
			ctlSessionTracker_OutlookBar.ButtonHeight = 39;
			ctlSessionTracker_OutlookBar.Invalidate();
			
			// BankRoll
			mybtnBankRoll.Enabled = true;
			mybtnBankRoll.Image = imageList1.Images[2];
			mybtnBankRoll.Tag = OutlookViewState.BankRoll;
			mybtnBankRoll.Text = "BankRoll";
			ctlSessionTracker_OutlookBar.Buttons.Add(mybtnBankRoll);
		}

		/// <summary>
		/// Gives each view its own pair of button images from imageList1; any other view leaves
		/// both images unchanged. The parameter has the same name as its enum type, and C# still
		/// resolves OutlookViewState.BankRoll in the case labels to the enum member.
		/// </summary>
		private void OutlookBar_Buttons_ChangeView(OutlookViewState OutlookViewState)
		{
			switch (OutlookViewState)
			{
				case OutlookViewState.BankRoll:
					mybtnBankRoll.Image = imageList1.Images[2];
					mybtnReports.Image = imageList1.Images[1];
					break;
					
				case OutlookViewState.Report:
					mybtnBankRoll.Image = imageList1.Images[0];
					mybtnReports.Image = imageList1.Images[3];
					break;
			}
		}
		
        /// <summary>
        /// Discards and rebuilds the whole tree: three groups and eleven leaves. Each leaf is
        /// tagged with the TreeView_ViewState that AfterSelect,
        /// OutlookBar_TreeView_New_ContextMenuSet and OutlookBar_TreeView_Update read later. All
        /// counts are fetched before the tree is cleared, so a failing query leaves the existing
        /// tree as it was.
        /// </summary>
        private void OutlookBar_TreeView_Refresh()
		{
			int tnmt_cnt = 0;
			int stg_cnt = 0;
			int table_cnt = 0;
			int rgame_cnt = 0;
			int cnt_GameTransactions = 0;
			int cnt_Session = 0;
			int cnt_Withdraw = 0;
			int cnt_Deposit = 0;
			int cnt_Expense = 0;
			int cnt_Transactions = 0;

			// If any count query fails, the error is rethrown as a plain Exception whose message
			// is the application name, a fixed phrase and the inner message. The original
			// exception object is not attached.
			try
			{
				// Game
				rgame_cnt = UserGameServices.GetCount(AppSettings.App_CampaignCtx, GameType.Ring);
				stg_cnt = UserGameServices.GetCount(AppSettings.App_CampaignCtx, GameType.SitAndGo);
				table_cnt = UserGameServices.GetCount(AppSettings.App_CampaignCtx, GameType.Table);
				tnmt_cnt  = UserGameServices.GetCount(AppSettings.App_CampaignCtx, GameType.Tournament);
				// Game Earnings shows the sum of the four game types; for example, 5 ring + 2
				// sit-and-go + 0 table + 1 tournament gives 8.
				cnt_GameTransactions = rgame_cnt + stg_cnt + table_cnt + tnmt_cnt;
				
				// BankRoll
                cnt_Session = TransactionServices.GetCount(AppSettings.App_CampaignCtx, TransactionType.Game);
				cnt_Deposit = TransactionServices.GetCount(AppSettings.App_CampaignCtx, TransactionType.Deposit);
				cnt_Withdraw = TransactionServices.GetCount(AppSettings.App_CampaignCtx, TransactionType.Withdraw);
				cnt_Expense = TransactionServices.GetCount(AppSettings.App_CampaignCtx, TransactionType.Expense);
				// All Transactions sums the four transaction types, so 3 game, 4 deposit, 1
				// withdraw and 2 expense records show as "All Transactions.  (10)".
				cnt_Transactions = cnt_Session + cnt_Deposit + cnt_Withdraw + cnt_Expense;
			}
			catch (Exception ex)
			{
				throw new Exception(AppSettings.Application_Name + " could not determine settings." + ex.Message);
			}

			TreeNode tnsel = null;
			
			OutlookBar_TreeView.Nodes.Clear();
			// ImageIndex and SelectedImageIndex on the nodes below are positions in this list,
			// giving each entry one icon when unselected and another when selected.
			OutlookBar_TreeView.ImageList = imageList3;
			
			// Group BankRoll
			node_BankRoll = new TreeNode();
			node_BankRoll.Text = "BankRoll";
			// All three group nodes carry BankRoll_Group. Selecting any group therefore stores
			// that value as the context, and OutlookBar_TreeView_New_ContextMenuSet gives groups
			// no menu.
			node_BankRoll.Tag = TreeView_ViewState.BankRoll_Group;
			node_BankRoll.ImageIndex = 8;
			node_BankRoll.SelectedImageIndex = 9;
			OutlookBar_TreeView.Nodes.Add(node_BankRoll);

			// All Transactions (cnt)
			TreeNode tn1 = new TreeNode();
			tn1.Text = "All Transactions." + "  (" + cnt_Transactions.ToString() + ")";
			tn1.Tag = TreeView_ViewState.Transaction_All;
			tn1.ToolTipText = "View grid of all transactions in all BankRoll Accounts.";
			tn1.ImageIndex = 0;
			tn1.SelectedImageIndex = 1;
			node_BankRoll.Nodes.Add(tn1);
			
			// Deposits (cnt)
			TreeNode tn2= new TreeNode();
			tn2.Text = "Deposits. " + "  (" + cnt_Deposit.ToString()+ ")";
			tn2.Tag = TreeView_ViewState.Transaction_Deposit;
			tn2.ToolTipText = "View grid of all deposits in all BankRoll Accounts.";
			tn2.ImageIndex = 2;
			tn2.SelectedImageIndex = 3;
			node_BankRoll.Nodes.Add(tn2);

			// Expenses (cnt)
			TreeNode tn3 = new TreeNode();
			tn3.Text = "Expenses. " + "  (" + cnt_Expense.ToString()+ ")";
			tn3.Tag = TreeView_ViewState.Transaction_Expense;
			tn3.ToolTipText = "View grid of all expenses in all BankRoll Accounts.";
			tn3.ImageIndex = 6;
			tn3.SelectedImageIndex = 7;
			node_BankRoll.Nodes.Add(tn3);

			// Sessions (cnt)
			TreeNode tn4 = new TreeNode();
			tn4.Text = "Sessions. " + "  (" + cnt_Session.ToString() + ")";
			tn4.Tag = TreeView_ViewState.Transaction_Game;
			tn4.ToolTipText = "View grid of sessions in all BankRoll Accounts.";
			tn4.ImageIndex = 12;
			tn4.SelectedImageIndex = 13;
			node_BankRoll.Nodes.Add(tn4);
			
			// Withdrawals (cnt)
			TreeNode tn5 = new TreeNode();
			tn5.Text = "Withdrawals. " + "  (" + cnt_Withdraw.ToString() + ")";
			tn5.Tag = TreeView_ViewState.Transaction_Withdraw;
			tn5.ToolTipText = "View grid of withdrawals in all BankRoll Accounts.";
			tn5.ImageIndex = 4;
			tn5.SelectedImageIndex = 5;
			node_BankRoll.Nodes.Add(tn5);

			// Group Sessions
			node_Sessions = new TreeNode();
			node_Sessions.Text = "Game Transactions";
			node_Sessions.Tag = TreeView_ViewState.BankRoll_Group;
			node_Sessions.ImageIndex = 8;
			node_Sessions.SelectedImageIndex = 9;
			OutlookBar_TreeView.Nodes.Add(node_Sessions);

			// Amount Won
			TreeNode tn6 = new TreeNode();
			tn6.Text = "Game Earnings." + "  (" + cnt_GameTransactions.ToString()+ ")";
			tn6.Tag = TreeView_ViewState.UserGame_All;
			tn6.ToolTipText = "View grid of Game Transactions";
			tn6.ImageIndex = 0;
			tn6.SelectedImageIndex = 1;
			node_Sessions.Nodes.Add(tn6);

			// RingGame
			TreeNode tn7 = new TreeNode();
			tn7.Text = Game.GetTypeNameString(GameType.Ring) + ". " + "  (" + rgame_cnt.ToString()+ ")";
			tn7.Tag = TreeView_ViewState.UserGame_Ring;
			tn7.ToolTipText = Game.GetTypeNameString(GameType.Ring) + " GameTransactions";
			tn7.ImageIndex = 10;
			tn7.SelectedImageIndex = 11;
			node_Sessions.Nodes.Add(tn7);
			
			// SnG
			TreeNode tn8 = new TreeNode();
			tn8.Text = Game.GetTypeNameString(GameType.SitAndGo) + ". " + "  (" + stg_cnt.ToString()+ ")";
			tn8.Tag = TreeView_ViewState.UserGame_SitNGo;
			tn8.ToolTipText = Game.GetTypeNameString(GameType.SitAndGo) + " GameTransactions";
			tn8.ImageIndex = 10;
			tn8.SelectedImageIndex = 11;
			node_Sessions.Nodes.Add(tn8);

			// Table
			TreeNode tn9 = new TreeNode();
			tn9.Text = Game.GetTypeNameString(GameType.Table) + ". " + "  (" + table_cnt.ToString()+ ")";
			tn9.Tag = TreeView_ViewState.UserGame_Table;
			tn9.ToolTipText = Game.GetTypeNameString(GameType.Table) + " GameTransactions";
			tn9.ImageIndex = 10;
			tn9.SelectedImageIndex = 11;
			node_Sessions.Nodes.Add(tn9);

			// Tournament
			TreeNode tn10 = new TreeNode();
			tn10.Text = Game.GetTypeNameString(GameType.Tournament) + ". " + "  (" + tnmt_cnt.ToString()+ ")";
			tn10.Tag = TreeView_ViewState.UserGame_Tournament;
			tn10.ToolTipText = Game.GetTypeNameString(GameType.Tournament) + " GameTransactions";
			tn10.ImageIndex = 10;
			tn10.SelectedImageIndex = 11;
			node_Sessions.Nodes.Add(tn10);
			
			// Group Config
			node_Settings = new TreeNode();
			node_Settings.Text = "Profile Settings";
			node_Settings.Tag = TreeView_ViewState.BankRoll_Group;
			node_Settings.ImageIndex = 8;
			node_Settings.SelectedImageIndex = 9;
			OutlookBar_TreeView.Nodes.Add(node_Settings);

			// Memory Settings
			TreeNode tn11 = new TreeNode();
			tn11.Text = "Memory Settings";
			tn11.Tag = TreeView_ViewState.BankRoll_Group_Datagrid_Memory_Limits;
			tn11.ToolTipText = "Memory Settings";
			tn11.ImageIndex = 14;
			tn11.SelectedImageIndex = 15;
			node_Settings.Nodes.Add(tn11);
			
			// Maps the stored context back to its leaf so that the previous selection survives the
			// rebuild; the chain has one branch for each of the eleven leaf tags.
			if (ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.Transaction_All)
			{
				tnsel = tn1;
			}
			else if (ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.Transaction_Deposit)
			{
				tnsel = tn2;
			}
			else if (ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.Transaction_Expense)
			{
				tnsel = tn3;
			}
			else if (ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.Transaction_Game)
			{
				tnsel = tn4;
			}
			else if (ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.Transaction_Withdraw)
			{
				tnsel = tn5;
			}
			else if (ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.UserGame_All)
			{
				tnsel = tn6;
			}
			else if (ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.UserGame_Ring)
			{
				tnsel = tn7;
			}
			else if (ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.UserGame_SitNGo)
			{
				tnsel = tn8;
			}
			else if (ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.UserGame_Table)
			{
				tnsel = tn9;
			}
			else if (ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.UserGame_Tournament)
			{
				tnsel = tn10;
			}
			else if (ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx == TreeView_ViewState.BankRoll_Group_Datagrid_Memory_Limits)
			{
				tnsel = tn11;
			}

			// if not set then default to All Transactions.
			if (tnsel == null)
			{
				// BankRoll_Group, and any value without a leaf, ends up here. The setting is reset
				// to Transaction_All so that it matches the node now selected.
				tnsel = tn1;
				ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.Transaction_All;
			}

			// Form_Display_Refresh holds m_DisplayFlag true around this method, so setting the
			// selection below does not reach the host.
			node_BankRoll.Expand();
			node_Sessions.Expand();
			node_Settings.Expand();
			OutlookBar_TreeView.SelectedNode = tnsel;
			OutlookBar_TreeView.SelectedNode.Expand();
		}

		/// <summary>
		/// Refreshes the counts in node labels without clearing the tree, so selection and
		/// expansion stay as they are. It relies on node_BankRoll and node_Sessions from
		/// OutlookBar_TreeView_Refresh and finds each child by its Tag, so the label formats must
		/// stay the same as in that method. Profile Settings has no count and is not visited.
		/// </summary>
		private void OutlookBar_TreeView_Update()
		{
			int tnmt_cnt = 0;
			int stg_cnt = 0;
			int table_cnt = 0;
			int rgame_cnt = 0;
			int cnt_GameTransactions = 0;
			int cnt_Session = 0;
			int cnt_Withdraw = 0;
			int cnt_Deposit = 0;
			int cnt_Expense = 0;
			int cnt_Transactions = 0;

			try
			{
				// Game Sessions
				rgame_cnt = UserGameServices.GetCount(AppSettings.App_CampaignCtx, GameType.Ring);
				stg_cnt = UserGameServices.GetCount(AppSettings.App_CampaignCtx, GameType.SitAndGo);
				table_cnt = UserGameServices.GetCount(AppSettings.App_CampaignCtx, GameType.Table);
				tnmt_cnt = UserGameServices.GetCount(AppSettings.App_CampaignCtx, GameType.Tournament);
				cnt_GameTransactions = rgame_cnt + stg_cnt + table_cnt + tnmt_cnt;
				
				// BankRoll Accounts
                cnt_Session = TransactionServices.GetCount(AppSettings.App_CampaignCtx, TransactionType.Game);
				cnt_Deposit = TransactionServices.GetCount(AppSettings.App_CampaignCtx, TransactionType.Deposit);
				cnt_Withdraw = TransactionServices.GetCount(AppSettings.App_CampaignCtx, TransactionType.Withdraw);
				cnt_Expense = TransactionServices.GetCount(AppSettings.App_CampaignCtx, TransactionType.Expense);
                cnt_Transactions = cnt_Session + cnt_Deposit + cnt_Withdraw + cnt_Expense;
			}
			catch (Exception ex)
			{
				throw new Exception(AppSettings.Application_Name + " could not determine settings." + ex.Message);
			}

			TreeView_ViewState tnmode;

			// Update node BankRoll Accounts
			foreach (TreeNode tnc in node_BankRoll.Nodes)
			{
				// OutlookBar_TreeView_Refresh tags every child of these groups with a
				// TreeView_ViewState, so this cast holds; a tag that matches no branch keeps its
				// old text.
				tnmode = (TreeView_ViewState)tnc.Tag;
				if (tnmode == TreeView_ViewState.Transaction_All)
				{
					tnc.Text = "All Transactions." + "  (" + cnt_Transactions.ToString() + ")";
				}
				else if (tnmode == TreeView_ViewState.Transaction_Deposit)
				{
					tnc.Text = "Deposits. " + "  (" + cnt_Deposit.ToString() + ")";
				}
				else if (tnmode == TreeView_ViewState.Transaction_Expense)
				{
					tnc.Text = "Expenses. " + "  (" + cnt_Expense.ToString() + ")";
				}
				else if (tnmode == TreeView_ViewState.Transaction_Game)
				{
					tnc.Text = "Sessions. " + "  (" + cnt_Session.ToString() + ")";
				}
				else if (tnmode == TreeView_ViewState.Transaction_Withdraw)
				{
					tnc.Text = "Withdrawals. " + "  (" + cnt_Withdraw.ToString() + ")";
				}
			}
			
			// Update node Sessions
			foreach (TreeNode tnc in node_Sessions.Nodes)
			{
				tnmode = (TreeView_ViewState)tnc.Tag;
				if (tnmode == TreeView_ViewState.UserGame_All)
				{
					tnc.Text = "Game Earnings." + "  (" + cnt_GameTransactions.ToString() + ")";
				}
				else if (tnmode == TreeView_ViewState.UserGame_Ring)
				{
					tnc.Text = Game.GetTypeNameString(GameType.Ring) + ". " + "  (" + rgame_cnt.ToString() + ")";
				}
				else if (tnmode == TreeView_ViewState.UserGame_SitNGo)
				{
					tnc.Text = Game.GetTypeNameString(GameType.SitAndGo) + ". " + "  (" + stg_cnt.ToString() + ")";
				}
				else if (tnmode == TreeView_ViewState.UserGame_Table)
				{
					tnc.Text = Game.GetTypeNameString(GameType.Table) + ". " + "  (" + table_cnt.ToString() + ")";
				}
				else if (tnmode == TreeView_ViewState.UserGame_Tournament)
				{
					tnc.Text = Game.GetTypeNameString(GameType.Tournament) + ". " + "  (" + tnmt_cnt.ToString() + ")";
				}
			}
		}

		/// <summary>
		/// Drag and drop is turned off. The three handlers hooked here are added again on each
		/// call, like the bar's Click handler.
		/// </summary>
		private void OutlookBar_TreeView_AddInit()
		{
			OutlookBar_TreeView.AllowDrop = false;
			
			// Register
            OutlookBar_TreeView.KeyDown += OutlookBar_TreeView_KeyDown;
			OutlookBar_TreeView.MouseDown += OutlookBar_TreeView_MouseDown;
			OutlookBar_TreeView.AfterSelect += OutlookBar_TreeView_AfterSelect;
		}

		/// <summary>
		/// Builds both menus fresh on each call. Each item's click lambda calls one handler that
		/// stores a context and then raises NewClick. A "-" item added to a ToolStrip item
		/// collection becomes a separator.
		/// </summary>
		private void OutlookBar_TreeView_New_ContextMenuBuild()
		{
			// Create TreeView BankRoll MenuStrip
			menuStrip_TreeView_BankRollView_Menu = new ContextMenuStrip();

			// Menu-BankRoll_New_Session
			menuStrip_TreeView_BankRollView_Menu.Items.Add("New Session.", null, 
				(sender, e) => _onTreeView_Menu_NewSession_Click(sender, e));
			
			// -
			menuStrip_TreeView_BankRollView_Menu.Items.Add("-");

			// Menu-BankRoll_New_Deposit
			menuStrip_TreeView_BankRollView_Menu.Items.Add("New Deposit.", null,
				(sender, e) => _onTreeView_Menu_NewDeposit_Click(sender, e));

			// -
			menuStrip_TreeView_BankRollView_Menu.Items.Add("-");
			
			// Menu-BankRoll_New_Expense
			menuStrip_TreeView_BankRollView_Menu.Items.Add("New Expense.", null, 
				(sender, e) => _onTreeView_Menu_NewExpense_Click(sender, e));
			
			// -
			menuStrip_TreeView_BankRollView_Menu.Items.Add("-");
			
			// Menu-BankRoll_New_Withdrawal
			menuStrip_TreeView_BankRollView_Menu.Items.Add("New Withdrawal.", null, 
				(sender, e) => _onTreeView_Menu_NewWithdraw_Click(sender, e));

			// Assign TreeView MenuStrip
			OutlookBar_TreeView.ContextMenuStrip = menuStrip_TreeView_BankRollView_Menu;

			// *******************
			// Group Sessions
			// *******************
			
			// Create Group_Sessions MenuStrip
			menuStrip_TreeView = new ContextMenuStrip();
			
			// Menu-Session_New_RingGame
			menuStrip_TreeView.Items.Add("New/Add Trew [" + Game.GetTypeNameString(GameType.Ring)  + "]" + " Session.", null, 
				(sender, e) => _onTreeView_Menu_NewRingGame_Click(sender, e));
			
			// -
			menuStrip_TreeView.Items.Add("-");
				
			// Menu-Session_New_SnG
			menuStrip_TreeView.Items.Add("New/Add Trew [" + Game.GetTypeNameString(GameType.SitAndGo)  + "]" + " Session.", null, 
				(sender, e) => _onTreeView_Menu_NewSitAndGoGame_Click(sender, e));
			
			// -
			menuStrip_TreeView.Items.Add("-");
				
			// Menu-Session_New_Table
			menuStrip_TreeView.Items.Add("New/Add Trew [" + Game.GetTypeNameString(GameType.Table)  + "]" + " Session.", null, 
				(sender, e) => _onTreeView_Menu_NewTableGame_Click(sender, e));
			
			// -
			menuStrip_TreeView.Items.Add("-");
				
			// Menu-Session_New_Tournament
			menuStrip_TreeView.Items.Add("New/Add Trew [" + Game.GetTypeNameString(GameType.Tournament) + "]" + " Session.", null, 
				(sender, e) => _onTreeView_Menu_NewTournamentGame_Click(sender, e));
		}

		/// <summary>
		/// Picks the tree's context menu from the selected node's tag. Transaction_* leaves get the
		/// bank-roll menu and UserGame_* leaves get the game menu. Groups, the memory settings leaf
		/// and an empty selection get no menu. It reads SelectedNode, which a right click does not
		/// change by itself, so the menu follows the selected node rather than the node under the
		/// pointer.
		/// </summary>
		private void OutlookBar_TreeView_New_ContextMenuSet()
		{
			TreeNode ntre = null;
			if (OutlookBar_TreeView.SelectedNode == null)
			{
				OutlookBar_TreeView.ContextMenuStrip = null;
				return;
			}
			
			ntre = OutlookBar_TreeView.SelectedNode;
			try
			{
				TreeView_ViewState smd = (TreeView_ViewState)ntre.Tag;
				if (smd == TreeView_ViewState.Transaction_All || smd == TreeView_ViewState.Transaction_Deposit || smd == TreeView_ViewState.Transaction_Expense || smd == TreeView_ViewState.Transaction_Game || smd == TreeView_ViewState.Transaction_Withdraw)
				{
					OutlookBar_TreeView.ContextMenuStrip = menuStrip_TreeView_BankRollView_Menu;
				}
				else if (smd == TreeView_ViewState.UserGame_All || smd == TreeView_ViewState.UserGame_Ring || smd == TreeView_ViewState.UserGame_SitNGo || smd == TreeView_ViewState.UserGame_Table || smd == TreeView_ViewState.UserGame_Tournament)
				{
					OutlookBar_TreeView.ContextMenuStrip = menuStrip_TreeView;
				}
				else
				{
					OutlookBar_TreeView.ContextMenuStrip = null;
				}
			}
			catch
			{
				// A tag that is not a TreeView_ViewState makes the unboxing cast throw, and the
				// tree then shows no menu.
				OutlookBar_TreeView.ContextMenuStrip = null;
			}
		}

		/// <summary>
		/// Resize events during a rebuild are ignored; Form_Display runs the layout itself at its
		/// end.
		/// </summary>
		private void ctlOutlookBar_Resize(object Sender, EventArgs e)
		{
			if (!m_DisplayFlag)
			{
				ctlOutlookBar_Layout();
			}
		}

        /// <summary>
        /// Reached by Ctrl-N. Unlike the menu handlers, it leaves
        /// AppSettings.OutlookBar_TreeView_BankRollCtx unchanged, so the host receives the context
        /// of the current selection.
        /// </summary>
        protected void _onTreeView_Menu_NewClick(object sender, EventArgs e)
		{
			Event_OutlookBar_NewClickEvent.Invoke();
		}

        protected void _onTreeView_Menu_EditClick(object sender, EventArgs e)
		{
		}

        protected void _onTreeView_Menu_DeleteClick(object sender, EventArgs e)
		{
		}
		
        /// <summary>
        /// Each menu handler writes the kind of record to create into the shared context setting
        /// before raising NewClick, so the host's handler reads that kind from AppSettings. The
        /// selected tree node is not changed to match.
        /// </summary>
        protected void _onTreeView_Menu_NewSession_Click(object sender, EventArgs e)
		{
			ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.Transaction_Game;
			Event_OutlookBar_NewClickEvent.Invoke();
		}

        protected void _onTreeView_Menu_NewDeposit_Click(object sender, EventArgs e)
		{
			ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.Transaction_Deposit;
			Event_OutlookBar_NewClickEvent.Invoke();
		}

        protected void _onTreeView_Menu_NewExpense_Click(object sender, EventArgs e)
		{
			ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.Transaction_Expense;
			Event_OutlookBar_NewClickEvent.Invoke();
		}

        protected void _onTreeView_Menu_NewWithdraw_Click(object sender, EventArgs e)
		{
			ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.Transaction_Withdraw;
			Event_OutlookBar_NewClickEvent.Invoke();
		}
		
        /// <summary>
        /// The game-menu handlers store the matching UserGame_* context; for example, the Ring item
        /// stores UserGame_Ring even while UserGame_All is the selected node.
        /// </summary>
        protected void _onTreeView_Menu_NewRingGame_Click(object sender, EventArgs e)
		{
			ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.UserGame_Ring;
			Event_OutlookBar_NewClickEvent.Invoke();
		}

        protected void _onTreeView_Menu_NewSitAndGoGame_Click(object sender, EventArgs e)
		{
			ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.UserGame_SitNGo;
			Event_OutlookBar_NewClickEvent.Invoke();
		}
		
        protected void _onTreeView_Menu_NewTableGame_Click(object sender, EventArgs e)
		{
			ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.UserGame_Table;
			Event_OutlookBar_NewClickEvent.Invoke();
		}

        protected void _onTreeView_Menu_NewTournamentGame_Click(object sender, EventArgs e)
		{
			ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx = TreeView_ViewState.UserGame_Tournament;
			Event_OutlookBar_NewClickEvent.Invoke();
		}

        /// <summary>
        /// Each key test uses &amp; on two bools, which gives the same result as &amp;&amp; here.
        /// Each test needs a different KeyCode, so one key press can match at most one of them.
        /// </summary>
        private void OutlookBar_TreeView_KeyDown(object Sender, KeyEventArgs e)
		{
            if (e.KeyCode == Keys.N & e.Control) // Ctrl-N = New
			{
                _onTreeView_Menu_NewClick(Sender, EventArgs.Empty);
			}
			if (e.KeyCode == Keys.O & e.Control) // Ctrl-O = Edit
			{
                _onTreeView_Menu_EditClick(Sender, EventArgs.Empty);
			}
			if (e.KeyCode == Keys.Delete) // Del = Delete
			{
                _onTreeView_Menu_DeleteClick(Sender, EventArgs.Empty);
			}
		}

        /// <summary>
        /// Re-chooses the context menu on every mouse press in the tree, whatever the button.
        /// </summary>
        private void OutlookBar_TreeView_MouseDown(object Sender, MouseEventArgs e)
		{
			OutlookBar_TreeView_New_ContextMenuSet();
		}

        /// <summary>
        /// Does nothing during rebuilds or outside the BankRoll view. Otherwise it raises the
        /// status-bar event with the node's text, picks the matching context menu, and stores the
        /// node's tag as the context. ItemClick is raised only when that value changed: selecting
        /// Deposits while Transaction_All is stored writes Transaction_Deposit and raises
        /// ItemClick.
        /// </summary>
        private void OutlookBar_TreeView_AfterSelect(object Sender, TreeViewEventArgs e)
		{
			if (m_DisplayFlag == false)
			{
				if (ralbeMex.AppSettings.OutlookBar_ViewState == OutlookViewState.BankRoll & OutlookBar_TreeView.SelectedNode != null)
				{
					TreeView_ViewState ctx = (TreeView_ViewState)OutlookBar_TreeView.SelectedNode.Tag;
					Event_StatusBar_UpdateTextEvent.Invoke(OutlookBar_TreeView.SelectedNode.Text);
					
					OutlookBar_TreeView_New_ContextMenuSet();
					
					if (ctx != ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx)
					{
						ralbeMex.AppSettings.OutlookBar_TreeView_BankRollCtx = ctx;
						Event_OutlookBar_ItemClickEvent.Invoke();
					}
				}
			}
		}

        /// <summary>
        /// Acts only when the clicked button's view differs from the stored one. The setting is
        /// written first, so the tree rebuild and any Group_CtxChanged handler see the new view.
        /// The rebuild runs inside Form_Display_Refresh with m_DisplayFlag set, so no ItemClick
        /// follows it.
        /// </summary>
        private void ctlOutlookBar_Click(object Sender, OutlookStyleControls.OutlookBar.ButtonClickEventArgs e)
		{
			OutlookViewState OutlookView = (OutlookViewState)e.SelectedButton.Tag;
			if (OutlookView != ralbeMex.AppSettings.OutlookBar_ViewState)
			{
				ralbeMex.AppSettings.OutlookBar_ViewState = OutlookView;
				OutlookBar_Buttons_ChangeView(OutlookView);
				Form_Display_Refresh();
				Event_OutlookBar_Group_CtxChangedEvent.Invoke();
			}
		}
		#endregion

		/// <summary>
		/// Disposing the designer container also disposes both image lists, since they were created
		/// with it as their container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup. The child sizes set here are replaced by ctlOutlookBar_Layout on
		/// display, and the bar is docked to the bottom. The Resize handler is hooked after all
		/// children have been added, while layout is still suspended.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlOutlookBar));
			this.ctlSessionTracker_OutlookBar = new OutlookStyleControls.OutlookBar();
			this.panOutlookBar_Panel = new System.Windows.Forms.Panel();
			this.OutlookBar_TreeView = new System.Windows.Forms.TreeView();
            this.panOutlookBar_Header = new System.Windows.Forms.Panel();
			this.Label_Application = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.imageList3 = new System.Windows.Forms.ImageList(this.components);
			this.panOutlookBar_Panel.SuspendLayout();
			this.panOutlookBar_Header.SuspendLayout();
			this.SuspendLayout();
			// 
			// ctlSessionTracker_OutlookBar
			// 
			this.ctlSessionTracker_OutlookBar.BackColor = System.Drawing.SystemColors.Highlight;
			this.ctlSessionTracker_OutlookBar.ButtonHeight = 30;
			this.ctlSessionTracker_OutlookBar.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ctlSessionTracker_OutlookBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ctlSessionTracker_OutlookBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ctlSessionTracker_OutlookBar.GradientButtonHoverDark = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(192)))), ((int)(((byte)(91)))));
			this.ctlSessionTracker_OutlookBar.GradientButtonHoverLight = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(220)))));
			this.ctlSessionTracker_OutlookBar.GradientButtonNormalDark = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(193)))), ((int)(((byte)(140)))));
			this.ctlSessionTracker_OutlookBar.GradientButtonNormalLight = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(240)))), ((int)(((byte)(207)))));
			this.ctlSessionTracker_OutlookBar.GradientButtonSelectedDark = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(150)))), ((int)(((byte)(21)))));
			this.ctlSessionTracker_OutlookBar.GradientButtonSelectedLight = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(230)))), ((int)(((byte)(148)))));
			this.ctlSessionTracker_OutlookBar.Location = new System.Drawing.Point(0, 230);
			this.ctlSessionTracker_OutlookBar.Name = "ctlSessionTracker_OutlookBar";
			this.ctlSessionTracker_OutlookBar.SelectedButton = null;
			this.ctlSessionTracker_OutlookBar.Size = new System.Drawing.Size(150, 30);
			this.ctlSessionTracker_OutlookBar.TabIndex = 0;
			// 
			// panOutlookBar_Panel
			// 
			this.panOutlookBar_Panel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.panOutlookBar_Panel.Controls.Add(this.OutlookBar_TreeView);
            this.panOutlookBar_Panel.Location = new System.Drawing.Point(0, 106);
            this.panOutlookBar_Panel.Name = "panOutlookBar_Panel";
            this.panOutlookBar_Panel.Size = new System.Drawing.Size(150, 100);
            this.panOutlookBar_Panel.TabIndex = 1;
			// 
			// OutlookBar_TreeView
			// 
			this.OutlookBar_TreeView.BackColor = System.Drawing.Color.White;
			this.OutlookBar_TreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.OutlookBar_TreeView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.OutlookBar_TreeView.Location = new System.Drawing.Point(3, 3);
			this.OutlookBar_TreeView.Name = "OutlookBar_TreeView";
			this.OutlookBar_TreeView.Size = new System.Drawing.Size(119, 34);
			this.OutlookBar_TreeView.TabIndex = 4;
			// 
			// panOutlookBar_Header
			// 
			this.panOutlookBar_Header.BackColor = System.Drawing.Color.White;
			this.panOutlookBar_Header.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panOutlookBar_Header.BackgroundImage")));
			this.panOutlookBar_Header.Controls.Add(this.Label_Application);
			this.panOutlookBar_Header.Location = new System.Drawing.Point(0, 0);
			this.panOutlookBar_Header.Name = "panOutlookBar_Header";
			this.panOutlookBar_Header.Size = new System.Drawing.Size(150, 20);
			this.panOutlookBar_Header.TabIndex = 2;
			// 
			// Label_Application
			// 
			this.Label_Application.AutoSize = true;
			this.Label_Application.BackColor = System.Drawing.Color.Transparent;
			this.Label_Application.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Label_Application.Location = new System.Drawing.Point(2, 3);
			this.Label_Application.Name = "Label_Application";
			this.Label_Application.Size = new System.Drawing.Size(59, 14);
			this.Label_Application.TabIndex = 3;
			this.Label_Application.Text = "Label_Application";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			// 
			// imageList3
			// 
			this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
			this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList3.Images.SetKeyName(0, "Folder");
			this.imageList3.Images.SetKeyName(1, "Property");
			this.imageList3.Images.SetKeyName(2, "Property2");
			this.imageList3.Images.SetKeyName(3, "Datagrid");
			this.imageList3.Images.SetKeyName(4, "RedBall");
			this.imageList3.Images.SetKeyName(5, "RedBall2");
			this.imageList3.Images.SetKeyName(6, "BallR");
			this.imageList3.Images.SetKeyName(7, "BallR2");
			this.imageList3.Images.SetKeyName(8, "FolderOpened");
			this.imageList3.Images.SetKeyName(9, "FolderClosed");
			this.imageList3.Images.SetKeyName(10, "Table");
			this.imageList3.Images.SetKeyName(11, "Table2");
			this.imageList3.Images.SetKeyName(12, "BallG");
			this.imageList3.Images.SetKeyName(13, "BallG2");
			this.imageList3.Images.SetKeyName(14, "Baseball");
			this.imageList3.Images.SetKeyName(15, "Baseball2");
			// 
			// ctlOutlookBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panOutlookBar_Header);
            this.Controls.Add(this.panOutlookBar_Panel);
			this.Controls.Add(this.ctlSessionTracker_OutlookBar);
			this.Name = "ctlOutlookBar";
			this.Size = new System.Drawing.Size(150, 260);
			this.Resize += new System.EventHandler(this.ctlOutlookBar_Resize);
			this.panOutlookBar_Panel.ResumeLayout(false);
			this.panOutlookBar_Header.ResumeLayout(false);
			this.panOutlookBar_Header.PerformLayout();
			this.ResumeLayout(false);
			
		}
	}
}
