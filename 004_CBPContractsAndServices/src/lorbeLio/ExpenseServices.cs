/*
 * Reads and writes expense rows in the tblExpense table through the DataConnection helpers. The
 * read methods get SQL text from the Queries class, splice ids or flags into it with
 * ReplaceParameter, and map each row's columns onto Expense objects. Null columns become defaults,
 * and the active flag is converted from "Y"/"N". Create takes a new id from IdControlServices
 * before inserting. The Update methods splice the id into the text and pass the other values as
 * OleDbParameters. Every method rethrows failures with its own bracketed tag in front of the inner
 * message, so a read error may look like "[Read] Error executing sql:Error executing sql:...".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using garreBex;
using ralbeMex;

namespace lorbeLio
{
    /// <summary>
    /// Keeps no state of its own. Each public method opens and closes its own connection through
    /// the inherited helpers.
    /// </summary>
    public class ExpenseServices : DataConnection
    {
        public ExpenseServices() { }

        /// <summary>
        /// Counts all rows in tblExpense with no filter.
        /// </summary>
        public int GetCount()
        {
            int count = 0;
            try
            {
                string sql = "Select count(*) from tblExpense";
                count = ExecuteScalar(sql);
            }
            catch (Exception ex)
            {
                throw new Exception("[GetCount] Error executing sql:" + ex.Message.ToString());
            }
            return count;
        }

        /// <summary>
        /// Returns how many rows other than the one with this id already use the name. A result of
        /// 0 means the name is free. Parameters are bound in the order they are added, so that
        /// order must follow the placeholders in the SQL.
        /// </summary>
        public int CheckUniqueName(int id, string name)
        {
            int exists = 0;
            string sql = "Select count(*) from tblExpense where expenseId<>@expenseId AND expenseName=@expenseName";
            try
            {
                List<OleDbParameter> p = new List<OleDbParameter>();

                // The int id is sent with the BigInt type, and the provider converts the value.
                p.Add(CreateParameter("expenseId", OleDbType.BigInt, id));
                p.Add(CreateParameter("expenseName", OleDbType.VarChar, name));

                exists = ExecuteScalar(sql, p);
            }
            catch (Exception ex)
            {
                throw new Exception("[CheckUniqueName] Error executing sql:" + ex.Message.ToString());
            }
            return exists;
        }
        //Check unique code/////////////////////////////
        public int CheckUniqueCode(int id, string code)
        {
            int exists = 0;
            string sql = "Select count(*) from tblExpense where expenseId<>@expenseId AND expenseCode=@expenseCode";
            try
            {
                List<OleDbParameter> p = new List<OleDbParameter>();

                p.Add(CreateParameter("expenseId", OleDbType.BigInt, id));
                p.Add(CreateParameter("expenseCode", OleDbType.VarChar, code));

                exists = ExecuteScalar(sql, p);
            }
            catch (Exception ex)
            {
                throw new Exception("[CheckUniqueCode] Error executing sql:" + ex.Message.ToString());
            }
            return exists;
        }
        //Get All with trans count a specified campaign
        public Expenses ReadAllWithTransCount(int campaignId)
        {
            // Fills only Id, Name and Total_Trans on each Expense. The other properties keep their
            // constructor defaults. Returns an empty list, never null, when no rows match.
            OleDbDataReader reader = null;
            Expenses expenses = new Expenses();
            expenses.Items = new List<Expense>();

            // campaignId goes into the SQL as an unquoted number through the int ReplaceParameter
            // overload. No OleDbParameter is used.
            string tempSql = ReplaceParameter(Queries.sqlExpense_ReadAll_With_TransCount, "campaignId", campaignId);

            try
            {
                reader = ExecuteReader(tempSql);

                while (reader.Read())
                {
                    Expense expense = new Expense();
                    expense.Id = ReadInt32ByName(reader, "expenseId", 0);
                    expense.Name = ReadStringByName(reader, "expenseName", string.Empty);
                    expense.Total_Trans = ReadInt32ByName(reader, "expenseTotal_Trans", 0);

                    expenses.Items.Add(expense);
                }

                // Closing the reader also closes its connection, because ExecuteReader opened it
                // with CommandBehavior.CloseConnection. The finally block repeats the check in
                // case the loop threw before this line.
                if (!reader.IsClosed) { reader.Close(); }

            }
            catch (Exception ex)
            {

                throw new Exception("[ReadExpense_ALL_With_TransCount] Error executing sql:" + ex.Message.ToString());
            }
            finally
            {
                if (reader != null)
                {
                    if (!reader.IsClosed) { reader.Close(); }
                }
            }
            return expenses;
        }
    ////Read
      public Expenses ReadAll()
      {
        // Maps every stored column. Null columns become string.Empty, 0, 0.00 or
        // DateTime.MinValue, and a null active flag reads as false.
        OleDbDataReader reader = null;

        Expenses expenses = new Expenses();
        expenses.Items = new List<Expense>();

        string tempSql = Queries.sqlExpense_ReadAll;
        
        try
        {
          reader = ExecuteReader(tempSql);

          while (reader.Read())
          {
            Expense expense = new Expense();
			      expense.Id = ReadInt32ByName(reader, "expenseId", 0);
          	expense.Code = ReadStringByName(reader, "expenseCode", string.Empty);
      			expense.Name = ReadStringByName(reader, "expenseName", string.Empty);
      			expense.ActiveFlag = GetBooleanFlag(ReadStringByName(reader, "expenseActiveFlag", string.Empty));
            expense.Total_Expense = ReadDoubleByName(reader, "expenseTotal_Expense", 0.00);
            expense.Total_Trans = ReadInt32ByName(reader, "expenseTotal_Trans", 0);
            expense.CreatedDate = ReadDateTimeByName(reader, "expenseCreatedDate", DateTime.MinValue);
            expense.Notes = ReadStringByName(reader, "expenseNotes", string.Empty);
            
            expenses.Items.Add(expense);
          }

          if (!reader.IsClosed) { reader.Close(); }

        }
        catch (Exception ex)
        {

          throw new Exception("[ReadAll] Error executing sql:" + ex.Message.ToString());
        }
        finally
        {
          if (reader != null)
          {
            if (!reader.IsClosed) { reader.Close(); }
          }
        }
        return expenses;
      }
    //Read ALL filtered by ActiveFlag
      public Expenses ReadAll(bool activeFlag)
      {
        // Converts true or false into "Y" or "N" and splices it into the query as a quoted literal
        // through the string ReplaceParameter overload.
        OleDbDataReader reader = null;
        
        Expenses expenses = new Expenses();
        expenses.Items = new List<Expense>();

        string flagText = GetBooleanFlag(activeFlag);
				string tempSql = ReplaceParameter(Queries.sqlExpense_ReadAll_By_Active, "expenseActiveFlag", flagText);
			
        try
				{
				  reader = ExecuteReader(tempSql);
				
				  while(reader.Read())
				  {
				    Expense expense = new Expense();
			      expense.Id = ReadInt32ByName(reader, "expenseId", 0);
          	expense.Code = ReadStringByName(reader, "expenseCode", string.Empty);
      			expense.Name = ReadStringByName(reader, "expenseName", string.Empty);
      			expense.ActiveFlag = GetBooleanFlag(ReadStringByName(reader, "expenseActiveFlag", string.Empty));
            expense.Total_Expense = ReadDoubleByName(reader, "expenseTotal_Expense", 0.00);
            expense.Total_Trans = ReadInt32ByName(reader, "expenseTotal_Trans", 0);
            expense.CreatedDate = ReadDateTimeByName(reader, "expenseCreatedDate", DateTime.MinValue);
            expense.Notes = ReadStringByName(reader, "expenseNotes", string.Empty);
            
				    expenses.Items.Add(expense);
				  }
				
				  if (!reader.IsClosed) { reader.Close(); }
				
				}
				catch(Exception ex)
				{
				
				  throw new Exception("[ReadAll] Error executing sql:" + ex.Message.ToString());
				}
				finally
				{
				  if (reader != null)
					{
				    if (!reader.IsClosed) { reader.Close(); }
				  }
				}
			 return expenses;
      }


      /// <summary>
      /// Uses the same query as Read but fills only Id, ActiveFlag, Total_Expense and Total_Trans.
      /// Returns null when no row matches.
      /// </summary>
      public Expense ReadTotals(int expenseId)
      {
        OleDbDataReader reader = null;

        Expense expense = null;

        string tempSql = ReplaceParameter
          (Queries.sqlExpense_ReadAll_ByExpenseId , "expenseId", expenseId); 
        try
        {
          reader = ExecuteReader(tempSql);

          // Only the first row is read. Any further rows are dropped when the reader closes.
          if (reader.Read())
          {
            expense = new Expense();

            expense.Id = ReadInt32ByName(reader, "expenseId", 0);
            expense.ActiveFlag = GetBooleanFlag(ReadStringByName(reader, "expenseActiveFlag", string.Empty));
            expense.Total_Expense = ReadDoubleByName(reader, "expenseTotal_Expense", 0.00);
            expense.Total_Trans = ReadInt32ByName(reader, "expenseTotal_Trans", 0);

            
          }

          if (!reader.IsClosed) { reader.Close(); }

        }
        catch (Exception ex)
        {

          throw new Exception("[ReadTotals] Error executing sql:" + ex.Message.ToString());
        }
        finally
        {
          if (reader != null)
          {
            if (!reader.IsClosed) { reader.Close(); }
          }
        }

        return expense;
      }
      /// <summary>
      /// Returns a fully mapped Expense, or null when no row has this id. Callers must check for
      /// null.
      /// </summary>
      public Expense Read(int expenseId)
      {
        OleDbDataReader reader = null;

        Expense expense = null;

        string tempSql = ReplaceParameter
          (Queries.sqlExpense_ReadAll_ByExpenseId, "expenseId", expenseId); 
        try
        {
          reader = ExecuteReader(tempSql);

          if (reader.Read())
          {
            expense = new Expense();

            expense.Id = ReadInt32ByName(reader, "expenseId", 0);
            expense.Code = ReadStringByName(reader, "expenseCode", string.Empty);
            expense.Name = ReadStringByName(reader, "expenseName", string.Empty);
            expense.ActiveFlag = GetBooleanFlag(ReadStringByName(reader, "expenseActiveFlag", string.Empty));
            expense.Total_Expense = ReadDoubleByName(reader, "expenseTotal_Expense", 0.00);
            expense.Total_Trans = ReadInt32ByName(reader, "expenseTotal_Trans", 0);
            expense.CreatedDate = ReadDateTimeByName(reader, "expenseCreatedDate", DateTime.MinValue);
            expense.Notes = ReadStringByName(reader, "expenseNotes", string.Empty);
          }

          if (!reader.IsClosed) { reader.Close(); }

        }
        catch (Exception ex)
        {

          throw new Exception("[Read] Error executing sql:" + ex.Message.ToString());
        }
        finally
        {
          if (reader != null)
          {
            if (!reader.IsClosed) { reader.Close(); }
          }
        }

        return expense;
      }
    //Create and Delete
      public int Create(Expense expense)
      {
        // Changes the passed object: it sets Id and CreatedDate before the insert, and the
        // returned id is the same value now stored in expense.Id.
        string tempSql = Queries.sqlExpense_Create;

        try
        {
          IdControlServices Ids = new IdControlServices();
          // Obtains the id as a separate step before the insert, with its own error message, so a
          // failure here is reported apart from SQL errors.
          expense.Id = Ids.GetNextId("Expense");
        }
        catch (Exception ex)
        {
          throw new Exception("[Create] Error executing Ids.GetNextId('Expense')" + ex.Message.ToString());
        }

        try
        {
          // CreatedDate is taken from the local clock, not from the database.
          expense.CreatedDate = DateTime.Now;

          List<OleDbParameter> p = new List<OleDbParameter>();

          // The eight parameters are bound by position, so this Add order must match the column or
          // placeholder order in sqlExpense_Create.
          p.Add(CreateParameter("expenseId", OleDbType.BigInt, expense.Id));
          p.Add(CreateParameter("expenseCode", OleDbType.VarChar, expense.Code));
          p.Add(CreateParameter("expenseName", OleDbType.VarChar, expense.Name));
          p.Add(CreateParameter("expenseActiveFlag", OleDbType.VarChar, GetBooleanFlag(expense.ActiveFlag)));
          p.Add(CreateParameter("expenseTotal_Expense", OleDbType.Double, expense.Total_Expense));
          p.Add(CreateParameter("expenseTotal_Trans", OleDbType.BigInt, expense.Total_Trans));
          p.Add(CreateParameter("expenseCreatedDate", OleDbType.Date, expense.CreatedDate));
          p.Add(CreateParameter("expenseNotes", OleDbType.LongVarChar, expense.Notes));
          
          ExecuteNonQuery(tempSql, p);

        }
        catch (Exception ex)
        {
          throw new Exception("[Create] Error executing sql:" + ex.Message.ToString());

        }
        return expense.Id;


      }

      /// <summary>
      /// The id is spliced into the text as an unquoted number. Only code, name and notes are sent
      /// as parameters; the active flag and totals are written by UpdateTotals. Returns the number
      /// of affected rows, so 0 means no row had this id.
      /// </summary>
      public int Update(Expense expense)
      {
        int rows = 0;
        string tempSql = ReplaceParameter(Queries.sqlExpense_Update, "expenseId", expense.Id);
        try
        {
          List<OleDbParameter> p = new List<OleDbParameter>();

          p.Add(CreateParameter("expenseCode", OleDbType.VarChar, expense.Code));
          p.Add(CreateParameter("expenseName", OleDbType.VarChar, expense.Name));
          p.Add(CreateParameter("expenseNotes", OleDbType.LongVarChar, expense.Notes));

          rows = ExecuteNonQuery(tempSql, p);
        }
        catch (Exception ex)
        {

          throw new Exception("[Update] Error executing sql:" + ex.Message.ToString());

        }
        return rows;
      }

      /// <summary>
      /// Writes the active flag as "Y"/"N" together with both totals, in the positional order the
      /// query expects.
      /// </summary>
      public int UpdateTotals(Expense expense)
      {
					int rows = 0;
					string tempSql = ReplaceParameter(Queries.sqlExpense_UpdateTotals, "expenseId", expense.Id);
					try
					{
					  List<OleDbParameter> p = new List<OleDbParameter>();

			      p.Add(CreateParameter("expenseActiveFlag", OleDbType.VarChar, GetBooleanFlag(expense.ActiveFlag)));
			      p.Add(CreateParameter("expenseTotal_Expense", OleDbType.Double, expense.Total_Expense));
			      p.Add(CreateParameter("expenseTotal_Trans", OleDbType.BigInt, expense.Total_Trans));
					
					  rows = ExecuteNonQuery(tempSql, p);
					}
					catch (Exception ex)
					{

					  throw new Exception("[UpdateTotals] Error executing sql:" + ex.Message.ToString());

					}
					return rows;
      }

      /// <summary>
      /// Splices the id into sqlExpense_Delete and returns the number of affected rows. A missing
      /// id gives 0, not an exception.
      /// </summary>
      public int Delete(Expense expense)
      {
        int rows = 0;
        string tempSql = 
        ReplaceParameter(Queries.sqlExpense_Delete, "expenseId", expense.Id);
        try
        {
          rows = ExecuteNonQuery(tempSql);
        }
        catch (Exception ex)
        {

          throw new Exception("[Delete] Error executing sql:" + ex.Message.ToString());
        }
        return rows;
      }

  }
}
