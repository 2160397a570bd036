/*
 * Keeps an ArrayList to one item type and makes cloning deep. Add, Insert and the indexer setter
 * check each value against the type given at construction. Clone builds a new list of the same
 * item type and fills it with copies of this list's items. RebindableArrayList adds a parent
 * reference that is not serialized, and it passes each rebinding call on to those items that
 * implement IRebindable, skipping the rest.
 */
using System;
using System.Collections;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// An ArrayList that takes only items of one type and clones its items when it is cloned.
	/// </summary>
	[Serializable]
	public class TypedArrayList : ArrayList
	{
		protected Type m_ItemType;

		public TypedArrayList( Type itemType )
		{
			m_ItemType = itemType;
		}

		public override int Add( object value )
		{
			CheckType( value );
			return base.Add( value );
		}

		public override void Insert( int index, object value )
		{
			CheckType( value );
			base.Insert( index, value );
		}

		public override object this[int index]
		{
			get { return base[index]; }
			set
			{
				CheckType( value );
				base[index] = value;
			}
		}

		public override object Clone()
		{
			TypedArrayList clone = new TypedArrayList( m_ItemType );
			CloneContent( clone );
			return clone;
		}

		/// <summary>
		/// Fills the clone with copies of this list's items.
		/// </summary>
		protected void CloneContent( TypedArrayList clone )
		{
			clone.Clear();

			// An item that implements ICloneable copies itself; any other item goes to a new
			// ReflectorReplicator. Each copy is added through the clone's own Add, so it passes
			// the clone's type check.
			foreach( object item in this )
			{
				if( item is ICloneable )
					clone.Add( ( ( ICloneable )item ).Clone() );
				else
					clone.Add( new ReflectorReplicator().Replicate( item ) );
			}
		}

		private void CheckType( object value )
		{
			// Null passes the check, so the list can hold null entries. A value of the item type
			// or of a type derived from it passes, and anything else throws.
			if( value != null && !m_ItemType.IsInstanceOfType( value ) )
				throw new ArgumentException( "The list takes only items of type " + m_ItemType.Name + ".", "value" );
		}
	}

	/// <summary>
	/// A typed list that passes the rebinding calls on to its items.
	/// </summary>
	[Serializable]
	public class RebindableArrayList : TypedArrayList, IRebindable
	{
		/// <summary>
		/// Not serialized, so after deserialization the parent is null until UpdateBackpointers or
		/// SetParent is called again.
		/// </summary>
		[NonSerialized]
		protected IRebindableParent m_Parent;

		public RebindableArrayList( Type itemType ) : base( itemType )
		{
		}

		public virtual void UpdateBackpointers( IRebindableParent parent )
		{
			m_Parent = parent;

			// Each IRebindable item gets the same parent as the list, not the list itself.
			foreach( object item in this )
			{
				if( item is IRebindable )
					( ( IRebindable )item ).UpdateBackpointers( parent );
			}
		}

		public virtual void ClearBackpointers()
		{
			m_Parent = null;

			foreach( object item in this )
			{
				if( item is IRebindable )
					( ( IRebindable )item ).ClearBackpointers();
			}
		}

		public virtual void CreateNonSerializedObjects()
		{
			foreach( object item in this )
			{
				if( item is IRebindable )
					( ( IRebindable )item ).CreateNonSerializedObjects();
			}
		}

		public virtual IRebindableParent GetParent()
		{
			return m_Parent;
		}

		public virtual void SetParent( IRebindableParent parent )
		{
			m_Parent = parent;

			foreach( object item in this )
			{
				if( item is IRebindable )
					( ( IRebindable )item ).SetParent( parent );
			}
		}
	}
}
