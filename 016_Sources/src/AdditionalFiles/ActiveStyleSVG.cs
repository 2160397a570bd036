/*
 * Tracks the SVG styling state currently in force on a GDI-backed device that writes SVG markup
 * into the device's StringBuilder, covering fill, font, interactivity, shape-rendering and stroke.
 * Each style keeps a hashtable of SVG attributes; its setters rebuild that table and mark the
 * style unapplied. ActiveStyleCollectionSVG holds styles in nesting order: ApplyStyle closes open
 * tags from the innermost style down to the first unapplied one, then reopens them with fresh
 * attributes, and CloseTags closes whatever is still open. Fill styles place gradient, pattern and
 * filter definitions in device-wide shared stores keyed by strings, so identical effects reuse one
 * definition id. Calibrate then adds per-shape pattern elements to the device's derived-styles
 * list and points the fill attribute at them.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Xceed.Chart.Utilities;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.GraphicsCore.SVG;

namespace Xceed.Chart.Graphics2D
{
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class ActiveStyleCollectionSVG : ActiveStyleBaseSVG
	{
		/// <summary>
		/// Ordered outermost first: index 0 becomes the outermost SVG element and the last index
		/// the innermost, which is why tags are closed by walking backwards.
		/// </summary>
		public ArrayList	m_Styles;

		public ActiveStyleCollectionSVG(GraphicsDeviceGDI device)
			:base(device)
		{
			m_Device = device;
			m_Styles = new ArrayList();
		}

		/// <summary>
		/// Leaves StyleApplied untouched, so a later ApplyStyle reopens only from the first style
		/// that is still unapplied; styles that were applied and closed here are not written again
		/// by it.
		/// </summary>
		public void CloseTags()
		{
			ActiveStyleBaseSVG style;
			for(int i = m_Styles.Count - 1; i >= 0; i--)
			{
				style = (ActiveStyleBaseSVG)m_Styles[i];
				if(style.TagOpen)
				{
					m_Device.m_GraphicsSVG.m_sSVG.Append("</" + style.GetElementName() + ">\r\n");
					style.TagOpen = false;
				}
			}
		}

		/// <summary>
		/// Example with styles [A, B, C] where only B is unapplied: C's and then B's open tags are
		/// closed, then B and C are reopened with current attributes while A stays open. A change
		/// to an outer style therefore forces every inner style to be re-emitted.
		/// </summary>
		public void ApplyStyle()
		{
			// We have to close and open tags in case some tags already applied
			// shouldn't affect some current styles, e.g.: clip paths, gradiants, etc.
			int nNonAppliedStyle = GetMinNonAppliedStyle();
			// An empty list, or one where every style is already applied, writes nothing.
			if(nNonAppliedStyle == -1)
				return;

			ActiveStyleBaseSVG style;
			// Only tags at or inside the first unapplied style are closed; outer tags keep
			// enclosing the output.
			for(int i = m_Styles.Count - 1; i >= nNonAppliedStyle; i--)
			{
				style = (ActiveStyleBaseSVG)m_Styles[i];
				if(style.TagOpen)
				{
					m_Device.m_GraphicsSVG.m_sSVG.Append("</" + style.GetElementName() + ">\r\n");
					style.TagOpen = false;
				}
			}

			StringBuilder sb = m_Device.m_GraphicsSVG.m_sSVG;
			Hashtable attributes;
			string sAttributes;
			for(int i = nNonAppliedStyle; i < m_Styles.Count; i++)
			{
				style = (ActiveStyleBaseSVG)m_Styles[i];

				// Refreshes the attribute table before it is written; for an entity style this
				// merges its children's tables.
				style.UpdateAttributes();
				attributes = style.m_Attributes;
				// A style with an empty table writes no element and keeps TagOpen false, yet is
				// still marked applied, so CloseTags will not emit a closing tag for it.
				if(attributes != null && attributes.Count > 0)
				{
					sAttributes = "";
					foreach(string key in attributes.Keys)
					{
						sAttributes += key + "='" + attributes[key] + "' ";
					}
					sb.Append("<");
					sb.Append(style.GetElementName());
					sb.Append(" " + sAttributes);
					// Custom attributes are appended raw after the generated ones, but only when
					// the table above is non-empty.
					if(style.m_sCustomAttributes != null)
						sb.Append(" " + style.m_sCustomAttributes);
					sb.Append(">\r\n");
					style.TagOpen = true;
				}
				style.StyleApplied = true;
			}
		}

		/// <summary>
		/// Returns the index of the first style whose StyleApplied is false, or -1 when there is
		/// none or the list is empty.
		/// </summary>
		public int GetMinNonAppliedStyle()
		{
			ActiveStyleBaseSVG style;
			int nMin = -1;
			for(int i = 0; i < m_Styles.Count; i++)
			{
				style = (ActiveStyleBaseSVG)m_Styles[i];
				if(!style.StyleApplied)
				{
					nMin = i;
					break;
				}
			}

			return nMin;
		}
	}

	/// <summary>
	/// Collection that behaves as a single style: its own attribute table is the merge of its
	/// children's, so they are emitted as one element.
	/// </summary>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class ActiveEntityStyleSVG : ActiveStyleCollectionSVG
	{

		public ActiveEntityStyleSVG(GraphicsDeviceGDI device) : base(device)
		{
		}

		/// <summary>
		/// Children are merged in list order, so a later child overrides an earlier one on the same
		/// key; for example fill=red in child 0 and fill=none in child 1 leaves fill=none.
		/// </summary>
		public override void  UpdateAttributes()
		{
			m_Attributes.Clear();

			ActiveStyleBaseSVG style;
			Hashtable attributes;

			for(int i = 0; i < m_Styles.Count; i++)
			{
				style = (ActiveStyleBaseSVG)m_Styles[i];
				style.UpdateAttributes();
				attributes = style.m_Attributes;

				foreach(string key in attributes.Keys)
				{
					m_Attributes[key] = attributes[key];
				}
			}
		}

		/// <summary>
		/// Reads true only when every child is applied, and true for an empty list; setting it
		/// pushes the value to every child.
		/// </summary>
		public override bool StyleApplied
		{
			get
			{
				ActiveStyleBaseSVG style;

				for(int i = 0; i < m_Styles.Count; i++)
				{
					style = (ActiveStyleBaseSVG)m_Styles[i];
					if(!style.StyleApplied)
						return false;
				}

				return true;
			}
			set
			{
				ActiveStyleBaseSVG style;

				for(int i = 0; i < m_Styles.Count; i++)
				{
					style = (ActiveStyleBaseSVG)m_Styles[i];
					style.StyleApplied = value;
				}
			}
		}
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class ActiveFillStyleSVG : ActiveStyleBaseSVG
	{
		/// <summary>
		/// When true, Calibrate uses m_rcCalibrationRectangle in place of the rectangle it is
		/// passed.
		/// </summary>
		public bool						m_bUseCalibrationRectangle;
		public RectangleF				m_rcCalibrationRectangle;

		/// <summary>
		/// Definition last chosen by SetFillStyle; Stretch and Calibrate build derived pattern ids
		/// and fill references from its id.
		/// </summary>
		internal SharedDefSVG			m_SharedFillDefSVG;
		internal FillEffectBase			m_FillEffect;
		internal ShadowBase				m_Shadow;

		/// <summary>
		/// False whenever the fill attribute is "none".
		/// </summary>
		internal bool					m_bStyleValid;
		/// <summary>
		/// Set only for non-solid fill effects; Calibrate does nothing beyond setting the paint
		/// pass while it is null.
		/// </summary>
		internal FillEffectMapping		m_Mapping;
		/// <summary>
		/// Best size of the current fill effect, refreshed by GetSharedSVGFillStyleFromFillEffect
		/// and read by every stretch and reposition calculation.
		/// </summary>
		internal Size					m_Size;

		public ActiveFillStyleSVG(GraphicsDeviceGDI device)
			:base(device)
		{
			m_Mapping = null;
			m_bUseCalibrationRectangle = false;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public void SetShadow(ShadowBase shadow)
		{
			// The early return needs both shadows non-null and equal; a null shadow is always
			// processed again.
			if(m_Shadow != null && shadow != null && m_Shadow.Equals(shadow))
			{
				return;
			}

			m_FillEffect = null;
			m_Mapping = null;

			// Clearing is required because SetFillColorStyleInternal only adds keys, so a stale
			// filter or fill-opacity would otherwise survive.
			m_Attributes.Clear();

			if(shadow == null || shadow.m_nType == ShadowType.None)
			{
				SetFillStyle(null);
			}
			else if(shadow.m_nType == ShadowType.Solid)
			{
				SetFillColorStyleInternal(shadow.m_Color);
			}
			else
			{
				BlurFilter blurFilter = new BlurFilter();
				blurFilter.InitFromShadow(shadow);

				// Blur shadows share one filter definition per filter key; the fill colour is then
				// added next to the filter reference.
				SharedDefSVG filterStyle = GetSharedSVGFilterStyleFromFilter(blurFilter);

				m_Attributes["filter"] = filterStyle.m_sReference;

				SetFillColorStyleInternal(shadow.m_Color);
			}

			m_bStyleApplied = false;
			m_Shadow = shadow;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public void SetFillEffect(FillEffectBase fe)
		{
			// The shadow is dropped before the equality check; SetShadow nulls m_FillEffect, so a
			// fill effect set after a shadow never hits the early return.
			m_Shadow = null;

			if(m_FillEffect != null && fe != null && m_FillEffect.Equals(fe))
			{
				return;
			}

			m_FillEffect = fe;

			m_Attributes.Clear();
			m_Mapping = null;

			if(fe == null)
			{
				SetFillStyle(null);
			}
			else
			{
				if(fe.m_nType == FillEffectType.Solid)
				{
					SetFillColorStyleInternal(fe.GetColor());
				}
				else
				{
					SharedDefSVG fillStyle = GetSharedSVGFillStyleFromFillEffect(fe);
					// The mapping is recorded only for non-solid effects, which is what lets
					// Calibrate build a per-shape pattern later.
					m_Mapping = fe.m_Mapping;

					SetFillStyle(fillStyle);
				}

				// Image filters are added as a filter attribute on top of whichever fill was
				// chosen above.
				if(fe.HasImageFilters())
				{
					SharedDefSVG filterStyle = GetSharedSVGFilterStyleFromImageFiltersCollection(
						fe.m_ImageFiltersCollection);

					m_Attributes["filter"] = filterStyle.m_sReference;
				}
			}

			m_bStyleApplied = false;
		}

		/// <summary>
		/// Resets effect, shadow and mapping so a later SetFillEffect or SetShadow cannot return
		/// early against stale objects, and Calibrate stays inactive.
		/// </summary>
		public void SetFillColorStyle(Color color)
		{
			m_Attributes.Clear();
			m_FillEffect = null;
			m_Shadow = null;
			m_Mapping = null;

			SetFillColorStyleInternal(color);

			m_bStyleApplied = false;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public void SetFillStyle(SharedDefSVG fillStyle)
		{
			if(fillStyle == null)
			{
				m_Attributes["fill"] = "none";
				m_bStyleValid = false;
				return;
			}

			m_Attributes["fill"] = fillStyle.m_sReference;
			m_SharedFillDefSVG = fillStyle;

			m_bStyleValid = true;
		}

		/// <summary>
		/// Lookup order: the fast key cached on the effect, then the slow string key translated by
		/// the store, where 0 means absent; on a miss a new definition is created and the fast key
		/// is cached back on the effect.
		/// </summary>
		internal SharedDefSVG GetSharedSVGFillStyleFromFillEffect(FillEffectBase fe)
		{
			SharedObjectCollection styleStore = m_Device.m_SharedStylesSVG;
			FillType sizeFillType = fe.GetFillType();
			// Recomputed on every call, cache hit or not, from a temporary FillType that is
			// disposed at once.
			m_Size = sizeFillType.GetBestSize();
			sizeFillType.Dispose();
			SharedDefSVG fillStyle = (SharedDefSVG)styleStore.GetObjectFromFastKey(
				fe.m_nFastKey);

			if(fillStyle == null)
			{
				string sSlowKey = fe.GetKey(false);

				long nFastKey = styleStore.GetFastKeyFromSlowKey(sSlowKey);

				if(nFastKey == 0)
				{
					FillType fillType = fe.GetFillType();

					fillStyle = new SharedDefSVG();
					fe.m_nFastKey = styleStore.AddObject(sSlowKey, fillStyle);

					// Count is read after AddObject, so a store that held 2 entries names the new
					// definition "Fill_3".
					fillStyle.m_sId = "Fill_" + styleStore.Count.ToString();
					fillStyle.m_sReference = "url(#" + fillStyle.m_sId + ")";
					fillStyle.m_sDefinition = fillType.GetSVGDefinition(fillStyle.m_sId, 
						m_Device.m_SVGRenderSetting);
					fillType.Dispose();
				}
				else
				{
					fe.m_nFastKey = nFastKey;
					fillStyle = (SharedDefSVG)styleStore.GetObjectFromFastKey(
						nFastKey);
				}
			}

			return fillStyle;
		}

		internal SharedDefSVG GetSharedSVGFilterStyleFromImageFiltersCollection(
			ImageFiltersCollection imageFilters)
		{
			// A single filter goes through the per-filter path, so it shares a definition with the
			// same filter used on its own, such as a shadow blur with the same key.
			if(imageFilters.Count == 1)
			{
				return GetSharedSVGFilterStyleFromFilter((Filter)imageFilters[0]);
			}

			SharedFiltersSVG styleStore = m_Device.m_SharedFiltersSVG;

			string sKey = imageFilters.GetKey();
			SharedDefSVG filterStyle = (SharedDefSVG)styleStore.GetObjectFromSlowKey(sKey);

			if(filterStyle == null)
			{
				filterStyle = new SharedDefSVG();

				// Count is read before AddObject here, so a store holding 2 entries yields
				// "Filter_2".
				filterStyle.m_sId = "Filter_" + styleStore.Count.ToString();
				filterStyle.m_sDefinition = imageFilters.GetSVGDefinition(filterStyle.m_sId);
				filterStyle.m_sReference = "url(#" + filterStyle.m_sId + ")";

				styleStore.AddObject(sKey, filterStyle);
			}

			return filterStyle;
		}

		internal SharedDefSVG GetSharedSVGFilterStyleFromFilter(Filter filter)
		{
			SharedFiltersSVG styleStore = m_Device.m_SharedFiltersSVG;

			string sKey = filter.GetKey();
			SharedDefSVG filterStyle = (SharedDefSVG)styleStore.GetObjectFromSlowKey(sKey);

			if(filterStyle == null)
			{
				filterStyle = new SharedDefSVG();

				filterStyle.m_sId = "Filter_" + styleStore.Count.ToString();
				filterStyle.m_sDefinition = filter.GetSVGDefinition(filterStyle.m_sId, false);
				filterStyle.m_sReference = "url(#" + filterStyle.m_sId + ")";

				styleStore.AddObject(sKey, filterStyle);
			}

			return filterStyle;
		}

		/// <summary>
		/// Picks the axis that drives a uniform scale by comparing aspect ratios. Example: rect
		/// 200x100 (ratio 2), image 100x100 (ratio 1), no inverted scaling: with bFitInside true
		/// the Height mode gives scale 1 and the image fits inside; with bFitInside false the Width
		/// mode gives scale 2 and a 200x200 image covers the rect.
		/// </summary>
		internal void StretchToFit(ref RectangleF rect, ref PaintInfo pi, bool bFitInside)
		{
			float w = m_Size.Width;
			float h = m_Size.Height;

			if(h == 0 || w == 0 || rect.Width == 0 ||
				rect.Height == 0)
			{
				// A zero image or rect dimension would divide by zero, so the effect's solid
				// colour is used instead.
				SetFillColorStyleInternal(m_FillEffect.GetColor());
			}
			else
			{
				float fSurface = rect.Width / rect.Height;
				float fImageSurface = w / h;

				if(bFitInside == pi.InvertScaling)
				{
					Stretch(ref rect, ref pi,
						(fSurface > fImageSurface) ? StretchMode.Width : StretchMode.Height);
				}
				else
				{
					Stretch(ref rect, ref pi,
						(fSurface < fImageSurface) ? StretchMode.Width : StretchMode.Height);
				}
			}
		}

		/// <summary>
		/// Computes scale ratios for the chosen mode, with InvertScaling swapping which dimension
		/// drives them. Example: size 100x50, rect 300x200, Width mode, no inversion: ratio 3 gives
		/// 300x150, centred at (150,100), so drawn at (0,25), and because 150 &lt; 200 a solid
		/// background rect is added first.
		/// </summary>
		internal void Stretch(ref RectangleF rect, ref PaintInfo pi, StretchMode nStretchMode)
		{
			float fRatioX = 0;
			float fRatioY = 0;

			switch(nStretchMode)
			{
				case StretchMode.Width:
				{
					if(pi.InvertScaling)
					{
						fRatioY = rect.Height / m_Size.Height;
						fRatioX = fRatioY;
					}
					else
					{
						fRatioX = rect.Width / m_Size.Width;
						fRatioY = fRatioX;
					}
					break;
				}

				case StretchMode.Height:
				{
					if(pi.InvertScaling)
					{
						fRatioX = rect.Width / m_Size.Width;
						fRatioY = fRatioX;
					}
					else
					{
						fRatioY = rect.Height / m_Size.Height;
						fRatioX = fRatioY;
					}
					break;
				}

				case StretchMode.Both:
				{
					if(pi.InvertScaling)
					{
						fRatioX = rect.Height / m_Size.Height;
						fRatioY = rect.Width / m_Size.Width;
					}
					else
					{
						fRatioX = rect.Width / m_Size.Width;
						fRatioY = rect.Height / m_Size.Height;
					}
					break;
				}
			}

			float fWidthN = m_Size.Width * fRatioX;
			float fHalfWidthN = fWidthN / 2;

			float fHeightN = m_Size.Height * fRatioY;
			float fHalfHeightN = fHeightN / 2;

			// The centre is taken in the rect's own coordinates from (0,0), not from rect.X and
			// rect.Y.
			float x = rect.Width / 2;
			float y = rect.Height / 2;

			string sElement = "";
			string sData;

			// The derived-styles count before this Add gives each derived pattern a distinct id
			// suffix.
			string sPatternId = m_SharedFillDefSVG.m_sId + "D" +
				m_Device.m_DerivedStylesSVG.Count.ToString();

			SVGPatternElement.OpenTag(ref sElement);
			SVGElement.AddIdAttribute(ref sElement, sPatternId);
			SVGPatternElement.AddPatternUnitsAttribute(ref sElement,
					SVGPatternUnits.ObjectBoundingBox);
			SVGElement.CloseOpenTag(ref sElement);

			// The solid background covers whatever the scaled image leaves uncovered.
			if(fWidthN < rect.Width || fHeightN < rect.Height)
			{
				sData = "fill = '" + 
					CommonFunctions.SVGFormatColorNoAlpha(m_FillEffect.GetColor()) + "' ";

				SVGRectElement.AddRectElement(ref sElement, 0, 0, rect.Width, rect.Height, ref sData);
			}

			sData = "fill = 'url(#" + m_SharedFillDefSVG.m_sId + ")' ";

			// Pattern gradients are drawn at natural size inside a translate-and-scale group;
			// other fills use the already scaled rectangle.
			if(m_FillEffect.m_nType == FillEffectType.PatternGradients)
			{
				SVGGroupElement.OpenTag(ref sElement);
				SVGTransformList.AddTranslateScaleAttributeTranslate(ref sElement, x, y, fRatioX, fRatioY);
				SVGElement.CloseOpenTag(ref sElement);

				SVGRectElement.AddRectElement(ref sElement,
					x - m_Size.Width / 2f,
					y - m_Size.Height / 2f,
					m_Size.Width, m_Size.Height, ref sData);

				SVGGroupElement.CloseTag(ref sElement);
			}
			else
			{
				SVGRectElement.AddRectElement(ref sElement, x - fHalfWidthN, y - fHalfHeightN, fWidthN, fHeightN, ref sData);
			}

			SVGPatternElement.CloseTag(ref sElement);

			// The pattern text is kept on the device's derived-styles list, and the fill is
			// redirected to it; clearing the applied flag makes the next ApplyStyle re-emit the
			// tag.
			m_Device.m_DerivedStylesSVG.Add(sElement);

			m_Attributes["fill"] = "url(#" + sPatternId + ")";
			m_bStyleApplied = false;
		}

		internal void Calibrate(RectangleF rect, ref PaintInfo pi, ref ShapeRenderInfo ri)
		{
			// The paint pass is set even when there is no mapping and the method returns at once.
			pi.PaintPass = 1;

			if(m_Mapping == null)
				return;

			if(m_bUseCalibrationRectangle)
			{
				rect = m_rcCalibrationRectangle;
			}
			
			// With inverted scaling the width and height are swapped before any layout is
			// computed.
			if(pi.InvertScaling)
			{
				float tmp = rect.Height;
				rect.Height = rect.Width;
				rect.Width = tmp;
			}

			switch(m_Mapping.m_nMapLayout)
			{
				case MapLayout.Original:
				{
					// Non-pattern-gradient fills go back to the shared definition itself,
					// replacing any derived pattern from an earlier calibration.
					if(m_FillEffect.m_nType != FillEffectType.PatternGradients)
					{
						m_Attributes["fill"] = m_SharedFillDefSVG.m_sReference;
					}
					else
					{
						Stretch(ref rect, ref pi, StretchMode.Both);
					}
					break;
				}

				case MapLayout.AbsoluteCrop:
				{
					StretchToFit(ref rect, ref pi, true);

					break;
				}

				// Absolute placement in user space, centred on the rect including its X and Y.
				// Example: rect (10,20,100,60), size 50x40, scales 1: the image sits at (35,30) as
				// 50x40, and a background rect fills the rest since 50 < 100.
				case MapLayout.AbsoluteReposition:
				{
					float fHalfRectCenterX = rect.X + rect.Width / 2;
					float fHalfRectCenterY = rect.Y + rect.Height / 2;
					
					float fWidth = m_Size.Width * m_Mapping.HorizontalScale;
					float fHeight = m_Size.Height * m_Mapping.VerticalScale;

					float fHalfWidth = fWidth / 2;
					float fHalfHeight = fHeight / 2;

					string sElement = "";
					string sData;

					string sPatternId = m_SharedFillDefSVG.m_sId + "D" +
						m_Device.m_DerivedStylesSVG.Count.ToString();

					SVGPatternElement.OpenTag(ref sElement);
					SVGElement.AddIdAttribute(ref sElement, sPatternId);
					SVGPatternElement.AddPatternUnitsAttribute(ref sElement,
						SVGPatternUnits.UserSpaceOnUse);
					SVGElement.CloseOpenTag(ref sElement);

					if(fWidth < rect.Width || fHeight < rect.Height)
					{
						sData = "fill ='" + 
							CommonFunctions.SVGFormatColorNoAlpha(m_FillEffect.GetColor()) + "' ";
						SVGRectElement.AddRectElement(ref sElement, rect.X, rect.Y, rect.Width, rect.Height, ref sData);
					}

					sData = "fill = 'url(#" + m_SharedFillDefSVG.m_sId + ")'";
					SVGRectElement.AddRectElement(ref sElement,
						fHalfRectCenterX - fHalfWidth,
						fHalfRectCenterY - fHalfHeight,
						fWidth, fHeight, ref sData);

					SVGPatternElement.CloseTag(ref sElement);

					m_Device.m_DerivedStylesSVG.Add(sElement);

					m_Attributes["fill"] = "url(#" + sPatternId + ")";
					break;
				}

				// The tile is m_Size in user-space units, so the image repeats from the user-space
				// origin rather than from the shape.
				case MapLayout.Reposition:
				{
					string sElement = "";
					string sData;

					string sPatternId = m_SharedFillDefSVG.m_sId + "D" +
						m_Device.m_DerivedStylesSVG.Count.ToString();

					SVGPatternElement.OpenTag(ref sElement);
					SVGElement.AddIdAttribute(ref sElement, sPatternId);
					SVGElement.AddWidthAndHeightAttributes(ref sElement, m_Size.Width, m_Size.Height);
					SVGPatternElement.AddPatternUnitsAttribute(ref sElement,
						SVGPatternUnits.UserSpaceOnUse);
					SVGElement.CloseOpenTag(ref sElement);

					sData = "fill = 'url(#" + m_SharedFillDefSVG.m_sId + ")' ";

					// A scale group is added only when either mapping scale differs from 1.
					if(m_Mapping.m_fHorizontalScale != 1 ||
						m_Mapping.m_fVerticalScale != 1)
					{
						SVGGroupElement.OpenTag(ref sElement);
						SVGTransformList.AddScaleAttribute(ref sElement, m_Mapping.m_fHorizontalScale,
							m_Mapping.m_fVerticalScale);
						SVGElement.CloseOpenTag(ref sElement);

						SVGRectElement.AddRectElement(ref sElement,
							0, 0, m_Size.Width, m_Size.Height, ref sData);

						SVGGroupElement.CloseTag(ref sElement);
					}
					else
					{
						SVGRectElement.AddRectElement(ref sElement,
							0, 0, m_Size.Width, m_Size.Height, ref sData);
					}
					
					SVGPatternElement.CloseTag(ref sElement);

					m_Device.m_DerivedStylesSVG.Add(sElement);

					m_Attributes["fill"] = "url(#" + sPatternId + ")";
					break;
				}

				case MapLayout.HorizontalWrapStretch:
				{
					Stretch(ref rect, ref pi, StretchMode.Width);
					break;
				}

				case MapLayout.VerticalWrapStretch:
				{
					Stretch(ref rect, ref pi, StretchMode.Height);
					break;
				}

				case MapLayout.AbsoluteStretch:
				{
					StretchToFit(ref rect, ref pi, false);
					break;
				}
			}
		}

		internal void ApplyRotationAngle(ShapeRenderInfo ri, ref PaintInfo pi)
		{
		}

		/// <summary>
		/// Only adds keys, so callers clear the table first. Alpha 0 gives fill "none"; a partial
		/// alpha such as 128 also writes fill-opacity 0.5019608, while 255 writes none.
		/// </summary>
		protected void SetFillColorStyleInternal(Color color)
		{
			if(color.A == 0)
			{
				m_Attributes["fill"] = "none";
				m_bStyleValid = false;
				return;
			}

			m_Attributes["fill"] = "#" + CommonFunctions.FormatColorNoAlpha(color);

			if(color.A != 255)
			{
				m_Attributes["fill-opacity"] = ((float)color.A/255).ToString(CultureInfo.InvariantCulture);
			}

			m_bStyleValid = true;
		}
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class ActiveFontStyleSVG : ActiveStyleBaseSVG
	{
		internal SharedFont m_SharedFont;

		public ActiveFontStyleSVG(GraphicsDeviceGDI device)
			:base(device)
		{
		}

		/// <summary>
		/// Compares by reference; a null font leaves the table empty, so ApplyStyle emits no
		/// element for this style.
		/// </summary>
		public void SetSharedFont(SharedFont sharedFont)
		{
			if(m_SharedFont == sharedFont)
				return;

			m_SharedFont = sharedFont;

			m_Attributes.Clear();

			if(m_SharedFont != null)
			{
				Font font = m_SharedFont.Font;

				m_Attributes.Clear();

				m_Attributes["font-family"] = font.FontFamily.Name;
				// The size is written in points with invariant-culture formatting, so a decimal
				// point is used whatever the current culture.
				m_Attributes["font-size"] = font.SizeInPoints.ToString(CultureInfo.InvariantCulture) + "pt";
				m_Attributes["stroke-width"] = "0px";

				if(font.Bold)
					m_Attributes["font-weight"] = "bolder";

				if(font.Italic)
					m_Attributes["font-style"] = "italic";

				if(font.Underline && font.Strikeout)
					m_Attributes["text-decoration"] = "underline, strikeout";
				else if(font.Strikeout)
					m_Attributes["text-decoration"] = "strikeout";
				else if(font.Underline)
					m_Attributes["text-decoration"] = "underline";
			}

			m_bStyleApplied = false;
		}
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class ActiveInteractivityStyleSVG : ActiveStyleBaseSVG
	{
		protected int m_nIndex;
		protected IObjectEventSink m_ObjectEventSink;

		public ActiveInteractivityStyleSVG(GraphicsDeviceGDI device)
			:base(device)
		{
		}

		/// <summary>
		/// The early return compares generated ids, so a different sink that yields the same id
		/// counts as unchanged; when no sink was set before, the attributes are always rebuilt.
		/// </summary>
		public void SetEventSink(IObjectEventSink objectEventSink, int nIndex)
		{
			if(m_ObjectEventSink != null && IsEqual(objectEventSink, nIndex))
				return;

			m_ObjectEventSink = objectEventSink;
			m_nIndex = nIndex;

			m_Attributes.Clear();
			m_sCustomAttributes = null;

			if(m_ObjectEventSink != null)
			{
				// Custom attributes reach the output only when this id is non-empty, because
				// ApplyStyle writes a tag only for a non-empty attribute table.
				string sID = GetID(m_ObjectEventSink, m_nIndex);
				if(sID.Length > 0)
				{
					m_Attributes["id"] = sID;
				}
			
				string sAttributes = m_ObjectEventSink.GetCustomMapAreaAttributes(m_nIndex);
				if(sAttributes.Length > 0)
				{
					m_sCustomAttributes = sAttributes;
				}
			}

			m_bStyleApplied = false;
		}

		public override string GetElementName()
		{
			return "g";
		}

		/// <summary>
		/// Builds the enum name of the chart element followed by "_" and each description index;
		/// for example indices {2, 5} give "Name_2_5".
		/// </summary>
		protected static string GetID(IObjectEventSink objectEventSink, int nIndex)
		{
			Xceed.Chart.GraphicsCore.ChartElement chartElement = objectEventSink.GetChartElement();
			ObjectDescription description = new ObjectDescription();
			
			string sId = Xceed.Chart.Utilities.CommonFunctions.EnumValueToString(
				typeof(Xceed.Chart.GraphicsCore.ChartElement), (int)chartElement);

			objectEventSink.GetObjectDescription(nIndex, ref description);

			if(description.m_arrIndices != null)
			{
				for(int i = 0; i < description.m_arrIndices.Length; i++)
				{
					sId += "_" + description.m_arrIndices[i];
				}
			}
			return sId;
		}

		protected bool IsEqual(IObjectEventSink objectEventSink, int nIndex)
		{
			if(objectEventSink == null)
				return false;

			// Both ids are rebuilt on each call, so GetObjectDescription runs on both sinks every
			// time.
			return GetID(objectEventSink, nIndex) == GetID(m_ObjectEventSink, m_nIndex);
		}
	}

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class ActiveRenderStyleSVG : ActiveStyleBaseSVG
	{
		/// <summary>
		/// Holds the mode last accepted by the SmoothingMode setter; its initial CrispEdges has no
		/// matching attribute, so nothing is emitted until the setter changes the mode.
		/// </summary>
		protected SVGTextRendering m_nTextRendering;
		protected SVGShapeRendering m_nShapeRendering;

		public ActiveRenderStyleSVG(GraphicsDeviceGDI device)
			: base(device)
		{
			m_nShapeRendering = SVGShapeRendering.CrispEdges;
			m_bStyleApplied = false;
		}

		public SmoothingMode SmoothingMode
		{
			get
			{
				if(m_nShapeRendering == SVGShapeRendering.Auto)
				{
					return SmoothingMode.AntiAlias;
				}
				return SmoothingMode.None;
			}
			set
			{
				SVGShapeRendering nSVGRendering;
				// Only AntiAlias maps to Auto; every other SmoothingMode maps to CrispEdges, so
				// "crispEdges" is written only after a switch away from AntiAlias.
				if(value == SmoothingMode.AntiAlias)
				{
					nSVGRendering = SVGShapeRendering.Auto;
				}
				else
					nSVGRendering = SVGShapeRendering.CrispEdges;

				if(nSVGRendering != m_nShapeRendering)
				{
					m_nShapeRendering = nSVGRendering;

					if(m_nShapeRendering == SVGShapeRendering.Auto)
					{
						// Auto is expressed by having no shape-rendering attribute at all.
						m_Attributes.Clear();
					}
					else
					{
						string sRendering = "";

						switch(m_nShapeRendering)
						{
							case SVGShapeRendering.OptimizeSpeed:
							{
								sRendering = "optimizeSpeed";
								break;
							}
							case SVGShapeRendering.CrispEdges:
							{
								sRendering = "crispEdges";
								break;
							}
							case SVGShapeRendering.GeometricPrecision:
							{
								sRendering = "geometricPrecision";
								break;
							}
						}

						m_Attributes["shape-rendering"] = sRendering;
					}
					m_bStyleApplied = false;
				}
			}
		}
	}	

	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class ActiveStrokeStyleSVG : ActiveStyleBaseSVG
	{
		/// <summary>
		/// Three stroke levels indexed 0 to 2; nLevel must lie in that range.
		/// </summary>
		internal LinePropertiesBase[] m_arrLineProperties;
		internal bool[] m_arrStrokeStyleValid;
		internal Hashtable[] m_arrStrokeStyle;

		public ActiveStrokeStyleSVG(GraphicsDeviceGDI device)
			:base(device)
		{
			m_arrLineProperties = new LinePropertiesBase[3];
			m_arrStrokeStyle = new Hashtable[3];
			m_arrStrokeStyleValid = new bool[3];

			for(int i = 1; i < 3; i++)
			{
				m_arrStrokeStyle[i] = new Hashtable();
			}

			// Level 0 shares the base attribute table, so only level 0 is written by ApplyStyle;
			// levels 1 and 2 are kept in their own tables.
			m_arrStrokeStyle[0] = m_Attributes;
		}

		public void SetLineProperties(LinePropertiesBase lp, int nLevel)
		{
			// An unchanged non-null level returns early; a null level is always reset.
			if(m_arrLineProperties[nLevel] != null && m_arrLineProperties[nLevel].Equals(lp))
			{
				return;
			}

			m_arrLineProperties[nLevel] = lp;
			m_arrStrokeStyle[nLevel].Clear();

			if(lp == null)
			{
				m_arrStrokeStyleValid[nLevel] = false;
			}
			else
			{
				m_arrStrokeStyleValid[nLevel] = true;
				Hashtable attributes = m_arrStrokeStyle[nLevel];

				attributes["stroke"] = "#" + CommonFunctions.FormatColorNoAlpha(lp.m_Color);

				if(lp.m_Color.A != 255)
				{
					// As with fills, a partial alpha such as 128 adds stroke-opacity 0.5019608.
					attributes["stroke-opacity"] = ((float)lp.m_Color.A/255).ToString(CultureInfo.InvariantCulture);
				}

				attributes["stroke-width"] = lp.m_nWidth.ToString() + "px";
			}

			// The style is marked unapplied even when only level 1 or 2 changed.
			m_bStyleApplied = false;
		}
	}
}
