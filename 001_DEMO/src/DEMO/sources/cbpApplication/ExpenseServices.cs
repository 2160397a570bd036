using garreBex;

namespace cbpApplication
{
	/// <summary>
	/// 
	/// </summary>
	public class ExpenseServices
	{
		#region "constructor"

		public ExpenseServices()
		{
		}	//	constructor

		#endregion

		#region "methods - with rules"

		public static int GetCount()
		{
			//
			// this is the return value
			//
			lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();
			return expenseService.GetCount();
		}	//	method

		public static void AddTransaction(Transaction transaction)
		{
			// A transaction without an expense, or with a non-positive expense id, leaves the
			// totals untouched.
			if (transaction.Expense == null) { return; }
			
			if (transaction.Expense.Id > 0)
			{
				lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();

				//
				// read the current totals of the expense
				//
				Expense expense = expenseService.ReadTotals(transaction.Expense.Id);
				// Any added transaction reactivates the expense.
				expense.ActiveFlag = true;
				expense.Total_Expense += transaction.ExpenseAmount;
				expense.Total_Trans++;

				expenseService.UpdateTotals(expense);
			}
		}	//	method

		public static void UpdateTransaction(Transaction transaction)
		{
			// Adds the transaction's ExpenseAmount to the total as given and leaves Total_Trans
			// unchanged.
			if (transaction.Expense == null || transaction.Expense.Id <= 0) { return; }
			
			lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();

			//
			// read the current totals of the expense
			//
			Expense expense = expenseService.ReadTotals(transaction.Expense.Id);
			expense.ActiveFlag = true;
			expense.Total_Expense += transaction.ExpenseAmount;
			
			expenseService.UpdateTotals(expense);
		}	//	method

		public static void DeleteTransaction(Transaction transaction)
		{
			if (transaction.Expense == null) { return; }

			if (transaction.Expense.Id > 0)
			{
				lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();

				//
				// read the current totals of the expense
				//
				Expense expense = expenseService.ReadTotals(transaction.Expense.Id);
				expense.ActiveFlag = true;
				// Reverses AddTransaction. With total 50, count 2 and amount 20, the result is
				// total 30 and count 1.
				expense.Total_Expense -= transaction.ExpenseAmount;
				expense.Total_Trans--;
				// Only the count is clamped. At zero or below it resets to 0 and the expense is
				// marked inactive, while Total_Expense may still go negative.
				if (expense.Total_Trans <= 0)
				{
					expense.Total_Trans = 0;
					expense.ActiveFlag = false;
				}

				expenseService.UpdateTotals(expense);
			}
		}	//	method

		public static bool CheckUniqueName(Expense expense)
		{
			bool retFlag = false;

			lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();
			
			if (expenseService.CheckUniqueName(expense.Id, expense.Name) == 0)
			{
				retFlag = true;
			}

			return retFlag;
		}	//	method

		public static bool CheckUniqueCode(Expense expense)
		{
			bool retFlag = false;

			lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();
			
			// True only when the data layer reports zero for this id and code.
			if (expenseService.CheckUniqueCode(expense.Id, expense.Code) == 0)
			{
				retFlag = true;
			}

			return retFlag;
		}	//	method

		public static int Update(Expense expense)
		{
			lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();
			return expenseService.Update(expense);
		}	//	method

		public static int UpdateTotals(Expense expense)
		{
			lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();
			return expenseService.UpdateTotals(expense);
		}	//	method

		public static int Delete(Expense expense)
		{
			//
			// this is the return value
			//
			lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();
			return expenseService.Delete(expense);
		}	//	method
		
		public static int Create(Expense expense)
		{
			//
			// this is the return value
			//
			lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();
			return expenseService.Create(expense);
		}	//	method

		public static Expenses ReadAll()
		{
			//
			// NOTE: Return this way so we can add sorting if needed
			//
			lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();
			return expenseService.ReadAll();
		}	//	method

		public static Expenses ReadAll(bool activeFlag)
		{
			//
			// NOTE: Return this way so we can add sorting if needed
			//
			lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();
			return expenseService.ReadAll(activeFlag);
		}	//	method

		public static Expenses ReadAllWithTransCount(int campaignId)
		{
			//
			// NOTE: Return this way so we can add sorting if needed
			//
			lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();
			return expenseService.ReadAllWithTransCount(campaignId);
		}	//	method

		public static Expense Read(int expenseId)
		{
			//
			// NOTE: return from the environment
			//
			lorbeLio.ExpenseServices expenseService = new lorbeLio.ExpenseServices();
			return expenseService.Read(expenseId);
		}	//	method
 
		#endregion
	}	//	class
}
