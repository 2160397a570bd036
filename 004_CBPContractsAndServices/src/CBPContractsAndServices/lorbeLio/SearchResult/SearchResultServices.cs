/*
 * Runs one free-text search and turns each returned row into a SearchResult, collecting them in a
 * SearchResults list. The cleaned user text is pasted directly into the SEARCH_READ_ALL SQL
 * template in place of the DataParameter.SearchString marker, so no OleDb parameters are used.
 * Errors while reading are rethrown with the EXCEPTION_SEARCH_FIND_ALL prefix.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using garreBex;

namespace lorbeLio
{
    public class SearchResultServices : DataConnection
    {
        #region Fields
        #endregion

        #region Constructor
        public SearchResultServices()
        {
        }
        #endregion

        #region Method
        public SearchResults ReadAll(string searchText)
        {
            string searchPrefix = "TOP 200 ";

            OleDbDataReader reader = null;

            // Save back all this in SearchResults.
            SearchResults itemSearchResults = new SearchResults();
            itemSearchResults.Items = new List<SearchResult>();

            // Removes every "TOP 200 " and every Access wildcard constant from the input. A null
            // searchText throws here, outside the try, so the caller gets it unwrapped.
            string searchValue = searchText.Replace(searchPrefix.ToString(), string.Empty);
            searchValue = searchValue.Replace(ConstantDatabases.WILDCARD_ACCESS, string.Empty);
            // Doubles single quotes so the text stays one SQL string literal after substitution,
            // e.g. O'Brien becomes O''Brien.
            searchValue = searchValue.Replace("'", "''");


            string sqlStatement = StoreProcedures.SEARCH_READ_ALL;
            // String.Replace swaps every occurrence of the marker, so the template may hold it
            // more than once.
            sqlStatement = sqlStatement.Replace(DataParameter.SearchString, searchValue);


            try
            {
                reader = ExecuteReader(sqlStatement);

                while (reader.Read())
                {
                    SearchResult itemSearchResult = new SearchResult();

                    itemSearchResult.Id = ReadInt32ByName(reader, DataParameter.ObjectId, 0);
                    itemSearchResult.Name = ReadStringByName(reader, DataParameter.ObjectName, string.Empty);
                    itemSearchResult.Date = ReadDateTimeByName(reader, DataParameter.ObjectDate, DateTime.MinValue);
                    itemSearchResult.Notes = ReadStringByName(reader, DataParameter.ObjectNotes, string.Empty);
                    itemSearchResult.ObjectTypeString = ReadStringByName(reader, DataParameter.ObjectType, string.Empty);
                    // The enum comes from the type string in the row. The two checks below then
                    // give Euro and BankRoll rows a fixed display name from ConstantStrings
                    // instead of the name column.
                    itemSearchResult.ObjectType = ObjectType.GetEnum(itemSearchResult.ObjectTypeString);

                    if (itemSearchResult.ObjectType == ObjectTypes.Euro)
                    {
                        itemSearchResult.Name = ConstantStrings.NOTES; // Hard-coded it. Not good.
                    }

                    if  (itemSearchResult.ObjectType == ObjectTypes.BankRoll) 
                    {
                        itemSearchResult.Name = ConstantStrings.BANKROLL; // Hard-coded it. Not good.
                    }


                    itemSearchResults.Items.Add(itemSearchResult);

                }

                if (!reader.IsClosed)
                {
                    reader.Close();
                }


            }

            catch (Exception ex)
            {
                throw new Exception(ExceptionMessage.EXCEPTION_SEARCH_FIND_ALL + ex.Message);
            }

            finally
            {
                // Covers the exception path; on the normal path the reader was already closed
                // above.
                if ((reader != null) && (!reader.IsClosed))
                {
                    reader.Close();
                }
            }


            return itemSearchResults;
        }
        #endregion
    }
}
