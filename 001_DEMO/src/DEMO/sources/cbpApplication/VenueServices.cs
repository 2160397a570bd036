/*
 * Keeps running totals on venue records and forwards other venue operations to the data layer. The
 * transaction hooks reread the venue by Id, adjust cash in, cash out, win/loss and transaction
 * count by the transaction's amounts, and write the totals back. RebuildTotals instead hands the
 * venue to RequeryTotals. Both deletion and rebuild clamp a count at or below zero to zero and
 * mark the venue inactive. Name and code checks become booleans.
 */
using garreBex;
using lorbeLio;

namespace cbpApplication
{
	public class VenueServices
	{
		public VenueServices()
		{
		}

		//
		// Functional methods
		//
		public static void AddTransaction(Transaction transaction)
		{
			// A transaction with no venue, or with a venue Id of 0 or less, leaves totals
			// untouched.
			if (transaction.Venue == null)
			{
				return;
			}

			if (transaction.Venue.Id > 0)
			{
				lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

				// The amounts are added to the stored totals, not to the copy the transaction
				// carries. Example: a stored Total_CashIn of 500 and a CashIn of 200 give 700.
				Venue venue = venueServices.Read(transaction.Venue.Id);

				venue.ActiveFlag = true;
				venue.Total_CashIn += transaction.CashIn;
				venue.Total_CashOut += transaction.CashOut;
				venue.Total_WinLoss += transaction.WinLoss;
				venue.Total_Trans += 1;

				venueServices.UpdateTotals(venue);
			}
		}

		public static void UpdateTransaction(Transaction transaction)
		{
			if (transaction.Venue == null)
			{
				return;
			}


			if (transaction.Venue.Id > 0)
			{
				lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

				Venue venue = venueServices.Read(transaction.Venue.Id);

				venue.ActiveFlag = true;
				// This adds the amounts like AddTransaction does but leaves Total_Trans unchanged.
				venue.Total_CashIn += transaction.CashIn;
				venue.Total_CashOut += transaction.CashOut;
				venue.Total_WinLoss += transaction.WinLoss;

				venueServices.UpdateTotals(venue);
			}
		}

		public static void DeleteTransaction(Transaction transaction)
		{
			if (transaction.Venue == null)
			{
				return;
			}

			if (transaction.Venue.Id > 0)
			{
				lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

				Venue venue = venueServices.Read(transaction.Venue.Id);

				venue.ActiveFlag = true;
				// Reverses AddTransaction. Example: Total_Trans 1 drops to 0, so the block below
				// keeps it at 0 and sets ActiveFlag false; from 3 it drops to 2 and the venue
				// stays active.
				venue.Total_CashIn -= transaction.CashIn;
				venue.Total_CashOut -= transaction.CashOut;
				venue.Total_WinLoss -= transaction.WinLoss;
				venue.Total_Trans -= 1;

				// Only the count is clamped; the money totals may still go negative.
				if (venue.Total_Trans <= 0)
				{
					venue.Total_Trans = 0;
					venue.ActiveFlag = false;
				}

				venueServices.UpdateTotals(venue);
			}
		}

		public static void RebuildTotals(int venueId)
		{
			lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

			Venue venue = venueServices.Read(venueId);

			// No transaction amounts are applied here. The venue is passed to RequeryTotals and
			// then written back with UpdateTotals after the same clamp.
			venueServices.RequeryTotals(venue);

			if (venue.Total_Trans <= 0)
			{
				venue.Total_Trans = 0;
				venue.ActiveFlag = false;
			}
			venueServices.UpdateTotals(venue);
		}

		public static int GetCount()
		{
			lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

			return venueServices.GetCount();
		}

		public static bool CheckUniqueName(Venue venue)
		{
			bool result = false;


			lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

			// Returns true only when the data layer returns 0 for this Id and Name;
			// CheckUniqueCode below does the same with the code.
			if (venueServices.CheckUniqueName(venue.Id, venue.Name) == 0)
			{
				result = true;
			}

			return result;
		}
		public static bool CheckUniqueCode(Venue venue)
		{
			bool result = false;

			lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

			if (venueServices.CheckUniqueCode(venue.Id, venue.Code) == 0)
			{
				result = true;
			}

			return result;
		}

		public static int Create(Venue venue)
		{
			lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

			return venueServices.Create(venue);
		}

		public static Venues ReadAll()
		{
			lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

			return venueServices.ReadAll();
		}
		public static Venue Read(int venueId)
		{
			lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

			return venueServices.Read(venueId);
		}
		public static string ReadCode(int venueId)
		{
			lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

			return venueServices.ReadCode(venueId);
		}

		public static string ReadName(int venueId)
		{
			lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

			return venueServices.ReadName(venueId);
		}

		public static int Update(Venue venue)
		{
			lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

			return venueServices.Update(venue);
		}

		public static int Delete(Venue venue)
		{
			lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

			return venueServices.Delete(venue);
		}

        public static int UpdateActiveFlag(Venue venue)
        {
			int result = 0;

			// A null venue is skipped and 0 is returned, which TransactionServices.Create relies
			// on for transactions without a venue.
			if (venue != null)
			{
				lorbeLio.VenueServices venueServices = new lorbeLio.VenueServices();

				result = venueServices.UpdateActiveFlag(venue);
			}
			return result;
        }
	}
}
