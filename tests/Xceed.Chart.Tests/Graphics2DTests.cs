/*
 * Renders small scenes with GraphicsDeviceGDI and checks the results: pixels of a bitmap, SVG text
 * loaded as XML, a hit-tested HTML image map, or values that a scene captures into locals. Every
 * test sets SceneDevice.Scene to a delegate, and the assertions rely on the device calling
 * OnRender while it renders to a bitmap, writes SVG, updates its image map or paints a host
 * control. The device's shape objects (Rectangle, Ellipse, Pie and the others) are reused: a scene
 * sets their rectangle and orientation fields and then renders them with whatever fill, line,
 * shadow and event sink the device has active.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;
using Xceed.Chart.Graphics2D;
using Xceed.Chart.Graphics2D.Shapes;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.GraphicsCore.SVG;
using Xunit;

namespace Xceed.Chart.Tests
{
	// Part 016 (Xceed.Chart.Graphics2D): a GraphicsDeviceGDI rendering scenes in each of its modes.
	public class Graphics2DTests
	{
		// A device whose scene is the given drawing, as a chart control's device renders its chart.
		private class SceneDevice : GraphicsDeviceGDI
		{
			/// <summary>
			/// A null scene renders nothing, which leaves the target untouched.
			/// </summary>
			public Action<GraphicsDeviceGDI> Scene;

			public override void OnRender()
			{
				if (Scene != null)
					Scene(this);
			}
		}

		/// <summary>
		/// The fill and the line are activated before Render because the shape draws with the
		/// device's current state. m_Rect is set directly on the shared shape object, so it keeps
		/// that rectangle until the next caller sets it again.
		/// </summary>
		private static void Draw(GraphicsDeviceGDI device, ShapeBase shape, RectangleF rect, Color fill, LinePropertiesBase border)
		{
			device.ActivateFillEffect(new FillEffectBase(fill));
			device.ActivateLineProperties(border, 0);
			shape.m_Rect = rect;
			shape.Render();
		}

		[Fact]
		public void SceneOfShapes_RendersIntoBitmap()
		{
			SceneDevice device = new SceneDevice();
			device.Scene = delegate(GraphicsDeviceGDI d)
			{
				// Clearing to white matters, because several checks and InkBounds treat white as
				// empty background.
				d.m_Graphics.Clear(Color.White);
				ShadowBase shadow = new ShadowBase();
				shadow.m_nType = ShadowType.Solid;
				shadow.m_Color = Color.Black;
				shadow.m_Offset = new PointF(6, 6);
				shadow.m_Scale = new SizeF(1, 1);
				// The shadow is drawn from the rectangle's m_Rect and before the fill, so the red
				// shape covers most of it. With an offset of (6, 6) the shadow spans (16,16) to
				// (76,56), so the pixel (73,53) lies in the shadow but outside the rectangle
				// (10..70, 10..50), and it must be black.
				d.Rectangle.m_Rect = new RectangleF(10, 10, 60, 40);
				d.ActivateShadow(shadow);
				d.Rectangle.RenderShadow();
				// The shadow is switched off so that the shapes after this cast none.
				d.ActivateShadow(null);
				// The 2-pixel blue border puts blue on the left edge at (10,30), while (40,30) is
				// inside the red fill.
				Draw(d, d.Rectangle, new RectangleF(10, 10, 60, 40), Color.Red, new LinePropertiesBase(2, Color.Blue));
				// Flipped by 180 degrees, the triangle in 100..160 x 10..70 is almost full width
				// near y = 14, so x = 105 is lime there. Near y = 66 it narrows toward its apex at
				// the middle, so (105,66) stays white.
				d.Triangle.m_nOrientation = ShapeOrientation.Deg180;
				Draw(d, d.Triangle, new RectangleF(100, 10, 60, 60), Color.Lime, null);
				Draw(d, d.Ellipse, new RectangleF(10, 100, 60, 60), Color.Yellow, null);
				// The pie is centred at (130,130). The test expects the quarter from 0 to 90
				// degrees to fill the lower right, since (140,140) must be magenta and (115,115)
				// white.
				d.Pie.SetAngles(0, 90);
				Draw(d, d.Pie, new RectangleF(100, 100, 60, 60), Color.Magenta, null);
				// a lit square, and a blurred shadow under a cross
				FillEffectBase lit = new FillEffectBase(Color.SteelBlue);
				// The lighting filter shades the square unevenly, so the test only asserts that
				// opposite corners (14,184) and (66,236) differ.
				lit.m_ImageFiltersCollection = new ImageFiltersCollection();
				LightingFilter lighting = new LightingFilter();
				lighting.Position = new Vector(1, 1, 1);
				lighting.DiffuseColor = Color.White;
				lighting.BevelDepth = 4;
				lit.m_ImageFiltersCollection.Add(lighting);
				d.ActivateFillEffect(lit);
				d.ActivateLineProperties(null, 0);
				d.Rectangle.m_Rect = new RectangleF(10, 180, 60, 60);
				d.Rectangle.Render();
				// The same shadow object is reused, still with its (6,6) offset, so the cross's
				// shadow lies at 106..166 x 186..246. The pixel (166,210) sits outside the orange
				// cross at the blurred right end of the shadow, so its red channel must be
				// strictly between 0 and 255.
				shadow.m_nType = ShadowType.GaussianBlur;
				shadow.m_ShadowArea = new SizeF(4, 4);
				d.Cross.m_Rect = new RectangleF(100, 180, 60, 60);
				d.ActivateShadow(shadow);
				d.Cross.RenderShadow();
				d.ActivateShadow(null);
				Draw(d, d.Cross, new RectangleF(100, 180, 60, 60), Color.Orange, null);
			};

			// 200 x 260 pixels hold every shape, down to the shadow ending near y = 246.
			using (Bitmap bitmap = new Bitmap(200, 260, PixelFormat.Format32bppArgb))
			{
				device.RenderToBitmap(bitmap);
				Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(40, 30).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(10, 30).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(73, 53).ToArgb());
				// turned upside down, the triangle's wide side is at the top
				Assert.Equal(Color.Lime.ToArgb(), bitmap.GetPixel(105, 14).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(105, 66).ToArgb());
				Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(40, 130).ToArgb());
				Assert.Equal(Color.Magenta.ToArgb(), bitmap.GetPixel(140, 140).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(115, 115).ToArgb());
				Assert.NotEqual(bitmap.GetPixel(14, 184).ToArgb(), bitmap.GetPixel(66, 236).ToArgb());
				Color blurred = bitmap.GetPixel(166, 210);
				Assert.True(blurred.R > 0 && blurred.R < 255, blurred.ToString());
			}
			device.Dispose();
		}
	
		[Fact]
		public void Shapes_OutlineMeetsTheLineFromTheCenter()
		{
			// The rectangle is 100 x 60 with its centre at (50,30). Each target below lies
			// straight above it or straight to its right, so the expected crossings are easy to
			// state.
			RectangleF rect = new RectangleF(0, 0, 100, 60);
			Xceed.Chart.Geometry.GRectangle bounds = new Xceed.Chart.Geometry.GRectangle(rect);
			PointF[] found = new PointF[4];
			SceneDevice device = new SceneDevice();
			device.Scene = delegate(GraphicsDeviceGDI d)
			{
				ShapeBase[] shapes = { d.Rectangle, d.Ellipse, d.Diamond, d.Cross };
				// (50,-100) is straight up from the centre and meets the top edge at (50,0).
				// (200,30) and (250,30) are straight right of the centre and meet the ellipse's
				// rightmost point, the diamond's right corner and the cross's arm end, all at
				// (100,30).
				PointF[] towards = { new PointF(50, -100), new PointF(200, 30), new PointF(250, 30), new PointF(200, 30) };
				for (int i = 0; i < shapes.Length; i++)
				{
					PathArray paths = new PathArray();
					// GeneratePaths fills the array for this rectangle, and paths[0] is taken as
					// the outline to intersect. The array is disposed after each shape.
					shapes[i].GeneratePaths(paths, rect);
					found[i] = shapes[i].GetIntersectPoint(towards[i], paths[0], bounds);
					paths.Dispose();
				}
			};
			// The bitmap is only there to make the device run the scene; the results come out
			// through the captured found array.
			using (Bitmap bitmap = new Bitmap(10, 10))
				device.RenderToBitmap(bitmap);

			Assert.Equal(new PointF(50, 0), found[0]);
			Assert.Equal(new PointF(100, 30), found[1]);
			Assert.Equal(100, found[2].X, 1);	// the diamond's right corner
			Assert.Equal(30, found[2].Y, 1);
			Assert.Equal(100, found[3].X, 1);	// the end of the cross's arm
			Assert.Equal(30, found[3].Y, 1);
		}

		// A chart element answering for the areas it renders, the way the chart's objects do.
		private class Sink : IObjectEventSink
		{
			public int Number;
			public Sink(int number) { Number = number; }
			public bool GetChangeCursor(int nID) { return false; }
			public ChartElement GetChartElement() { return ChartElement.DataPoint; }
			public Cursor GetCursor(int nID) { return Cursors.Default; }
			public CursorType GetCursorType(int nID) { return CursorType.Hand; }
			public string GetCustomMapAreaAttributes(int nID) { return ""; }
			/// <summary>
			/// The test sink reports its own id as the object's index.
			/// </summary>
			public void GetObjectDescription(int nID, ref ObjectDescription objectDescription) { objectDescription.m_arrIndices = new int[] { nID }; }
			public bool GetOpenInNewWindow(int nID) { return false; }
			public string GetTooltipText(int nID) { return "point " + Number + "/" + nID; }
			/// <summary>
			/// Only id 2, the ellipse in MapScene, has a URL, so only it gets a link in the HTML
			/// map and an anchor in the interactive SVG.
			/// </summary>
			public string GetURL(int nID) { return nID == 2 ? "http://localhost/detail?id=2" : ""; }
			/// <summary>
			/// Every area this sink answers for reports 7, which is why the tooltip reads "point
			/// 7/1".
			/// </summary>
			public int GetUniqueNumber() { return Number; }
		}

		// Two overlapping shapes and a line, each with its own event sink id.
		private static void MapScene(GraphicsDeviceGDI d, Sink sink)
		{
			// The id set here tags what is drawn after it. The rectangle (10..110 x 10..70) and
			// the ellipse (80..140 x 40..100) overlap around (100,60), and the line runs along y =
			// 150.
			d.SetEventSink(sink, 1);
			Draw(d, d.Rectangle, new RectangleF(10, 10, 100, 60), Color.Red, null);
			d.SetEventSink(sink, 2);
			// The ellipse's orientation is set here rather than left to whatever the shared shape
			// object last held.
			d.Ellipse.m_nOrientation = ShapeOrientation.Deg0;
			Draw(d, d.Ellipse, new RectangleF(80, 40, 60, 60), Color.Blue, new LinePropertiesBase(1, Color.Black));
			d.SetEventSink(sink, 3);
			// The line draws with the active line properties, so these are set before Render.
			d.ActivateLineProperties(new LinePropertiesBase(1, Color.Green), 0);
			d.Line.v1 = new PointF(10, 150);
			d.Line.v2 = new PointF(190, 150);
			d.Line.Render();
		}

		[Fact]
		public void Scene_ExportsAsSVGDocument()
		{
			SceneDevice device = new SceneDevice();
			Sink sink = new Sink(7);
			device.Scene = delegate(GraphicsDeviceGDI d)
			{
				MapScene(d, sink);
				// a lit fill becomes an SVG lighting filter
				FillEffectBase lit = new FillEffectBase(Color.SteelBlue);
				lit.m_ImageFiltersCollection = new ImageFiltersCollection();
				LightingFilter lighting = new LightingFilter();
				lighting.BevelDepth = 4;
				lit.m_ImageFiltersCollection.Add(lighting);
				d.ActivateFillEffect(lit);
				d.ActivateLineProperties(null, 0);
				d.Diamond.m_Rect = new RectangleF(150, 150, 40, 40);
				d.Diamond.Render();
			};

			// The result is a string; the XML is loaded from "<svg" onward, and with XmlResolver
			// null nothing outside the text is fetched.
			string svg = device.RenderSVGDocument(new Size(200, 200), new SVGRenderSettings());

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(svg.Substring(svg.IndexOf("<svg")));
			Assert.Equal("0 0 200 200", doc.DocumentElement.GetAttribute("viewBox"));
			// Each kind of element appears once. The diamond is written as the single polygon, and
			// the red and blue fills show up as hex colours.
			Assert.Single(doc.GetElementsByTagName("rect"));
			Assert.Single(doc.GetElementsByTagName("ellipse"));
			Assert.Single(doc.GetElementsByTagName("line"));
			Assert.Single(doc.GetElementsByTagName("polygon"));
			Assert.NotEmpty(doc.GetElementsByTagName("feDiffuseLighting"));
			Assert.Contains("#FF0000", svg.ToUpperInvariant());
			Assert.Contains("#0000FF", svg.ToUpperInvariant());
		}

		// SVG numbers are written with a decimal point whatever the culture
		[Fact]
		public void SVG_WritesDecimalPoints_UnderACommaCulture()
		{
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// The de-DE culture uses a comma as its decimal separator, so any number formatted
			// with the current culture would show as "20,5".
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				SceneDevice device = new SceneDevice();
				device.Scene = delegate(GraphicsDeviceGDI d)
				{
					d.Ellipse.m_nOrientation = ShapeOrientation.Deg0;
					Draw(d, d.Ellipse, new RectangleF(10, 10, 41, 41), Color.FromArgb(128, Color.Red), null);
					Draw(d, d.Diamond, new RectangleF(60.5f, 10, 40, 40), Color.Blue, null);
				};
				string svg = device.RenderSVGDocument(new Size(200, 200), new SVGRenderSettings());

				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(svg.Substring(svg.IndexOf("<svg")));
				// The ellipse is 41 wide, so its rx is 41 / 2 = 20.5, and the diamond's x of 60.5
				// must appear among the polygon points.
				Assert.Equal("20.5", ((XmlElement)doc.GetElementsByTagName("ellipse")[0]).GetAttribute("rx"));
				string points = ((XmlElement)doc.GetElementsByTagName("polygon")[0]).GetAttribute("points");
				Assert.Contains("60.5", points);
				// No comma may appear in the points at all, so the pairs must also be separated
				// without commas.
				Assert.DoesNotContain(",", points);
				// An alpha of 128 is written as the opacity 128 / 255 = 0.5019608.
				Assert.Contains("0.5019608", svg);
			}
			finally
			{
				// The culture is restored in finally so that a failed assertion cannot leave de-DE
				// set on the thread for later tests.
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void ImageMap_HitTestsAndWritesHTMLMap()
		{
			SceneDevice device = new SceneDevice();
			Sink sink = new Sink(7);
			device.Scene = delegate(GraphicsDeviceGDI d) { MapScene(d, sink); };
			// The map is created first, and UpdateImageMap then runs the scene at this size to
			// record the tagged areas.
			device.CreateImageMap();
			device.UpdateImageMap(new Size(200, 200));

			Assert.Equal(1, device.GetSelectedObject(30, 30).ID);
			// (30,30) lies in the rectangle only. (100,60) lies in both shapes and gives 2, the
			// one drawn later. (100,151) falls within the line's hit area, and (180,20) hits
			// nothing, so its event sink is null.
			Assert.Equal(2, device.GetSelectedObject(100, 60).ID);	// the ellipse lies over the rectangle
			Assert.Equal(3, device.GetSelectedObject(100, 151).ID);
			Assert.Null(device.GetSelectedObject(180, 20).ObjectEventSink);

			StringWriter html = new StringWriter();
			device.m_ImageMap.GenerateImageMap(new HTMLMapContext("chartMap", "chartImage", new Size(200, 200), 10, html, ChartElement.None, "", false));
			string map = html.ToString();
			Assert.Contains("<MAP NAME=\"chartMap\">", map);
			// Splitting on the AREA tag and subtracting one counts its occurrences: each of the
			// three tagged items becomes one POLY area.
			Assert.Equal(3, map.Split(new string[] { "<AREA SHAPE=\"POLY\"" }, StringSplitOptions.None).Length - 1);
			Assert.Contains("title=\"point 7/1\"", map);
			Assert.Contains("window.navigate(\"http://localhost/detail?id=2\")", map);
		}
	
		/// <summary>
		/// Near alignment on both axes makes the text start at its position's top left, and the
		/// zero-width border keeps the ink to the glyphs.
		/// </summary>
		private static TextBase Text(string face, float size, TextType type, Color color)
		{
			TextBase text = new TextBase();
			text.m_Font = new Font(face, size);
			text.m_nTextType = type;
			text.m_FillEffect = new FillEffectBase(color);
			text.m_Border = new LinePropertiesBase(0, Color.Black);
			text.m_Shadow = new ShadowBase();
			text.m_StringFormat.Alignment = StringAlignment.Near;
			text.m_StringFormat.LineAlignment = StringAlignment.Near;
			return text;
		}

		/// <summary>
		/// Scans every pixel for any colour but white and returns bounds with an exclusive right
		/// and bottom. For example, a single dark pixel at (3,4) gives Rectangle(3,4,1,1), and an
		/// all-white bitmap gives Rectangle.Empty.
		/// </summary>
		private static Rectangle InkBounds(Bitmap bitmap)
		{
			int left = bitmap.Width, top = bitmap.Height, right = -1, bottom = -1;
			for (int y = 0; y < bitmap.Height; y++)
				for (int x = 0; x < bitmap.Width; x++)
					if (bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
					{
						left = Math.Min(left, x); top = Math.Min(top, y);
						right = Math.Max(right, x); bottom = Math.Max(bottom, y);
					}
			return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
		}

		[Fact]
		public void Text_PlainAtPointAndHTMLWrappedInRectangle()
		{
			SceneDevice device = new SceneDevice();
			SizeF plainSize = SizeF.Empty, wrappedSize = SizeF.Empty;
			device.Scene = delegate(GraphicsDeviceGDI d)
			{
				d.m_Graphics.Clear(Color.White);
				d.TextDrawer.m_TextProps = Text("DejaVu Sans", 12, TextType.Plain, Color.Black);
				d.TextDrawer.m_sText = "Bankroll";
				d.TextDrawer.m_Position = new PointF(10, 10);
				// The text is measured before Render, and that size is then compared with the ink
				// actually drawn.
				plainSize = d.TextDrawer.ParseAndMeasure();
				d.TextDrawer.Render();

				d.FrameTextDrawer.m_TextProps = Text("DejaVu Sans", 10, TextType.HTML, Color.Black);
				d.FrameTextDrawer.m_sText = "<b>Sessions</b> won this month<br/><ul><li>ring games</li><li>tournaments</li></ul>";
				d.FrameTextDrawer.m_rcPosition = new RectangleF(10, 60, 120, 130);
				wrappedSize = d.FrameTextDrawer.ParseAndMeasure();
				d.FrameTextDrawer.Render();
			};

			using (Bitmap bitmap = new Bitmap(220, 220, PixelFormat.Format32bppArgb))
			{
				device.RenderToBitmap(bitmap);
				// The top 50 rows hold only the plain text and the rest only the framed text, so
				// each is measured in its own clone. The framed bounds are relative to y = 50.
				Rectangle plain = InkBounds(bitmap.Clone(new Rectangle(0, 0, 220, 50), bitmap.PixelFormat));
				Assert.True(plain.Left >= 10 && plain.Width > 40 && plain.Width <= plainSize.Width + 2, plain + " " + plainSize);

				Rectangle wrapped = InkBounds(bitmap.Clone(new Rectangle(0, 50, 220, 170), bitmap.PixelFormat));
				// The frame spans x 10..130, and the exclusive right edge allows 131.
				Assert.True(wrapped.Right <= 131 && wrapped.Left >= 10, wrapped.ToString());
				// the first line breaks, then a line a list item: at least four lines
				Assert.True(wrapped.Height > 4 * 10, wrapped + " " + wrappedSize);
				Assert.True(wrappedSize.Width <= 120 && wrappedSize.Height > 40, wrappedSize.ToString());
			}
		}
	
		[Fact]
		public void Frames_StandardBevelAndImageFrameAroundBackground()
		{
			// A raised bevel 4 pixels wide is expected to draw its light colour on the top and
			// left edges and its dark colour on the bottom and right. The checks sample (1,70),
			// (100,2), (198,70) and (100,147) on the 200 x 150 bitmap, and the white centre at
			// (100,70).
			BackgroundBase standard = new BackgroundBase();
			standard.m_FillEffect = new FillEffectBase(Color.White);
			standard.m_StandardFrame = new StandardFrameBase();
			standard.m_StandardFrame.m_nOuterStyle = FrameBevelStyle.Raised;
			standard.m_StandardFrame.m_nBevelWidth = 4;
			standard.m_StandardFrame.m_OuterLight = Color.Yellow;
			standard.m_StandardFrame.m_OuterDark = Color.Navy;
			standard.m_StandardFrame.m_Border = new LinePropertiesBase(0, Color.Black);

			BackgroundBase image = new BackgroundBase();
			image.m_FrameType = FrameType.Image;
			image.m_FillEffect = new FillEffectBase(Color.White);
			image.m_ImageFrame = new ImageFrameBase();
			image.m_ImageFrame.m_nType = ImageFrameType.Tube;
			image.m_ImageFrame.m_FillEffect = new FillEffectBase(Color.Gray);
			image.m_ImageFrame.m_Border = new LinePropertiesBase(0, Color.Black);

			SceneDevice device = new SceneDevice();
			// The delegate captures the variable itself, so assigning image to it later changes
			// what the next RenderToBitmap draws.
			BackgroundBase background = standard;
			device.Scene = delegate(GraphicsDeviceGDI d)
			{
				background.Render(d);
				background.RenderFrameForeground(d);
			};

			using (Bitmap bitmap = new Bitmap(200, 150, PixelFormat.Format32bppArgb))
			{
				device.RenderToBitmap(bitmap);
				Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(1, 70).ToArgb());
				Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(100, 2).ToArgb());
				Assert.Equal(Color.Navy.ToArgb(), bitmap.GetPixel(198, 70).ToArgb());
				Assert.Equal(Color.Navy.ToArgb(), bitmap.GetPixel(100, 147).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 70).ToArgb());

				background = image;
				device.RenderToBitmap(bitmap);
				// The tube frame must be gray at 6 pixels in from the edges and white by 20 pixels
				// in, so it is thicker than 6 pixels and thinner than 20 on the left.
				Assert.Equal(Color.Gray.ToArgb(), bitmap.GetPixel(6, 70).ToArgb());
				Assert.Equal(Color.Gray.ToArgb(), bitmap.GetPixel(100, 143).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 70).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(20, 70).ToArgb());
			}
		}

		[Fact]
		public void Camera_ProjectsWhereItDrawsAndUnprojectsBack()
		{
			ViewBase view = new ViewBase();
			// A viewer rotation of 90 degrees turns model +x into screen up. On the 200 x 200
			// bitmap the test expects 2 pixels per unit, so (30,0,0) projects to (100, 100 - 60) =
			// (100,40).
			view.m_fViewerRotation = 90;
			Vector model = new Vector(30, 0, 0), device2D = new Vector(), back = new Vector();
			bool unprojected = false;

			SceneDevice device = new SceneDevice();
			device.Scene = delegate(GraphicsDeviceGDI d)
			{
				d.m_Graphics.Clear(Color.White);
				d.Camera.m_vecSceneDimensions = new Vector(100, 100, 0);
				d.Camera.Activate(view, false);
				float scale = d.Camera.m_fModelScaleX;
				// A 6 x 6 square is drawn around the point in scaled model coordinates. The red
				// pixel at the projected point shows that the drawing transform and Project agree.
				Draw(d, d.Rectangle, new RectangleF(model.x * scale - 3, model.y * scale - 3, 6, 6), Color.Red, null);
				d.Project(view, ref model, ref device2D);
				// UnProject must return the original point; its result is checked to 3 decimals.
				unprojected = d.UnProject(view, ref device2D, ref back);
			};

			using (Bitmap bitmap = new Bitmap(200, 200, PixelFormat.Format32bppArgb))
			{
				device.RenderToBitmap(bitmap);
				// turned a quarter, the point right of the center lies above it
				Assert.Equal(100, device2D.x, 1);
				Assert.Equal(100 - 30 * 2, device2D.y, 1);
				Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel((int)device2D.x, (int)device2D.y).ToArgb());
				Assert.True(unprojected);
				Assert.Equal(30, back.x, 3);
				Assert.Equal(0, back.y, 3);
			}
		}
	
		// The control a chart shows in: it hands its styles to the render surface and its view to the operations.
		private class ChartHost : Control, IFormControlCallback
		{
			/// <summary>
			/// This makes the protected SetStyle reachable by the device that renders into the
			/// control.
			/// </summary>
			public void SetControlStyles(ControlStyles styles, bool bValue) { SetStyle(styles, bValue); }
		}

		private class ViewCallback : FormControlCallbackBase
		{
			public ViewBase View = new ViewBase();
			public int Changes;
			public override ViewBase GetView() { return View; }
			/// <summary>
			/// The test counts view changes so it can assert that the drag operations reported
			/// them.
			/// </summary>
			public override void OnViewChange() { Changes++; }
		}

		[Fact]
		public void Device_RendersIntoControl_BufferedAndDirect()
		{
			foreach (bool buffered in new bool[] { true, false })
			{
				using (Form form = new Form())
				{
					ChartHost host = new ChartHost();
					host.Size = new Size(120, 90);
					form.Controls.Add(host);
					SceneDevice device = new SceneDevice();
					device.Scene = delegate(GraphicsDeviceGDI d)
					{
						d.m_Graphics.Clear(Color.White);
						Draw(d, d.Diamond, new RectangleF(20, 10, 80, 70), Color.Teal, null);
					};
					// Init runs for both the buffered and the direct mode. form.Show creates the
					// control's handle, and DrawToBitmap then paints through the device.
					device.Init(buffered, host, host.Size, 32, false);
					form.Show();

					using (Bitmap bitmap = new Bitmap(120, 90))
					{
						host.DrawToBitmap(bitmap, new Rectangle(0, 0, 120, 90));
						// The diamond spans 20..100 x 10..80, so its centre (60,45) is teal, while
						// (25,15), a corner of its box, lies outside it.
						Assert.Equal(Color.Teal.ToArgb(), bitmap.GetPixel(60, 45).ToArgb());
						Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(25, 15).ToArgb());
					}
					device.Dispose();
				}
			}
		}

		[Fact]
		public void MouseOperations_PanTrackballZoomAndTooltipOnControl()
		{
			using (Form form = new Form())
			{
				ChartHost host = new ChartHost();
				host.Size = new Size(200, 100);
				form.Controls.Add(host);
				Sink sink = new Sink(7);
				SceneDevice device = new SceneDevice();
				device.Scene = delegate(GraphicsDeviceGDI d) { MapScene(d, sink); };
				device.Init(true, host, host.Size, 32, false);
				ViewCallback callback = new ViewCallback();
				device.m_pFormControlCallback = callback;
				form.Show();

				InteractivityOperationsCollectionBase operations = new InteractivityOperationsCollectionBase();
				operations.m_Device = device;
				OffsetDragOperation pan = new OffsetDragOperation();
				TrackballDragOperation trackball = new TrackballDragOperation();
				// Each operation listens on its own button: pan on the left button, trackball on
				// the middle, zoom on the right. One drag therefore drives only one of them.
				trackball.MouseDragButton = MouseButtons.Middle;
				ZoomDragOperation zoom = new ZoomDragOperation();
				zoom.MouseDragButton = MouseButtons.Right;
				TooltipInteractivityOperation tooltip = new TooltipInteractivityOperation();
				operations.Add(pan);
				operations.Add(trackball);
				operations.Add(zoom);
				operations.Add(tooltip);

				Action<MouseButtons, int, int, int, int> drag = delegate(MouseButtons button, int x0, int y0, int x1, int y1)
				{
					bool relay = false;
					// The relay flag is passed by reference as the method requires, and its value
					// is not checked.
					operations.ProcessMouseAction(MouseAction.MouseDown, new MouseEventArgs(button, 1, x0, y0, 0), ref relay);
					operations.ProcessMouseAction(MouseAction.MouseMove, new MouseEventArgs(button, 0, x1, y1, 0), ref relay);
					operations.ProcessMouseAction(MouseAction.MouseUp, new MouseEventArgs(button, 1, x1, y1, 0), ref relay);
				};

				drag(MouseButtons.Left, 50, 50, 70, 60);
				// A 20-pixel drag on a 200-pixel control is 10 percent, and a 10-pixel drag on a
				// 100-pixel control is 10 percent too. The test expects the left and right margins
				// at 10 and 110 and the top margin at 10.
				Assert.Equal(10, callback.View.m_fLeftMargin, 3);	// 20 of 200 pixels
				Assert.Equal(110, callback.View.m_fRightMargin, 3);
				Assert.Equal(10, callback.View.m_fTopMargin, 3);	// 10 of 100 pixels

				drag(MouseButtons.Middle, 100, 50, 130, 50);
				Assert.NotEqual(0, callback.View.m_fRotation);

				drag(MouseButtons.Right, 100, 50, 100, 75);
				Assert.True(callback.View.m_fZoom > 100, callback.View.m_fZoom.ToString());
				// Each of the three drags must have reported at least one view change.
				Assert.True(callback.Changes >= 3);

				bool relayMove = false;
				// A move with no button to (30,30) lands on the rectangle, id 1, so the tooltip
				// shows its text.
				operations.ProcessMouseAction(MouseAction.MouseMove, new MouseEventArgs(MouseButtons.None, 0, 30, 30, 0), ref relayMove);
				// The ToolTip is read from the private m_Tooltip field by reflection, because the
				// operation does not expose it.
				ToolTip tip = (ToolTip)typeof(TooltipInteractivityOperation).GetField("m_Tooltip", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tooltip);
				Assert.Equal("point 7/1", tip.GetToolTip(host));
				device.Dispose();
			}
		}
	
		[Fact]
		public void InteractiveSVG_AnchorsAndIdsFromEventSinks()
		{
			SceneDevice device = new SceneDevice();
			Sink sink = new Sink(7);
			device.Scene = delegate(GraphicsDeviceGDI d) { MapScene(d, sink); };
			SVGRenderSettings settings = new SVGRenderSettings();
			settings.EnableInteractivity = true;

			string svg = device.RenderSVGDocument(new Size(200, 200), settings);

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(svg.Substring(svg.IndexOf("<svg")));
			// XPath cannot match elements in a default namespace without a prefix, so the SVG and
			// xlink namespaces are bound to the prefixes s and xlink.
			XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("s", "http://www.w3.org/2000/svg");
			ns.AddNamespace("xlink", "http://www.w3.org/1999/xlink");
			Assert.Equal("http://www.w3.org/2000/svg", doc.DocumentElement.NamespaceURI);
			Assert.Equal("http://www.w3.org/1999/xlink", doc.DocumentElement.GetAttribute("xmlns:xlink"));
			// The group id is built from the sink's chart element, DataPoint, and the rectangle's
			// id 1.
			Assert.NotNull(doc.SelectSingleNode("//s:g[@id='DataPoint_1']//s:rect", ns));
			XmlNode anchor = doc.SelectSingleNode("//s:a[@xlink:href='http://localhost/detail?id=2']", ns);
			Assert.NotNull(anchor);
			// The link wraps only the element tagged with id 2: the ellipse is inside it and the
			// rectangle is not.
			Assert.NotNull(anchor.SelectSingleNode(".//s:ellipse", ns));
			Assert.Null(anchor.SelectSingleNode(".//s:rect", ns));
		}
	}
}
