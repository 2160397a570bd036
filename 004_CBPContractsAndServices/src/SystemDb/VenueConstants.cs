/*
 * Holds the SQL, the column names and the error prefixes of the venue services, and the key under
 * which venue ids are taken. The statements use two kinds of placeholder: &Id is put into the
 * text, while the @ names are bound as parameters. Venue totals are kept on the venue row and
 * refreshed from the transaction table. The requery totals select reads them, and the update
 * totals statement writes them back.
 */
using System;

namespace lorbeLio
{
    /*****************************************************************************************/
    /***   CLASS Database - the SQL of VenueServices                                       ***/
    /*****************************************************************************************/
    public class Database
    {
        public const string VENUE_SQL_READ_NAME = "SELECT Name FROM VenueTable WHERE Id=&Id";
        public const string VENUE_SQL_READ_CODE = "SELECT Code FROM VenueTable WHERE Id=&Id";
        public const string VENUE_SQL_COUNT_ALL = "SELECT COUNT(*) FROM VenueTable";
        /// <summary>
        /// Excluding the row's own Id lets an edited venue keep its name. A count above zero means
        /// another venue already has it; for example, renaming venue 3 to a name that venue 5 holds
        /// gives 1.
        /// </summary>
        public const string VENUE_SQL_COUNT_CEHCK_UNIQUE_NAME = "SELECT COUNT(*) FROM VenueTable WHERE Id<>@Id AND Name=@Name";
        public const string VENUE_SQL_COUNT_CEHCK_UNIQUE_CODE = "SELECT COUNT(*) FROM VenueTable WHERE Id<>@Id AND Code=@Code";
        public const string VENUE_SQL_READ_ALL = "SELECT * FROM VenueTable ORDER BY Name";
        public const string VENUE_SQL_READ_BY_ID = "SELECT * FROM VenueTable WHERE Id=&Id";
        public const string VENUE_SQL_INSERT = "INSERT INTO VenueTable (Id, Code, Name, ActiveFlag, CreatedDate, Total_CashIn, Total_CashOut, Total_WinLoss, Total_Trans, Notes) VALUES (@Id, @Code, @Name, @ActiveFlag, @CreatedDate, @Total_CashIn, @Total_CashOut, @Total_WinLoss, @Total_Trans, @Notes)";
        /// <summary>
        /// Edits touch only Code, Name and Notes, so the totals and ActiveFlag set by the totals
        /// statements are not overwritten.
        /// </summary>
        public const string VENUE_SQL_UPDATE = "UPDATE VenueTable SET Code=@Code, Name=@Name, Notes=@Notes WHERE Id=&Id";
        public const string VENUE_SQL_UPDATE_TOTALS = "UPDATE VenueTable SET ActiveFlag=@ActiveFlag, Total_CashIn=@Total_CashIn, Total_CashOut=@Total_CashOut, Total_WinLoss=@Total_WinLoss, Total_Trans=@Total_Trans WHERE Id=&Id";
        /// <summary>
        /// Only rows of type Game count. For a venue with no such rows COUNT gives 0 while each SUM
        /// gives null, so the reader of these columns can meet null.
        /// </summary>
        public const string VENUE_SQL_REQUERY_TOTALS = "SELECT SUM(CashIn) AS Total_CashIn, SUM(CashOut) AS Total_CashOut, SUM(WinLoss) AS Total_WinLoss, COUNT(*) AS Total_Trans FROM TransactionTable WHERE VenueId=&Id AND TransactionType='Game'";
        public const string VENUE_SQL_UPDATE_ACTIVE_FLAG = "UPDATE VenueTable SET ActiveFlag=@ActiveFlag WHERE Id=&Id";
        public const string VENUE_SQL_DELETE = "DELETE FROM VenueTable WHERE Id=&Id";
    }

    /*****************************************************************************************/
    /***   CLASS Field - the columns of the venue table                                    ***/
    /*****************************************************************************************/
    public class Field
    {
        /// <summary>
        /// These names match the columns of the insert above and the aliases of the totals requery,
        /// so a row read by either can be looked up with them.
        /// </summary>
        public const string VENUE_ID = "Id";
        public const string VENUE_CODE = "Code";
        public const string VENUE_NAME = "Name";
        public const string VENUE_ACTIVE_FLAG = "ActiveFlag";
        public const string VENUE_CREATED_DATE = "CreatedDate";
        public const string VENUE_TOTAL_CASH_IN = "Total_CashIn";
        public const string VENUE_TOTAL_CASH_OUT = "Total_CashOut";
        public const string VENUE_TOTAL_WINLOSS = "Total_WinLoss";
        public const string VENUE_TOTAL_TRANS = "Total_Trans";
        public const string VENUE_NOTES = "Notes";
    }

    /*****************************************************************************************/
    /***   CLASS ServicesMessage - the error messages of VenueServices                     ***/
    /*****************************************************************************************/
    public class ServicesMessage
    {
        /// <summary>
        /// Each prefix names the service method and ends with ' - ', ready for the error text to
        /// follow.
        /// </summary>
        public const string VENUE_READ_BY_ID_FAIL = "VenueServices.Read() - ";
        public const string VENUE_COUNT_FAIL = "VenueServices.GetCount() - ";
        public const string VENUE_CHECK_UNIQUE_NAME_FAIL = "VenueServices.CheckUniqueName() - ";
        public const string VENUE_CHECK_UNIQUE_CODE_FAIL = "VenueServices.CheckUniqueCode() - ";
        public const string VENUE_READ_CODE_FAIL = "VenueServices.ReadCode() - ";
        public const string VENUE_READ_ALL_FAIL = "VenueServices.ReadAll() - ";
        public const string VENUE_CREATE_GET_ID_FAIL = "VenueServices.Create() - IdControl - ";
        public const string VENUE_CREATE_FAIL = "VenueServices.Create() - ";
        public const string VENUE_UPDATE_FAIL = "VenueServices.Update() - ";
        public const string VENUE_UPDATE_TOTALS_FAIL = "VenueServices.UpdateTotals() - ";
        public const string VENUE_READ_TOTALS_FAIL = "VenueServices.RequeryTotals() - ";
        public const string VENUE_UPDATE_ACTIVE_FLAG_FAIL = "VenueServices.UpdateActiveFlag() - ";
        public const string VENUE_DELETE_FAIL = "VenueServices.Delete() - ";
    }
}

namespace MyLibrary.cBase
{
}

namespace MyLibrary.cControl.Strategy
{
}

namespace MyLibrary.cControl.Services
{
}

namespace MyLibrary.cControl
{
    /// <summary>
    /// the IdControlTable keys
    /// </summary>
    public class Values
    {
        /// <summary>
        /// The IdControlTable key for venues, next to the Transaction key of
        /// SQLParameter.IdControlTableType.
        /// </summary>
        public const string VENUE_ID_CODE = "Venue";
    }
}
