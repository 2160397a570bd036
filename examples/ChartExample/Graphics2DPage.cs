/*
 * Shows a scene of shapes, lines and rich text that a GDI graphics device draws into a control,
 * and writes that scene out as a PNG, an SVG document or an HTML page with an image map. SceneView
 * owns the device and a collection of mouse operations, and it hands them each mouse down, move
 * and up. While it draws, the device tags each shape with an event-sink id, and ShapeSink turns
 * that id into the shape's name.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xceed.Chart.Graphics2D;
using Xceed.Chart.Graphics2D.Shapes;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.GraphicsCore.SVG;

namespace ChartExample
{
	// Part 016 (Xceed.Chart.Graphics2D): a scene of 2D shapes, text and a frame rendered by a GraphicsDeviceGDI
	// into a control; the left button pans, the right one zooms, tooltips name the shape under the mouse.
	// The buttons write the scene as a bitmap, an SVG document and an HTML image map.
	class Graphics2DPage : TabPage
	{
		private readonly SceneView m_View = new SceneView();
		private readonly Label m_Status = new Label();

		public Graphics2DPage()
		{
			Text = "Graphics 2D";

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Top;
			buttons.Height = 34;
			AddButton(buttons, "Save bitmap", delegate { Save("scene.png"); });
			AddButton(buttons, "Save SVG", delegate { Save("scene.svg"); });
			AddButton(buttons, "Save HTML map", delegate { Save("scene.html"); });
			m_Status.AutoSize = true;
			m_Status.Padding = new Padding(0, 6, 0, 0);
			buttons.Controls.Add(m_Status);

			m_View.Dock = DockStyle.Fill;
			Controls.Add(m_View);
			Controls.Add(buttons);
		}

		private static void AddButton(Control parent, string text, EventHandler onClick)
		{
			Button button = new Button();
			button.Text = text;
			button.AutoSize = true;
			button.Click += onClick;
			parent.Controls.Add(button);
		}

		private void Save(string fileName)
		{
			// Every output goes to the temporary folder under a ChartExample- prefix. Its size is
			// the control's current client size, not the 600 by 420 scene.
			string path = Path.Combine(Path.GetTempPath(), "ChartExample-" + fileName);
			Size size = m_View.ClientSize;
			SceneDevice device = m_View.Device;

			if (fileName.EndsWith(".png"))
			{
				using (Bitmap bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb))
				{
					device.RenderToBitmap(bitmap);
					bitmap.Save(path, ImageFormat.Png);
				}
			}
			else if (fileName.EndsWith(".svg"))
			{
				File.WriteAllText(path, device.RenderSVGDocument(size, new SVGRenderSettings()));
			}
			else
			{
				// The image map is created on first use, and it is cleared before UpdateImageMap
				// fills it for the current size.
				if (device.m_ImageMap == null)
					device.CreateImageMap();
				device.ClearImageMap();
				device.UpdateImageMap(size);
				using (StreamWriter html = new StreamWriter(path))
				{
					// The img tag points at the file the bitmap button writes into the same
					// folder, so the page shows a picture only once the bitmap has also been
					// saved.
					html.WriteLine("<html><body><img id=\"scene\" src=\"ChartExample-scene.png\" usemap=\"#scene\">");
					device.m_ImageMap.GenerateImageMap(new HTMLMapContext("scene", "scene", size, 10, html, ChartElement.None, "", false));
					html.WriteLine("</body></html>");
				}
			}
			m_Status.Text = "Written: " + path;
		}

		// The scene's shapes answer for their areas (tooltips, image map) with their names.
		class ShapeSink : IObjectEventSink
		{
			/// <summary>
			/// Names is filled on each render with one name per sink id: ids 0 to 15 are the grid
			/// shapes, 16 is the polygon and 17 is the lines.
			/// </summary>
			public string[] Names;
			public bool GetChangeCursor(int nID) { return true; }
			public ChartElement GetChartElement() { return ChartElement.DataPoint; }
			public Cursor GetCursor(int nID) { return Cursors.Hand; }
			public CursorType GetCursorType(int nID) { return CursorType.Hand; }
			public string GetCustomMapAreaAttributes(int nID) { return ""; }
			public void GetObjectDescription(int nID, ref ObjectDescription objectDescription) { objectDescription.m_nChartElement = ChartElement.DataPoint; }
			public bool GetOpenInNewWindow(int nID) { return false; }
			/// <summary>
			/// An id past the end of Names gets an empty tooltip; id 16, for example, gives
			/// "Polygon".
			/// </summary>
			public string GetTooltipText(int nID) { return nID < Names.Length ? Names[nID] : ""; }
			public string GetURL(int nID) { return ""; }
			public int GetUniqueNumber() { return 1; }
		}

		// The device draws the scene through the camera of the view that the mouse operations change.
		class SceneDevice : GraphicsDeviceGDI
		{
			/// <summary>
			/// This is the same ViewBase that the view's callback returns; SceneView's constructor
			/// sets it.
			/// </summary>
			public ViewBase View;
			private readonly ShapeSink m_Sink = new ShapeSink();

			public override void OnRender()
			{
				// The background and its tube frame are drawn first, with the camera activated
				// without a view, before the scene size and the view are applied.
				BackgroundBase background = new BackgroundBase();
				background.m_FrameType = FrameType.Image;
				background.m_FillEffect = new FillEffectBase(Color.White);
				background.m_ImageFrame = new ImageFrameBase();
				background.m_ImageFrame.m_nType = ImageFrameType.Tube;
				background.m_ImageFrame.m_FillEffect = new FillEffectBase(Color.SlateGray);
				background.m_ImageFrame.m_Border = new LinePropertiesBase(0, Color.Black);
				Camera.Activate(null, false);
				background.Render(this);
				background.RenderFrameForeground(this);

				// The scene is 600 by 420 units. The camera's X model scale is used for both axes
				// so that shapes keep their proportions, and -300 and -210 are half of the scene's
				// size.
				Camera.m_vecSceneDimensions = new Vector(600, 420, 0);
				Camera.Activate(View, false);
				float scale = Camera.m_fModelScaleX;
				ScaleTransform(scale, scale);
				TranslateTransform(-300, -210);

				ShadowBase shadow = new ShadowBase();
				shadow.m_nType = ShadowType.GaussianBlur;
				shadow.m_Color = Color.FromArgb(120, 0, 0, 0);
				shadow.m_Offset = new PointF(5, 5);
				shadow.m_Scale = new SizeF(1, 1);
				shadow.m_ShadowArea = new SizeF(4, 4);

				LightingFilter lighting = new LightingFilter();
				lighting.Position = new Vector(-1, -1, 1);
				lighting.DiffuseColor = Color.FromArgb(255, 120, 120, 120);
				lighting.SpecularColor = Color.White;
				lighting.BevelDepth = 4;
				lighting.Shininess = 20;
				FillEffectBase lit = new FillEffectBase(Color.SteelBlue);
				lit.m_ImageFiltersCollection = new ImageFiltersCollection();
				lit.m_ImageFiltersCollection.Add(lighting);

				FillEffectBase gradient = new FillEffectBase();
				gradient.SetGradientNH(GradientStyle.Horizontal, GradientVariant.Variant1, Color.Gold, Color.OrangeRed);

				// The shape objects are members of the device. Their angles, radii and
				// orientations are set here, before the loop places and renders each shape.
				Pie.SetAngles(30, 300);
				RingSegment.SetAngles(200, 340);
				RingSegment.m_fInnerRadiusX = 15;
				RingSegment.m_fInnerRadiusY = 15;
				TubeElbow.m_fTubeXSize = 14;
				TubeElbow.m_fTubeYSize = 14;
				Triangle.m_nOrientation = ShapeOrientation.Deg90;
				Diamond.m_nOrientation = ShapeOrientation.CustomAngle;
				Diamond.m_fAngle = 20;
				IntersectedTriangle.m_fIntersectCoord1 = 40;	// the band of the triangle in rows 20..90 between these
				IntersectedTriangle.m_fIntersectCoord2 = 85;

				// The order of this array fixes each shape's sink id, and Names must follow the
				// same order. Names has two more entries, for the polygon and the lines drawn
				// after the loop.
				ShapeBase[] shapes = new ShapeBase[] { Rectangle, Ellipse, Diamond, Triangle, InvertedTriangle, IntersectedTriangle,
					Cross, DiagonalCross, Pentagram, Pie, RingSegment, CutEdgeRect, CutEdgeBar, SmoothEdgeRect, SmoothEdgeBar, TubeElbow };
				m_Sink.Names = new string[] { "Rectangle", "Ellipse", "Diamond", "Triangle", "Inverted triangle", "Intersected triangle",
					"Cross", "Diagonal cross", "Pentagram", "Pie", "Ring segment", "Cut-edge rectangle", "Cut-edge bar",
					"Smooth-edge rectangle", "Smooth-edge bar", "Tube elbow", "Polygon", "Line" };
				Color[] colors = new Color[] { Color.Crimson, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple };

				for (int i = 0; i < shapes.Length; i++)
				{
					// The grid has six 70-unit cells per row on a 95-unit pitch, starting from
					// (20, 20). Shape 13, for example, sits in column 1 of row 2 at (115, 210).
					// The last row ends at y 280, above the line at 320.
					RectangleF rect = new RectangleF(20 + (i % 6) * 95, 20 + (i / 6) * 95, 70, 70);
					// The sink id is set before anything of shape i is drawn.
					SetEventSink(m_Sink, i);
					shapes[i].m_Rect = rect;
					// The shadow is active only around RenderShadow and is switched off before the
					// fill, so the shape itself is drawn without it.
					ActivateShadow(shadow);
					shapes[i].RenderShadow();
					ActivateShadow(null);
					// Shape 0, the rectangle, takes the lit fill, and shape 5, the intersected
					// triangle, takes the gradient. The other shapes cycle through the four
					// colours, so shape 6 gets colors[2], Goldenrod.
					FillEffectBase fill = (i == 0) ? lit : (i == 5) ? gradient : new FillEffectBase(colors[i % colors.Length]);
					ActivateFillEffect(fill);
					ActivateLineProperties(new LinePropertiesBase(1, Color.Black), 0);
					shapes[i].Render();
				}

				SetEventSink(m_Sink, 16);
				// The polygon fills the free cells to the right of the last grid row, whose fourth
				// shape ends at x 375.
				Polygon.m_arrPoints = new PointF[] { new PointF(400, 230), new PointF(470, 215), new PointF(490, 280), new PointF(430, 300) };
				ActivateFillEffect(new FillEffectBase(Color.CadetBlue));
				Polygon.Render();

				// The straight line and the path line share id 17, so both show the tooltip
				// "Line".
				SetEventSink(m_Sink, 17);
				ActivateLineProperties(new LinePropertiesBase(3, Color.DarkRed), 0);
				Line.v1 = new PointF(20, 320);
				Line.v2 = new PointF(580, 320);
				Line.Render();
				ActivateLineProperties(new LinePropertiesBase(2, Color.Navy, 0xF0F0, 1), 0);
				PathLine.Render(new PointF[] { new PointF(20, 335), new PointF(150, 315), new PointF(300, 345), new PointF(580, 330) });

				// Clearing the sink leaves the text untagged.
				SetEventSink(null, 0);
				TextBase text = new TextBase();
				text.m_Font = new Font("DejaVu Sans", 10);
				text.m_nTextType = TextType.HTML;
				text.m_FillEffect = new FillEffectBase(Color.Black);
				text.m_Border = new LinePropertiesBase(0, Color.Black);
				text.m_Shadow = new ShadowBase();
				text.m_StringFormat.Alignment = StringAlignment.Near;
				text.m_StringFormat.LineAlignment = StringAlignment.Near;
				FrameTextDrawer.m_TextProps = text;
				FrameTextDrawer.m_sText = "<b>Graphics 2D</b>: shapes with fills, borders, <i>blurred shadows</i>, rotation and lighting; " +
					"<font color='#B22222'>rich text</font> wrapped in a rectangle:<ul><li>left button: pan</li><li>right button: zoom</li></ul>";
				// The text box takes the scene's last 70 units, from y 350 to 420. It is parsed
				// and measured before Render draws it.
				FrameTextDrawer.m_rcPosition = new RectangleF(20, 350, 560, 70);
				FrameTextDrawer.ParseAndMeasure();
				FrameTextDrawer.Render();
			}
		}

		// The control the device renders into; it hands the mouse to the interactivity operations.
		class SceneView : Control, IFormControlCallback
		{
			public readonly SceneDevice Device = new SceneDevice();
			private readonly InteractivityOperationsCollectionBase m_Operations = new InteractivityOperationsCollectionBase();
			private readonly ViewCallback m_Callback = new ViewCallback();

			class ViewCallback : FormControlCallbackBase
			{
				public ViewBase View = new ViewBase();
				public override ViewBase GetView() { return View; }
				public override void OnViewChange() { }
			}

			public SceneView()
			{
				// The device and the callback hold the same ViewBase, so the view the callback
				// returns is the one whose camera the device draws through.
				Device.View = m_Callback.View;
				Device.m_pFormControlCallback = m_Callback;
				Device.Init(true, this, new Size(600, 420), 32, false);
				m_Operations.m_Device = Device;
				m_Operations.Add(new OffsetDragOperation());
				ZoomDragOperation zoom = new ZoomDragOperation();
				// Zoom drags with the right button, while the offset operation keeps its default
				// button.
				zoom.MouseDragButton = MouseButtons.Right;
				m_Operations.Add(zoom);
				m_Operations.Add(new TooltipInteractivityOperation());
			}

			/// <summary>
			/// Control.SetStyle is protected, so this public method lets other code set the
			/// control's styles through IFormControlCallback.
			/// </summary>
			public void SetControlStyles(ControlStyles styles, bool bValue)
			{
				SetStyle(styles, bValue);
			}

			protected override void OnMouseDown(MouseEventArgs e) { Relay(MouseAction.MouseDown, e); base.OnMouseDown(e); }
			protected override void OnMouseMove(MouseEventArgs e) { Relay(MouseAction.MouseMove, e); base.OnMouseMove(e); }
			protected override void OnMouseUp(MouseEventArgs e) { Relay(MouseAction.MouseUp, e); base.OnMouseUp(e); }

			/// <summary>
			/// Each mouse event goes to the operations collection before the base Control handler
			/// runs.
			/// </summary>
			private void Relay(MouseAction action, MouseEventArgs e)
			{
				bool relay = false;
				m_Operations.ProcessMouseAction(action, e, ref relay);
			}
		}
	}
}
