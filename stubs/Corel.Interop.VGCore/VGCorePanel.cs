/*
 * STAND-IN for the host program's automation object model, continued: the members only the panel
 * (DockerUI) calls. Plain: shapes are still node polygons, so lengths, tangents and crossings come
 * from the polygon; bitmaps are boxes that remember their resolution and effects; what the host
 * would only show, print or run is recorded in Application.Calls. It is not the host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Corel.Interop.VGCore
{
	public enum cdrMergeMode { cdrMergeNormal, cdrMergeMultiply, cdrMergeDodge }
	public enum cdrImageType { cdrBlackAndWhiteImage, cdrGrayscaleImage, cdrRGBColorImage }
	public enum cdrAntiAliasingType { cdrNoAntiAliasing, cdrNormalAntiAliasing, cdrSupersampling }
	public enum cdrRenderType { cdrRenderLineArt, cdrRenderOrdered, cdrRenderJarvis, cdrRenderStucki, cdrRenderFloyd, cdrRenderHalftone, cdrRenderCardinality }
	public enum cdrHalftoneType { cdrHalftoneSquare, cdrHalftoneRound, cdrHalftoneLine, cdrHalftoneCross }
	public enum cdrCompressionType { cdrCompressionNone, cdrCompressionRLE_LW }

	public partial class Application
	{
		/// <summary>Host preferences by "section/name"; nothing is set unless a caller sets it.</summary>
		public readonly Dictionary<string, object> Preferences = new Dictionary<string, object>();
		/// <summary>
		/// Any preference not put in Preferences gives null, where the host returns its own
		/// setting; Convert.ToString turns that null into an empty string, so StylesController
		/// picks the light scheme.
		/// </summary>
		public object GetApplicationPreferenceValue(string SectionName, string PreferenceName)
			=> Preferences.TryGetValue(SectionName + "/" + PreferenceName, out object value) ? value : null;

		public object[] OutlineStyles { get; } = { "Solid" };
		public object[] ArrowHeads { get; } = { "None" };
		public CorelScriptTools CorelScriptTools() => new CorelScriptTools(this);
		public NodeRange CreateNodeRange() => new NodeRange();
		public StructPasteOptions CreateStructPasteOptions() => new StructPasteOptions();
	}

	public class CorelScriptTools
	{
		private readonly Application app;
		internal CorelScriptTools(Application app) { this.app = app; }
		public void BeginWaitCursor() => app.Record("BeginWaitCursor");
	}

	public class StructPasteOptions
	{
	}

	public partial class Automation
	{
		public void Invoke(string id) => app.Record("Invoke " + id);
	}

	public class Style
	{
		public Outline Outline { get; } = new Shape(null, cdrShapeType.cdrNoShape).Outline;
	}

	public class StyleSheet
	{
		private readonly Dictionary<string, Style> styles = new Dictionary<string, Style>();
		public Style FindStyle(string Name) => styles.TryGetValue(Name, out Style style) ? style : styles[Name] = new Style();
	}

	public class PrintSettings
	{
		public string PrinterName { get; private set; }
		public void SelectPrinter(string Name) => PrinterName = Name;
	}

	public partial class Document
	{
		public double DrawingOriginX { get; set; }
		public double DrawingOriginY { get; set; }
		public StyleSheet StyleSheet { get; } = new StyleSheet();
		public PrintSettings PrintSettings { get; } = new PrintSettings();
		public double ToUnits(double Value, cdrUnit FromUnit) => Application.ConvertUnits(Value, FromUnit, Unit);
		public void ClearSelection() => Selected.Clear();
	}

	public partial class Page
	{
		public double LeftX => 0;
		public double TopY => SizeHeight;
		public Layer GuidesLayer => guidesLayer ?? (guidesLayer = new Layer(this, "Guides"));
		private Layer guidesLayer;
		/// <summary>Every shape on the page's layers, front layer first.</summary>
		public Shapes Shapes => new Shapes(Layers.Items.SelectMany(l => l.Items).ToList());
	}

	public partial class Layer
	{
		public bool Editable { get; set; } = true;
		public bool Printable { get; set; } = true;
		public Shapes SelectableShapes => Editable ? Shapes : new Shapes(new List<Shape>());
		public void Activate() => Page.ActiveLayer = this;
		public void Delete() { Page.Layers.Items.Remove(this); if (Page.ActiveLayer == this) Page.ActiveLayer = Page.Layers.Items.FirstOrDefault(); }

		public void MoveAbove(Layer Layer)
		{
			Page.Layers.Items.Remove(this);
			Page.Layers.Items.Insert(Page.Layers.Items.IndexOf(Layer), this);
		}

		public Shape CreateGuideAngle(double x, double y, double Angle)
		{
			// Angle is ignored here: the guide is a single point with no direction, where the host
			// draws a guideline through x, y at that angle.
			var guide = Add(Shape.Box(cdrShapeType.cdrGuidelineShape, x, y, 0, 0));
			guide.Closed = false;
			return guide;
		}

		public Shape CreateLineSegment(double StartX, double StartY, double EndX, double EndY)
		{
			var line = new Shape(null, cdrShapeType.cdrCurveShape) { Closed = false };
			line.Points.Add(new Node { PositionX = StartX, PositionY = StartY });
			line.Points.Add(new Node { PositionX = EndX, PositionY = EndY });
			return Add(line);
		}

		/// <summary>
		/// StartAngle, EndAngle and Pie are ignored, so every call gives a full closed ellipse,
		/// while in the host differing angles give an arc or a pie.
		/// </summary>
		public Shape CreateEllipse(double Left, double Top, double Right, double Bottom, double StartAngle = 90, double EndAngle = 90, bool Pie = false)
			=> CreateEllipse2((Left + Right) / 2, (Top + Bottom) / 2, Math.Abs(Right - Left) / 2, Math.Abs(Top - Bottom) / 2, StartAngle, EndAngle, Pie);

		/// <summary>An ellipse as a polygon of 16 nodes.</summary>
		public Shape CreateEllipse2(double CenterX, double CenterY, double Radius1, double Radius2 = 0, double StartAngle = 90, double EndAngle = 90, bool Pie = false)
		{
			var ellipse = new Shape(null, cdrShapeType.cdrEllipseShape);
			for (int i = 0; i < 16; i++)
				ellipse.Points.Add(new Node { PositionX = CenterX + Radius1 * Math.Cos(i * Math.PI / 8), PositionY = CenterY + (Radius2 > 0 ? Radius2 : Radius1) * Math.Sin(i * Math.PI / 8) });
			return Add(ellipse);
		}

		/// <summary>A rectangle from its bottom-left corner and size.</summary>
		public Shape CreateRectangle2(double x, double y, double Width, double Height, double RadiusUL = 0, double RadiusUR = 0, double RadiusLR = 0, double RadiusLL = 0)
			=> CreateRectangle(x, y + Height, x + Width, y);

		public Shape CreateArtisticText(double Left, double Bottom, string Text)
		{
			// The box is a guess, 2.5 units wide per character and 4 high, not measured from a
			// font as in the host: "ABC" at Left 10, Bottom 0 spans 10 to 17.5 across and 0 to 4
			// up.
			var text = Add(Shape.Box(cdrShapeType.cdrTextShape, Left, Bottom + 4, Math.Max(1, Text.Length) * 2.5, 4));
			text.Text.Story.Text = Text;
			return text;
		}

		public ImportFilter ImportEx(string FileName, cdrFilter Filter = cdrFilter.cdrAutoSense, object Options = null) => new ImportFilter(() => Import(FileName, Filter, Options));

		/// <summary>Pastes what the host's clipboard holds: nothing on these machines.</summary>
		public ShapeRange PasteEx(StructPasteOptions Options = null) => new ShapeRange(App);
	}

	public class ImportFilter
	{
		private readonly Action finish;
		internal ImportFilter(Action finish) { this.finish = finish; }
		public void Finish() => finish();
	}

	public partial class Shapes
	{
		/// <summary>Finds shapes by name and type; a query matches the shapes it names.</summary>
		public ShapeRange FindShapes(string Name = null, cdrShapeType Type = cdrShapeType.cdrNoShape, bool Recursive = true, string Query = null)
		{
			IEnumerable<Shape> all = items;
			if (Recursive) all = all.SelectMany(s => new[] { s }.Concat(new Shapes(s.Children).FindShapes()));
			return new ShapeRange(items.FirstOrDefault()?.App, all.Where(s =>
				(Name == null || s.Name == Name) && (Type == cdrShapeType.cdrNoShape || s.Type == Type) && (Query == null || s.Name == Query)).ToList());
		}
	}

	public partial class Color
	{
		public void CMYKAssign(int Cyan, int Magenta, int Yellow, int Black)
		{
			// The host keeps a CMYK colour; here the values become RGB at once by a plain formula,
			// e.g. 0,100,100,0 gives 255,0,0 and any colour with Black 100 gives 0,0,0.
			RGBRed = 255 * (100 - Cyan) * (100 - Black) / 10000;
			RGBGreen = 255 * (100 - Magenta) * (100 - Black) / 10000;
			RGBBlue = 255 * (100 - Yellow) * (100 - Black) / 10000;
		}

		public string HexValue
		{
			get => $"{RGBRed:X2}{RGBGreen:X2}{RGBBlue:X2}";
			set
			{
				int rgb = Convert.ToInt32(value.TrimStart('#'), 16);
				RGBRed = rgb >> 16 & 255;
				RGBGreen = rgb >> 8 & 255;
				RGBBlue = rgb & 255;
			}
		}
	}

	public partial class Outline
	{
		public bool BehindFill { get; set; }
		public void SetNoOutline() => Width = 0;
	}

	public class Text
	{
		public Story Story { get; } = new Story();
	}

	public class Story
	{
		public string Text { get; set; } = "";
	}

	public class Transparency
	{
		public int Uniform { get; private set; }
		public cdrMergeMode MergeMode { get; set; }
		public void ApplyUniformTransparency(int Value) => Uniform = Value;
	}

	public class ExportFilter
	{
		private readonly Action finish;
		internal ExportFilter(Action finish) { this.finish = finish; }
		public void Finish() => finish();
	}

	/// <summary>A bitmap's settings; its pixels are not kept.</summary>
	public class Bitmap
	{
		private readonly Shape shape;
		internal Bitmap(Shape shape) { this.shape = shape; }
		public int ResolutionX { get; internal set; } = 300;
		public bool ExternallyLinked { get; set; }
		public string LinkFileName { get; set; } = "";
		public cdrImageType Mode { get; internal set; } = cdrImageType.cdrRGBColorImage;
		public bool Inverted { get; internal set; }

		public void ConvertToBW(cdrRenderType RenderType, int Intensity = 100, int Threshold = 128, cdrHalftoneType Halftone = cdrHalftoneType.cdrHalftoneRound, int HalftoneAngle = 45, int HalftoneSize = 25)
			=> Mode = cdrImageType.cdrBlackAndWhiteImage;

		/// <summary>Writes a white picture of the bitmap's pixel size.</summary>
		public ExportFilter SaveAs(string FileName, cdrFilter Filter = cdrFilter.cdrPNG, cdrCompressionType Compression = cdrCompressionType.cdrCompressionNone) => new ExportFilter(() =>
		{
			// Filter and Compression are ignored: the file is always PNG, sized at ResolutionX
			// pixels per inch, e.g. a 25.4 mm wide bitmap at 300 gives 300 pixels.
			int Pixels(double size) => Math.Max(1, (int)Math.Round(shape.App.ConvertUnits(size, shape.Layer.Page.Document.Unit, cdrUnit.cdrInch) * ResolutionX));
			using (var picture = new System.Drawing.Bitmap(Pixels(shape.SizeWidth), Pixels(shape.SizeHeight)))
			{
				using (var graphics = System.Drawing.Graphics.FromImage(picture)) graphics.Clear(System.Drawing.Color.White);
				picture.Save(FileName, System.Drawing.Imaging.ImageFormat.Png);
			}
		});
	}

	public partial class Node
	{
		internal Shape Owner;
		private int Index => Owner.Points.IndexOf(this);
		public Segment PrevSegment => Index > 0 || Owner.Closed ? new Segment(Owner, (Index - 1 + Owner.Points.Count) % Owner.Points.Count) : null;
		public Segment NextSegment => Index < Owner.Points.Count - 1 || Owner.Closed ? new Segment(Owner, Index) : null;
	}

	/// <summary>The straight piece from node index to the next node.</summary>
	public class Segment
	{
		private readonly Shape shape;
		private readonly int index;
		internal Segment(Shape shape, int index) { this.shape = shape; this.index = index; }
		private Node Start => shape.Points[index];
		private Node End => shape.Points[(index + 1) % shape.Points.Count];
		public double Length => Math.Sqrt(Math.Pow(End.PositionX - Start.PositionX, 2) + Math.Pow(End.PositionY - Start.PositionY, 2));
		/// <summary>Direction of the segment in degrees, 0 to 360.</summary>
		public double StartingControlPointAngle => (Math.Atan2(End.PositionY - Start.PositionY, End.PositionX - Start.PositionX) * 180 / Math.PI + 360) % 360;
		/// <summary>The ending control point looks back along the segment.</summary>
		public double EndingControlPointAngle => (StartingControlPointAngle + 180) % 360;

		public void AddNodeAt(double Offset, cdrSegmentOffsetType OffsetType = cdrSegmentOffsetType.cdrRelativeSegmentOffset)
		{
			double t = OffsetType == cdrSegmentOffsetType.cdrAbsoluteSegmentOffset ? Offset / Length : Offset;
			shape.Points.Insert(index + 1, new Node { PositionX = Start.PositionX + (End.PositionX - Start.PositionX) * t, PositionY = Start.PositionY + (End.PositionY - Start.PositionY) * t });
		}
	}

	public class Segments
	{
		private readonly Shape shape;
		internal Segments(Shape shape) { this.shape = shape; }
		public int Count => shape.Points.Count < 2 ? 0 : shape.Closed ? shape.Points.Count : shape.Points.Count - 1;
		public Segment this[int index] => new Segment(shape, index - 1);
	}

	/// <summary>A shape's one path.</summary>
	public class SubPath
	{
		private readonly Shape shape;
		internal SubPath(Shape shape) { this.shape = shape; }
		public double Length => shape.Curve.Length;

		/// <summary>The segment number (from 1) and the distance into it at the offset.</summary>
		private Tuple<int, double> At(double offset, cdrSegmentOffsetType type)
		{
			double distance = type == cdrSegmentOffsetType.cdrAbsoluteSegmentOffset ? offset : offset * Length;
			var segments = new Segments(shape);
			int i = 1;
			for (; i < segments.Count && distance > segments[i].Length; i++) distance -= segments[i].Length;
			return Tuple.Create(i, Math.Min(distance, segments[i].Length));
		}

		public void GetPointPositionAt(out double x, out double y, double Offset = 0.5, cdrSegmentOffsetType OffsetType = cdrSegmentOffsetType.cdrRelativeSegmentOffset)
		{
			var at = At(Offset, OffsetType);
			double angle = new Segments(shape)[at.Item1].StartingControlPointAngle * Math.PI / 180;
			Node from = shape.Points[at.Item1 - 1];
			x = from.PositionX + Math.Cos(angle) * at.Item2;
			y = from.PositionY + Math.Sin(angle) * at.Item2;
		}

		public double GetTangentAt(double Offset = 0.5, cdrSegmentOffsetType OffsetType = cdrSegmentOffsetType.cdrRelativeSegmentOffset)
			=> new Segments(shape)[At(Offset, OffsetType).Item1].StartingControlPointAngle;
	}

	public class SubPaths
	{
		private readonly Shape shape;
		internal SubPaths(Shape shape) { this.shape = shape; }
		/// <summary>
		/// The index is ignored and every number gives the one path, where the host gives the
		/// subpath of that number.
		/// </summary>
		public SubPath this[int index] => new SubPath(shape);
	}

	public partial class Curve
	{
		public Segments Segments => new Segments(shape);
		public SubPaths SubPaths => new SubPaths(shape);
		public double Length { get { var s = Segments; double length = 0; for (int i = 1; i <= s.Count; i++) length += s[i].Length; return length; } }

		/// <summary>Drops the nodes that lie on the straight line between their neighbours.</summary>
		public void AutoReduceNodes(double Precision = -1, bool SelectedOnly = false)
		{
			// Precision and SelectedOnly are ignored: only nodes exactly in line with their
			// neighbours go, the loop stops at three nodes, and the first and last node are never
			// tested.
			var p = shape.Points;
			for (int i = p.Count - 2; i >= 1 && p.Count > 3; i--)
			{
				double cross = (p[i].PositionX - p[i - 1].PositionX) * (p[i + 1].PositionY - p[i - 1].PositionY) - (p[i].PositionY - p[i - 1].PositionY) * (p[i + 1].PositionX - p[i - 1].PositionX);
				if (Math.Abs(cross) < 1e-9) p.RemoveAt(i);
			}
		}

		/// <summary>True when an edge of one polygon crosses an edge of the other.</summary>
		public bool IntersectsWith(Curve Curve)
		{
			var a = Edges(shape).ToList();
			return Edges(Curve.shape).Any(e => a.Any(f => Crosses(e, f)));
		}

		private static IEnumerable<double[]> Edges(Shape s)
		{
			var p = s.Points;
			for (int i = 0; i < (s.Closed ? p.Count : p.Count - 1); i++)
				yield return new[] { p[i].PositionX, p[i].PositionY, p[(i + 1) % p.Count].PositionX, p[(i + 1) % p.Count].PositionY };
		}

		private static bool Crosses(double[] e, double[] f)
		{
			double Side(double ax, double ay, double bx, double by, double cx, double cy) => Math.Sign((bx - ax) * (cy - ay) - (by - ay) * (cx - ax));
			return Side(e[0], e[1], e[2], e[3], f[0], f[1]) * Side(e[0], e[1], e[2], e[3], f[2], f[3]) <= 0
				&& Side(f[0], f[1], f[2], f[3], e[0], e[1]) * Side(f[0], f[1], f[2], f[3], e[2], e[3]) <= 0;
		}
	}

	/// <summary>Nodes gathered to be broken apart; the stand-in's shapes keep one path, so breaking only forgets them.</summary>
	public class NodeRange
	{
		private readonly List<Node> nodes = new List<Node>();
		public void Add(Node Node) => nodes.Add(Node);
		public void BreakApart() { }
		public void RemoveAll() => nodes.Clear();
	}

	public partial class Shape
	{
		internal bool Closed = true;
		private Bitmap bitmap;
		public Text Text { get; private set; } = new Text();
		public Transparency Transparency { get; } = new Transparency();
		public Bitmap Bitmap => Type == cdrShapeType.cdrBitmapShape ? bitmap ?? (bitmap = new Bitmap(this)) : null;
		public double RotationAngle { get; private set; }
		public double CenterX { get => (LeftX + RightX) / 2; set => Move(value - CenterX, 0); }
		public double CenterY { get => (TopY + BottomY) / 2; set => Move(0, value - CenterY); }

		public bool Selected
		{
			get => Doc.Selected.Contains(this);
			set { if (!value) Doc.Selected.Remove(this); else AddToSelection(); }
		}

		private Shape Copy()
		{
			var copy = (Shape)MemberwiseClone();
			copy.Points = Points.Select(n => new Node { PositionX = n.PositionX, PositionY = n.PositionY }).ToList();
			copy.Children = Children.Select(c => c.Copy()).ToList();
			foreach (var child in copy.Children) child.Owner = copy.Children;
			copy.Outline = new Outline(copy) { Width = Outline.Width, Color = Outline.Color };
			copy.Fill = new Fill(copy) { UniformColor = Fill.UniformColor.GetCopy() };
			copy.Text = new Text();
			copy.Text.Story.Text = Text.Story.Text;
			copy.bitmap = null;
			return copy;
		}

		/// <summary>Puts a moved copy in front of the shape and makes it the active shape.</summary>
		public Shape Duplicate(double OffsetX = 0, double OffsetY = 0)
		{
			var copy = Copy();
			Owner.Insert(Owner.IndexOf(this), copy);
			copy.Move(OffsetX, OffsetY);
			App.ActiveShape = copy;
			return copy;
		}

		public void Rotate(double Angle)
		{
			double cx = CenterX, cy = CenterY, r = Angle * Math.PI / 180;
			foreach (var n in AllNodes)
			{
				double dx = n.PositionX - cx, dy = n.PositionY - cy;
				n.PositionX = cx + dx * Math.Cos(r) - dy * Math.Sin(r);
				n.PositionY = cy + dx * Math.Sin(r) + dy * Math.Cos(r);
			}
			RotationAngle = ((RotationAngle + Angle) % 360 + 360) % 360;
		}

		public void SetSize(double Width = 0, double Height = 0)
		{
			SizeWidth = Width;
			SizeHeight = Height;
		}

		public void SetPosition(double PositionX, double PositionY)
		{
			this.PositionX = PositionX;
			this.PositionY = PositionY;
		}

		/// <summary>Sizes and places the box; x/y are taken at the given reference point.</summary>
		public void SetBoundingBox(double x, double y, double Width, double Height, bool KeepAspect = false, cdrReferencePoint ReferencePoint = cdrReferencePoint.cdrBottomLeft)
		{
			// KeepAspect is ignored and every reference point but cdrCenter is treated as
			// bottom-left, unlike the host, which keeps the ratio on request and anchors at the
			// point given.
			SetSize(Width, Height);
			bool center = ReferencePoint == cdrReferencePoint.cdrCenter;
			LeftX = center ? x - Width / 2 : x;
			TopY = center ? y + Height / 2 : y + Height;
		}

		public void MoveToLayer(Layer Layer)
		{
			Owner.Remove(this);
			Layer.Add(this);
		}

		public void ConvertToCurves() { if (!IsComposite) Type = cdrShapeType.cdrCurveShape; }
		public void BreakApart() { }
		public ShapeRange BreakApartEx() => new ShapeRange(App, new[] { this });
		public Shape Group() => new ShapeRange(App, Children.ToList()).Group();
		public void ApplyEffectInvert() { foreach (var s in IsComposite ? Children.ToList() : new List<Shape> { this }) if (s.Bitmap != null) s.Bitmap.Inverted = !s.Bitmap.Inverted; }

		/// <summary>Replaces the shape, or the selected shapes, by one bitmap over the same box.</summary>
		public Shape ConvertToBitmapEx(cdrImageType Mode = cdrImageType.cdrRGBColorImage, bool Dithered = false, bool Transparent = false, int Resolution = 72, cdrAntiAliasingType AntiAliasing = cdrAntiAliasingType.cdrNormalAntiAliasing, bool UseColorProfile = true)
		{
			// Dithered, Transparent, AntiAliasing and UseColorProfile are ignored; the new bitmap
			// only records Resolution and Mode.
			var sources = IsComposite ? Children.ToList() : new List<Shape> { this };
			var front = sources.OrderBy(s => s.Owner.IndexOf(s)).First();
			var picture = Box(cdrShapeType.cdrBitmapShape, LeftX, TopY, SizeWidth, SizeHeight);
			picture.Layer = front.Layer;
			picture.Owner = front.Owner;
			front.Owner.Insert(front.Owner.IndexOf(front), picture);
			picture.Bitmap.ResolutionX = Resolution;
			picture.Bitmap.Mode = Mode;
			foreach (var s in sources) s.Delete();
			App.ActiveShape = picture;
			return picture;
		}
	}

	public partial class ShapeRange
	{
		public Shape FirstShape => items.FirstOrDefault();
		public Shape LastShape => items.LastOrDefault();
		public double CenterX { get { GetBoundingBox(out double x, out _, out double w, out _); return x + w / 2; } }
		public double CenterY { get { GetBoundingBox(out _, out double y, out _, out double h); return y + h / 2; } }
		public void Move(double DeltaX, double DeltaY) { foreach (var s in items) s.Move(DeltaX, DeltaY); }
		public ShapeRange Duplicate(double OffsetX = 0, double OffsetY = 0) => new ShapeRange(app, items.Select(s => s.Duplicate(OffsetX, OffsetY)).ToList());
		public void Ungroup() => UngroupAll();
		/// <summary>
		/// Shapes here carry no lock, so nothing changes, where the host unlocks the range's
		/// shapes.
		/// </summary>
		public void Unlock() { }
		public void RemoveAll() => items.Clear();
	}
}
