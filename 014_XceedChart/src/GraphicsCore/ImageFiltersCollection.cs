/*
 * Holds an ordered list of Filter objects and applies them one after another to a shared
 * FilterContext. It also answers questions over the whole list: the largest extra bitmap room any
 * filter needs, position-by-position equality, a combined key, and one SVG filter element that
 * merges the filters' outputs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.GraphicsCore.SVG;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class ImageFiltersCollection : RebindableArrayList
	{
		public ImageFiltersCollection() : base( typeof( Filter ) )
		{
		}

		/// <summary>
		/// Creating an ImageFiltersCollection, not a base list, keeps the clone's type the same as
		/// the source.
		/// </summary>
		public override object Clone()
		{
			TypedArrayList clone = new ImageFiltersCollection();
			CloneContent( clone );
			return ( clone );
		}
   
		/// <summary>
		/// Width and height are maximized separately, so filters needing (42, 42) and (10, 50) give
		/// (42, 50); an empty collection gives (0, 0).
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Size GetMaxRequiredExtraBitmapSize()
		{
			Size sizeCurrent, sizeMax;
			sizeMax = new Size( 0, 0 );
			Filter filter;

			for( int ii = 0; ii < Count; ii++ )
			{
				filter = (Filter) this[ii];
				sizeCurrent = filter.GetRequiredExtraBitmapSize();
				if( sizeCurrent.Width > sizeMax.Width )
					sizeMax.Width = sizeCurrent.Width;
				if( sizeCurrent.Height > sizeMax.Height )
					sizeMax.Height = sizeCurrent.Height;
			}
			return sizeMax;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ApplyFilters( FilterContext fc )
		{
			Filter item;

			// Order matters, since each filter works on the context the previous filter left
			// behind.
			for( int i = 0; i < this.Count; i++ )
			{
				item = (Filter)this[ i ];
				item.ApplyFilter( fc );
			}
		}

		/// <summary>
		/// Filters are compared by position, so the same filters in a different order are not
		/// equal.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool Equals( ImageFiltersCollection imageFiltersCollection )
		{
			if( this.Count != imageFiltersCollection.Count )
				return false;
			Filter filterCurrent, filterRef;
			for( int i = 0; i < this.Count; i++ )
			{
				filterCurrent = (Filter)this[ i ];
				filterRef = (Filter)imageFiltersCollection[ i ];
				if( !filterCurrent.Equals( filterRef ) )
					return false;
			}

			return true;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public string GetKey()
		{
			KeyCreator key = new KeyCreator( 0 );
			Filter item;
			for( int ii = 0; ii < this.Count; ii++ )
			{
				item = (Filter) this[ii];
				key.AddKey( item.GetKey() );
			}
			return key.GetKeyString();
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public string GetSVGDefinition( string sId )
		{
			Filter filter;
			string element = "";
			SVGFilter.OpenTag( ref element );
			SVGElement.AddIdAttribute( ref element, sId );
			SVGFilter.AddFilterUnitAttribute( ref element, SVGFilterUnits.objectBoundingBox );
			// The filter region reaches 10% beyond each side of the bounding box, leaving room for
			// effects that spread outside the shape.
			SVGElement.AddPercentDimensionsAttributes( ref element, -10.0f, -10.0f, 120.0f, 120.0f );
			SVGElement.CloseOpenTag( ref element );
			for( int ii = 0; ii < this.Count; ii++ )
			{
				filter = (Filter) this[ii];
				element += filter.GetSVGDefinition( sId + "_" + ii, true );
			}
			// Each merge node names the result "<id>_<index>_Result", built from the same ids that
			// were passed to each filter's definition above.
			SVGFeMerge.OpenTag( ref element );
			for( int ii = 0; ii < this.Count; ii++ )
				SVGFeMerge.AddMergeNode( ref element, sId + "_" + ii + "_Result" );
			SVGFeMerge.CloseTag( ref element );
			SVGFilter.CloseTag( ref element );
			return element;
		}
	}
}
