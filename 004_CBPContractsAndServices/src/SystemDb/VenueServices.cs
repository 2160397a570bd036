/*
 * Reads and writes venue rows through the helpers inherited from DataConnection, turning each row
 * into a garreBex.Venue and each garreBex.Venue back into SQL parameters. The read methods take an
 * SQL template from Database, put the venue id into it with ReplaceParameter where needed, and
 * open a reader. They copy named columns through typed Read...ByName helpers and close the reader
 * on both the normal path and the failure path. The write methods build OleDbParameter lists in a
 * fixed order and pass them to ExecuteNonQuery or ExecuteScalar. Create first gets a new id from
 * IdControlServices and then inserts the row. A failure inside a try block is rethrown as a plain
 * Exception whose message is a ServicesMessage prefix followed by the inner message.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using MyLibrary.cBase;
using MyLibrary.cControl.Strategy;
using MyLibrary.cControl.Services;

namespace lorbeLio
{
    /*****************************************************************************************/
    /***   CLASS VenueServices                                                             ***/
    /*****************************************************************************************/
    public class VenueServices : DataConnection
    {
        /// <summary>
        /// The class declares no fields, so an instance needs no setup here; all work goes through
        /// the inherited DataConnection helpers.
        /// </summary>
        public VenueServices()
        {
        }

        // Get
        public string ReadName(int venueId)
        {
            // The reader starts as null so the finally block can tell whether ExecuteReader ever
            // returned one.
            OleDbDataReader dr = null;
            string rtnValue = string.Empty;
            // The SQL is built before the try block, so an exception from ReplaceParameter reaches
            // the caller without the ServicesMessage prefix.
            string sql = ReplaceParameter(Database.VENUE_SQL_READ_NAME, Field.VENUE_ID, venueId);

            try
            {
                dr = ExecuteReader(sql);

                // Only the first row is used. If no row matches, the method returns the empty
                // string, not null.
                if (dr.Read())
                {
                    rtnValue = ReadStringByName(dr, Field.VENUE_NAME, string.Empty);
                }

                // This closes the reader on the normal path. The finally block closes it again
                // only if an exception skipped this step after the reader was opened.
                if (!(dr.IsClosed))
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                // The original exception is not attached as an inner exception. Only its Message
                // text survives, placed after the prefix.
                throw new Exception(ServicesMessage.VENUE_READ_BY_ID_FAIL + ex.Message);
            }
            finally
            {
                // The null check covers the case where ExecuteReader itself threw before dr was
                // assigned.
                if ((dr != null) && (!(dr.IsClosed)))
                {
                    dr.Close();
                }
            }

            return rtnValue;
        }

        public int GetCount()
        {
            int rtnValue = 0;

            try
            {
                // Returns the scalar result of the count query unchanged. Failures are wrapped
                // with the count message.
                rtnValue = ExecuteScalar(Database.VENUE_SQL_COUNT_ALL);
            }
            catch (Exception ex)
            {
                throw new Exception(ServicesMessage.VENUE_COUNT_FAIL + ex.Message);
            }

            return rtnValue;
        }

        public int CheckUniqueName(int id, string name)
        {
            int rtnValue = 0;
            string sql = Database.VENUE_SQL_COUNT_CEHCK_UNIQUE_NAME;

            try
            {
                // With OLE DB, parameters bind by position, so the order of Add calls must match
                // the placeholders in the SQL template. Here the id comes first and the name
                // second.
                List<OleDbParameter> para = new List<OleDbParameter>();

                para.Add(CreateParameter(Field.VENUE_ID, OleDbType.BigInt, id));
                para.Add(CreateParameter(Field.VENUE_NAME, OleDbType.VarChar, name));

                // The raw count from the query is returned. Nothing here turns it into a yes/no
                // answer, so callers decide what counts as unique.
                rtnValue = ExecuteScalar(sql, para);
            }
            catch (Exception ex)
            {
                throw new Exception(ServicesMessage.VENUE_CHECK_UNIQUE_NAME_FAIL + ex.Message);
            }

            return rtnValue;
        }

        public int CheckUniqueCode(int id, string code)
        {
            int rtnValue = 0;
            string sql = Database.VENUE_SQL_COUNT_CEHCK_UNIQUE_CODE;

            try
            {
                List<OleDbParameter> para = new List<OleDbParameter>();

                para.Add(CreateParameter(Field.VENUE_ID, OleDbType.BigInt, id));
                para.Add(CreateParameter(Field.VENUE_NAME, OleDbType.VarChar, code));

                // Returns the scalar count as is. This method works like CheckUniqueName but uses
                // its own SQL template and failure message.
                rtnValue = ExecuteScalar(sql, para);
            }
            catch (Exception ex)
            {
                throw new Exception(ServicesMessage.VENUE_CHECK_UNIQUE_CODE_FAIL + ex.Message);
            }

            return rtnValue;
        }

        public String ReadCode(int venueId)
        {
            OleDbDataReader dr = null;
            string rtnValue = string.Empty;
            string sql = ReplaceParameter(Database.VENUE_SQL_READ_CODE, Field.VENUE_ID, venueId);

            try
            {
                dr = ExecuteReader(sql);

                // If no row matches, the result stays as the empty string.
                if (dr.Read())
                {
                    rtnValue = ReadStringByName(dr, Field.VENUE_CODE, string.Empty);
                }

                if (!(dr.IsClosed))
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ServicesMessage.VENUE_READ_CODE_FAIL + ex.Message);
            }
            finally
            {
                if ((dr != null) && (!(dr.IsClosed)))
                {
                    dr.Close();
                }
            }

            return rtnValue;
        }

        public garreBex.Venues ReadAll()
        {
            OleDbDataReader dr = null;
            // Items is created before the query runs, so the caller always gets a non-null list,
            // which is empty when the table has no rows.
            garreBex.Venues venues = new garreBex.Venues();
            venues.Items = new List<garreBex.Venue>();
            string sql = Database.VENUE_SQL_READ_ALL;

            try
            {
                dr = ExecuteReader(sql);

                // Each row read becomes a new Venue added in the order the reader returns rows.
                // Nothing is removed or merged.
                while (dr.Read())
                {
                    //create and add venue
                    garreBex.Venue v = new garreBex.Venue();

                    v.Id = ReadInt32ByName(dr, Field.VENUE_ID, 0);
                    v.Code = ReadStringByName(dr, Field.VENUE_CODE, string.Empty);
                    v.Name = ReadStringByName(dr, Field.VENUE_NAME, string.Empty);
                    // The active flag is stored as a string and turned into a bool by
                    // GetBooleanFlag. Create and the update methods use the bool-to-string form
                    // when writing.
                    v.ActiveFlag = GetBooleanFlag(ReadStringByName(dr, Field.VENUE_ACTIVE_FLAG, string.Empty));
                    // Each helper gets a fallback value: 0, the empty string or DateTime.MinValue,
                    // depending on the field type.
                    v.CreatedDate = ReadDateTimeByName(dr, Field.VENUE_CREATED_DATE, DateTime.MinValue);
                    v.Total_CashIn = ReadDoubleByName(dr, Field.VENUE_TOTAL_CASH_IN, 0);
                    v.Total_CashOut = ReadDoubleByName(dr, Field.VENUE_TOTAL_CASH_OUT, 0);
                    v.Total_WinLoss = ReadDoubleByName(dr, Field.VENUE_TOTAL_WINLOSS, 0);
                    v.Total_Trans = ReadInt32ByName(dr, Field.VENUE_TOTAL_TRANS, 0);
                    v.Notes = ReadStringByName(dr, Field.VENUE_NOTES, string.Empty);

                    venues.Items.Add(v);
                }

                if (!(dr.IsClosed))
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ServicesMessage.VENUE_READ_ALL_FAIL + ex.Message);
            }
            finally
            {
                if ((dr != null) && (!(dr.IsClosed)))
                {
                    dr.Close();
                }
            }

            return venues;
        }

        public garreBex.Venue Read(int venueId)
        {
            OleDbDataReader dr = null;
            // The venue stays null when no row matches, so callers must check for null before
            // using the result.
            garreBex.Venue venue = null;
           string sql = ReplaceParameter(Database.VENUE_SQL_READ_BY_ID, Field.VENUE_ID, venueId);

            try
            {
                dr = ExecuteReader(sql);

                // Only the first row is mapped. The mapping is the same as in ReadAll.
                if (dr.Read())
                {
                    //create venue
                    venue = new garreBex.Venue();

                    venue.Id = ReadInt32ByName(dr, Field.VENUE_ID, 0);
                    venue.Code = ReadStringByName(dr, Field.VENUE_CODE, string.Empty);
                    venue.Name = ReadStringByName(dr, Field.VENUE_NAME, string.Empty);
                    venue.ActiveFlag = GetBooleanFlag(ReadStringByName(dr, Field.VENUE_ACTIVE_FLAG, string.Empty));
                    venue.CreatedDate = ReadDateTimeByName(dr, Field.VENUE_CREATED_DATE, DateTime.MinValue);
                    venue.Total_CashIn = ReadDoubleByName(dr, Field.VENUE_TOTAL_CASH_IN, 0);
                    venue.Total_CashOut = ReadDoubleByName(dr, Field.VENUE_TOTAL_CASH_OUT, 0);
                    venue.Total_WinLoss = ReadDoubleByName(dr, Field.VENUE_TOTAL_WINLOSS, 0);
                    venue.Total_Trans = ReadInt32ByName(dr, Field.VENUE_TOTAL_TRANS, 0);
                    venue.Notes = ReadStringByName(dr, Field.VENUE_NOTES, string.Empty);
                }

                if (!(dr.IsClosed))
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ServicesMessage.VENUE_READ_ALL_FAIL + ex.Message);
            }
            finally
            {
                if ((dr != null) && (!(dr.IsClosed)))
                {
                    dr.Close();
                }
            }

            return venue;
        }

        // Create
        public int Create(garreBex.Venue venue)
        {
            string sql = Database.VENUE_SQL_INSERT;

            try
            {
                //set venue id
                IdControlServices ids = new IdControlServices();
                // The new id is written onto the caller's object before the insert. If the insert
                // then fails, the object still holds that id. Keeping this step in a separate try
                // block gives id failures their own message.
                venue.Id = ids.GetNextId(MyLibrary.cControl.Values.VENUE_ID_CODE);
            }
            catch (Exception ex)
            {
                throw new Exception(ServicesMessage.VENUE_CREATE_GET_ID_FAIL + ex.Message);
            }

            try
            {
                List<OleDbParameter> para = new List<OleDbParameter>();

                // Ten parameters are bound in this fixed order. Because OLE DB matches them by
                // position, adding or moving a column means changing both this list and the insert
                // template.
                para.Add(CreateParameter(Field.VENUE_ID, OleDbType.BigInt, venue.Id));
                para.Add(CreateParameter(Field.VENUE_CODE, OleDbType.VarChar, venue.Code));
                para.Add(CreateParameter(Field.VENUE_NAME, OleDbType.VarChar, venue.Name));
                para.Add(CreateParameter(Field.VENUE_ACTIVE_FLAG, OleDbType.VarChar, GetBooleanFlag(venue.ActiveFlag)));
                para.Add(CreateParameter(Field.VENUE_CREATED_DATE, OleDbType.Date, venue.CreatedDate));
                para.Add(CreateParameter(Field.VENUE_TOTAL_CASH_IN, OleDbType.Double, venue.Total_CashIn));
                para.Add(CreateParameter(Field.VENUE_TOTAL_CASH_OUT, OleDbType.Double, venue.Total_CashOut));
                para.Add(CreateParameter(Field.VENUE_TOTAL_WINLOSS, OleDbType.Double, venue.Total_WinLoss));
                para.Add(CreateParameter(Field.VENUE_TOTAL_TRANS, OleDbType.BigInt, venue.Total_Trans));
                para.Add(CreateParameter(Field.VENUE_NOTES, OleDbType.LongVarChar, venue.Notes));

                ExecuteNonQuery(sql, para);
            }
            catch (Exception ex)
            {
                throw new Exception (ServicesMessage.VENUE_CREATE_FAIL + ex.Message);
            }

            // Returns the id assigned above, not a value read back from the database.
            return venue.Id;
        }

        // Update
        public int Update(garreBex.Venue venue)
        {
            int rtnValue = 0;
            // Update binds only code, name and notes. The active flag and the totals are written
            // by UpdateTotals and UpdateActiveFlag.
            string sql = ReplaceParameter(Database.VENUE_SQL_UPDATE, Field.VENUE_ID, venue.Id);

            try
            {
                List<OleDbParameter> para = new List<OleDbParameter>();

                para.Add(CreateParameter(Field.VENUE_CODE, OleDbType.VarChar, venue.Code));
                para.Add(CreateParameter(Field.VENUE_NAME, OleDbType.VarChar, venue.Name));
                para.Add(CreateParameter(Field.VENUE_NOTES, OleDbType.LongVarChar, venue.Notes));

                // The count from ExecuteNonQuery is returned unchanged.
                rtnValue = ExecuteNonQuery(sql, para);
            }
            catch (Exception ex)
            {
                throw new Exception (ServicesMessage.VENUE_UPDATE_FAIL + ex.Message);
            }

            return rtnValue;
        }

        public int UpdateTotals(garreBex.Venue venue)
        {
            int rtnValue = 0;
            string sql = ReplaceParameter(Database.VENUE_SQL_UPDATE_TOTALS, Field.VENUE_ID, venue.Id);

            try
            {
                List<OleDbParameter> para = new List<OleDbParameter>();

                // Binds the active flag first, then the four totals. The order must follow the
                // placeholders in the totals template.
                para.Add(CreateParameter(Field.VENUE_ACTIVE_FLAG, OleDbType.VarChar, GetBooleanFlag(venue.ActiveFlag)));
                para.Add(CreateParameter(Field.VENUE_TOTAL_CASH_IN, OleDbType.Double, venue.Total_CashIn));
                para.Add(CreateParameter(Field.VENUE_TOTAL_CASH_OUT, OleDbType.Double, venue.Total_CashOut));
                para.Add(CreateParameter(Field.VENUE_TOTAL_WINLOSS, OleDbType.Double, venue.Total_WinLoss));
                para.Add(CreateParameter(Field.VENUE_TOTAL_TRANS, OleDbType.BigInt, venue.Total_Trans));

                rtnValue = ExecuteNonQuery(sql, para);
            }
            catch (Exception ex)
            {
                throw new Exception(ServicesMessage.VENUE_UPDATE_TOTALS_FAIL + ex.Message);
            }

            return rtnValue;
        }

        public void RequeryTotals(garreBex.Venue venue)
        {
            OleDbDataReader dr = null;
            // Nothing is returned. The totals are written back into the venue object that was
            // passed in.
            string sql = ReplaceParameter(Database.VENUE_SQL_REQUERY_TOTALS, Field.VENUE_ID, venue.Id);

            try
            {
                dr = ExecuteReader(sql);

                // If no row comes back, the venue keeps its current totals and no error is raised.
                if (dr.Read())
                {
                    venue.Total_CashIn = ReadDoubleByName(dr, Field.VENUE_TOTAL_CASH_IN, 0);
                    venue.Total_CashOut = ReadDoubleByName(dr, Field.VENUE_TOTAL_CASH_OUT, 0);
                    venue.Total_WinLoss = ReadDoubleByName(dr, Field.VENUE_TOTAL_WINLOSS, 0);
                    // Only the four totals are refreshed. The code, name, notes and active flag
                    // are left as they were.
                    venue.Total_Trans = ReadInt32ByName(dr, Field.VENUE_TOTAL_TRANS, 0);
                }

                if (!(dr.IsClosed))
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ServicesMessage.VENUE_READ_TOTALS_FAIL + ex.Message);
            }
            finally
            {
                if ((dr != null) && (!(dr.IsClosed)))
                {
                    dr.Close();
                }
            }
        }


        public int UpdateActiveFlag(garreBex.Venue venue)
        {
            int rtnValue = 0;
            string sql = ReplaceParameter(Database.VENUE_SQL_UPDATE_ACTIVE_FLAG, Field.VENUE_ID, venue.Id);

            try
            {
                List<OleDbParameter> para = new List<OleDbParameter>();

                // This is the only parameter bound. The id is already in the SQL text through
                // ReplaceParameter.
                para.Add(CreateParameter(Field.VENUE_ACTIVE_FLAG, OleDbType.VarChar, GetBooleanFlag(venue.ActiveFlag)));

                rtnValue = ExecuteNonQuery(sql, para);
            }
            catch (Exception ex)
            {
                throw new Exception(ServicesMessage.VENUE_UPDATE_ACTIVE_FLAG_FAIL + ex.Message);
            }

            return rtnValue;
        }

        // Delete
        public int Delete(garreBex.Venue venue)
        {
            int rtnValue = 0;
            // Only venue.Id is read from the object. The delete passes no parameter list, so the
            // id reaches the database solely through the SQL text.
            string sql = ReplaceParameter(Database.VENUE_SQL_DELETE, Field.VENUE_ID, venue.Id);

            try
            {
                // Returns the ExecuteNonQuery count. Failures are wrapped with the delete message.
                rtnValue = ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw new Exception(ServicesMessage.VENUE_DELETE_FAIL + ex.Message);
            }

            return rtnValue;
        }
    }
}
