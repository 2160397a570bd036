using System;
using System.Collections;
namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// Summary description for SharedObjectCollection.
	/// </summary>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class SharedObjectCollection : IDisposable 
	{//Keys used:
	 // FastKey : A long built from two int32 values.
	 //           the high order half is a device counter, so each device has its own counter, so that
	 //           each shared objects has a unique key.
	 //           the low order half is a unique number for each  instance.
	 // SlowKey : A string generated each objects type to optimize key compare.
	 
	 
		protected GraphicsDeviceBase m_GraphicsDevice;
		/// <summary>
		/// The three lists stay in step: each fast key has exactly one slow key and one object, and
		/// each slow key maps back to that fast key.
		/// </summary>
		protected SortedList m_arrFastKeyToObject;
		protected SortedList m_arrFastKeyToSlowKey;
		protected SortedList m_arrSlowKeyToFastKey;
		protected int m_nObjectCounter;
		

		public SharedObjectCollection( GraphicsDeviceBase graphics)
		{
			m_GraphicsDevice = graphics;
			m_nObjectCounter = 0;
			m_arrFastKeyToObject = new SortedList();
			m_arrFastKeyToSlowKey = new SortedList();
			m_arrSlowKeyToFastKey = new SortedList();
		}
		/// <summary>
		/// Disposes the stored objects when Dispose was never called.
		/// </summary>
		~SharedObjectCollection() 
		{
			Clear();
		}


		/// <summary>
		/// Zero or an unknown key gives null. A hit marks the object as used in render, which keeps
		/// it through the next DisposeUnusedObjects.
		/// </summary>
		public SharedObject GetObjectFromFastKey(long nFastKey)
		{
			if( nFastKey == 0 )
			{
				return null;
			}
				
			int nIndex = m_arrFastKeyToObject.IndexOfKey( nFastKey );
			if( nIndex == -1 )
			{
				return null;		// The fastKey is not valid for this collection.
			}
			SharedObject so;
			so = (SharedObject) m_arrFastKeyToObject.GetByIndex( nIndex );
			so.m_bUsedInRender = true;
			return so;
		}
		/// <summary>
		/// The fast key holds the device counter in the high 32 bits and the object counter in the
		/// low 32; device 2, object 5 gives 0x0000000200000005. Clear does not reset the counter,
		/// so keys are not reused. A duplicate slow key throws on the first Add, before any list
		/// has changed.
		/// </summary>
		public virtual long AddObject(string sSlowKey , SharedObject sharedObject )
		{
			long nUniqueNumber = m_nObjectCounter;
			m_nObjectCounter ++;

			long nDeviceNumber = m_GraphicsDevice.DeviceCounter;
		
			// The counter is widened to long before the OR, so the device number in the high half
			// is kept.
			long    value64 = (nDeviceNumber<<32) | nUniqueNumber;

			sharedObject.m_bUsedInRender = true;
			m_arrSlowKeyToFastKey.Add( sSlowKey , value64 );
			m_arrFastKeyToSlowKey.Add( value64 , sSlowKey );
			m_arrFastKeyToObject.Add( value64 , sharedObject );
		
			return value64;
		}
		public long GetFastKeyFromSlowKey(string sSlowKey )
		{
			int nIndex = m_arrSlowKeyToFastKey.IndexOfKey( sSlowKey );
			if( nIndex == -1 )
			{
				return 0;
			}
			return (long) m_arrSlowKeyToFastKey.GetByIndex( nIndex );
		}
#region IDisposable Members

		public void Dispose()
		{
			GC.SuppressFinalize( this );
			Clear();
		}
#endregion

		/// <summary>
		/// Every object is disposed before the lists are emptied.
		/// </summary>
		public void Clear()
		{
			for( int nCount = 0 ; nCount < m_arrFastKeyToObject.Count ; nCount ++ )
			{
				;( (SharedObject) m_arrFastKeyToObject.GetByIndex( nCount )).Dispose();
			}
			m_arrFastKeyToObject.Clear();
			m_arrSlowKeyToFastKey.Clear();
			m_arrFastKeyToSlowKey.Clear();
		}

		/// <summary>
		/// Objects used since the last call have their flag cleared and survive; the rest are
		/// released and removed from all three lists. nCount is stepped back so the entry that
		/// moves into the removed slot is not skipped.
		/// </summary>
		public void DisposeUnusedObjects()
		{
			SharedObject so;
			for (int nCount = 0; nCount < m_arrFastKeyToObject.Count; nCount++)
			{
				so = (SharedObject)m_arrFastKeyToObject.GetByIndex(nCount);
				if( so.m_bUsedInRender  )
				{
					so.m_bUsedInRender = false;
					continue;
				}
				long lFastKey = (long)m_arrFastKeyToObject.GetKey( nCount );
				so.ClearDeviceSpecificResources();
				so.Dispose();
				// remove the fastkey.
				int nIndex = m_arrFastKeyToSlowKey.IndexOfKey( lFastKey );
				string sSlowKey = (string) m_arrFastKeyToSlowKey.GetByIndex( nIndex );
				m_arrFastKeyToSlowKey.RemoveAt( nIndex );

				// remove the slowkey.
				nIndex = m_arrSlowKeyToFastKey.IndexOfKey( sSlowKey );
				m_arrSlowKeyToFastKey.RemoveAt( nIndex );

				// remove the object.
				m_arrFastKeyToObject.RemoveAt(nCount);
				nCount--;
					
			}
		}
		public void ClearDeviceSpecificResources()
		{
			SharedObject so;
			for (int nCount = 0; nCount < m_arrFastKeyToObject.Count; nCount++)
			{
				so = (SharedObject)m_arrFastKeyToObject.GetByIndex(nCount);
				so.ClearDeviceSpecificResources();
			}
		}
		/// <summary>
		/// Same removal as DisposeUnusedObjects, but chosen by device compatibility instead of use,
		/// and without clearing device-specific resources first.
		/// </summary>
		public void ClearIncompatibleResources()
		{// Remove all objects that we cannot use with this graphic device.
		 // ie an object from a SW graphic device can't be used with a HW device.
			string sSlowKey;
			long lFastKey;
			int nIndex;
			SharedObject so;

			for (int nCount = 0; nCount < m_arrFastKeyToObject.Count; nCount++)
			{
				so = (SharedObject)m_arrFastKeyToObject.GetByIndex(nCount);
				if (!so.IsObjectCompatibleWithDevice() )
				{
					so.Dispose();
					lFastKey = (long)m_arrFastKeyToObject.GetKey(nCount);
					nIndex = m_arrFastKeyToSlowKey.IndexOfKey(lFastKey);
					sSlowKey = (string)m_arrFastKeyToSlowKey.GetByIndex(nIndex);
					m_arrFastKeyToSlowKey.RemoveAt(nIndex);
					nIndex = m_arrSlowKeyToFastKey.IndexOfKey(sSlowKey);
					m_arrSlowKeyToFastKey.RemoveAt(nIndex);
					m_arrFastKeyToObject.RemoveAt(nCount);
					nCount--;
				}
			}
		}
		public void CreateDeviceSpecificResources()
		{
			SharedObject so;
			for (int nCount = 0; nCount < m_arrFastKeyToObject.Count; nCount++)
			{
				so = (SharedObject) m_arrFastKeyToObject.GetByIndex( nCount );
				so.CreateDeviceSpecificResources();
			}
		}
		
		
		public int Count
		{
			get 
			{
				return m_arrFastKeyToObject.Count;
			}
		}
	}
}
