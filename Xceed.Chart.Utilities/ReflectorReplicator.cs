using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// Deep copies chart objects through reflection and walks their rebindable members.
	/// The object handed to Replicate is copied field by field; members that are cloneable
	/// are cloned, serializable members are copied field by field in turn, and the rest
	/// (and [NonSerialized] fields) are shared with the original.
	/// </summary>
	public class ReflectorReplicator
	{
		private const BindingFlags c_InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private Hashtable m_Copies;

		public ReflectorReplicator()
		{
			m_Copies = new Hashtable( new ReferenceComparer() );
		}

		/// <summary>
		/// Returns a deep copy of the object.
		/// </summary>
		public object Replicate( object obj )
		{
			if( obj == null )
				return null;

			return CopyFields( obj );
		}

		/// <summary>
		/// Hands the parent (or the object itself, when it is a parent) to every rebindable member.
		/// </summary>
		public void UpdateBackpointers( object obj, IRebindableParent parent )
		{
			IRebindableParent childParent = obj as IRebindableParent;

			if( childParent == null )
				childParent = parent;

			foreach( IRebindable child in GetRebindableMembers( obj ) )
				child.UpdateBackpointers( childParent );
		}

		/// <summary>
		/// Clears the back pointers of every rebindable member.
		/// </summary>
		public void ClearBackpointers( object obj )
		{
			foreach( IRebindable child in GetRebindableMembers( obj ) )
				child.ClearBackpointers();
		}

		/// <summary>
		/// Lets every rebindable member recreate the objects that are not serialized.
		/// </summary>
		public void CreateNonSerializedObjects( object obj )
		{
			foreach( IRebindable child in GetRebindableMembers( obj ) )
				child.CreateNonSerializedObjects();
		}

		private object CopyMember( object value, bool bNonSerialized )
		{
			if( value == null || bNonSerialized )
				return value;

			Type type = value.GetType();

			if( type.IsPrimitive || type.IsEnum || value is string || value is Delegate || value is Type || value is MarshalByRefObject && !( value is ICloneable ) )
				return value;

			if( m_Copies.ContainsKey( value ) )
				return m_Copies[value];

			if( type.IsArray )
			{
				Array source = ( Array )value;
				Array copy = ( Array )source.Clone();
				m_Copies[value] = copy;

				if( !type.GetElementType().IsPrimitive && source.Rank == 1 )
				{
					for( int i = 0; i < source.Length; i++ )
						copy.SetValue( CopyMember( source.GetValue( i ), false ), i );
				}

				return copy;
			}

			if( type.IsValueType )
				return CopyFields( value );

			object clone;

			if( value is ICloneable )
				clone = ( ( ICloneable )value ).Clone();
			else if( type.IsSerializable )
				clone = CopyFields( value );
			else
				clone = value;

			m_Copies[value] = clone;

			return clone;
		}

		private object CopyFields( object obj )
		{
			Type type = obj.GetType();
			object copy = FormatterServices.GetUninitializedObject( type );

			if( !type.IsValueType )
				m_Copies[obj] = copy;

			for( Type t = type; t != null && t != typeof( object ); t = t.BaseType )
			{
				foreach( FieldInfo field in t.GetFields( c_InstanceFields ) )
					field.SetValue( copy, CopyMember( field.GetValue( obj ), field.IsNotSerialized ) );
			}

			return copy;
		}

		private ArrayList GetRebindableMembers( object obj )
		{
			ArrayList list = new ArrayList();

			for( Type t = obj.GetType(); t != null && t != typeof( object ); t = t.BaseType )
			{
				foreach( FieldInfo field in t.GetFields( c_InstanceFields ) )
				{
					if( field.IsNotSerialized )
						continue;

					IRebindable child = field.GetValue( obj ) as IRebindable;

					if( child != null && !Object.ReferenceEquals( child, obj ) )
						list.Add( child );
				}
			}

			return list;
		}

		private class ReferenceComparer : IEqualityComparer
		{
			public new bool Equals( object x, object y )
			{
				return Object.ReferenceEquals( x, y );
			}

			public int GetHashCode( object obj )
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode( obj );
			}
		}
	}
}
