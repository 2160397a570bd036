/*
 * Runs two fixed test statements against the database. GetCount returns the integer from
 * TEST_READ_ALL through ExecuteScalar. Update executes TEST_UPDATE_PROCEDURE with two constant
 * parameters. Both rethrow any failure as a new Exception whose message is a constant prefix
 * followed by the original message.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using garreBex;

namespace lorbeLio
{
    public class TestServices : DataConnection
    {
        #region Fields
        #endregion

        #region Constructor
        public TestServices()
        {
        }
        #endregion

        #region Method
        public int GetCount()
        {
            int totalCount = 0;

            string sqlStatement = StoreProcedures.TEST_READ_ALL;

            try
            {
                totalCount = ExecuteScalar(sqlStatement);
            }

            catch (Exception ex)
            {
                throw new Exception(ExceptionMessage.EXCEPTION_UPDATEGAMEBASED + ex.Message);
            }

            return totalCount;
        }

        // Used for testing purpose only
        public void Update()
        {
            string sqlStatement = StoreProcedures.TEST_UPDATE_PROCEDURE;

            DateTime date = new DateTime(2009,1,1);

            try
            {
                List<OleDbParameter> parameters = new List<OleDbParameter>();
                // Parameters bind by position, so the statement's placeholders take the id 99
                // first and the fixed date second, whatever names they have.
                parameters.Add(CreateParameter(DataParameter.TestId, OleDbType.BigInt,99));
                parameters.Add(CreateParameter(DataParameter.LoginName, OleDbType.DBDate, date));
                ExecuteNonQuery(sqlStatement, parameters);
            }

            catch (Exception ex)
            {
                throw new Exception(ExceptionMessage.EXCEPTION_TEST_UPDATE_PROCEDURE + ex.Message);
            }

        }
        #endregion
    }
}
