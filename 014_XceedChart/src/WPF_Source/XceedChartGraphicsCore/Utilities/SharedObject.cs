/*
 * Caches shared drawing objects by string key in a sorted list and frees those the renderer has
 * stopped using. Fetching or adding an object sets its used flag. DisposeUnusedObjects then clears
 * the flag on used objects and disposes and removes the rest, so an object survives a sweep only
 * if it was touched since the previous sweep. Clear, Dispose and the finalizer dispose every
 * cached object.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace Xceed.Chart.GraphicsCore
{
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class SlowKeySharedObjectCollection : SortedList, IDisposable
	{
		protected GraphicsDeviceBase m_GraphicsDevice;

		public SlowKeySharedObjectCollection( GraphicsDeviceBase graphics ) 
		{
			m_GraphicsDevice = graphics;
		}

		~SlowKeySharedObjectCollection()
		{
			Clear();
		}
		
		public SharedObject GetObjectFromSlowKey( string sSlowKey )
		{
			int nIndex = IndexOfKey( sSlowKey );

			if( nIndex == -1 )
				return null;

			SharedObject retVal = (SharedObject) GetByIndex( nIndex );
			// Marks the object as used in the current display cycle so the next sweep keeps it.
			retVal.m_bUsedInRender = true;
			return retVal;
		}

		public void AddObject( string sSlowKey, SharedObject sharedObject )
		{
			sharedObject.m_bUsedInRender = true;
			// SortedList.Add throws on a key already present, so each key holds one object.
			Add( sSlowKey, sharedObject );
		}

		public void Dispose()
		{
			GC.SuppressFinalize( this );
			Clear();
		}

		public override void Clear()
		{
			foreach( SharedObject currObject in this.Values )
			{
				currObject.Dispose();
			}

			base.Clear();
		}

		public void DisposeUnusedObjects()
		{
			SharedObject sharedObject;

			for( int loop = 0; loop < Count; loop ++ )
			{
				sharedObject = (SharedObject) GetByIndex( loop );
				if( sharedObject.m_bUsedInRender )
				{
					sharedObject.m_bUsedInRender = false;
					continue;
				}

				sharedObject.ClearDeviceSpecificResources();
				sharedObject.Dispose();

				// Decrementing after RemoveAt keeps the index on the element that slid into this
				// slot.
				RemoveAt( loop );
				loop --;
			}
		}

		public void ClearIncompatibleResources()
		{
			SharedObject sharedObject;
			for( int loop = 0; loop < this.Count; loop++ )
			{
				sharedObject = (SharedObject) GetByIndex( loop );
				// Objects not compatible with the device are disposed and dropped regardless of
				// their used flag.
				if( sharedObject.IsObjectCompatibleWithDevice() )
					continue;

				sharedObject.Dispose();
				RemoveAt( loop );
				loop--;
			}
		}

		public void ClearDeviceSpecificResources()
		{
			SharedObject sharedObject;
			for( int loop = 0; loop < this.Count; loop++ )
			{
				sharedObject = (SharedObject) GetByIndex( loop );
				sharedObject.ClearDeviceSpecificResources();
			}
		}

		public void CreateDeviceSpecificResources()
		{
			SharedObject sharedObject;
			for( int loop = 0; loop < this.Count; loop++ )
			{
				sharedObject = (SharedObject) GetByIndex( loop );
				sharedObject.CreateDeviceSpecificResources();
			}
		}
	}
}
