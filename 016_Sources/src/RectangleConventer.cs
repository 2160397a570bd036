/*
 * Holds a single static Hashtable, which stays null until something assigns it.
 */
using System.Collections;

namespace Xceed.Chart.Graphics2D
{
	internal class RectangleConventer
	{
        internal static Hashtable TABLE;
	}
}
