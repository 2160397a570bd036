/*
 * Keeps named option values in OptionTable, one row per OptionName, and maps them to Option
 * objects. ReadAll loads every row into an Options list. Update, Create and Delete each match rows
 * by name and return the number of rows affected, and GetCount reports how many rows carry a name.
 * Update returns 0 for a name with no row, so GetCount's result shows whether Create or Update
 * applies.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using garreBex;

namespace lorbeLio
{
    public class OptionServices : DataConnection
    {
        public OptionServices()
        {
        }
        /// <summary>
        /// There is no ORDER BY, so the list follows whatever order the database returns. An empty
        /// table gives an empty Items list.
        /// </summary>
        public Options ReadAll()
        {
            OleDbDataReader dr = null;
            Options options = new Options();
            options.Items = new List<Option>();
            string cmdText = "SELECT * FROM OptionTable";
            try
            {
                dr = this.ExecuteReader(cmdText);
                while (dr.Read())
                {
                    // String.Empty is the default passed for both the name and the value.
                    string name = this.ReadStringByName(dr, "OptionName", String.Empty);
                    string value = this.ReadStringByName(dr, "OptionValue", String.Empty);
                    Option option = new Option(name, value);
                    options.Items.Add(option);
                }
                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("OptionServices.ReadAll() - " + ex.Message));
            }
            finally
            {
                if ((dr != null) && (!dr.IsClosed))
                {
                    dr.Close();
                }
            }
            return options;
        }
        public int Update(Option option)
        {
            int rows = 0;
            string cmdText = @"UPDATE OptionTable Set OptionValue=@optionValue WHERE OptionName=@optionName";
            try
            {
                List<OleDbParameter> paramList = new List<OleDbParameter>();
                // Value comes before name because the placeholders appear in that order and the
                // OleDb provider binds by position. Swapping the two lines would match on the
                // value and write the name.
                paramList.Add(this.CreateParameter("@optionValue", System.Data.OleDb.OleDbType.VarChar, option.OptionValue));
                paramList.Add(this.CreateParameter("@optionName", System.Data.OleDb.OleDbType.VarChar, option.OptionName));
                rows = this.ExecuteNonQuery(cmdText, paramList);
            }
            catch (Exception ex)
            {
                throw (new Exception("OptionServices.Update() - " + ex.Message));
            }
            return rows;
        }
        /// <summary>
        /// Returns the number of rows inserted. Here the parameter order is name then value,
        /// matching the column list.
        /// </summary>
        public int Create(Option option)
        {
            int rows = 0;
            string cmdText = "INSERT INTO OptionTable (OptionName, OptionValue) VALUES (@optionName, @optionValue)";
            try
            {
                List<OleDbParameter> paramList = new List<OleDbParameter>();
                paramList.Add(this.CreateParameter("@optionName", System.Data.OleDb.OleDbType.VarChar, option.OptionName));
                paramList.Add(this.CreateParameter("@optionValue", System.Data.OleDb.OleDbType.VarChar, option.OptionValue));
                rows = this.ExecuteNonQuery(cmdText, paramList);
            }
            catch (Exception ex)
            {
                throw (new Exception("OptionServices.Create() - " + ex.Message));
            }
            return rows;
        }
        /// <summary>
        /// Returns the number of rows whose OptionName equals option.OptionName; 0 means the option
        /// is not stored yet.
        /// </summary>
        public int GetCount(Option option)
        {
            int count = 0;
            string cmdText = "SELECT COUNT(*) As count FROM OptionTable WHERE OptionName=@optionName";
            try
            {
                List<OleDbParameter> paramList = new List<OleDbParameter>();
                paramList.Add(this.CreateParameter("@optionName", System.Data.OleDb.OleDbType.VarChar, option.OptionName));
                count = this.ExecuteScalar(cmdText, paramList);
            }
            catch (Exception ex)
            {
                throw (new Exception("OptionServices.GetCount() - " + ex.Message));
            }
            return count;
        }
        /// <summary>
        /// Removes every row with that name and returns how many were deleted, 0 if none existed.
        /// </summary>
        public int Delete(Option option)
        {
            int rows = 0;
            string cmdText = "DELETE FROM OptionTable WHERE OptionName=@optionName";
            try
            {
                List<OleDbParameter> paramList = new List<OleDbParameter>();
                paramList.Add(this.CreateParameter("@optionName", System.Data.OleDb.OleDbType.VarChar, option.OptionName));
                rows = this.ExecuteNonQuery(cmdText, paramList);
            }
            catch (Exception ex)
            {
                throw (new Exception("OptionServices.Delete() - " + ex.Message));
            }
            return rows;
        }
    }
}
