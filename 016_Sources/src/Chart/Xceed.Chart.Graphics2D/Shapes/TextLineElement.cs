namespace Xceed.Chart.Graphics2D.Shapes
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using Xceed.Chart.GraphicsCore;

	[EditorBrowsable( EditorBrowsableState.Never )]
	public partial class TextLineElement : TextElement
	{
		// accumulated y position of this word, 
		// useful for super and subscript
		public float m_fAccumBaseLineOffset;
		public string m_sText;
		public SharedFont m_Font;
		public TextFontType m_TextFontType;

		public System.Drawing.StringFormat m_StringFormat;
		public ShadowBase m_Shadow;
		public FillEffectBase m_FillEffect;
		public LinePropertiesBase m_LineProperties;
		/// <summary>
		/// Built lazily by RenderShape and kept until Dispose, so it reflects the shape rectangle
		/// at first use.
		/// </summary>
		public PathArray m_arrPaths;

		public TextLineElement()
		{
		}

		/// <summary>
		/// Same assignments as Init; keep the two in step. Both reset the accumulated baseline
		/// offset to 0.
		/// </summary>
		public TextLineElement( 
			string sText,
			SharedFont font,
			TextFontType textFontType,
			System.Drawing.StringFormat stringFormat, 
			FillEffectBase fillEffect,
			LinePropertiesBase lineProperties,
			ShadowBase shadow)
		{
			this.m_sText = sText;
			this.m_Font = font;
			this.m_StringFormat = stringFormat;
			this.m_FillEffect = fillEffect;
			this.m_Shadow = shadow;
			this.m_LineProperties = lineProperties;
			this.m_TextFontType = textFontType;
			this.m_fAccumBaseLineOffset = 0;
		}

		/// <summary>
		/// Reinitialises a reused element the same way the constructor does.
		/// </summary>
		public void Init( 
			string sText, 
			SharedFont font,
			TextFontType textFontType,
			System.Drawing.StringFormat stringFormat, 
			FillEffectBase fillEffect,
			LinePropertiesBase lineProperties,
			ShadowBase shadow)
		{
			this.m_sText = sText;
			this.m_Font = font;
			this.m_StringFormat = stringFormat;
			this.m_FillEffect = fillEffect;
			this.m_Shadow = shadow;
			this.m_LineProperties = lineProperties;
			this.m_TextFontType = textFontType;
			this.m_fAccumBaseLineOffset = 0;

		}

		/// <summary>
		/// On a space, walks back to the last non-space before it, stopping at index 0; otherwise
		/// walks forward to the last character of the current word. In "ab  cd", index 3 gives 1
		/// and index 4 gives 5. nIndex must be a valid index.
		/// </summary>
		public int LocateWordEnd( int nIndex )
		{
			if( m_sText[ nIndex ] == ' ' )
			{
				for( nIndex--; (nIndex > 0) && (m_sText[ nIndex ] == ' '); nIndex-- );

				return nIndex;
			}

			for( ; (nIndex < m_sText.Length - 1) && (m_sText[ nIndex + 1] != ' '); nIndex++ );

			if( nIndex == m_sText.Length )
				nIndex--;

			return nIndex;
		}

		/// <summary>
		/// From the end of a word, returns the end of the previous word, e.g. 4 gives 1 in "ab cd".
		/// Returns nIndex unchanged when no earlier word exists; callers use that equality to stop.
		/// </summary>
		public int MovePrevWord( int nIndex )
		{
			int nStart = nIndex;

			for( nIndex--; (nIndex >= 0) && (m_sText[ nIndex ] != ' '); nIndex-- );

			if( nIndex == -1 )
				return nStart;

			for( ; (nIndex >= 0) && (m_sText[ nIndex ] == ' '); nIndex-- );

			if( nIndex == -1 )
				return nStart;

			return nIndex;
		}

		/// <summary>
		/// Skips the spaces after nIndex and returns the end of the next word, e.g. 1 gives 4 in
		/// "ab cd". Returns nIndex unchanged when only spaces follow.
		/// </summary>
		public int MoveNextWord( int nIndex )
		{
			int nStart = nIndex;
			int nLen = m_sText.Length;

			for( nIndex++; (nIndex < nLen) && (m_sText[ nIndex ] == ' '); nIndex++ );

			if( nIndex == m_sText.Length )
				return nStart;

			for( ; (nIndex < nLen - 1) && (m_sText[ nIndex + 1] != ' '); nIndex++ );			

			return nIndex;
		}
		
		/// <summary>
		/// Splits off the longest whole-word prefix narrower than fMaxWidth and returns it; this
		/// element keeps the rest, leading spaces included. Returns null only when shrinking finds
		/// no word that fits.
		/// </summary>
		public TextLineElement SplitWord( float fMaxWidth, Graphics g )
		{
			int nOriginalLen = m_sText.Length;

			// calculate an estimated point of break
			int nEstSplit = (int)(( fMaxWidth / m_Size.Width ) * nOriginalLen );

			// set search bounds
			if( nEstSplit < 0 )
				nEstSplit = 0;

			// The estimate scales the length by the width ratio, e.g. max 50 of width 200 over 40
			// characters gives 10; it is clamped to a valid index.
			if( nEstSplit >= nOriginalLen )
				nEstSplit = nOriginalLen - 1;

			// locate to a given word
			nEstSplit = LocateWordEnd( nEstSplit );

			string sTokenFrag = m_sText.Substring( 0, nEstSplit + 1 );
 
			// Measured as is, so any leading spaces in the fragment count toward its width.
			float fLastWidth = InternalMeasureNoSpaces( sTokenFrag, g ).Width;
			float fWidth;
			bool increased = fLastWidth < fMaxWidth;    // check if fragment is smaller than total space available

			if( increased )
			{
				for(;;)
				{
					// Grows one word at a time; fLastWidth keeps the width of the last prefix that
					// fit, and the first prefix reaching fMaxWidth stops the growth.
					int nPrev = MoveNextWord( nEstSplit );

					// stop when we can't move next
					if( nPrev == nEstSplit )
						break;   // no more words

					sTokenFrag = m_sText.Substring( 0, nPrev + 1 );
					fWidth = InternalMeasureNoSpaces( sTokenFrag, g).Width;

					// stop the move once the space available is reached
					if( fWidth >= fMaxWidth )
						break;   // no more words

					// cache last successful looked-up width
					fLastWidth = fWidth;
					nEstSplit = nPrev;
				}
			}
			else
			{
				bool bFound = false;

				// find the word fragment, so it is smaller then max allowed width
				for(;;)
				{
					// Shrinks one word at a time until a prefix narrower than fMaxWidth is found.
					int nPrev = MovePrevWord( nEstSplit );

					// stop when we can't move previous
					if( nPrev == nEstSplit )
						break;

					sTokenFrag = m_sText.Substring( 0, nPrev + 1 );
					nEstSplit = nPrev;

					fWidth = InternalMeasureNoSpaces( sTokenFrag, g).Width;

					// move previous, until we find a smaller fragment then
					// what we have (e.g. we crop to previous word).
					if( fWidth < fMaxWidth)
					{
						// cache last successful looked-up width
						fLastWidth = fWidth;

						bFound = true;
						break;
					}
				}

				// we couldn't locate the next word because m_Size.Width is bigger then total space
				// return null to indicate that we need to crop
				if( bFound == false )
					return null;
			}

			sTokenFrag = m_sText.Substring( 0, nEstSplit + 1 );

			// The remainder starts right after the split, so its leading spaces stay and become
			// lead space when it is next measured.
			m_sText = m_sText.Substring( nEstSplit + 1, nOriginalLen - nEstSplit - 1 );
 
			TextLineElement tleFragment = 
				new TextLineElement( sTokenFrag, this.m_Font, m_TextFontType, m_StringFormat, 
				m_FillEffect, m_LineProperties, m_Shadow);

			// The fragment is not measured again: it takes the cached prefix width and the font
			// line spacing, and inherits this element's lead space and baseline offset.
			tleFragment.m_Size.Width = fLastWidth;
			tleFragment.m_Size.Height = m_Font.m_fLineSpacing;

			// spaces for the first word handled special
			tleFragment.m_fLeadSpace = this.m_fLeadSpace;

			tleFragment.m_fAccumBaseLineOffset = this.m_fAccumBaseLineOffset;

			return tleFragment;
		}

		/// <summary>
		/// Like SplitWord but at character level, with no word bounds.
		/// </summary>
		public TextLineElement Split( float fMaxWidth, Graphics g )
		{
			// calculate an estimated point of break
			int nEstSplit = (int)(( fMaxWidth / m_Size.Width ) * m_sText.Length );

			// set search bounds
			if( nEstSplit < 0 )
				nEstSplit = 0;

			if( nEstSplit >= m_sText.Length )
				nEstSplit = m_sText.Length - 1;

			string sTokenFrag = m_sText.Substring( 0, nEstSplit + 1 );

			SizeF szFragMeasured = InternalMeasure( sTokenFrag, g );

			// check if fragment is smaller than total space available
			bool increased = szFragMeasured.Width < fMaxWidth;

			// adjust our estimate until we find the point closest to the destination size
			if( increased )
			{
				// Grows one character at a time and steps back at the first prefix wider than
				// fMaxWidth; if the whole text fits, the remainder ends up empty.
				while( nEstSplit < m_sText.Length - 1 )
				{
					nEstSplit++;

					sTokenFrag = m_sText.Substring( 0, nEstSplit + 1 );

					if( InternalMeasure( sTokenFrag, g).Width > fMaxWidth )
					{
						nEstSplit--;
						break;
					}
				}
			}
			else
			{
				// Returns null only when the estimate is already at the first character; otherwise
				// shrinking stops at index 0, so at least one character is split off even if it is
				// wider than fMaxWidth.
				if( nEstSplit == 0 )
					return null;

				for(;;)
				{
					nEstSplit--;

					sTokenFrag = m_sText.Substring( 0, nEstSplit + 1 );

					
					if( InternalMeasure( sTokenFrag, g).Width < fMaxWidth )
						break;

					if( nEstSplit < 1 )
						break;
				}
			}

			sTokenFrag = m_sText.Substring( 0, nEstSplit + 1 );

			m_sText = m_sText.Substring( nEstSplit + 1, m_sText.Length - nEstSplit - 1 );
 
			TextLineElement tleFragment = 
				new TextLineElement( sTokenFrag, this.m_Font, m_TextFontType, m_StringFormat, 
									m_FillEffect, m_LineProperties, m_Shadow);

			// Measure trims the fragment's edge spaces into its own lead space, which is then
			// overwritten by this element's.
			tleFragment.Measure( g );

			tleFragment.m_fLeadSpace = this.m_fLeadSpace;
			tleFragment.m_fAccumBaseLineOffset = this.m_fAccumBaseLineOffset;

			return tleFragment;
		}

		/// <summary>
		/// m_sText must not be empty, or Substring throws.
		/// </summary>
		public TextLineElement SplitFirstLetter( Graphics g )
		{
			// grab the first character
			string sTokenFrag = m_sText.Substring( 0, 1 );

			m_sText = m_sText.Substring( 1, m_sText.Length - 1 );
 
			TextLineElement tleFragment = 
				new TextLineElement( sTokenFrag, this.m_Font, m_TextFontType, m_StringFormat, 
									m_FillEffect, m_LineProperties, m_Shadow);

			tleFragment.Measure( g );

			tleFragment.m_fLeadSpace = this.m_fLeadSpace;
			tleFragment.m_fAccumBaseLineOffset = this.m_fAccumBaseLineOffset;

			return tleFragment;
		}

		/// <summary>
		/// Includes the edge spaces that MeasureSingleLine trimmed off.
		/// </summary>
		public float GetTotalWidth()
		{
			return m_Size.Width + m_fLeadSpace + m_fTrailSpace;
		}

		public SizeF GetTotalSize()
		{
			return new SizeF(m_Size.Width + m_fLeadSpace + m_fTrailSpace, m_Size.Height);
		}

		/// <summary>
		/// Only the cached paths are owned here; clearing the field lets RenderShape rebuild them.
		/// </summary>
		public override void Dispose()
		{
			if( m_arrPaths != null )
			{
				m_arrPaths.Dispose();
				m_arrPaths = null;
			}
		}

		/// <summary>
		/// Height is always the font line spacing, whatever the measured bounds, so every element
		/// on a line gets the same height.
		/// </summary>
		public override void Measure(Graphics g)
		{
			MeasureSingleLine( g );
			m_Size.Height = m_Font.m_fLineSpacing;
		}

		public void MeasureSingleLine(Graphics g)
		{
			// Trims edge spaces out of m_sText and records them as widths: "  ab " with space size
			// 3 gives lead 6, trail 3 and text "ab". An all-space text becomes empty, with every
			// space counted as lead. A second call finds nothing to trim and resets both to 0.
			int nOriginalLen = m_sText.Length;

			if( nOriginalLen == 0 )
			{
				m_Size.Width = 0;
				m_Size.Height = 0;

				m_fLeadSpace = 0;
				m_fTrailSpace = 0;

				return;
			}

			// A layout box large enough that the measurement does not wrap or clip.
			System.Drawing.RectangleF rf = new RectangleF( 0, 0, 100000, 100000 );

			if( ( m_sText[0] == ' ' ) || ( m_sText[nOriginalLen - 1] == ' ' ) )
			{
				// cache spaces at the edges
				// trim whitespace at the front and at the end and cache it
				int nEnd = 0;
				int nBegin = 0;
				int nFinish = 0;

				for( nEnd = 0; nEnd < nOriginalLen; nEnd++ )
				{
					if( m_sText[ nEnd ] != ' ' )
						break;

					nBegin++;
				}

				for( nEnd = nOriginalLen - 1; nEnd >= nBegin; nEnd-- )
				{
					if( m_sText[ nEnd ] != ' ' )
						break;

					nFinish++;
				}

				m_fLeadSpace = m_Font.m_fSpaceSize * nBegin;
				m_fTrailSpace = m_Font.m_fSpaceSize * nFinish;

				// adjust the text and store whitespace offset
				m_sText = m_sText.Substring( nBegin, m_sText.Length - nBegin - nFinish );
			}
			else
			{	
				m_fLeadSpace = 0;
				m_fTrailSpace = 0;
			}


			if( m_sText.Length != 0 )
			{
				CharacterRange[] charRanges = new CharacterRange[1];
                Region[] regMeasurableRange = new Region[1];

                charRanges[0].First = 0;
                charRanges[0].Length = m_sText.Length;

                // The shared StringFormat's measurable range is overwritten by every measurement,
                // so it is set again before each call.
                m_StringFormat.SetMeasurableCharacterRanges( charRanges );

                regMeasurableRange = g.MeasureCharacterRanges( m_sText, m_Font.m_Font, rf, m_StringFormat);

                rf = regMeasurableRange[0].GetBounds( g );

                regMeasurableRange[0].Dispose(); // Dispose region object immediately instead of waiting for GC                
            }
			else
			{
				rf = new RectangleF( 0, 0, 0, m_Font.m_fLineSpacing );
			}


			// The offset accumulates: every Measure call shifts it again by the font's baseline
			// offset, until the constructor or Init resets it.
			if( m_TextFontType == TextFontType.SubScript )
			{
				m_fAccumBaseLineOffset -= m_Font.m_fBaseLineOffset;
			}
			else if( m_TextFontType == TextFontType.SuperScript )
			{
				m_fAccumBaseLineOffset += m_Font.m_fBaseLineOffset;
			}


			m_Size.Width = rf.Width;
			m_Size.Height = rf.Height;
		}

		/// <summary>
		/// Outside SVG, shapes that need a path use cached paths and get a separate border pass;
		/// otherwise the shape draws itself, with line properties set in the fill pass and no
		/// border pass.
		/// </summary>
		protected void RenderShape(GraphicsDeviceGDI device, ShapeBase shape, TextRenderPass renderPass, bool bNeedsPath )
		{
			if( ( bNeedsPath == true ) && ( device.m_nRenderMode != Xceed.Chart.GraphicsCore.DeviceRenderMode.SVG ) )
			{
				// Generated only once from shape.m_Rect; a later change to that rectangle takes
				// effect only after Dispose clears the cache.
				if( m_arrPaths == null )
				{
					m_arrPaths = new PathArray(1);
					shape.GeneratePaths( m_arrPaths, shape.m_Rect );
				}

				switch( renderPass )
				{
					case TextRenderPass.PassPaintFill:
					{
						// fill background with fill effect
						device.ActivateFillEffect( m_FillEffect );
						shape.RenderPathFilling( m_arrPaths[0], ShapeOrientation.Deg0 );
					}
						break;

					case TextRenderPass.PassPaintShadow:
					{
						// The path shadow is drawn only when the shadow type is not None.
						if( m_Shadow.m_nType != ShadowType.None )
						{
							device.ActivateShadow( m_Shadow );
							shape.RenderPathShadow( m_arrPaths[0], ShapeOrientation.Deg0, true );
							device.ActivateShadowProjection( null );
						}
					}
						break;

					case TextRenderPass.PassPaintBorder:
					{
						device.ActivateLineProperties( m_LineProperties, 0 );
						shape.RenderPathsLines( m_arrPaths );
					}
						break;
				}
			}
			else
			{
				switch( renderPass )
				{
					case TextRenderPass.PassPaintFill:
					{
						// fill background with fill effect
						device.ActivateFillEffect( m_FillEffect );
						device.ActivateLineProperties( m_LineProperties, 0 );
 
						shape.Render();
					}
						break;

					case TextRenderPass.PassPaintShadow:
					{
						device.ActivateShadow( m_Shadow );
						shape.RenderShadow();
						device.ActivateShadowProjection( null );

					}
						break;
				}
			}
		}

		/// <summary>
		/// Measures sText without its edge spaces, then adds them back at m_fSpaceSize each, e.g.
		/// "ab  " adds 2 * m_fSpaceSize. sText must not be empty.
		/// </summary>
		protected SizeF InternalMeasure( string sText, Graphics g)
		{
			int nOriginalLen = m_sText.Length;

			if( nOriginalLen == 0 )
				return new SizeF( 0, 0 );

            RectangleF rf = new RectangleF(0, 0, 100000, 100000);

            // ignore first whitespaces
			int nEnd = 0;
			int nBegin = 0;
			for( nEnd = 0; (nEnd < sText.Length); nEnd++ )
			{
				if( sText[ nEnd ] != ' ' )
					break;

				// nBegin never passes the last index, so the backward scan below stays in range
				// even on an all-space string.
				if( nEnd < sText.Length - 1)
					nBegin++;
			}

			// ignore last whitespaces
			for( nEnd = sText.Length - 1; (sText[ nEnd ] == ' ' ) && (nBegin < nEnd); nEnd-- );

            // MeasureCharacterRanges don't product exception, but it return bad results for input strings including LF and Space Chars
            // So we need to do some clipping
            if (nEnd - nBegin != 0)
            {
                CharacterRange[] charRanges = new CharacterRange[1];
                Region[] regMeasurableRange = new Region[1];

                charRanges[0].First = nBegin;
                charRanges[0].Length = nEnd - nBegin + 1;

                m_StringFormat.SetMeasurableCharacterRanges(charRanges);

                regMeasurableRange = g.MeasureCharacterRanges(sText, m_Font.m_Font, rf, m_StringFormat);

                rf = regMeasurableRange[0].GetBounds(g);

                // release the Region resource after each method call
                regMeasurableRange[0].Dispose();
            }
            else
            {                
                rf = new RectangleF(0, 0, 0, m_Font.m_fLineSpacing);
            }

			// we need to add trailing space because the library is a bit schizophrenic in its space handling, 
			// sometimes a space is reported by MeasureCharacterRanges at the end and sometimes not. 
			// since we didn't handle spaces on previous lines we need to account for them now.
			return new SizeF( rf.Width + (sText.Length - (nEnd - nBegin + 1)) * m_Font.m_fSpaceSize, rf.Height);
		}

		/// <summary>
		/// Measures the whole string as given, with no space trimming and no space-size correction;
		/// an empty string gives zero width and line-spacing height.
		/// </summary>
		protected SizeF InternalMeasureNoSpaces(string sText, Graphics g)
		{
			RectangleF rf = new RectangleF( 0, 0, 100000, 100000 );

			string sToken = sText;

			if( sToken.Length != 0 )
			{
				CharacterRange[] charRanges = new CharacterRange[1];
				Region[] regMeasurableRange = new Region[1];

				charRanges[0].First = 0;
				charRanges[0].Length = sToken.Length;

				m_StringFormat.SetMeasurableCharacterRanges( charRanges );

				regMeasurableRange = g.MeasureCharacterRanges( sToken, m_Font.m_Font, rf, m_StringFormat);

				rf = regMeasurableRange[0].GetBounds( g );

                // release the Region resource after each method call
                regMeasurableRange[0].Dispose();
            }
			else
			{
				rf = new RectangleF( 0, 0, 0, m_Font.m_fLineSpacing );
			}

			return new SizeF( rf.Width, rf.Height);
		}
	}
}
