/*
 * Holds the SQL for the expense table tblExpense as constants: reads, a read with per-expense
 * transaction counts, and create, update and delete. The ? marks bind by position in the order of
 * the listed columns, while &name tokens stay in the text for the caller to replace.
 */
using System;

namespace lorbeLio
{
    /// <summary>
    /// The SQL of ExpenseServices (table tblExpense).
    /// </summary>
    public class Queries
    {
        public const string sqlExpense_ReadAll = "SELECT * FROM tblExpense ORDER BY expenseName";
        public const string sqlExpense_ReadAll_By_Active = "SELECT * FROM tblExpense WHERE expenseActiveFlag='&expenseActiveFlag ORDER BY expenseName";
        public const string sqlExpense_ReadAll_ByExpenseId = "SELECT * FROM tblExpense WHERE expenseId=&expenseId";
        /// <summary>
        /// The correlated subquery counts each expense's TransactionTable rows within one campaign,
        /// so an expense with none still appears, with expenseTotal_Trans 0.
        /// </summary>
        public const string sqlExpense_ReadAll_With_TransCount = "SELECT E.expenseId, E.expenseName, (SELECT COUNT(*) FROM TransactionTable AS T WHERE T.ExpenseId=E.expenseId AND T.CampaignId=&campaignId) AS expenseTotal_Trans FROM tblExpense AS E ORDER BY E.expenseName";
        public const string sqlExpense_Create = "INSERT INTO tblExpense (expenseId, expenseCode, expenseName, expenseActiveFlag, expenseTotal_Expense, expenseTotal_Trans, expenseCreatedDate, expenseNotes) VALUES (?, ?, ?, ?, ?, ?, ?, ?)";
        public const string sqlExpense_Update = "UPDATE tblExpense SET expenseCode=?, expenseName=?, expenseNotes=? WHERE expenseId=&expenseId";
        public const string sqlExpense_UpdateTotals = "UPDATE tblExpense SET expenseActiveFlag=?, expenseTotal_Expense=?, expenseTotal_Trans=? WHERE expenseId=&expenseId";
        public const string sqlExpense_Delete = "DELETE FROM tblExpense WHERE expenseId=&expenseId";
    }
}
