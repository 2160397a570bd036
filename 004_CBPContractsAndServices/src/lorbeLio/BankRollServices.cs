/*
 * Reads, creates and refreshes bank roll rows through OLE DB stored procedure calls, using helpers
 * inherited from DataConnection to build parameters and run readers, scalars and non-queries. Read
 * maps one result row onto a BankRoll. Create first takes a new id from IdControlServices and then
 * inserts the row. UpdateStatistics copies the aggregate figures of one campaign, loaded through
 * CampaignServices, onto the bank roll. Every method wraps failures in a new Exception whose
 * message is prefixed with the class and method, carrying only the inner message text.
 */
namespace lorbeLio {
	using garreBex;
	using System;
	using System.Data.OleDb;
	using System.Collections.Generic;
	using mitaVio;

	public class BankRollService : DataConnection {
		public BankRollService() {
		}

		#region Read

		/// <summary>
		/// Returns the integer produced by cbpCheckBankRollName for this id and name; what the
		/// number means is decided by the procedure. Parameters are positional, so their order must
		/// match the two placeholders.
		/// </summary>
		public int CheckUniqueName(int id, 
		                           string name) {
			int i = 0;
			string k = "{CALL cbpCheckBankRollName (?,?)}";
			try {
				List<OleDbParameter> par = new List<OleDbParameter>();
				par.Add(CreateParameter("bankroll_id", OleDbType.BigInt, id));
				par.Add(CreateParameter("name", OleDbType.VarChar, name));
				i = ExecuteScalar(k, par);
			} catch (Exception err) {
				throw new Exception("BankRoll::CheckUniqueName -> " +
				err.Message);
			}
			return i;
		}
		
		/// <summary>
		/// Returns null when the procedure yields no row, and only the first row is read. Numeric
		/// and date columns are read with 0 or DateTime.MinValue passed as the fallback argument,
		/// and active_flag is read as a string and converted by GetBooleanFlag.
		/// </summary>
		public BankRoll Read(int bankRollId) {
			OleDbDataReader odr = null;
			BankRoll bankRoll = null;
			string k = "{CALL cbpReadBankRoll (?)}";
			try {
				List<OleDbParameter> par = new List<OleDbParameter>();
				par.Add(CreateParameter("bankroll_id", OleDbType.BigInt, bankRollId));
				odr = ExecuteReader(k, par);
				if (odr.Read()) {
					bankRoll = new BankRoll();
					bankRoll.Id = ReadInt32ByName(odr, "bankroll_id", 0);
					bankRoll.Code = ReadStringByName(odr, "br_code", String.Empty);
					bankRoll.Name = ReadStringByName(odr, "name", String.Empty);
					bankRoll.ActiveFlag = GetBooleanFlag(ReadStringByName(
						odr, "active_flag", String.Empty));

					bankRoll.StartDate = ReadDateTimeByName(
						odr, "start_date", DateTime.MinValue);
					bankRoll.EndDate = ReadDateTimeByName(
						odr, "end_date", DateTime.MinValue);
					bankRoll.Start_Balance = ReadDoubleByName(
						odr, "start_balance", 0);
					
					bankRoll.Total_Deposit = ReadDoubleByName(
						odr, "total_deposit", 0);
					bankRoll.Total_Withdraw = ReadDoubleByName(
						odr, "total_withdraw", 0);
					bankRoll.Total_Expense = ReadDoubleByName(
						odr, "total_expense", 0);
					bankRoll.Trans_Count = ReadInt32ByName(
						odr, "trans_count", 0);

					bankRoll.Total_WinLoss = ReadDoubleByName(
						odr, "total_winloss", 0);
					bankRoll.Total_CashIn = ReadDoubleByName(
						odr, "total_cashin", 0);
					bankRoll.Total_CashOut = ReadDoubleByName(
						odr, "total_cashout", 0);
					bankRoll.Total_Commission = ReadDoubleByName(
						odr, "total_commission", 0);
					bankRoll.Total_TimesPlayed = ReadInt32ByName(
						odr, "total_timesplayed", 0);
					bankRoll.Total_TimesPlayedWon = ReadInt32ByName(
						odr, "total_timesplayed_won", 0);
					bankRoll.Total_MinutesPlayed = ReadInt32ByName(
						odr, "total_minutesplayed", 0);

					bankRoll.WinLoss_StdDev = ReadDoubleByName(
						odr, "winloss_stddev", 0);
					bankRoll.WinLoss_Ave = ReadDoubleByName(
						odr, "winloss_ave", 0);
					bankRoll.WinLoss_Ratio = ReadDoubleByName(
						odr, "winloss_ratio", 0);
					bankRoll.WinLoss_ROI = ReadDoubleByName(
						odr, "winloss_roi", 0);
					bankRoll.WinLoss_HourRate = ReadDoubleByName(
						odr, "winloss_hourrate", 0);
					bankRoll.WinLoss_HourStdDev = ReadDoubleByName(
						odr, "winloss_hourstddev", 0);

					bankRoll.Notes = ReadStringByName(odr, 
						"notes", String.Empty);
				}
				if (!odr.IsClosed) {
					odr.Close();
				}
			} catch (Exception err) {
				throw new Exception("BankRoll::Read -> " + 
				                    err.Message);
			} finally {
				// The reader is already closed above on success; this repeated check also closes
				// it when a column read throws part way through the mapping.
				if ((odr != null) && (!odr.IsClosed)) {
					odr.Close();
				}
			}
			return bankRoll;
		}
		#endregion

		#region Save/Create/Delete
		/// <summary>
		/// Mutates the argument: bankRoll.Id is overwritten with a newly allocated id before the
		/// insert, and it stays set even if the insert then fails. Only identity fields, dates,
		/// start balance and notes are sent; the statistics columns are written later by
		/// UpdateStatistics.
		/// </summary>
		public int Create(BankRoll bankRoll) {
			string k = "{CALL cbpCreateBankRoll (?,?,?,?,?,?,?,?)}";
			try {
				IdControlServices idControlServices = new IdControlServices();
				// Id allocation has its own try, so its errors are labelled (ids) and no insert is
				// attempted when it fails.
				bankRoll.Id = idControlServices.GetNextId("BANKROLL");
			} catch (Exception err) {
				throw new Exception("BankRoll::Create(ids) -> " + 
				                    err.Message);
			}
			try {
				List<OleDbParameter> par = new List<OleDbParameter>();
				// The eight parameters are positional and must stay in the order of the
				// procedure's placeholders.
				par.Add(CreateParameter("bankroll_id", OleDbType.BigInt, bankRoll.Id));
				par.Add(CreateParameter("br_code", OleDbType.VarChar, bankRoll.Code));
				par.Add(CreateParameter("name", OleDbType.VarChar, bankRoll.Name));
				par.Add(CreateParameter("active_flag", OleDbType.VarChar, 
				                        GetBooleanFlag(bankRoll.ActiveFlag)));
				par.Add(CreateParameter("start_date", OleDbType.Date, bankRoll.StartDate));
				par.Add(CreateParameter("end_date", OleDbType.Date, bankRoll.EndDate));
                par.Add(CreateParameter("start_balance", OleDbType.Double, bankRoll.Start_Balance));
				par.Add(CreateParameter("notes", OleDbType.LongVarChar, bankRoll.Notes));
				ExecuteNonQuery(k, par);
			} catch (Exception err) {
				throw new Exception("BankRoll::Create(db) -> " + 
				                    err.Message);
			}
			return bankRoll.Id;
		}
		#endregion
		
		/// <summary>
		/// Copies the statistics currently stored on campaign campaignId onto bank roll bankRollId,
		/// so the campaign's own figures should be refreshed with CampaignServices.UpdateStatistics
		/// first for the copy to be current. If Read finds no campaign, the resulting null
		/// dereference is caught and rethrown with the UpdateStatistics prefix.
		/// </summary>
		public void UpdateStatistics(int bankRollId, int campaignId) {
			try {
				CampaignServices camSrv = new CampaignServices();
				Campaign campaign = camSrv.Read(campaignId);
				string k = ReplaceParameter("{CALL cbpUpdateBRStatistics (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)}", 
				                            "bankroll_id", bankRollId);
				List<OleDbParameter> par = new List<OleDbParameter>();
				par.Add(CreateParameter("total_deposit", OleDbType.Double, campaign.Total_Deposit));
				par.Add(CreateParameter("total_withdraw", OleDbType.Double, campaign.Total_Withdraw));
				par.Add(CreateParameter("total_expense", OleDbType.Double, campaign.Total_Expense));
				par.Add(CreateParameter("trans_count", OleDbType.BigInt, campaign.Trans_Count));
				par.Add(CreateParameter("total_winloss", OleDbType.Double, campaign.Total_WinLoss));
				par.Add(CreateParameter("total_cashin", OleDbType.Double, campaign.Total_CashIn));
				par.Add(CreateParameter("total_cashout", OleDbType.Double, campaign.Total_CashOut));
				par.Add(CreateParameter("total_commission", OleDbType.Double, campaign.Total_Commission));
				par.Add(CreateParameter("total_timesplayed", OleDbType.BigInt, campaign.Total_TimesPlayed));
				par.Add(CreateParameter("total_timesplayed_won", OleDbType.BigInt, 
				                        campaign.Total_TimesPlayedWon));
				par.Add(CreateParameter("total_minutesplayed", OleDbType.BigInt, 
				                        campaign.Total_MinutesPlayed));
				par.Add(CreateParameter("winloss_stddev", OleDbType.Double, campaign.WinLoss_StdDev));
				par.Add(CreateParameter("winloss_ave", OleDbType.Double, campaign.WinLoss_Ave));
				par.Add(CreateParameter("winloss_ratio", OleDbType.Double, campaign.WinLoss_Ratio));
				par.Add(CreateParameter("winloss_roi", OleDbType.Double, campaign.WinLoss_ROI));
				par.Add(CreateParameter("winloss_hourrate", OleDbType.Double, campaign.WinLoss_HourRate));
				par.Add(CreateParameter("winloss_hourstddev", OleDbType.Double, 
				                        campaign.WinLoss_HourStdDev));
				// The seventeen statistic parameters come first and bankroll_id last, matching the
				// eighteen placeholders in order.
				par.Add(CreateParameter("bankroll_id", OleDbType.BigInt, bankRollId));
				ExecuteNonQuery(k, par);
			} catch (Exception err) {
				throw new Exception("BankRoll::UpdateStatistics(db) -> " + 
				                    err.Message);
			}
		}
	}
}
