using System;
using System.Drawing;
using System.ComponentModel;

namespace Xceed.Chart.GraphicsCore
{
  /// <summary>
  /// A grid of Vector4D indexed [x, y]. The fill methods store a unit surface normal in x, y, z and
  /// an elevation in t.
  /// </summary>
  [EditorBrowsable( EditorBrowsableState.Never )]
  public unsafe class BumpMap
  {
    #region Public Members

    public Vector4D[ , ] Data;

    #endregion

    #region Constructors

    public BumpMap( int nWidth, int nHeight )
    {
      // The first index is the column (x) and the second the row (y). Width and Height below rely
      // on that order.
      Data = new Vector4D[ nWidth, nHeight ];
    }

    #endregion

    #region Public Properties

    public int Width
    {
      get { return Data.GetLength( 0 ); }
    }

    public int Height
    {
      get { return Data.GetLength( 1 ); }
    }

    #endregion

    #region Public Methods

    // Fill a 'Raised' rectangle with ramps in from all sides
    // - bounding rectangle is filled with the 3D vectors for a tapered
    //   volume
    // - slope taper sized specified in Pixels
    public void FillRaisedEdgeRectangle( Rectangle rcBounds, int nSlopeArea, float fMaxElevation )
    {
      int nWidth = rcBounds.Width;
      int nHeight = rcBounds.Height;
      int nMapWidth = Data.GetLength( 0 );
      int nMapHeight = Data.GetLength( 1 );

      // The ramp is limited to half the smaller side. For a 10x6 rectangle a slope area of 5
      // becomes 3.
      int nMidHoriz = nWidth / 2;
      int nMidVert = nHeight / 2;

      // don't allow the slopes to interesect
      if ( nSlopeArea > nMidHoriz )
        nSlopeArea = nMidHoriz;

      if ( nSlopeArea > nMidVert )
        nSlopeArea = nMidVert;

      // Set top and bottom bands to standard ramp vectors (all
      // same except that X and Y are oppositly signed for top and bottom)

      int nTop = 0;
      int nBottom = 0;
      int nRight = 0;

      // rise over run
      float fSlope = fMaxElevation / nSlopeArea;
      float fElevation = 0.0f;

      // this factor is multiplied by the x/y vector elements to produce a unit vector
      float fScaleFactor = 1.0f / (float)Math.Sqrt( fSlope * fSlope + 1.0f );
      fSlope = fScaleFactor * fSlope;

      // The pointer offset is x * nMapHeight + y because y varies fastest in a [x, y] array.
      // Writes through it are not bounds checked, so rcBounds must lie inside the map.
      fixed ( Vector4D* pVectorsArray = &Data[ 0, 0 ] )
      {
        Vector4D* pV;

        for ( int nSlopeIndex = 0; nSlopeIndex < nSlopeArea; nSlopeIndex++ )
        {
          nTop = rcBounds.Top + nSlopeIndex;
          nBottom = rcBounds.Top + nHeight - nSlopeIndex - 1;

          // Each ring starts and ends one pixel further in, giving mitred corners.
          for ( int nWidthIndex = nSlopeIndex; nWidthIndex < nWidth - nSlopeIndex; nWidthIndex++ )
          {
            pV = pVectorsArray + ( ( rcBounds.Left + nWidthIndex ) * nMapHeight + nTop );
            pV->x = 0.0f;
            pV->y = fSlope;
            pV->z = fScaleFactor;
            // Ring i gets elevation i * fSlope, using the normalized slope. The side bands of the
            // same ring get the same value.
            pV->t = fElevation;

            pV = pVectorsArray + ( ( rcBounds.Left + nWidthIndex ) * nMapHeight + nBottom );
            pV->x = 0.0f;
            pV->y = -fSlope;
            pV->z = fScaleFactor;
            pV->t = fElevation;
          }

          // Set left and right bands
          fElevation = nSlopeIndex * fSlope;
          // nTop is reused here as the left column index.
          nTop = rcBounds.Left + nSlopeIndex;
          nRight = rcBounds.Left + nWidth - nSlopeIndex - 1;

          // Starting on the top band's row overwrites the top corners with side vectors. Stopping
          // one row short leaves the bottom corners with the bottom band's vectors.
          for ( int nHeightIndex = nSlopeIndex; nHeightIndex < nHeight - nSlopeIndex - 1; nHeightIndex++ )
          {
            pV = pVectorsArray + ( rcBounds.Top + nHeightIndex + nTop * nMapHeight );
            pV->x = fSlope;
            pV->y = 0.0f;
            pV->z = fScaleFactor;
            pV->t = fElevation;

            pV = pVectorsArray + ( rcBounds.Top + nHeightIndex + nRight * nMapHeight );
            pV->x = -fSlope;
            pV->y = 0.0f;
            pV->z = fScaleFactor;
            pV->t = fElevation;
          }

          fElevation += fSlope;
        }

        // fill center
        for ( int nWidthIndex = nSlopeArea; nWidthIndex < nWidth - nSlopeArea; nWidthIndex++ )
          for ( int nHeightIndex = nSlopeArea; nHeightIndex < nHeight - nSlopeArea; nHeightIndex++ )
          {
            pV = pVectorsArray + ( rcBounds.Top + nHeightIndex + ( rcBounds.Left + nWidthIndex ) * nMapHeight );
            pV->x = 0.0f;
            pV->y = 0.0f;
            pV->z = 1.0f;
            pV->t = fMaxElevation;
          }
      }
    }

    // Fill a rectangle with an elliptic arc from corner to corner
    // - 'rect' specifies the bounding area to fill
    // - 'fMaxElevation' specifies the elevation of the vectors at the cut planes
    //   (maximum elevation of the curve)
    public void FillRectWithEllipticArc( float fMaxElevation, Rectangle rect )
    {
      float fScaleFactor;
      float fXResult, fYResult, fZResult, fHypotenuse, fRadiusDistance;
      float fGamma;
      float fDeltaX = 1.0f;
      float fDeltaY;
      float fYTerm, fXTerm, fXAngle, fYAngle, fXEdge;

      // fDeltaX and fDeltaY start at 1, so distances are measured as if the rectangle's origin lay
      // one pixel before its first cell.
      for ( int nWidthIndex = rect.Left; nWidthIndex < rect.Right; nWidthIndex++ )
      {
        fDeltaY = 1.0f;
        fXTerm = fDeltaX / rect.Width;

        for ( int nHeightIndex = rect.Top; nHeightIndex < rect.Bottom; nHeightIndex++ )
        {
          fYTerm = fDeltaY / rect.Height;

          if ( fXTerm == 0.0 )
            fXAngle = (float)( Math.PI / 2.0 );
          else
            fXAngle = (float)Math.Atan( fYTerm / fXTerm );

          fYAngle = rect.Height * (float)Math.Sin( fXAngle );

          // fXAngle will represent gamma, the angle between the surface
          // and ourselves; it will be zero at rect.right/2 and Pi/2 at left

          if ( fDeltaY > fYAngle )
          {
            // make the vector zero
            Data[ nWidthIndex, nHeightIndex ].x = 0.0f;
            Data[ nWidthIndex, nHeightIndex ].y = 0.0f;
            Data[ nWidthIndex, nHeightIndex ].z = 1.0f;
            Data[ nWidthIndex, nHeightIndex ].t = 0.0f;
          }
          else
          {
            // find the distance to the edge of the ellipse
            fXEdge = rect.Width * (float)Math.Cos( fXAngle );
            fRadiusDistance = (float)Math.Sqrt( fXEdge * fXEdge + fYAngle * fYAngle );
            fHypotenuse = (float)Math.Sqrt( fDeltaX * fDeltaX + fDeltaY * fDeltaY );

            // if the hypotenuse of our distance is greater than the distance
            // to the edge, clip it off to the edge
            if ( fHypotenuse > fRadiusDistance )
              fHypotenuse = fRadiusDistance;

            // compute angle from the surface to the distance point
            fGamma = (float)Math.Acos( fHypotenuse / (float)fRadiusDistance );

            // create a vector representing the surface normal of gamma
            fXResult = (float)Math.Cos( fGamma ) * (float)Math.Cos( fXAngle );
            fYResult = (float)Math.Cos( fGamma ) * (float)Math.Sin( fXAngle );
            fZResult = (float)Math.Sin( fGamma );

            // normalize it to create a unit vector
            fScaleFactor = (float)1.0f / (float)Math.Sqrt( fXResult * fXResult + fYResult * fYResult + fZResult * fZResult );
            fXResult = fXResult * fScaleFactor;
            fYResult = fYResult * fScaleFactor;
            fZResult = fZResult * fScaleFactor;

            // set it to negative so it looks like we're climbing the hill
            Data[ nWidthIndex, nHeightIndex ].x = -fXResult;
            Data[ nWidthIndex, nHeightIndex ].y = -fYResult;
            Data[ nWidthIndex, nHeightIndex ].z = fZResult;
            Data[ nWidthIndex, nHeightIndex ].t = fZResult * fMaxElevation;
          }

          fDeltaY++;
        }

        fDeltaX++;
      }
    }

    // Fill a square area with the arc of a Circle
    // - 'ptOrigin' and 'nRadius' specify the area to fill
    // - 'fMaxElevation' specifies the elevation of the vectors at the cut planes
    //   (maximum elevation of the curve)
    public void FillRectWithCircleArc( float fMaxElevation, Point ptOrigin, int nRadius )
    {
      float fGamma, fScaleFactor, fRadiusDistance;
      float fUnitX, fUnitY, fUnitZ, fXResult, fYResult, fZResult;
      float fRatio;
      int nWidthIndex = ptOrigin.X, nHeightIndex;

      // Fills an nRadius by nRadius block from ptOrigin as one quadrant of a dome. With radius 4,
      // cell (3, 3) is 4.24 away, so it is outside and flat at zero elevation.
      for ( int nDeltaX = 0; nDeltaX < nRadius; nDeltaX++ )
      {
        nHeightIndex = ptOrigin.Y;
        for ( int nDeltaY = 0; nDeltaY < nRadius; nDeltaY++ )
        {
          // find the hypotenuse
          fRadiusDistance = (float)Math.Sqrt( nDeltaX * nDeltaX + nDeltaY * nDeltaY );

          // compute our ratio, and if we are out of bounds, set the vector to
          // zero and set the elevation to max
          fRatio = fRadiusDistance / nRadius;
          if ( fRatio > 1 )
          {
            Data[ nWidthIndex, nHeightIndex ].x = 0.0f;
            Data[ nWidthIndex, nHeightIndex ].y = 0.0f;
            Data[ nWidthIndex, nHeightIndex ].z = 1.0f;
            Data[ nWidthIndex, nHeightIndex ].t = 0.0f;
          }
          else
          {
            // if we are creating a point
            if ( fRadiusDistance == 0 )
            {
              fGamma = (float)( Math.PI / 2.0 );
              fUnitX = 0;
              fUnitY = 0;
              fUnitZ = 1.0f;
            }
            else
            {
              // we must also create a vector which represents the surface normal
              // ..first figure out intersection point

              fUnitX = ( (float)nDeltaX / fRadiusDistance );
              fUnitY = ( (float)nDeltaY / fRadiusDistance );

              // compute the angle of the ramp
              fGamma = (float)Math.Acos( fRadiusDistance / nRadius );

              // now compute the surface vector
              fXResult = (float)Math.Cos( fGamma ) * fUnitX;
              fYResult = (float)Math.Cos( fGamma ) * fUnitY;
              fZResult = (float)Math.Sin( fGamma );

              // normalize it to create a unit vector
              fScaleFactor = (float)1.0f / (float)Math.Sqrt( fXResult * fXResult + fYResult * fYResult + fZResult * fZResult );

              fUnitX = fXResult * fScaleFactor;
              fUnitY = fYResult * fScaleFactor;
              fUnitZ = fZResult * fScaleFactor;
            }

            // set it to negative so it looks like we're climbing the hill
            Data[ nWidthIndex, nHeightIndex ].x = -fUnitX;
            Data[ nWidthIndex, nHeightIndex ].y = -fUnitY;
            Data[ nWidthIndex, nHeightIndex ].z = fUnitZ;
            Data[ nWidthIndex, nHeightIndex ].t = fUnitZ * fMaxElevation;
          }

          nHeightIndex++;
        }
        nWidthIndex++;
      }
    }
    
    /// <summary>
    /// Ramps along x with a normal in the x-z plane. fAlpha runs from 0 to nWidth - 1, so the Acos
    /// argument stays below 1. For width 4 the ratios are 0, 0.25, 0.5 and 0.75. Descending puts
    /// full elevation at the left edge and ascending puts it at the right.
    /// </summary>
    public void FillBumMapRectLeftToRight( Rectangle rect, float fMaxElevation, bool bAscend )
    {
      int nLeft = rect.Left;
      int nTop = rect.Top;
      int nRight = rect.Right;
      int nBottom = rect.Bottom;
      int nWidth = rect.Width;

      float fAlpha, fAngle, fElev;
      float fUnitX, fUnitZ;

      for ( int nWidthInd = nLeft; nWidthInd < nRight; nWidthInd++ )
      {
        // For ascending, we must make goto minimum elevation as UnitX goes to zero or
        // the top image will be assigned the minimum elevation.
        // We normalize the UnitX term to go from [0...1]

        if ( bAscend )
          fAlpha = nWidth - ( nWidthInd - nLeft ) - 1;
        else
          fAlpha = nWidthInd - nLeft;

        fAngle = (float)Math.Acos( fAlpha / nWidth );

        fUnitX = (float)Math.Cos( fAngle );
        fUnitZ = (float)Math.Sin( fAngle );

        // !!! this should never never be needed
        float fScaleFactor = (float)1.0f / (float)Math.Sqrt( fUnitX * fUnitX + fUnitZ * fUnitZ );

        fUnitX = fUnitX * fScaleFactor;
        fUnitZ = fUnitZ * fScaleFactor;

        // Make our z element the current alpha value
        // times the max elevation for this parameter
        fElev = (float)Math.Sin( fAngle ) * fMaxElevation;

        for ( int nHeightInd = nTop; nHeightInd < nBottom; nHeightInd++ )
        {
          Data[ nWidthInd, nHeightInd ].x = fUnitX;
          Data[ nWidthInd, nHeightInd ].y = 0.0f;
          Data[ nWidthInd, nHeightInd ].z = fUnitZ;
          Data[ nWidthInd, nHeightInd ].t = fElev;
        }
      }
    }

    /// <summary>
    /// Same ramp as FillBumMapRectLeftToRight, but along y with a normal in the y-z plane.
    /// </summary>
    public void FillBumMapRectTopToBottom( Rectangle rect, float fMaxElevation, bool bAscend )
    {
      int nLeft = rect.Left;
      int nTop = rect.Top;
      int nRight = rect.Right;
      int nBottom = rect.Bottom;
      int nHeight = rect.Height;

      float fAlpha, fAngle, fElev;
      float fUnitY, fUnitZ;

      for ( int nHeightInd = nTop; nHeightInd < nBottom; nHeightInd++ )
      {
        // for ascending, we must make goto minimum elevation as UnitX goes to zero or
        // the top image will be assigned the minimum elevation.  We do this by
        // subtracting out our actual position and gettting the height minus that position.
        if ( bAscend )
          fAlpha = nHeight - ( nHeightInd - nTop ) - 1;
        else
          fAlpha = nHeightInd - nTop;

        fAngle = (float)Math.Acos( fAlpha / nHeight );

        fUnitY = (float)Math.Cos( fAngle );
        fUnitZ = (float)Math.Sin( fAngle );

        // !!! this should never never be needed
        float fScaleFactor = (float)1.0f / (float)Math.Sqrt( fUnitY * fUnitY + fUnitZ * fUnitZ );

        fUnitY = fUnitY * fScaleFactor;
        fUnitZ = fUnitZ * fScaleFactor;

        // Make our z element the current alpha value
        // times the max elevation for this parameter
        fElev = (float)Math.Sin( fAngle ) * fMaxElevation;

        for ( int nWidthInd = nLeft; nWidthInd < nRight; nWidthInd++ )
        {
          Data[ nWidthInd, nHeightInd ].x = 0.0f;
          Data[ nWidthInd, nHeightInd ].y = fUnitY;
          Data[ nWidthInd, nHeightInd ].z = fUnitZ;
          Data[ nWidthInd, nHeightInd ].t = fElev;
        }
      }
    }

    /// <summary>
    /// Copies rcSource to ptDest with the rows in reverse order. bInvertY negates y so the normals
    /// match the mirrored slope.
    /// </summary>
    public void CopyFlipYRect( Rectangle rcSource, Point ptDest, bool bInvertY )
    {
      int nWidth = rcSource.Width;
      int nHeight = rcSource.Height;
      int x1, y1, x2, y2;

      x2 = ptDest.X;
      x1 = rcSource.Left;

      for ( int nHorizInd = 0; nHorizInd < nWidth; nHorizInd++ )
      {
        y1 = rcSource.Top;
        y2 = ptDest.Y + nHeight - 1;

        if ( bInvertY )
        {
          for ( int nVertInd = 0; nVertInd < nHeight; nVertInd++ )
          {
            Data[ x2, y2 ] = Data[ x1, y1 ];
            Data[ x2, y2 ].y = -Data[ x2, y2 ].y;

            y2--;
            y1++;
          }
        }
        else
        {
          for ( int nVertInd = 0; nVertInd < nHeight; nVertInd++ )
          {
            Data[ x2, y2 ] = Data[ x1, y1 ];
            y2--;
            y1++;
          }
        }

        x2++;
        x1++;
      }
    }

    /// <summary>
    /// Copies rcSource to ptDest with the columns in reverse order. bInvertX negates x so the
    /// normals match the mirrored slope.
    /// </summary>
    public void CopyFlipXRect( Rectangle rcSource, Point ptDest, bool bInvertX )
    {
      int nWidth = rcSource.Width;
      int nHeight = rcSource.Height;
      int x1 = rcSource.Left;
      int y1 = rcSource.Top;
      int x2 = ptDest.X + nWidth - 1;
      int y2 = ptDest.Y;

      for ( int nHorizInd = 0; nHorizInd < nWidth; nHorizInd++ )
      {
        y1 = rcSource.Top;
        y2 = ptDest.Y;

        if ( bInvertX )
        {
          for ( int nVertInd = 0; nVertInd < nHeight; nVertInd++ )
          {
            Data[ x2, y2 ] = Data[ x1, y1 ];
            Data[ x2, y2 ].x = -Data[ x2, y2 ].x;

            y2++;
            y1++;
          }
        }
        else
        {
          for ( int nVertInd = 0; nVertInd < nHeight; nVertInd++ )
          {
            Data[ x2, y2 ] = Data[ x1, y1 ];
            y2++;
            y1++;
          }
        }

        x2--;
        x1++;
      }
    }

    public void CopyRect( Rectangle rcSource, Point ptDest )
    {
      int xSource = rcSource.Left;
      int ySource = rcSource.Top;

      int xDest = ptDest.X;
      int yDest = ptDest.Y;

      int nWidth = rcSource.Width;
      int nHeight = rcSource.Height;

      for ( int nHorizInd = 0; nHorizInd < nWidth; nHorizInd++ )
      {
        ySource = rcSource.Top;
        yDest = ptDest.Y;

        for ( int nVertInd = 0; nVertInd < nHeight; nVertInd++ )
        {
          Data[ xDest, yDest ] = Data[ xSource, ySource ];

          yDest++;
          ySource++;
        }
        xDest++;
        xSource++;
      }
    }

    /// <summary>
    /// The vector is passed by ref to avoid a copy per call. Each cell receives it by assignment.
    /// </summary>
    public void FillRectWithVector( Rectangle rect, ref Vector4D vector )
    {
      int nRight = rect.Right;
      int nBottom = rect.Bottom;

      for ( int nWidthIndex = rect.Left; nWidthIndex < nRight; nWidthIndex++ )
        for ( int nHeightIndex = rect.Top; nHeightIndex < nBottom; nHeightIndex++ )
          Data[ nWidthIndex, nHeightIndex ] = vector;
    }

    #endregion
  }
}
