/*
 * Hands out sequential ids per table from IdControlTable, which keeps one NextId per TableName
 * row. GetNextId reads the stored value and then writes back that value plus one through
 * UpdateNextId, as two separate statements. For example, a stored 7 is returned and replaced by 8.
 */
using System;
using System.Data.OleDb;

namespace lorbeLio
{
    public class IdControlServices : DataConnection
    {
        public IdControlServices()
        {
        }
        /// <summary>
        /// If no row matches tableName, nextId stays 0 and 0 is returned. The update that follows
        /// then matches no row.
        /// </summary>
        public int GetNextId(string tableName)
        {
            int nextId = 0;
            OleDbDataReader dr = null;
            // The table name is placed into the SQL text as a literal through Quote, not as a
            // parameter.
            string sql = "SELECT NextId FROM IdControlTable WHERE TableName=" + Quote(tableName);
            try
            {
                dr = this.ExecuteReader(sql);
                if (dr.Read())
                {
                    nextId = ReadInt32ByName(dr, @"NextId", 0);
                }
                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                throw (new Exception(@"IdControlServices.GetNextId() - Read - " + ex.Message));
            }
            finally
            {
                if ((dr != null) && (!dr.IsClosed))
                {
                    dr.Close();
                }
            }
            try
            {
                UpdateNextId(tableName, nextId + 1);
            }
            catch (Exception ex)
            {
                throw (new Exception(@"IdControlServices.GetNextId() - Update - " + ex.Message));
            }
            return nextId;
        }
        public void UpdateNextId(string tableName, int nextId)
        {
            string sql = @"UPDATE IdControlTable SET NextId=" + nextId.ToString() + " WHERE TableName=" + Quote(tableName);
            try
            {
                this.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw (new Exception(@"IdControlServices.UpdateNextId() - " + ex.Message));
            }
        }
    }
}
