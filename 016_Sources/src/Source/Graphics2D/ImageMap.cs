/*
 * Builds the hit-test areas for a rendered chart. AddShape takes a GPolygon, or a GLine turned
 * into a band 2 pixels to each side. It maps the points through the applied matrix, clips them to
 * the clip rectangle, and appends them with the current event sink and id. The applied matrix is a
 * separate copy: edits to m_CurrentMatrix take effect only once ApplyTransform runs, which
 * PopMatrix, ResetTransform and Reset call. Lookups and HTML output walk the list from the end, so
 * the shape added last wins where shapes overlap.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using Xceed.Chart.Geometry;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D
{
	/// <summary>
	/// The image map of a GDI device: while the device renders in ImageMap mode, each shape adds its
	/// outline (in device pixels, through the current transform and clip) with the event sink and id
	/// current at that time. It answers which object lies under a point (the one drawn last), and
	/// writes the areas of an HTML MAP.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class ImageMap : ImageMapBase
	{
		#region Fields

		/// <summary>
		/// While this is null, AddShape records nothing, so the sink must be set before its shapes
		/// are added.
		/// </summary>
		public IObjectEventSink m_CurrentEventSink;
		public int m_nCurrentSinkID;
		/// <summary>
		/// Callers edit this matrix freely; AddShape and SetClipRect do not use it until
		/// ApplyTransform copies it into m_AppliedMatrix.
		/// </summary>
		public Matrix m_CurrentMatrix = new Matrix();

		protected Matrix m_AppliedMatrix = new Matrix();
		/// <summary>
		/// Holds clones, so later edits to m_CurrentMatrix do not change a saved matrix.
		/// </summary>
		protected Stack m_MatrixStack = new Stack();
		protected bool m_bClip;
		/// <summary>
		/// Kept in device pixels, as the axis-aligned bounds of the transformed rectangle.
		/// </summary>
		protected RectangleF m_rcClip;
		/// <summary>
		/// Kept in the order the shapes were added, which the lookups rely on for stacking.
		/// </summary>
		protected ArrayList m_arrAreas = new ArrayList();

		// half the width of the band that stands for a line
		protected const float c_fLineTolerance = 2.0f;

		#endregion

		#region Area

		protected class MapArea
		{
			public PointF[] m_arrPoints;
			public IObjectEventSink m_EventSink;
			public int m_nID;
		}

		#endregion

		public ImageMap()
		{
		}

		#region Transform and clip

		/// <summary>
		/// Takes m_CurrentMatrix as the transform for the shapes added from now on.
		/// </summary>
		public void ApplyTransform()
		{
			// The old copy is disposed before being replaced, and a clone is taken so later edits
			// to m_CurrentMatrix leave the applied transform alone.
			m_AppliedMatrix.Dispose();
			m_AppliedMatrix = m_CurrentMatrix.Clone();
		}

		public void PushMatrix()
		{
			m_MatrixStack.Push( m_CurrentMatrix.Clone() );
		}

		public void PopMatrix()
		{
			// Popping an empty stack leaves the transform as it is.
			if( m_MatrixStack.Count == 0 )
				return;

			m_CurrentMatrix.Dispose();
			// The popped clone is now owned as the current matrix, and ApplyTransform makes it
			// take effect at once.
			m_CurrentMatrix = (Matrix)m_MatrixStack.Pop();
			ApplyTransform();
		}

		public void ResetTransform()
		{
			m_CurrentMatrix.Reset();
			ApplyTransform();
		}

		/// <summary>
		/// Clips the shapes added from now on to the rectangle (in current coordinates).
		/// </summary>
		public void SetClipRect( RectangleF clipRect )
		{
			PointF[] arrCorners = new PointF[] {
				new PointF( clipRect.Left, clipRect.Top ), new PointF( clipRect.Right, clipRect.Top ),
				new PointF( clipRect.Right, clipRect.Bottom ), new PointF( clipRect.Left, clipRect.Bottom ) };

			// Uses the applied matrix, not m_CurrentMatrix, so edits not yet applied do not affect
			// the clip.
			m_AppliedMatrix.TransformPoints( arrCorners );

			// Under rotation, the clip becomes the axis-aligned box around the rotated corners: a
			// 10 x 10 square turned 45° gives a box about 14.14 wide.
			float fLeft = Math.Min( Math.Min( arrCorners[ 0 ].X, arrCorners[ 1 ].X ), Math.Min( arrCorners[ 2 ].X, arrCorners[ 3 ].X ) );
			float fTop = Math.Min( Math.Min( arrCorners[ 0 ].Y, arrCorners[ 1 ].Y ), Math.Min( arrCorners[ 2 ].Y, arrCorners[ 3 ].Y ) );
			float fRight = Math.Max( Math.Max( arrCorners[ 0 ].X, arrCorners[ 1 ].X ), Math.Max( arrCorners[ 2 ].X, arrCorners[ 3 ].X ) );
			float fBottom = Math.Max( Math.Max( arrCorners[ 0 ].Y, arrCorners[ 1 ].Y ), Math.Max( arrCorners[ 2 ].Y, arrCorners[ 3 ].Y ) );

			m_rcClip = RectangleF.FromLTRB( fLeft, fTop, fRight, fBottom );
			// A new call replaces the previous clip rather than intersecting with it.
			m_bClip = true;
		}

		public void ResetClipRect()
		{
			m_bClip = false;
		}

		#endregion

		#region Shapes

		/// <summary>
		/// Adds a GPolygon or a GLine for the current event sink and id.
		/// </summary>
		public void AddShape( object shape )
		{
			if( m_CurrentEventSink == null )
				return;

			PointF[] arrPoints = null;

			if( shape is GPolygon )
			{
				// TransformPoints works in place, so the polygon's own array is cloned first.
				arrPoints = (PointF[])( (GPolygon)shape ).m_arrPoints.Clone();
				m_AppliedMatrix.TransformPoints( arrPoints );
			}
			else if( shape is GLine )
			{
				GLine line = (GLine)shape;
				PointF[] arrEnds = new PointF[] { line.m_Point1, line.m_Point2 };
				m_AppliedMatrix.TransformPoints( arrEnds );
				// The ends are transformed before the band is built, so its width stays 2 device
				// pixels at any scale.
				arrPoints = GetLineBand( arrEnds[ 0 ], arrEnds[ 1 ] );
			}

			// Other shape types and polygons with fewer than 3 points are skipped.
			if( arrPoints == null || arrPoints.Length < 3 )
				return;

			if( m_bClip )
			{
				// A shape lying wholly outside the clip comes back with no points and is dropped.
				arrPoints = ClipPolygon( arrPoints, m_rcClip );
				if( arrPoints.Length < 3 )
					return;
			}

			MapArea area = new MapArea();
			area.m_arrPoints = arrPoints;
			area.m_EventSink = m_CurrentEventSink;
			area.m_nID = m_nCurrentSinkID;
			m_arrAreas.Add( area );
		}

		public int AreaCount
		{
			get { return m_arrAreas.Count; }
		}

		public override void Reset()
		{
			base.Reset();
			m_arrAreas.Clear();
			m_MatrixStack.Clear();
			m_CurrentMatrix.Reset();
			ApplyTransform();
			m_bClip = false;
			m_CurrentEventSink = null;
			m_nCurrentSinkID = 0;
		}

		public override void Clear()
		{
			Reset();
		}

		#endregion

		#region ImageMapBase

		public override UNandIDToObject GetUNandIDToObjectSinkMap()
		{
			UNandIDToObject map = new UNandIDToObject();

			foreach( MapArea area in m_arrAreas )
			{
				// The unique number and id together form the key, and the first area found for a
				// pair supplies its entry.
				int nUniqueNumber = (int)area.m_EventSink.GetUniqueNumber();

				if( map.GetByUnAndID( nUniqueNumber, area.m_nID ) == null )
					map.AddObject( nUniqueNumber, area.m_nID, area.m_EventSink );
			}

			return map;
		}

		public override EventSinkDescription GetEventSinkDescriptionFromPoint( int nX, int nY )
		{
			PointF pt = new PointF( nX, nY );

			// the area drawn last lies on top
			for( int i = m_arrAreas.Count - 1; i >= 0; i-- )
			{
				MapArea area = (MapArea)m_arrAreas[ i ];

				// The first hit in this reverse walk is the object drawn last; no hit returns a
				// null sink with id 0.
				if( ContainsPoint( area.m_arrPoints, pt ) )
					return new EventSinkDescription( area.m_EventSink, area.m_nID );
			}

			return new EventSinkDescription( null, 0 );
		}

		/// <summary>
		/// Writes an AREA for each area whose object reacts (topmost first: a browser takes the first match).
		/// </summary>
		public override void GenerateHTMLMapContents( HTMLMapContext mapContext )
		{
			for( int i = m_arrAreas.Count - 1; i >= 0; i-- )
			{
				MapArea area = (MapArea)m_arrAreas[ i ];

				// Areas for which the context reports no content are left out of the map.
				if( mapContext.IsEmpty( area.m_EventSink, area.m_nID ) )
					continue;

				StringBuilder sCoords = new StringBuilder();
				foreach( PointF pt in area.m_arrPoints )
				{
					if( sCoords.Length != 0 )
						sCoords.Append( ',' );

					// Invariant culture keeps locale separators out of COORDS. Math.Round rounds
					// halves to even, so 2.5 gives 2: (10.6, 3.2) and (20, 3.2) write "11,3,20,3".
					sCoords.Append( ( (int)Math.Round( pt.X ) ).ToString( CultureInfo.InvariantCulture ) );
					sCoords.Append( ',' );
					sCoords.Append( ( (int)Math.Round( pt.Y ) ).ToString( CultureInfo.InvariantCulture ) );
				}

				mapContext.HTMLMap.WriteLine( "<AREA SHAPE=\"POLY\" COORDS=\"" + sCoords.ToString() + "\"" +
					mapContext.GetElementAttributes( area.m_EventSink, area.m_nID ) + ">" );
			}
		}

		public override void Dispose()
		{
			m_CurrentMatrix.Dispose();
			m_AppliedMatrix.Dispose();
			m_arrAreas.Clear();
		}

		#endregion

		#region Geometry

		/// <summary>
		/// The band is the segment offset by the unit normal times c_fLineTolerance: (0,0) to
		/// (10,0) gives nx 0, ny 2, corners (0,2), (10,2), (10,-2), (0,-2).
		/// </summary>
		protected static PointF[] GetLineBand( PointF pt1, PointF pt2 )
		{
			float dx = pt2.X - pt1.X;
			float dy = pt2.Y - pt1.Y;
			float fLength = (float)Math.Sqrt( dx * dx + dy * dy );

			// Avoids dividing by zero: the normal becomes (0, 2), so all four corners lie on a
			// vertical segment through the point.
			if( fLength == 0 )
			{
				dx = 1;
				fLength = 1;
			}

			float nx = -dy / fLength * c_fLineTolerance;
			float ny = dx / fLength * c_fLineTolerance;

			return new PointF[] {
				new PointF( pt1.X + nx, pt1.Y + ny ), new PointF( pt2.X + nx, pt2.Y + ny ),
				new PointF( pt2.X - nx, pt2.Y - ny ), new PointF( pt1.X - nx, pt1.Y - ny ) };
		}

		protected static bool ContainsPoint( PointF[] arrPoints, PointF pt )
		{
			bool bInside = false;

			// Even-odd ray casting. j trails i, so each edge (j, i) is visited, with the closing
			// edge from the last point to the first visited first.
			for( int i = 0, j = arrPoints.Length - 1; i < arrPoints.Length; j = i++ )
			{
				PointF pi = arrPoints[ i ];
				PointF pj = arrPoints[ j ];

				// An edge counts when it straddles the horizontal through pt and crosses it to the
				// right of pt; straddling guarantees pi.Y != pj.Y, so the division is defined.
				if( ( ( pi.Y > pt.Y ) != ( pj.Y > pt.Y ) ) &&
					( pt.X < ( pj.X - pi.X ) * ( pt.Y - pi.Y ) / ( pj.Y - pi.Y ) + pi.X ) )
				{
					bInside = !bInside;
				}
			}

			return bInside;
		}

		// Sutherland-Hodgman: the polygon cut to the rectangle, one edge of it at a time.
		protected static PointF[] ClipPolygon( PointF[] arrPoints, RectangleF rc )
		{
			ArrayList list = new ArrayList( arrPoints );

			// Passes run against the left, right, top and bottom edges in turn, stopping early
			// once a pass leaves no points.
			for( int nEdge = 0; nEdge < 4 && list.Count > 0; nEdge++ )
			{
				ArrayList input = list;
				list = new ArrayList();
				// The last point starts as the previous one, so the closing edge is clipped too.
				PointF ptPrev = (PointF)input[ input.Count - 1 ];

				foreach( PointF pt in input )
				{
					bool bIn = IsInside( pt, rc, nEdge );
					bool bPrevIn = IsInside( ptPrev, rc, nEdge );

					// A crossing adds the point where the segment meets the edge, then the current
					// point is added if it lies inside.
					if( bIn != bPrevIn )
						list.Add( Intersect( ptPrev, pt, rc, nEdge ) );
					if( bIn )
						list.Add( pt );

					ptPrev = pt;
				}
			}

			// May hold fewer than 3 points; AddShape checks for that.
			return (PointF[])list.ToArray( typeof( PointF ) );
		}

		private static bool IsInside( PointF pt, RectangleF rc, int nEdge )
		{
			switch( nEdge )
			{
				// Points on the boundary count as inside.
				case 0: return pt.X >= rc.Left;
				case 1: return pt.X <= rc.Right;
				case 2: return pt.Y >= rc.Top;
				default: return pt.Y <= rc.Bottom;
			}
		}

		private static PointF Intersect( PointF p1, PointF p2, RectangleF rc, int nEdge )
		{
			float t;

			// Called only when p1 and p2 lie on opposite sides, so the denominator is never zero:
			// (-5,0) to (5,10) against left 0 gives t 0.5 and (0,5).
			if( nEdge < 2 )
			{
				float x = ( nEdge == 0 ) ? rc.Left : rc.Right;
				t = ( x - p1.X ) / ( p2.X - p1.X );
				return new PointF( x, p1.Y + t * ( p2.Y - p1.Y ) );
			}

			float y = ( nEdge == 2 ) ? rc.Top : rc.Bottom;
			t = ( y - p1.Y ) / ( p2.Y - p1.Y );
			return new PointF( p1.X + t * ( p2.X - p1.X ), y );
		}

		#endregion
	}
}
