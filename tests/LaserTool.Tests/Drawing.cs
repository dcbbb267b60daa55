using System;
using System.Collections.Generic;
using System.Linq;
using Corel.Interop.VGCore;

namespace LaserTool.Tests
{
	/// <summary>A new document on the host stand-in, with helpers to place and read shapes.</summary>
	internal sealed class Drawing
	{
		public readonly Application App = new Application();

		/// <summary>The project's host enums are interop type copies the tests cannot name, so the unit comes by name.</summary>
		public Drawing(string unit = "cdrMillimeter")
		{
			App.CreateDocument();
			foreach (object owner in new object[] { App.ActiveDocument, App.ActiveDocument.Rulers })
			{
				var property = owner.GetType().GetProperty(owner is Document ? "Unit" : "HUnits");
				property.SetValue(owner, Enum.Parse(property.PropertyType, unit));
			}
		}

		public Shape Box(string name, double left, double top, double width = 10, double height = 10)
		{
			Shape shape = App.ActiveLayer.CreateRectangle(left, top, left + width, top - height);
			shape.Name = name;
			return shape;
		}

		public void Select(params Shape[] shapes)
		{
			var range = App.CreateShapeRange();
			foreach (Shape shape in shapes) range.Add(shape);
			range.CreateSelection();
		}

		/// <summary>A property of a host enum type, by name.</summary>
		public static string EnumText(object owner, string property) => owner.GetType().GetProperty(property).GetValue(owner).ToString();

		/// <summary>Names on the active layer, front first.</summary>
		public List<string> Stacking => App.ActiveLayer.Shapes.Select(s => s.Name).ToList();
	}
}
