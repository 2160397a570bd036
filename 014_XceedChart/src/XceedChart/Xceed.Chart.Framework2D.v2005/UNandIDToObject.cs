/*
 * Maps a pair of int numbers to an object by folding them into one long key in a sorted list; a
 * lookup of a pair that was never added returns null.
 */
using System.Collections;
using Xceed.Chart.Utilities;
namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// Summary description for UNandIDToObject.
	/// </summary>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class UNandIDToObject :SortedList
    {
		public UNandIDToObject()
		{}
		public void AddObject( int nUniqueNumber , int nID , object objValue )
		{
			long nKey = CommonFunctions.GetKeyFromUniqueNumberAndID(  nUniqueNumber ,  nID );

			// SortedList.Add throws ArgumentException when the same pair was already added, so
			// each pair can be stored only once.
			Add( nKey  , objValue );
		}
		public  object GetByUnAndID( int nUniqueNumber , int nID )
		{
			int nIndex;
			long nKey = CommonFunctions.GetKeyFromUniqueNumberAndID(  nUniqueNumber ,  nID );
			nIndex = IndexOfKey( nKey );
			if( nIndex == -1 )
			{
				return null;
			}
			return GetByIndex( nIndex );
         
		}
	}
}
