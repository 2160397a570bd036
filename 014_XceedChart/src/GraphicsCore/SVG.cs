/*
 * Writes SVG markup by appending text to a string passed by reference, and holds the settings for
 * an SVG export. Callers build an element in order: OpenTag, then attribute calls, then
 * CloseOpenTag before children or CloseEndTag for an empty element, and CloseTag after the
 * children. Each attribute passes through SVGFormat, which quotes values with single quotes and
 * writes numbers with at most four decimals in the invariant culture. Enum values become SVG
 * keywords either by their names or through an explicit mapping where two names share a value.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore.SVG
{
	// SVG emitters: each appends one piece of SVG markup (an opening tag, an attribute,
	// a closing tag or a whole element) to the string it is handed.

	public enum SVGFilterUnits
	{
		/// <summary>
		/// Written by name through ToString, so the members' spelling must stay the SVG keywords.
		/// </summary>
		objectBoundingBox,
		userSpaceOnUse
	}

	public enum SVGPatternContentUnits
	{
		/// <summary>
		/// Written by name, so the spelling must match the patternContentUnits keywords.
		/// </summary>
		objectBoundingBox,
		userSpaceOnUse
	}

	public enum SVGPatternUnits
	{
		/// <summary>
		/// userSpaceOnUse and UserSpaceOnUse share 0; AddPatternUnitsAttribute maps by comparison,
		/// so either name writes userSpaceOnUse.
		/// </summary>
		userSpaceOnUse = 0,
		UserSpaceOnUse = userSpaceOnUse,
		ObjectBoundingBox = 1
	}

	public enum SVGShapeRendering
	{
		/// <summary>
		/// crispEdges and CrispEdges share 2; AddShapeRenderingAttribute writes the keywords
		/// through a switch.
		/// </summary>
		Auto = 0,
		OptimizeSpeed = 1,
		crispEdges = 2,
		CrispEdges = crispEdges,
		GeometricPrecision = 3
	}

	public enum SVGStrokeLinecap
	{
		/// <summary>
		/// Written by name as stroke-linecap keywords.
		/// </summary>
		butt,
		round,
		square
	}

	public enum SVGTextRendering
	{
		Auto,
		OptimizeSpeed,
		OptimizeLegibility,
		GeometricPrecision
	}

	/// <summary>
	/// How a chart is exported as SVG.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class SVGRenderSettings
	{
		/// <summary>
		/// Default true.
		/// </summary>
		public bool AddSVGHeader;
		// extra attributes of the root svg element, name -> value
		public Hashtable Attributes;
		// how images (image fills) are embedded
		public ImageDescription EmbeddedImageDescription;
		/// <summary>
		/// Default empty.
		/// </summary>
		public string EmbeddedScript;
		/// <summary>
		/// Default false.
		/// </summary>
		public bool EnableInteractivity;

		public SVGRenderSettings()
		{
			AddSVGHeader = true;
			Attributes = new Hashtable();
			// the root's namespaces: SVG, and XLink for the anchors' and image fills' xlink:href
			Attributes["xmlns"] = "http://www.w3.org/2000/svg";
			Attributes["xmlns:xlink"] = "http://www.w3.org/1999/xlink";
			// Images are embedded as PNG by default.
			EmbeddedImageDescription = new PNGDescription();
			EmbeddedScript = "";
			EnableInteractivity = false;
		}
	}

	/// <summary>
	/// Shared formatting for every emitter in this namespace.
	/// </summary>
	internal class SVGFormat
	{
		/// <summary>
		/// For example, 2.5 gives "2.5", 1/3 gives "0.3333" and 100 gives "100".
		/// </summary>
		public static string Number( float fValue )
		{
			return fValue.ToString( "0.####", CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// Writes a leading space and then the value in single quotes, exactly as given; for
		/// example, name "id" and value "a" append " id = 'a'".
		/// </summary>
		public static void AddAttribute( ref string sSVG, string sName, string sValue )
		{
			sSVG += " " + sName + " = '" + sValue + "'";
		}
	}

	public class SVGElement
	{
		public static void AddIdAttribute( ref string sSVG, string sId )
		{
			SVGFormat.AddAttribute( ref sSVG, "id", sId );
		}

		/// <summary>
		/// Plain user units; AddPercentDimensionsAttributes writes percentages instead.
		/// </summary>
		public static void AddDimensionsAttributes( ref string sSVG, float x, float y, float w, float h )
		{
			SVGFormat.AddAttribute( ref sSVG, "x", SVGFormat.Number( x ) );
			SVGFormat.AddAttribute( ref sSVG, "y", SVGFormat.Number( y ) );
			AddWidthAndHeightAttributes( ref sSVG, w, h );
		}

		/// <summary>
		/// Each value gets a % sign; for example, 12.5 becomes '12.5%'.
		/// </summary>
		public static void AddPercentDimensionsAttributes( ref string sSVG, float x, float y, float w, float h )
		{
			SVGFormat.AddAttribute( ref sSVG, "x", SVGFormat.Number( x ) + "%" );
			SVGFormat.AddAttribute( ref sSVG, "y", SVGFormat.Number( y ) + "%" );
			SVGFormat.AddAttribute( ref sSVG, "width", SVGFormat.Number( w ) + "%" );
			SVGFormat.AddAttribute( ref sSVG, "height", SVGFormat.Number( h ) + "%" );
		}

		public static void AddWidthAndHeightAttributes( ref string sSVG, float w, float h )
		{
			SVGFormat.AddAttribute( ref sSVG, "width", SVGFormat.Number( w ) );
			SVGFormat.AddAttribute( ref sSVG, "height", SVGFormat.Number( h ) );
		}

		public static void AddFillAttribute( ref string sSVG, string sFill )
		{
			SVGFormat.AddAttribute( ref sSVG, "fill", sFill );
		}

		/// <summary>
		/// The switch writes the SVG keyword, and Auto or any value outside the switch gives
		/// "auto".
		/// </summary>
		public static void AddShapeRenderingAttribute( ref string sSVG, SVGShapeRendering nRendering )
		{
			string sValue;

			switch( nRendering )
			{
				case SVGShapeRendering.OptimizeSpeed:
					sValue = "optimizeSpeed";
					break;
				case SVGShapeRendering.crispEdges:
					sValue = "crispEdges";
					break;
				case SVGShapeRendering.GeometricPrecision:
					sValue = "geometricPrecision";
					break;
				default:
					sValue = "auto";
					break;
			}

			SVGFormat.AddAttribute( ref sSVG, "shape-rendering", sValue );
		}

		public static void AddStrokeLineCapAttribute( ref string sSVG, SVGStrokeLinecap nLineCap )
		{
			// The enum name is already the keyword.
			SVGFormat.AddAttribute( ref sSVG, "stroke-linecap", nLineCap.ToString() );
		}

		/// <summary>
		/// For an element that will have children, which must be followed by that element's own
		/// CloseTag.
		/// </summary>
		public static void CloseOpenTag( ref string sSVG )
		{
			sSVG += ">\r\n";
		}

		/// <summary>
		/// Ends an element that has no children.
		/// </summary>
		public static void CloseEndTag( ref string sSVG )
		{
			sSVG += "/>\r\n";
		}

		/// <summary>
		/// sData holds extra attributes as ready text, such as "fill = 'red'"; it is only read, and
		/// nothing is added when it is null or empty. The element always ends self-closed.
		/// </summary>
		internal static void AddElement( ref string sSVG, string sOpen, ref string sData )
		{
			sSVG += sOpen;

			if( sData != null && sData.Length > 0 )
				sSVG += " " + sData;

			CloseEndTag( ref sSVG );
		}
	}

	public class SVGFilter
	{
		/// <summary>
		/// Leaves the tag open for attributes; the caller ends it with CloseOpenTag and later with
		/// CloseTag.
		/// </summary>
		public static void OpenTag( ref string sSVG )
		{
			sSVG += "<filter";
		}

		public static void CloseTag( ref string sSVG )
		{
			sSVG += "</filter>\r\n";
		}

		public static void AddFilterUnitAttribute( ref string sSVG, SVGFilterUnits nUnits )
		{
			// The enum name is written as it stands.
			SVGFormat.AddAttribute( ref sSVG, "filterUnits", nUnits.ToString() );
		}

		public static void AddInAttribute( ref string sSVG, string sIn )
		{
			// in and result name the inputs and outputs that chain filter primitives together.
			SVGFormat.AddAttribute( ref sSVG, "in", sIn );
		}

		public static void AddResultAttribute( ref string sSVG, string sResult )
		{
			SVGFormat.AddAttribute( ref sSVG, "result", sResult );
		}
	}

	public class SVGFeGaussianBlur
	{
		public static void OpenTag( ref string sSVG )
		{
			// No closing method exists here; callers end the element with CloseEndTag.
			sSVG += "<feGaussianBlur";
		}

		public static void AddStdDeviationAttribute( ref string sSVG, float fDeviation )
		{
			SVGFormat.AddAttribute( ref sSVG, "stdDeviation", SVGFormat.Number( fDeviation ) );
		}
	}

	public class SVGFeMerge
	{
		public static void OpenTag( ref string sSVG )
		{
			// Closed at once with '>' because no attributes are written; AddMergeNode lines
			// follow, then CloseTag.
			sSVG += "<feMerge>\r\n";
		}

		public static void CloseTag( ref string sSVG )
		{
			sSVG += "</feMerge>\r\n";
		}

		public static void AddMergeNode( ref string sSVG, string sIn )
		{
			// One merge input, named by the result attribute of an earlier primitive.
			sSVG += "<feMergeNode in = '" + sIn + "'/>\r\n";
		}
	}

	public class SVGFeComposite
	{
		public static void OpenTag( ref string sSVG )
		{
			sSVG += "<feComposite";
		}

		public static void AddIn2Attribute( ref string sSVG, string sIn2 )
		{
			SVGFormat.AddAttribute( ref sSVG, "in2", sIn2 );
		}

		public static void AddOperatorAttribute( ref string sSVG, string sOperator )
		{
			// the arithmetic filters append their k1..k4 right after the operator
			SVGFormat.AddAttribute( ref sSVG, "operator", sOperator );
			sSVG += " ";
		}
	}

	public class SVGFeColorMatrix
	{
		public static void OpenTag( ref string sSVG )
		{
			// The type is fixed to 'matrix', for which SVG expects 20 numbers in values;
			// SVGNumList.Format can build that list.
			sSVG += "<feColorMatrix type = 'matrix'";
		}

		public static void AddMatrixAttribute( ref string sSVG, string sValues )
		{
			SVGFormat.AddAttribute( ref sSVG, "values", sValues );
		}
	}

	public class SVGFeOffset
	{
		public static void OpenTag( ref string sSVG )
		{
			sSVG += "<feOffset";
		}

		public static void AddOffsetAttribute( ref string sSVG, float dx, float dy )
		{
			SVGFormat.AddAttribute( ref sSVG, "dx", SVGFormat.Number( dx ) );
			SVGFormat.AddAttribute( ref sSVG, "dy", SVGFormat.Number( dy ) );
		}
	}

	public class SVGFeDiffuseLighting
	{
		public static void OpenTag( ref string sSVG )
		{
			sSVG += "<feDiffuseLighting";
		}

		public static void CloseTag( ref string sSVG )
		{
			sSVG += "</feDiffuseLighting>\r\n";
		}

		public static void AddSurfaceScaleAttribute( ref string sSVG, float fScale )
		{
			SVGFormat.AddAttribute( ref sSVG, "surfaceScale", SVGFormat.Number( fScale ) );
		}

		public static void AddLightingColorAttribute( ref string sSVG, Color color )
		{
			SVGFormat.AddAttribute( ref sSVG, "lighting-color", CommonFunctions.SVGFormatColorNoAlpha( color ) );
		}
	}

	public class SVGFeSpecularLighting
	{
		public static void OpenTag( ref string sSVG )
		{
			sSVG += "<feSpecularLighting";
		}

		public static void CloseTag( ref string sSVG )
		{
			sSVG += "</feSpecularLighting>\r\n";
		}

		public static void AddSurfaceScaleAttribute( ref string sSVG, float fScale )
		{
			SVGFormat.AddAttribute( ref sSVG, "surfaceScale", SVGFormat.Number( fScale ) );
		}

		public static void AddLightingColorAttribute( ref string sSVG, Color color )
		{
			SVGFormat.AddAttribute( ref sSVG, "lighting-color", CommonFunctions.SVGFormatColorNoAlpha( color ) );
		}

		public static void AddSpecularExponentAttribute( ref string sSVG, float fExponent )
		{
			SVGFormat.AddAttribute( ref sSVG, "specularExponent", SVGFormat.Number( fExponent ) );
		}
	}

	public class SVGFeDistantLight
	{
		/// <summary>
		/// A light from the direction of the vector (azimuth and elevation in degrees).
		/// </summary>
		public static void AddDistantLightElement( ref string sSVG, Vector direction )
		{
			// Azimuth is the vector's angle in the x-y plane and elevation its angle above that
			// plane, both in degrees. For example, (1, 0, 1) gives azimuth 0 and elevation 45, and
			// (0, 1, 0) gives 90 and 0. A zero vector gives 0 and 0, since Math.Atan2(0, 0) is 0,
			// and the vector need not be normalized.
			double dAzimuth = Math.Atan2( direction.y, direction.x ) * 180.0 / Math.PI;
			double dPlanar = Math.Sqrt( direction.x * direction.x + direction.y * direction.y );
			double dElevation = Math.Atan2( direction.z, dPlanar ) * 180.0 / Math.PI;

			sSVG += "<feDistantLight azimuth = '" + SVGFormat.Number( ( float )dAzimuth ) + "' elevation = '" + SVGFormat.Number( ( float )dElevation ) + "'/>\r\n";
		}
	}

	public class SVGFePointLight
	{
		public static void AddPointLightElement( ref string sSVG, Vector position )
		{
			// The position is written unchanged, in the filter's coordinate units.
			sSVG += "<fePointLight x = '" + SVGFormat.Number( position.x ) + "' y = '" + SVGFormat.Number( position.y ) + "' z = '" + SVGFormat.Number( position.z ) + "'/>\r\n";
		}
	}

	public class SVGPatternElement
	{
		public static void OpenTag( ref string sSVG )
		{
			sSVG += "<pattern";
		}

		public static void CloseTag( ref string sSVG )
		{
			sSVG += "</pattern>\r\n";
		}

		public static void AddPatternUnitsAttribute( ref string sSVG, SVGPatternUnits nUnits )
		{
			// Compared rather than written by name, because two names share the value 0 and
			// ToString on that value may return either one.
			SVGFormat.AddAttribute( ref sSVG, "patternUnits", nUnits == SVGPatternUnits.ObjectBoundingBox ? "objectBoundingBox" : "userSpaceOnUse" );
		}

		public static void AddPatternContentUnitsAttribute( ref string sSVG, SVGPatternContentUnits nUnits )
		{
			// Written by name, unlike patternUnits, because these names are unique.
			SVGFormat.AddAttribute( ref sSVG, "patternContentUnits", nUnits.ToString() );
		}

		public static void AddViewBoxAttribute( ref string sSVG, string sViewBox )
		{
			// The text is passed through as given, for example "0 0 10 10".
			SVGFormat.AddAttribute( ref sSVG, "viewBox", sViewBox );
		}
	}

	public class SVGImageElement
	{
		/// <summary>
		/// Stretches the image to the box without keeping its aspect; sData becomes the xlink:href
		/// value, which relies on the xlink namespace that SVGRenderSettings declares on the root.
		/// </summary>
		public static void AddImageElement( ref string sSVG, float x, float y, float w, float h, ref string sData )
		{
			string sOpen = "<image";
			SVGElement.AddDimensionsAttributes( ref sOpen, x, y, w, h );
			sOpen += " preserveAspectRatio = 'none' xlink:href = '" + sData + "'";
			// sData is used for the href, so no extra attributes go to AddElement.
			string sNone = "";
			SVGElement.AddElement( ref sSVG, sOpen, ref sNone );
		}
	}

	public class SVGRectElement
	{
		/// <summary>
		/// The open form, for callers that add attributes themselves; AddRectElement writes a whole
		/// self-closed rect instead.
		/// </summary>
		public static void OpenTag( ref string sSVG )
		{
			sSVG += "<rect";
		}

		/// <summary>
		/// For example, (0, 0, 10, 5) with data "fill = 'red'" appends "&lt;rect x = '0' y = '0'
		/// width = '10' height = '5' fill = 'red'/&gt;".
		/// </summary>
		public static void AddRectElement( ref string sSVG, float x, float y, float w, float h, ref string sData )
		{
			string sOpen = "<rect";
			SVGElement.AddDimensionsAttributes( ref sOpen, x, y, w, h );
			SVGElement.AddElement( ref sSVG, sOpen, ref sData );
		}
	}

	public class SVGLineElement
	{
		public static void AddLineElement( ref string sSVG, float x1, float y1, float x2, float y2, ref string sData )
		{
			string sOpen = "<line";
			SVGFormat.AddAttribute( ref sOpen, "x1", SVGFormat.Number( x1 ) );
			SVGFormat.AddAttribute( ref sOpen, "y1", SVGFormat.Number( y1 ) );
			SVGFormat.AddAttribute( ref sOpen, "x2", SVGFormat.Number( x2 ) );
			SVGFormat.AddAttribute( ref sOpen, "y2", SVGFormat.Number( y2 ) );
			SVGElement.AddElement( ref sSVG, sOpen, ref sData );
		}
	}

	public class SVGPolygonElement
	{
		/// <summary>
		/// sPoints is written as given, so it must already be in SVG points syntax.
		/// </summary>
		public static void AddPolygonElement( ref string sSVG, string sPoints, ref string sData )
		{
			string sOpen = "<polygon";
			SVGFormat.AddAttribute( ref sOpen, "points", sPoints );
			SVGElement.AddElement( ref sSVG, sOpen, ref sData );
		}
	}

	public class SVGEllipseElement
	{
		public static void AddEllipseElement( ref string sSVG, float cx, float cy, float rx, float ry, ref string sData )
		{
			string sOpen = "<ellipse";
			SVGFormat.AddAttribute( ref sOpen, "cx", SVGFormat.Number( cx ) );
			SVGFormat.AddAttribute( ref sOpen, "cy", SVGFormat.Number( cy ) );
			SVGFormat.AddAttribute( ref sOpen, "rx", SVGFormat.Number( rx ) );
			SVGFormat.AddAttribute( ref sOpen, "ry", SVGFormat.Number( ry ) );
			SVGElement.AddElement( ref sSVG, sOpen, ref sData );
		}
	}

	public class SVGGroupElement
	{
		public static void OpenTag( ref string sSVG )
		{
			// Leaves the tag open for attributes, such as a transform, before CloseOpenTag.
			sSVG += "<g";
		}

		public static void CloseTag( ref string sSVG )
		{
			sSVG += "</g>\r\n";
		}
	}

	public class SVGTransformList
	{
		public static void AddScaleAttribute( ref string sSVG, float sx, float sy )
		{
			// For example, (2, 0.5) gives transform = 'scale(2 0.5)'.
			SVGFormat.AddAttribute( ref sSVG, "transform", "scale(" + SVGFormat.Number( sx ) + " " + SVGFormat.Number( sy ) + ")" );
		}

		/// <summary>
		/// Moves to (x, y) and scales there.
		/// </summary>
		public static void AddTranslateScaleAttributeTranslate( ref string sSVG, float x, float y, float sx, float sy )
		{
			// SVG applies the rightmost transform first, so content is scaled about the origin and
			// then moved; with x 10, y 20 and scale 2, the point (1, 1) maps to (12, 22).
			SVGFormat.AddAttribute( ref sSVG, "transform", "translate(" + SVGFormat.Number( x ) + " " + SVGFormat.Number( y ) + ") scale(" + SVGFormat.Number( sx ) + " " + SVGFormat.Number( sy ) + ")" );
		}
	}

	public class SVGNumList
	{
		/// <summary>
		/// Separates values with single spaces; for example, {1, 0, 0.5} gives "1 0 0.5", and an
		/// empty array gives an empty string.
		/// </summary>
		public static string Format( float[] arrValues )
		{
			StringBuilder sb = new StringBuilder();

			for( int i = 0; i < arrValues.Length; i++ )
			{
				if( i > 0 )
					sb.Append( ' ' );

				sb.Append( SVGFormat.Number( arrValues[i] ) );
			}

			return sb.ToString();
		}
	}
}
