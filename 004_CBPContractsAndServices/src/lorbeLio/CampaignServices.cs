/*
 * Loads, creates and recomputes campaign rows through OLE DB stored procedure calls built with
 * helpers inherited from DataConnection. ReadAll and Read map result rows onto Campaign objects,
 * including the owning bank roll id on the nested BankRoll. UpdateStatistics is the only method
 * here that derives the aggregate columns. It scans the campaign's transaction rows, computes
 * totals and ratios through MitaVios, and writes them back while marking the campaign active.
 * BankRollService.UpdateStatistics later copies these stored figures onto the bank roll. Failures
 * are rethrown as new exceptions whose message is prefixed with the class and method name.
 */
namespace lorbeLio {
	using garreBex;
	using System;
	using System.Data.OleDb;
	using System.Collections;
	using System.Collections.Generic;
	using mitaVio;

	public class CampaignServices : DataConnection {
		public CampaignServices() {
		}
		#region Read

		/// <summary>
		/// Returns the integer from cbpCheckCampaignName for this id and name; the two positional
		/// parameters must keep this order.
		/// </summary>
		public int CheckUniqueName(int id, 
		                           string name) {
			int i = 0;
			string k = "{CALL cbpCheckCampaignName (?,?)}";
			try {
				List<OleDbParameter> par = new List<OleDbParameter>();
				par.Add(CreateParameter("campaign_id", OleDbType.BigInt, id));
				par.Add(CreateParameter("name", OleDbType.VarChar, name));
				i = ExecuteScalar(k, par);
			} catch (Exception err) {
				throw new Exception("Campaign::CheckUniqueName -> " +
				err.Message);
			}
			return i;
		}
		
		/// <summary>
		/// Always returns a Campaigns with a non-null Items list, which is empty when the procedure
		/// yields no rows. Each row becomes a new Campaign, mapped column by column the same way as
		/// in Read.
		/// </summary>
		public Campaigns ReadAll() {
			OleDbDataReader odr = null;
			Campaigns campaign = new Campaigns();
			campaign.Items = new List<Campaign>();
			string k = "{CALL cbpReadCampaigns}";
			try {
				odr = ExecuteReader(k);
				while (odr.Read()) {
					Campaign thisItem = new Campaign();
					thisItem.Id = ReadInt32ByName(odr, "campaign_id", 0);
					// Only the id of the nested BankRoll is filled in; its other fields are not
					// loaded here.
					thisItem.BankRoll.Id = ReadInt32ByName(odr, "bankroll_id", 0);
					thisItem.Code = ReadStringByName(odr, "cam_code", String.Empty);
					thisItem.Name = ReadStringByName(odr, "name", String.Empty);
					thisItem.ActiveFlag = GetBooleanFlag(ReadStringByName(
						odr, "active_flag", String.Empty));

					thisItem.StartDate = ReadDateTimeByName(
						odr, "start_date", DateTime.MinValue);
					thisItem.EndDate = ReadDateTimeByName(
						odr, "end_date", DateTime.MinValue);
					thisItem.Start_Balance = ReadDoubleByName(
						odr, "start_balance", 0);
					
					thisItem.Total_Deposit = ReadDoubleByName(
						odr, "total_deposit", 0);
					thisItem.Total_Withdraw = ReadDoubleByName(
						odr, "total_withdraw", 0);
					thisItem.Total_Expense = ReadDoubleByName(
						odr, "total_expense", 0);
					thisItem.Trans_Count = ReadInt32ByName(
						odr, "trans_count", 0);

					thisItem.Total_WinLoss = ReadDoubleByName(
						odr, "total_winloss", 0);
					thisItem.Total_CashIn = ReadDoubleByName(
						odr, "total_cashin", 0);
					thisItem.Total_CashOut = ReadDoubleByName(
						odr, "total_cashout", 0);
					thisItem.Total_Commission = ReadDoubleByName(
						odr, "total_commission", 0);
					thisItem.Total_TimesPlayed = ReadInt32ByName(
						odr, "total_timesplayed", 0);
					thisItem.Total_TimesPlayedWon = ReadInt32ByName(
						odr, "total_timesplayed_won", 0);
					thisItem.Total_MinutesPlayed = ReadInt32ByName(
						odr, "total_minutesplayed", 0);

					thisItem.WinLoss_StdDev = ReadDoubleByName(
						odr, "winloss_stddev", 0);
					thisItem.WinLoss_Ave = ReadDoubleByName(
						odr, "winloss_ave", 0);
					thisItem.WinLoss_Ratio = ReadDoubleByName(
						odr, "winloss_ratio", 0);
					thisItem.WinLoss_ROI = ReadDoubleByName(
						odr, "winloss_roi", 0);
					thisItem.WinLoss_HourRate = ReadDoubleByName(
						odr, "winloss_hourrate", 0);
					thisItem.WinLoss_HourStdDev = ReadDoubleByName(
						odr, "winloss_hourstddev", 0);
						
					thisItem.Notes = ReadStringByName(odr, 
						"notes", String.Empty);
					
					campaign.Items.Add(thisItem);
				}
				if (!odr.IsClosed) {
					odr.Close();
				}
			} catch (Exception err) {
				throw new Exception("Campaign::ReadAll -> " + err.Message);
			} finally {
				// Closes the reader on the failure path as well; on success it was already closed
				// above.
				if ((odr != null) && (!odr.IsClosed)) {
					odr.Close();
				}
			}
			return campaign;
		}

		/// <summary>
		/// Returns null when no row matches. ReplaceParameter runs outside the try block, so an
		/// exception it throws is not wrapped with the Campaign::Read prefix.
		/// </summary>
		public Campaign Read(int campaignId) {
			OleDbDataReader odr = null;
			Campaign campaign = null;
			string k = "{CALL cbpReadCampaign (?)}";
			k = ReplaceParameter(k, "campaign_id", campaignId);
			try {
				List<OleDbParameter> par = new List<OleDbParameter>();
				par.Add(CreateParameter("campaign_id", OleDbType.BigInt, campaignId));
				odr = ExecuteReader(k, par);
				if (odr.Read()) {
					campaign = new Campaign();
					campaign.Id = ReadInt32ByName(odr, "campaign_id", 0);
					campaign.BankRoll.Id = ReadInt32ByName(odr, "bankroll_id", 0);
					campaign.Code = ReadStringByName(odr, "cam_code", String.Empty);
					campaign.Name = ReadStringByName(odr, "name", String.Empty);
					campaign.ActiveFlag = GetBooleanFlag(ReadStringByName(
						odr, "active_flag", String.Empty));

					campaign.StartDate = ReadDateTimeByName(
						odr, "start_date", DateTime.MinValue);
					campaign.EndDate = ReadDateTimeByName(
						odr, "end_date", DateTime.MinValue);
					campaign.Start_Balance = ReadDoubleByName(
						odr, "start_balance", 0);
					
					campaign.Total_Deposit = ReadDoubleByName(
						odr, "total_deposit", 0);
					campaign.Total_Withdraw = ReadDoubleByName(
						odr, "total_withdraw", 0);
					campaign.Total_Expense = ReadDoubleByName(
						odr, "total_expense", 0);
					campaign.Trans_Count = ReadInt32ByName(
						odr, "trans_count", 0);

					campaign.Total_WinLoss = ReadDoubleByName(
						odr, "total_winloss", 0);
					campaign.Total_CashIn = ReadDoubleByName(
						odr, "total_cashin", 0);
					campaign.Total_CashOut = ReadDoubleByName(
						odr, "total_cashout", 0);
					campaign.Total_Commission = ReadDoubleByName(
						odr, "total_commission", 0);
					campaign.Total_TimesPlayed = ReadInt32ByName(
						odr, "total_timesplayed", 0);
					campaign.Total_TimesPlayedWon = ReadInt32ByName(
						odr, "total_timesplayed_won", 0);
					campaign.Total_MinutesPlayed = ReadInt32ByName(
						odr, "total_minutesplayed", 0);

					campaign.WinLoss_StdDev = ReadDoubleByName(
						odr, "winloss_stddev", 0);
					campaign.WinLoss_Ave = ReadDoubleByName(
						odr, "winloss_ave", 0);
					campaign.WinLoss_Ratio = ReadDoubleByName(
						odr, "winloss_ratio", 0);
					campaign.WinLoss_ROI = ReadDoubleByName(
						odr, "winloss_roi", 0);
					campaign.WinLoss_HourRate = ReadDoubleByName(
						odr, "winloss_hourrate", 0);
					campaign.WinLoss_HourStdDev = ReadDoubleByName(
						odr, "winloss_hourstddev", 0);
						
					campaign.Notes = ReadStringByName(odr, 
						"notes", String.Empty);
				}
				if (!odr.IsClosed) {
					odr.Close();
				}
			} catch (Exception err) {
				throw new Exception("Campaign::Read -> " + 
				                    err.Message);
			} finally {
				if ((odr != null) && (!odr.IsClosed)) {
					odr.Close();
				}
			}
			return campaign;
		}
		#endregion

		#region Save/Create/Delete

		/// <summary>
		/// Overwrites campaign.Id with an id allocated under the CAMPAIGNS key before inserting,
		/// and the object keeps that id even if the insert fails. Statistics columns are not sent;
		/// UpdateStatistics fills them later.
		/// </summary>
		public int Create(Campaign campaign) {
			string k = "{CALL cbpCreateCampaign (?,?,?,?,?,?,?,?,?)}";
			try {
				IdControlServices idControlServices = new IdControlServices();
				campaign.Id = idControlServices.GetNextId("CAMPAIGNS");
			} catch (Exception err) {
				throw new Exception("Campaign::Create(ids) -> " + 
				                    err.Message);
			}
			try {
				List<OleDbParameter> par = new List<OleDbParameter>();
				par.Add(CreateParameter("campaign_id", OleDbType.BigInt, campaign.Id));
				par.Add(CreateParameter("cam_code", OleDbType.VarChar, campaign.Code));
				par.Add(CreateParameter("name", OleDbType.VarChar, campaign.Name));
				par.Add(CreateParameter("active_flag", OleDbType.VarChar, 
				                        GetBooleanFlag(campaign.ActiveFlag)));
				par.Add(CreateParameter("start_date", OleDbType.Date, campaign.StartDate));
				par.Add(CreateParameter("end_date", OleDbType.Date, campaign.EndDate));
                par.Add(CreateParameter("start_balance", OleDbType.Double, campaign.Start_Balance));
				par.Add(CreateParameter("notes", OleDbType.LongVarChar, campaign.Notes));
				// bankroll_id is the ninth and last positional parameter, matching the procedure's
				// placeholder order.
				par.Add(CreateParameter("bankroll_id", OleDbType.BigInt, campaign.BankRoll.Id));
				ExecuteNonQuery(k, par);
			} catch (Exception err) {
				throw new Exception("Campaign::Create(db) -> " + 
				                    err.Message);
			}
			return campaign.Id;
		}
		#endregion

		/// <summary>
		/// Works in three phases: read and sum the campaign's transaction rows, derive averages and
		/// ratios, then write every figure back in one procedure call. With no transaction rows,
		/// the totals and counts are written as zero. The derived figures then depend on what
		/// MitaVios returns for zero counts, or stay zero if it throws.
		/// </summary>
		public void UpdateStatistics(int campaignId) {
			OleDbDataReader odr = null;
			// Parallel lists filled only for game rows: mathArr holds each game's win/loss and
			// mathMinArr its minutes at the same index, which the per-hour deviation relies on.
			ArrayList mathArr = new ArrayList();
			ArrayList mathMinArr = new ArrayList();

			double total_winloss = 0;
			double total_cashin = 0;
			double total_cashout = 0;
			double total_commission = 0;
			double total_deposit = 0;
			double total_withdraw = 0;
			double total_expense = 0;
			// Despite its name, total_timesplayed accumulates minutes played; the number of games
			// is counted in total_row_count.
			int total_timesplayed = 0;
			int trans_count = 0;
			int total_timesplayed_won = 0;
			int total_row_count = 0;
			double winloss_stddev = 0;
			double winloss_ave = 0;
			double winloss_ratio = 0;
			double winloss_roi = 0;
			double winloss_hourrate = 0;
			double winloss_hourstddev = 0;

			try {
				string k = "{CALL cbpReadCampaignStatistics (?)}";
				k = ReplaceParameter(k, "campaign_id", campaignId);
				List<OleDbParameter> par = new List<OleDbParameter>();
				par.Add(CreateParameter("campaign_id", OleDbType.BigInt, campaignId));
				odr = ExecuteReader(k, par);
				while (odr.Read()) {
					TransactionType tType = Transaction.GetTypeEnum(ReadStringByName(
						odr, "trans_type", String.Empty));
					// Every column is read for each row whatever its type, with 0 passed as the
					// fallback, and the type then decides which totals use the values.
					double thisValue = ReadDoubleByName(odr, "winloss", 0);
					double thisCashin = ReadDoubleByName(odr, "cashin", 0);
					double thisCashout = ReadDoubleByName(odr, "cashout", 0);
					double thisCommission = ReadDoubleByName(odr, "commission", 0);
					int thisMinute = ReadInt32ByName(odr, "minutes_played", 0);
					double thisDeposit = ReadDoubleByName(odr, "deposit", 0);
					double thisWithdraw = ReadDoubleByName(odr, "withdraw", 0);
					double thisExpense = ReadDoubleByName(odr, "expense", 0);

					// Game rows feed the play statistics; every other transaction type contributes
					// only deposit, expense and withdraw amounts. trans_count counts rows of both
					// kinds.
					if (tType == TransactionType.Game) {
						mathArr.Add(thisValue);
						mathMinArr.Add(thisMinute);
						// A result of exactly zero counts as a won game.
						if (thisValue >= 0) {
							total_timesplayed_won += 1;
						}
						total_commission += thisCommission;
						total_winloss += thisValue;
						total_cashin += thisCashin;
						total_cashout += thisCashout;
						total_timesplayed += thisMinute;
						total_row_count += 1;
					} else {
						total_deposit += thisDeposit;
						total_expense += thisExpense;
						total_withdraw += thisWithdraw;
					}
					// For example, a game of +50 over 30 minutes, a game of -20 over 60 minutes
					// and one deposit of 100 give total_winloss 30, total_row_count 2,
					// total_timesplayed 90 minutes, one win, total_deposit 100 and trans_count 3.
					trans_count += 1;
				}
				if (!odr.IsClosed) {
					odr.Close();
				}
				odr = null;
			} catch (Exception err) {
				throw new Exception("Campaign::UpdateStatistics(db) -> " + 
				                    err.Message);
			}

			// The average must come before the standard deviation, and the hour rate before the
			// hourly deviation, since each later call takes the earlier result. Continuing the
			// example, CalculateAverage receives 30 and 2, and CalculateWinLossHourRate receives
			// 30 and 90.
			try {
				winloss_ave = MitaVios.CalculateAverage(total_winloss, 
				                                            total_row_count);
				winloss_stddev = MitaVios.CalculateStdDev(mathArr, winloss_ave);
				winloss_ratio = MitaVios.CalculateWinLossRatio(
					total_row_count, total_timesplayed_won);
				winloss_hourrate = MitaVios.CalculateWinLossHourRate(
					total_winloss, total_timesplayed);
				winloss_hourstddev = MitaVios.CalculateStdDevHour(
					mathArr, mathMinArr, winloss_hourrate);
				winloss_roi = MitaVios.CalculateROI(total_cashin, 
				                                        total_cashout);
			} catch {
			}

			// Reached even when a calculation threw, since the block above swallows every
			// exception. Figures computed before the failure keep their values and the rest are
			// written as zero.
			try {
				string k = "{CALL cbpUpdateCampaignStatistics (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)}";
				k = ReplaceParameter(k, "campaign_id", campaignId);
				List<OleDbParameter> par = new List<OleDbParameter>();
				// The campaign is marked active on every statistics update.
				par.Add(CreateParameter("active_flag", OleDbType.VarChar, 
				                        GetBooleanFlag(true)));
				par.Add(CreateParameter("total_deposit", OleDbType.Double, 
				                        total_deposit));
				par.Add(CreateParameter("total_withdraw", OleDbType.Double, 
				                        total_withdraw));
				par.Add(CreateParameter("total_expense", OleDbType.Double, 
				                        total_expense));
				par.Add(CreateParameter("trans_count", OleDbType.BigInt, 
				                        trans_count));
				par.Add(CreateParameter("total_winloss", OleDbType.Double, 
				                        total_winloss));
				par.Add(CreateParameter("total_cashin", OleDbType.Double, 
				                        total_cashin));
				par.Add(CreateParameter("total_cashout", OleDbType.Double, 
				                        total_cashout));
				par.Add(CreateParameter("total_commission", OleDbType.Double, 
				                        total_commission));
				// Column names and variables cross here: total_timesplayed receives the game count
				// total_row_count, and total_minutesplayed below receives the summed minutes held
				// in total_timesplayed.
				par.Add(CreateParameter("total_timesplayed", OleDbType.BigInt, 
				                        total_row_count));
				par.Add(CreateParameter("total_timesplayed_won", OleDbType.BigInt, 
				                        total_timesplayed_won));
				par.Add(CreateParameter("total_minutesplayed", OleDbType.BigInt, 
				                        total_timesplayed));
				par.Add(CreateParameter("winloss_stddev", OleDbType.Double, 
				                        winloss_stddev));
				par.Add(CreateParameter("winloss_ave", OleDbType.Double, 
				                        winloss_ave));
				par.Add(CreateParameter("winloss_ratio", OleDbType.Double, 
				                        winloss_ratio));
				par.Add(CreateParameter("winloss_roi", OleDbType.Double, 
				                        winloss_roi));
				par.Add(CreateParameter("winloss_hourrate", OleDbType.Double, 
				                        winloss_hourrate));
				par.Add(CreateParameter("winloss_hourstddev", OleDbType.Double, 
				                        winloss_hourstddev));
				// campaign_id goes last, after active_flag and the seventeen statistics, filling
				// the nineteen placeholders in order.
				par.Add(CreateParameter("campaign_id", OleDbType.BigInt, campaignId));
				ExecuteNonQuery(k, par);
			} catch (Exception err) {
				throw new Exception("Campaign::UpdateStatistics(db) -> " + 
				                    err.Message);
			}
		}
	}
}
