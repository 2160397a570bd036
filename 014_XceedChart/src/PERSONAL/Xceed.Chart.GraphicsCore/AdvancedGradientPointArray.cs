/*
 * A TypedArrayList limited to AdvancedGradientPoint items, whose Clone returns this same type and
 * fills it through CloneContent.
 */
using System;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Utilities;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GraphicsCore
{
	[ ClassInterface( ClassInterfaceType.AutoDual ) ]
	[Serializable]
  public class AdvancedGradientPointArray : TypedArrayList
  {
    public AdvancedGradientPointArray() : base( typeof(AdvancedGradientPoint) )
    {}

    public override object Clone()
    {
  		TypedArrayList result = new AdvancedGradientPointArray();
  		CloneContent( result );
  		return( result );
  	}
  }
}
