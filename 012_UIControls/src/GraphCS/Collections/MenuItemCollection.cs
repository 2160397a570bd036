/*
 * Holds the popup items of one popup window in the base collection's list. Add ignores null, gives
 * each added item the owning window as its parent and has it recompute its bounds. Insert, Remove
 * and the indexer work on the list directly, so unlike Add, Insert neither sets the parent nor
 * recomputes bounds.
 */
#region Using directives

using System;
using System.ComponentModel;

#endregion


namespace Xceed.Chart.UIControls
{
  [Serializable]
	[EditorBrowsable( EditorBrowsableState.Never )]
  public class MenuItemCollection : CollectionWithEvents
  {
    internal PopupWindow m_Parent;

    public MenuItemCollection( PopupWindow parent )
    {
      m_Parent = parent;
    }

    public int Add( PopupItem item )
    {
      if ( item == null )
        return -1;

      int i = List.Add( item );
      item.m_Parent = m_Parent;

      // The flag is true only for the item that landed at index 0, e.g. the first item added to an
      // empty collection.
      item.RecalcBounds( i == 0 );

      return i;
    }

    public void AddRange( PopupItem[] items )
    {
      foreach ( PopupItem item in items )
        Add( item );
    }

    public int IndexOf( PopupItem item )
    {
      return List.IndexOf( item );
    }

    public void Insert( int index, PopupItem item )
    {
      List.Insert( index, item );
    }

    public bool Contains( PopupItem item )
    {
      return List.Contains( item );
    }

    public PopupItem this[int index]
    {
      get
      {
        return List[index] as PopupItem;
      }
    }

    public void Remove( PopupItem item )
    {
      List.Remove( item );
    }
  }
}
