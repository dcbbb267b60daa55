/*
 * STAND-IN for the host program's automation object model (Corel.Interop.VGCore). It is not the
 * host: it is a plain in-memory drawing that lets LaserTool's code run on these machines. A
 * document has pages, a page has layers, a layer keeps its shapes in stacking order (index 1 is in
 * front). A shape is a polygon of nodes in document units, Y growing upwards; groups and the
 * selection hold child shapes. What only shows something on screen (refresh, zoom, message boxes,
 * commands) is recorded in Application.Calls and returns; a message box answers with its first
 * button. Only the members LaserTool calls are here, with the argument shapes its calls use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Corel.Interop.VGCore
{
	public enum cdrContourDirection { cdrContourToCenter, cdrContourInside, cdrContourOutside }
	public enum cdrFountainFillBlendType { cdrDirectFountainFillBlend, cdrRainbowCWFountainFillBlend, cdrRainbowCCWFountainFillBlend, cdrCustomFountainFillBlend }
	public enum cdrContourEndCapType { cdrContourSquareCap, cdrContourRoundCap, cdrContourButtCap }
	public enum cdrContourCornerType { cdrContourCornerMiteredOffsetBevel, cdrContourCornerRound, cdrContourCornerBevel }
	public enum cdrOutlineLineCaps { cdrOutlineUndefinedLineCaps = -1, cdrOutlineButtLineCaps = 0, cdrOutlineRoundLineCaps = 1, cdrOutlineSquareLineCaps = 2 }
	public enum cdrOutlineLineJoin { cdrOutlineUndefinedLineJoin = -1, cdrOutlineMiterLineJoin = 0, cdrOutlineRoundLineJoin = 1, cdrOutlineBevelLineJoin = 2 }
	public enum cdrReferencePoint { cdrTopRight = 1, cdrTopMiddle, cdrTopLeft, cdrMiddleLeft, cdrBottomLeft, cdrBottomMiddle, cdrBottomRight, cdrMiddleRight, cdrCenter }
	public enum cdrFilter { cdrAutoSense = 0, cdrPNG = 802 }

	/// <summary>Gives Application its own Application property, which C# lets only a base class declare.</summary>
	public abstract class ApplicationBase
	{
		public Application Application => (Application)this;
	}

	public partial class Application : ApplicationBase
	{
		/// <summary>What the stand-in only shows or runs in the real host, one line a call.</summary>
		public readonly List<string> Calls = new List<string>();

		public Application()
		{
			Documents = new Documents();
			FrameWork = new FrameWork(this);
			ActiveWindow = new Window(this);
			AppWindow = new Window(this) { Caption = "LaserTool host stand-in" };
		}

		internal void Record(string call) => Calls.Add(call);

		public int VersionMajor { get; set; } = 24;
		public Documents Documents { get; }
		public Document ActiveDocument { get; set; }
		public Page ActivePage => ActiveDocument?.ActivePage;
		public Layer ActiveLayer => ActiveDocument?.ActiveLayer;
		public Shape ActiveShape { get; internal set; }
		public Shape ActiveSelection => ActiveDocument?.SelectionShape;
		public ShapeRange ActiveSelectionRange => new ShapeRange(this, ActiveDocument?.Selected ?? new List<Shape>());
		public Window ActiveWindow { get; }
		public Window AppWindow { get; }
		public FrameWork FrameWork { get; }
		/// <summary>
		/// Optimization and EventsEnabled are only stored here: nothing redraws or raises events,
		/// so neither changes what the other calls do, while in the host they hold back redrawing
		/// and events.
		/// </summary>
		public bool Optimization { get; set; }
		public bool EventsEnabled { get; set; } = true;
		public cdrTools ActiveTool { get; set; } = cdrTools.cdrToolPick;

		public Document CreateDocument()
		{
			var document = new Document(this);
			Documents.Add(document);
			ActiveDocument = document;
			return document;
		}

		public ShapeRange CreateShapeRange() => new ShapeRange(this);

		public Color CreateRGBColor(int Red, int Green, int Blue) => new Color { RGBRed = Red, RGBGreen = Green, RGBBlue = Blue };

		private static double InchesPer(cdrUnit unit)
		{
			switch (unit)
			{
				case cdrUnit.cdrTenthMicron: return 1 / 254000.0;
				case cdrUnit.cdrFoot: return 12;
				case cdrUnit.cdrMillimeter: return 1 / 25.4;
				case cdrUnit.cdrCentimeter: return 1 / 2.54;
				case cdrUnit.cdrPixel: return 1 / 96.0;
				case cdrUnit.cdrMile: return 63360;
				case cdrUnit.cdrMeter: return 1000 / 25.4;
				case cdrUnit.cdrKilometer: return 1000000 / 25.4;
				case cdrUnit.cdrDidots: return 0.376 / 25.4;
				case cdrUnit.cdrAgate: return 1 / 14.0;
				case cdrUnit.cdrYard: return 36;
				case cdrUnit.cdrPica: return 1 / 6.0;
				case cdrUnit.cdrCicero: return 4.512 / 25.4;
				case cdrUnit.cdrPoint: return 1 / 72.0;
				case cdrUnit.cdrUnitQ:
				case cdrUnit.cdrUnitH: return 0.25 / 25.4;
				default: return 1;
			}
		}

		public double ConvertUnits(double Value, cdrUnit FromUnit, cdrUnit ToUnit) => Value * InchesPer(FromUnit) / InchesPer(ToUnit);

		public void Refresh() => Record("Refresh");
	}

	public class Documents : IEnumerable<Document>
	{
		private readonly List<Document> items = new List<Document>();
		internal void Add(Document document) => items.Add(document);
		public int Count => items.Count;
		public IEnumerator<Document> GetEnumerator() => items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class Window
	{
		private readonly Application app;
		internal Window(Application app) { this.app = app; ActiveView = new View(app); }
		public string Caption { get; set; } = "";
		public View ActiveView { get; }
		public void Refresh() => app.Record("Window.Refresh");
		public void Activate() => app.Record("Window.Activate");
	}

	public class View
	{
		private readonly Application app;
		internal View(Application app) { this.app = app; }
		public void ToFitSelection() => app.Record("ToFitSelection");
		public void ToFitAllObjects() => app.Record("ToFitAllObjects");
	}

	public class FrameWork
	{
		private readonly Application app;
		internal FrameWork(Application app) { this.app = app; Automation = new Automation(app); }
		public Automation Automation { get; }

		/// <summary>Records the text and answers 1, the first button.</summary>
		public int ShowMessageBox(string Text, string Caption = "", int Icon = 0, string Button1 = "", string Button2 = "", string Button3 = "", cuiMessageBoxFlags Flags = cuiMessageBoxFlags.Default, string CheckboxText = "")
		{
			app.Record("ShowMessageBox " + Text);
			return 1;
		}
	}

	public partial class Automation
	{
		private readonly Application app;
		internal Automation(Application app) { this.app = app; }
		public void InvokeItem(string GuidItem) => app.Record("InvokeItem " + GuidItem);
	}

	public class Rulers
	{
		public cdrUnit HUnits { get; set; } = cdrUnit.cdrMillimeter;
	}

	public partial class Document
	{
		private readonly Stack<Tuple<cdrUnit, cdrReferencePoint>> savedSettings = new Stack<Tuple<cdrUnit, cdrReferencePoint>>();
		internal readonly List<Shape> Selected = new List<Shape>();

		internal Document(Application app)
		{
			Application = app;
			Pages = new List<Page> { new Page(this) };
			ActivePage = Pages[0];
			SelectionShape = new Shape(null, cdrShapeType.cdrSelectionShape) { Document = this, Children = Selected };
		}

		public Application Application { get; }
		public List<Page> Pages { get; }
		public Page ActivePage { get; set; }
		public Layer ActiveLayer => ActivePage.ActiveLayer;
		public cdrUnit Unit { get; set; } = cdrUnit.cdrMillimeter;
		public cdrReferencePoint ReferencePoint { get; set; } = cdrReferencePoint.cdrCenter;
		public Rulers Rulers { get; } = new Rulers();
		public bool PreserveSelection { get; set; } = true;
		internal Shape SelectionShape { get; }
		/// <summary>Names of the open command groups, innermost last.</summary>
		public List<string> CommandGroups { get; } = new List<string>();

		public void BeginCommandGroup(string Name = "") => CommandGroups.Add(Name);
		public void EndCommandGroup() { if (CommandGroups.Count > 0) CommandGroups.RemoveAt(CommandGroups.Count - 1); }
		public void SaveSettings() => savedSettings.Push(Tuple.Create(Unit, ReferencePoint));

		public void RestoreSettings()
		{
			if (savedSettings.Count == 0) return;
			var settings = savedSettings.Pop();
			Unit = settings.Item1;
			ReferencePoint = settings.Item2;
		}

		/// <summary>
		/// Nothing is undone here; the call is only recorded, where the host rolls back that many
		/// steps.
		/// </summary>
		public void Undo(int Levels = 1) => Application.Record("Undo " + Levels);

		internal void Select(IEnumerable<Shape> shapes, bool add = false)
		{
			if (!add) Selected.Clear();
			foreach (var shape in shapes) if (!Selected.Contains(shape)) Selected.Add(shape);
		}
	}

	public partial class Page
	{
		internal Page(Document document)
		{
			Document = document;
			Layers = new Layers();
			CreateLayer("Layer 1");
		}

		public Document Document { get; }
		public Layers Layers { get; }
		public Layer ActiveLayer { get; set; }
		public double SizeWidth { get; set; } = 210;
		public double SizeHeight { get; set; } = 297;

		public Layer CreateLayer(string LayerName)
		{
			var layer = new Layer(this, LayerName);
			Layers.Items.Add(layer);
			return ActiveLayer = layer;
		}
	}

	public class Layers : IEnumerable<Layer>
	{
		internal readonly List<Layer> Items = new List<Layer>();
		public Layer this[object index] => index is string name ? Items.FirstOrDefault(l => l.Name == name) : Items[Convert.ToInt32(index) - 1];
		public IEnumerator<Layer> GetEnumerator() => Items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public partial class Layer
	{
		internal readonly List<Shape> Items = new List<Shape>();

		internal Layer(Page page, string name)
		{
			Page = page;
			Name = name;
		}

		public Page Page { get; }
		public string Name { get; set; }
		public Shapes Shapes => new Shapes(Items);
		internal Application App => Page.Document.Application;

		/// <summary>Puts a new shape in front of the layer and makes it the active shape.</summary>
		internal Shape Add(Shape shape)
		{
			shape.Layer = this;
			shape.Owner = Items;
			Items.Insert(0, shape);
			App.ActiveShape = shape;
			return shape;
		}

		/// <summary>
		/// The corner arguments are ignored, so every rectangle keeps square corners, unlike the
		/// host, which rounds its corners by them.
		/// </summary>
		public Shape CreateRectangle(double Left, double Top, double Right, double Bottom, double CornerUL = 0, double CornerUR = 0, double CornerLR = 0, double CornerLL = 0)
			=> Add(Shape.Box(cdrShapeType.cdrRectangleShape, Math.Min(Left, Right), Math.Max(Top, Bottom), Math.Abs(Right - Left), Math.Abs(Top - Bottom)));

		/// <summary>Imports a picture as a bitmap shape of its pixel size at 96 dpi, named after the file and selected.</summary>
		public void Import(string FileName, cdrFilter Filter = cdrFilter.cdrAutoSense, object Options = null)
		{
			// Filter and Options are ignored; only the file's pixel width and height are read, and
			// the bitmap is placed with its bottom-left corner at 0,0.
			double width, height;
			using (var image = System.Drawing.Image.FromFile(FileName))
			{
				width = App.ConvertUnits(image.Width, cdrUnit.cdrPixel, Page.Document.Unit);
				height = App.ConvertUnits(image.Height, cdrUnit.cdrPixel, Page.Document.Unit);
			}
			var shape = Add(Shape.Box(cdrShapeType.cdrBitmapShape, 0, height, width, height));
			shape.Name = System.IO.Path.GetFileName(FileName);
			shape.CreateSelection();
		}
	}

	/// <summary>A live view of a layer's or a group's shapes, front first.</summary>
	public partial class Shapes : IEnumerable<Shape>
	{
		private readonly List<Shape> items;
		internal Shapes(List<Shape> items) { this.items = items; }
		public int Count => items.Count;
		public Shape this[int index] => items[index - 1];
		public ShapeRange All() => new ShapeRange(items.FirstOrDefault()?.App, items);
		public IEnumerator<Shape> GetEnumerator() => items.ToList().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>Named by an alias of the panel only; nothing reads it.</summary>
	public class Rectangle
	{
	}

	public partial class Color
	{
		public int RGBRed { get; set; }
		public int RGBGreen { get; set; }
		public int RGBBlue { get; set; }
		public Color GetCopy() => (Color)MemberwiseClone();
	}

	public partial class Outline
	{
		private readonly Shape owner;
		private double width = 0.2;
		private Color color = new Color();
		internal Outline(Shape owner) { this.owner = owner; }

		private IEnumerable<Outline> Targets => owner.IsComposite ? owner.Children.SelectMany(c => c.Outline.Targets) : new[] { this };

		public double Width
		{
			get => Targets.FirstOrDefault()?.width ?? 0;
			set { foreach (var t in Targets) t.width = value; }
		}

		public Color Color
		{
			get => Targets.FirstOrDefault()?.color;
			set { foreach (var t in Targets) t.color = value.GetCopy(); }
		}

		/// <summary>
		/// Only Width and Color take effect here; style, arrows, caps, join, nib and the other
		/// arguments are ignored, where the host applies each one that is given.
		/// </summary>
		public void SetProperties(double Width = -1, object Style = null, Color Color = null, object StartArrow = null, object EndArrow = null, cdrTriState BehindFill = cdrTriState.cdrUndefined, cdrTriState ScaleWithShape = cdrTriState.cdrUndefined, cdrOutlineLineCaps LineCaps = cdrOutlineLineCaps.cdrOutlineUndefinedLineCaps, cdrOutlineLineJoin LineJoin = cdrOutlineLineJoin.cdrOutlineUndefinedLineJoin, double NibAngle = -9999, int NibStretch = 0, double DashDotLength = -1, double PenWidth = 0, double MiterLimit = 0)
		{
			if (Width >= 0) this.Width = Width;
			if (Color != null) this.Color = Color;
		}
	}

	public class Fill
	{
		private readonly Shape owner;
		internal Fill(Shape owner) { this.owner = owner; }
		public Color UniformColor { get; set; } = new Color();
		public bool HasFill { get; private set; } = true;

		public void ApplyNoFill()
		{
			HasFill = false;
			if (owner.IsComposite) foreach (var child in owner.Children) child.Fill.ApplyNoFill();
		}
	}

	public partial class Node
	{
		public double PositionX { get; set; }
		public double PositionY { get; set; }
	}

	public class Nodes : IEnumerable<Node>
	{
		private readonly List<Node> items;
		internal Nodes(List<Node> items) { this.items = items; }
		public int Count => items.Count;
		public IEnumerator<Node> GetEnumerator() => items.ToList().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public partial class Curve
	{
		private readonly Shape shape;
		internal Curve(Shape shape) { this.shape = shape; }
		public Nodes Nodes { get { foreach (var n in shape.Points) n.Owner = shape; return new Nodes(shape.Points); } }

		/// <summary>Even-odd test against the node polygon, or the box when the shape has no nodes.</summary>
		public bool IsPointInside(double x, double y)
		{
			var p = shape.Points;
			if (p.Count < 3)
				return x >= shape.LeftX && x <= shape.RightX && y >= shape.BottomY && y <= shape.TopY;
			bool inside = false;
			for (int i = 0, j = p.Count - 1; i < p.Count; j = i++)
			{
				if ((p[i].PositionY > y) != (p[j].PositionY > y)
					&& x < (p[j].PositionX - p[i].PositionX) * (y - p[i].PositionY) / (p[j].PositionY - p[i].PositionY) + p[i].PositionX)
					inside = !inside;
			}
			return inside;
		}
	}

	public class DataItem
	{
		private readonly Shape shape;
		internal DataItem(Shape shape) { this.shape = shape; }
		public object Value
		{
			get => shape.Name;
			set { foreach (var s in shape.Type == cdrShapeType.cdrSelectionShape ? shape.Children.ToList() : new List<Shape> { shape }) s.Name = value?.ToString(); }
		}
	}

	public class DataItems
	{
		private readonly Shape shape;
		internal DataItems(Shape shape) { this.shape = shape; }
		/// <summary>Only the "Name" field is kept: it is the shape's name.</summary>
		public DataItem this[object field] => new DataItem(shape);
	}

	public class Effect
	{
		private readonly Shape source;
		private readonly double offset;
		private readonly Color fill;
		internal Effect(Shape source, double offset, Color fill) { this.source = source; this.offset = offset; this.fill = fill; }

		/// <summary>Puts the contour in front of its source as a shape of its own and returns it.</summary>
		public ShapeRange Separate()
		{
			// The contour is the source's bounding box grown by the offset on each side, or shrunk
			// when the offset is negative, not a path that follows the source's outline as in the
			// host; a 10 by 6 source with offset 2 gives a 14 by 10 box.
			var contour = Shape.Box(cdrShapeType.cdrCurveShape, source.LeftX - offset, source.TopY + offset, source.SizeWidth + 2 * offset, source.SizeHeight + 2 * offset);
			contour.Fill.UniformColor = fill ?? new Color();
			source.Layer.Add(contour);
			contour.OrderFrontOf(source);
			return new ShapeRange(source.App, new[] { contour });
		}
	}

	public partial class Shape
	{
		internal List<Node> Points = new List<Node>();
		internal List<Shape> Children = new List<Shape>();
		/// <summary>The list that holds this shape: its layer's or its group's.</summary>
		internal List<Shape> Owner;
		internal Document Document;

		internal Shape(Layer layer, cdrShapeType type)
		{
			Layer = layer;
			Type = type;
			Outline = new Outline(this);
			Fill = new Fill(this);
		}

		internal static Shape Box(cdrShapeType type, double left, double top, double width, double height)
		{
			var shape = new Shape(null, type);
			shape.Points.AddRange(new[]
			{
				new Node { PositionX = left, PositionY = top }, new Node { PositionX = left + width, PositionY = top },
				new Node { PositionX = left + width, PositionY = top - height }, new Node { PositionX = left, PositionY = top - height }
			});
			return shape;
		}

		internal bool IsComposite => Type == cdrShapeType.cdrGroupShape || Type == cdrShapeType.cdrSelectionShape;
		internal Application App => (Layer?.Page.Document ?? Document)?.Application;
		private Document Doc => Layer?.Page.Document ?? Document;
		private IEnumerable<Node> AllNodes => IsComposite ? Children.SelectMany(c => c.AllNodes) : Points;

		public cdrShapeType Type { get; internal set; }
		public string Name { get; set; } = "";
		public Layer Layer { get; internal set; }
		public Outline Outline { get; private set; }
		public Fill Fill { get; private set; }
		public Curve Curve => new Curve(this);
		public Curve DisplayCurve => Curve;
		public Shapes Shapes => new Shapes(Children);
		public DataItems ObjectData => new DataItems(this);

		public double LeftX { get => AllNodes.Select(n => n.PositionX).DefaultIfEmpty().Min(); set => Move(value - LeftX, 0); }
		public double RightX => AllNodes.Select(n => n.PositionX).DefaultIfEmpty().Max();
		public double TopY { get => AllNodes.Select(n => n.PositionY).DefaultIfEmpty().Max(); set => Move(0, value - TopY); }
		public double BottomY => AllNodes.Select(n => n.PositionY).DefaultIfEmpty().Min();
		public double PositionX { get => LeftX; set => LeftX = value; }
		public double PositionY { get => TopY; set => TopY = value; }
		public double SizeWidth { get => RightX - LeftX; set => Scale(value / Math.Max(SizeWidth, 1e-12), 1); }
		public double SizeHeight { get => TopY - BottomY; set => Scale(1, value / Math.Max(SizeHeight, 1e-12)); }

		public void Move(double DeltaX, double DeltaY)
		{
			foreach (var n in AllNodes)
			{
				n.PositionX += DeltaX;
				n.PositionY += DeltaY;
			}
		}

		/// <summary>Scales the nodes about the top-left corner.</summary>
		private void Scale(double sx, double sy)
		{
			double left = LeftX, top = TopY;
			foreach (var n in AllNodes)
			{
				n.PositionX = left + (n.PositionX - left) * sx;
				n.PositionY = top + (n.PositionY - top) * sy;
			}
		}

		public void GetBoundingBox(out double x, out double y, out double Width, out double Height, bool Align = false)
		{
			x = LeftX;
			y = BottomY;
			Width = SizeWidth;
			Height = SizeHeight;
		}

		public void CreateSelection() => Doc.Select(IsComposite && Type == cdrShapeType.cdrSelectionShape ? Children.ToList() : new List<Shape> { this });
		public void AddToSelection() => Doc.Select(new[] { this }, add: true);

		public void Delete()
		{
			if (Type == cdrShapeType.cdrSelectionShape) { new ShapeRange(App, Children).Delete(); return; }
			if (Owner?.Remove(this) == false) throw new InvalidOperationException("The shape has been deleted.");
			Doc?.Selected.Remove(this);
		}

		public void OrderToBack()
		{
			Owner.Remove(this);
			Owner.Add(this);
		}

		public void OrderFrontOf(Shape Shape)
		{
			Owner.Remove(this);
			Owner = Shape.Owner;
			Layer = Shape.Layer;
			Owner.Insert(Owner.IndexOf(Shape), this);
		}

		/// <summary>
		/// cdrContourToCenter is handled like cdrContourInside and only FillColor is kept; Steps,
		/// blend, outline colour, caps and corners have no effect, unlike the host.
		/// </summary>
		public Effect CreateContour(cdrContourDirection Direction, double Offset, int Steps = 1, cdrFountainFillBlendType BlendType = cdrFountainFillBlendType.cdrDirectFountainFillBlend, Color OutlineColor = null, Color FillColor = null, Color FillColor2 = null, int SpacingAccel = 0, int ColorAccel = 0, cdrContourEndCapType EndCapType = cdrContourEndCapType.cdrContourSquareCap, cdrContourCornerType CornerType = cdrContourCornerType.cdrContourCornerMiteredOffsetBevel, double MiterLimit = 0)
			=> new Effect(this, Direction == cdrContourDirection.cdrContourOutside ? Offset : -Offset, FillColor);
	}

	/// <summary>An ordered set of shapes; indexes start at 1.</summary>
	public partial class ShapeRange : IEnumerable<Shape>
	{
		private readonly Application app;
		private readonly List<Shape> items = new List<Shape>();

		internal ShapeRange(Application app, IEnumerable<Shape> shapes = null)
		{
			this.app = app;
			if (shapes != null) AddRange(shapes);
		}

		public int Count => items.Count;
		public Shape this[int index] => items[index - 1];
		public Shapes Shapes => new Shapes(items);
		public IEnumerator<Shape> GetEnumerator() => items.ToList().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		public void Add(Shape Shape) { if (!items.Contains(Shape)) items.Add(Shape); }
		public void AddRange(IEnumerable<Shape> ShapeRange) { foreach (var s in ShapeRange.ToList()) Add(s); }
		public void RemoveRange(IEnumerable<Shape> ShapeRange) { foreach (var s in ShapeRange.ToList()) items.Remove(s); }
		public void Delete() { foreach (var s in items.ToList()) s.Delete(); }
		public void CreateSelection() => app.ActiveDocument.Select(items);
		public void AddToSelection() => app.ActiveDocument.Select(items, add: true);
		public void ConvertToCurves() { foreach (var s in items.Where(s => !s.IsComposite)) s.Type = cdrShapeType.cdrCurveShape; }
		public void ApplyNoFill() { foreach (var s in items) s.Fill.ApplyNoFill(); }

		/// <summary>Every shape here is a single path, so nothing splits.</summary>
		public void BreakApart() { }

		/// <summary>Replaces the shapes by one group standing where the front-most of them stood; a lone group stays as it is.</summary>
		public Shape Group()
		{
			if (items.Count == 1 && items[0].Type == cdrShapeType.cdrGroupShape) return items[0];
			var front = items.OrderBy(s => s.Owner.IndexOf(s)).First();
			var group = new Shape(front.Layer, cdrShapeType.cdrGroupShape) { Owner = front.Owner };
			front.Owner.Insert(front.Owner.IndexOf(front), group);
			var selection = app.ActiveDocument.Selected;
			bool selected = items.Any(selection.Contains);
			foreach (var s in items.OrderBy(s => s.Owner.IndexOf(s)).ToList())
			{
				s.Delete();
				s.Owner = group.Children;
				group.Children.Add(s);
			}
			if (selected) selection.Add(group);
			items.Clear();
			items.Add(group);
			app.ActiveShape = group;
			return group;
		}

		/// <summary>Replaces every group, nested ones too, by its shapes, here, in its layer and in the selection.</summary>
		public void UngroupAll()
		{
			foreach (var group in items.Where(s => s.Type == cdrShapeType.cdrGroupShape).ToList())
			{
				var children = group.Children.ToList();
				int at = group.Owner.IndexOf(group);
				foreach (var child in children)
				{
					child.Owner = group.Owner;
					child.Layer = group.Layer;
				}
				group.Owner.InsertRange(at, children);
				group.Owner.Remove(group);
				var selection = app.ActiveDocument.Selected;
				int selectedAt = selection.IndexOf(group);
				if (selectedAt >= 0) { selection.RemoveAt(selectedAt); selection.InsertRange(selectedAt, children); }
				int index = items.IndexOf(group);
				items.RemoveAt(index);
				items.InsertRange(index, children);
			}
			if (items.Any(s => s.Type == cdrShapeType.cdrGroupShape)) UngroupAll();
		}

		public void GetBoundingBox(out double x, out double y, out double Width, out double Height, bool Align = false)
		{
			x = items.Min(s => s.LeftX);
			y = items.Min(s => s.BottomY);
			Width = items.Max(s => s.RightX) - x;
			Height = items.Max(s => s.TopY) - y;
		}

		/// <summary>
		/// The command is only recorded; no component runs, unlike the host.
		/// </summary>
		public void CustomCommand(string ComponentID, string CommandID, ref object[] Parameters)
			=> app.Record($"CustomCommand {ComponentID} {CommandID} " + string.Join(" ", Parameters));

		/// <summary>
		/// Orders the shapes so that, for each pair, the expression is true when shape1 comes first.
		/// "@shapeN.com.Prop" reads a shape property, "@shapeN.left/top/width/height/right/bottom"
		/// the box; the arithmetic and comparison are left to DataTable.Compute.
		/// </summary>
		public void Sort(string SortExpression)
		{
			var table = new DataTable();
			bool Before(Shape a, Shape b)
			{
				string expression = Regex.Replace(SortExpression, @"@shape([12])(?:\.com)?\.(\w+)", m =>
				{
					var shape = m.Groups[1].Value == "1" ? a : b;
					string name = m.Groups[2].Value.ToLowerInvariant();
					double value =
						name == "left" ? shape.LeftX : name == "right" ? shape.RightX : name == "top" ? shape.TopY :
						name == "bottom" ? shape.BottomY : name == "width" ? shape.SizeWidth : name == "height" ? shape.SizeHeight :
						Convert.ToDouble(typeof(Shape).GetProperty(m.Groups[2].Value, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase).GetValue(shape));
					return "(" + value.ToString("R", CultureInfo.InvariantCulture) + ")";
				});
				return Convert.ToBoolean(table.Compute(expression, ""));
			}
			var sorted = items.OrderBy(s => s, Comparer<Shape>.Create((a, b) => Before(a, b) ? -1 : Before(b, a) ? 1 : 0)).ToList();
			items.Clear();
			items.AddRange(sorted);
		}
	}
}
