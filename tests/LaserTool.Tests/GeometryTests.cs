/*
 * Tests object sorting and the CurveCleaner steps on fresh host documents. Each test draws and
 * selects boxes, runs one operation and reads back the layer's front-to-back names, outline
 * colours, recorded host calls and the document's command groups. Empty command groups and
 * re-enabled events show that an operation closed everything it opened, even when it had nothing
 * to do.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Corel.Interop.VGCore;
using LaserTool.Extensions;
using LaserTool.Properties;
using Xunit;

namespace LaserTool.Tests
{
	public class SortTests
	{
		/// <summary>Two rows of three; the middle shape of the upper row stands 1 higher. A box reads name, left,
		/// top[, width, height], 10 x 10 unless given.</summary>
		private const string TwoRows = "b3 40 80, a2 20 101, b1 0 80, a3 40 100, b2 20 80, a1 0 100";

		/// <summary>
		/// In TwoRows, LeftToRightTopToBottom orders strictly by top, so a2, 1 higher, comes first.
		/// TopToBottomLeftToRight orders by left and then top, giving columns. Smart keeps the
		/// upper row together despite a2's offset.
		/// </summary>
		[Theory]
		[InlineData(SortTypeEnum.LeftToRightTopToBottom, TwoRows, "a2 a1 a3 b1 b2 b3")]
		[InlineData(SortTypeEnum.TopToBottomLeftToRight, TwoRows, "a1 b1 a2 b2 a3 b3")]
		[InlineData(SortTypeEnum.Smart, TwoRows, "a1 a2 a3 b1 b2 b3")]
		// A column, then a box level with its lower shape: the box starts a group of its own.
		[InlineData(SortTypeEnum.Smart, "c1 50 100, c2 50 85, d 0 85", "c1 c2 d")]
		// A row, then a tall box whose padded rectangle encloses the row's second shape.
		[InlineData(SortTypeEnum.Smart, "a 0 100, x 50 100, g 45 99.5 20 40", "a x g")]
		public async Task Sort_restacks_the_selection_in_cutting_order(SortTypeEnum order, string boxes, string frontToBack)
		{
			var drawing = new Drawing();
			// The invariant culture lets "99.5" parse the same on any locale.
			double N(string text) => double.Parse(text, CultureInfo.InvariantCulture);
			// Appending " 10 10" fills in width and height when a box omits them. Extra fields are
			// ignored, so "g 45 99.5 20 40" keeps width 20 and height 40.
			drawing.Select(boxes.Split(',').Select(box => (box.Trim() + " 10 10").Split(' '))
				.Select(b => drawing.Box(b[0], N(b[1]), N(b[2]), N(b[3]), N(b[4]))).ToArray());
			// Sorting runs on a worker task so that a sort that never ends fails after 20 seconds
			// instead of hanging the test run; the later await rethrows any exception.
			var sorting = Task.Run(() => new ObjectSorter(drawing.App).Sort(order));

			Assert.Same(sorting, await Task.WhenAny(sorting, Task.Delay(TimeSpan.FromSeconds(20))));
			await sorting;
			// Stacking lists names front first, so each expected string reads front to back.
			Assert.Equal(frontToBack.Split(' '), drawing.Stacking);
			Assert.Empty(drawing.App.ActiveDocument.CommandGroups);
		}

		[Fact]
		public void Sort_combo_text_maps_to_its_order()
		{
			Assert.Equal(SortTypeEnum.LeftToRightTopToBottom, Language.SortTypeOne.GetValueFromDescription<SortTypeEnum>());
			Assert.Equal(SortTypeEnum.TopToBottomLeftToRight, Language.SortTypeTwo.GetValueFromDescription<SortTypeEnum>());
			Assert.Equal(SortTypeEnum.Smart, Language.SortTypeThree.GetValueFromDescription<SortTypeEnum>());
		}
	}

	public class OptimizeVectorTests
	{
		/// <summary>
		/// Set by Draw; info gathers every UpdateInfo message so tests can check the latest status
		/// text.
		/// </summary>
		private Drawing drawing;
		private readonly List<string> info = new List<string>();
		private CurveCleaner cleaner;

		/// <summary>An original, a distinct shape, an exact copy of the original and a dot, all selected.</summary>
		private void Draw(string unit = "cdrMillimeter")
		{
			drawing = new Drawing(unit);
			cleaner = new CurveCleaner(drawing.App);
			cleaner.UpdateInfo += info.Add;
			// The dot is 0.00005 on a side, small enough to count as degenerate. The copy matches
			// the original exactly, so the later of the two is the one marked.
			drawing.Select(
				drawing.Box("original", 0, 100), drawing.Box("distinct", 30, 100),
				drawing.Box("copy", 0, 100), drawing.Box("dot", 50, 50, 0.00005, 0.00005));
		}

		/// <summary>
		/// The 1 mm outline is read in document units: 1 in a millimetre document, 1/25.4 in an
		/// inch document.
		/// </summary>
		[Theory]
		[InlineData("cdrMillimeter", 1.0)]
		[InlineData("cdrInch", 1 / 25.4)]
		public void Highlight_gives_the_exact_copy_and_the_degenerate_shape_a_yellow_1mm_outline(string unit, double width)
		{
			Draw(unit);
			cleaner.FindUnderlyingDups();
			cleaner.HighlightUnderlyingDups();

			var yellow = drawing.App.ActiveLayer.Shapes
				.Where(s => s.Outline.Color.RGBRed == 255 && s.Outline.Color.RGBGreen == 255 && s.Outline.Color.RGBBlue == 0 && s.Outline.Width == width)
				.Select(s => s.Name);
			// The order follows the stacking: the dot was drawn last, so it is in front.
			Assert.Equal(new[] { "dot", "copy" }, yellow);
		}

		[Fact]
		public void Delete_removes_only_the_marked_shapes_then_join_runs_on_what_remains()
		{
			Draw();
			cleaner.DeleteUnderlyingDups();

			// Only the copy and the dot go. Distinct was drawn after the original, so it stays in
			// front.
			Assert.Equal(new[] { "distinct", "original" }, drawing.Stacking);
			Assert.Equal(Language.UnderlyingDuplicateLinesDeleted, info.Last());

			cleaner.CloseOpenGeometries();
			// Closing open curves shows up as a recorded join command with a 0.01 tolerance, and
			// it keeps the two survivors selected.
			Assert.Contains("CustomCommand ConvertTo JoinCurves 0.01", drawing.App.Calls);
			Assert.Equal(Language.OpenGeometriesClosed, info.Last());
			Assert.Equal(new[] { "original", "distinct" }, drawing.App.ActiveSelectionRange.Select(s => s.Name));

			// A second pass searches the selection it is given, not the shapes the first one deleted.
			drawing.Select(drawing.App.ActiveLayer.Shapes.First(s => s.Name == "distinct"), drawing.Box("copy of distinct", 30, 100));
			// The new box copies distinct at 30,100, so it is removed and the layer is back to the
			// two survivors.
			cleaner.DeleteUnderlyingDups();
			Assert.Equal(new[] { "distinct", "original" }, drawing.Stacking);
		}

		[Fact]
		public void An_empty_selection_changes_nothing()
		{
			Draw();
			cleaner.FindUnderlyingDups();
			// The marks from FindUnderlyingDups are still held when the selection empties; the
			// steps below must not act on them.
			drawing.Select();
			cleaner.HighlightUnderlyingDups();
			cleaner.DeleteUnderlyingDups();
			cleaner.CloseOpenGeometries();

			Assert.Equal(4, drawing.App.ActiveLayer.Shapes.Count);
			// No shape gets a red channel, so none was highlighted.
			Assert.All(drawing.App.ActiveLayer.Shapes, s => Assert.Equal(0, s.Outline.Color.RGBRed));
			Assert.DoesNotContain(drawing.App.Calls, c => c.StartsWith("CustomCommand"));
			Assert.Empty(drawing.App.ActiveDocument.CommandGroups);
			Assert.True(drawing.App.EventsEnabled);
		}
	}

	public class CleanUpGeometryTests
	{
		/// <summary>
		/// Growth is the 0.025 mm offset in document units, negative inward. Outside in millimetres
		/// gives 0.025 per side, so box a grows from 10 to 10.05 wide.
		/// </summary>
		[Theory]
		[InlineData(cdrContourDirection.cdrContourInside, "cdrInch", -0.025 / 25.4, false)]
		// The exact copy of "a" goes first; the contour still takes what remains.
		[InlineData(cdrContourDirection.cdrContourOutside, "cdrMillimeter", 0.025, true)]
		public void Contour_replaces_each_source_by_its_contour_in_document_units(cdrContourDirection direction, string unit, double growth, bool deleteDuplicates)
		{
			var drawing = new Drawing(unit);
			drawing.Select(new[] { drawing.Box("a", 0, 100), drawing.Box("b", 20, 100, 4, 2) }
				.Concat(deleteDuplicates ? new[] { drawing.Box("copy of a", 0, 100) } : new Shape[0]).ToArray());

			new CurveCleaner(drawing.App).ApplyContour(direction, 0.025, true, deleteDuplicates);

			// Sorting by LeftX puts a's contour first, at -growth, and b's second. Only two shapes
			// remain because the sources are replaced and the duplicate is removed.
			var left = drawing.App.ActiveLayer.Shapes.OrderBy(s => s.LeftX).ToList();
			Assert.Equal(2, left.Count);
			Assert.DoesNotContain(left, s => s.Name == "a" || s.Name == "b");
			Assert.Equal(10 + 2 * growth, left[0].SizeWidth, 9);
			Assert.Equal(2 + 2 * growth, left[1].SizeHeight, 9);
			Assert.Equal(-growth, left[0].LeftX, 9);
		}

		[Fact]
		public void DeleteOldObjects_does_nothing_before_a_contour_and_removes_the_separated_pieces_after_one()
		{
			var drawing = new Drawing();
			var cleaner = new CurveCleaner(drawing.App);
			var info = new List<string>();
			cleaner.UpdateInfo += info.Add;
			drawing.Select(drawing.Box("a", 0, 100));

			cleaner.DeleteOldObjects();
			Assert.Equal(new[] { "a" }, drawing.Stacking);
			Assert.Equal(Language.ObjectsDeleted, info.Last());
			Assert.Empty(drawing.App.ActiveDocument.CommandGroups);

			cleaner.ApplyContour(cdrContourDirection.cdrContourOutside, 0.025, true, false);
			drawing.Box("kept", 50, 50);
			// After a contour, the shapes it left go, but a box drawn afterwards stays; a repeat
			// call finds nothing more to remove.
			cleaner.DeleteOldObjects();
			Assert.Equal(new[] { "kept" }, drawing.Stacking);
			cleaner.DeleteOldObjects();
			Assert.Equal(new[] { "kept" }, drawing.Stacking);
		}

		[Fact]
		public void FinalizeContour_makes_one_group_of_unfilled_red_hairlines()
		{
			var drawing = new Drawing();
			drawing.Select(drawing.Box("a", 0, 100), drawing.Box("b", 20, 100));

			// The result is expected to be one group whose members are all unfilled, with 0.003
			// red outlines.
			new CurveCleaner(drawing.App).FinalizeContour();

			Shape group = Assert.Single(drawing.App.ActiveLayer.Shapes);
			Assert.Equal("cdrGroupShape", Drawing.EnumText(group, "Type"));
			Assert.All(group.Shapes, s =>
			{
				Assert.False(s.Fill.HasFill);
				Assert.Equal(0.003, s.Outline.Width);
				Assert.Equal(new[] { 255, 0, 0 }, new[] { s.Outline.Color.RGBRed, s.Outline.Color.RGBGreen, s.Outline.Color.RGBBlue });
			});
		}

		[Fact]
		public void SelectSmartFillTool_takes_the_fill_tool_and_runs_the_smart_fill_command()
		{
			var drawing = new Drawing();
			drawing.Select(drawing.Box("a", 0, 100));

			new CurveCleaner(drawing.App).SelectSmartFillTool();

			Assert.Equal("cdrToolFill", Drawing.EnumText(drawing.App, "ActiveTool"));
			// The smart fill command is checked as an InvokeItem call with its number. The front
			// shape must then carry the Result name.
			Assert.Contains("InvokeItem " + Core.InvokeNumber.SmartFillTool, drawing.App.Calls);
			Assert.Equal(Language.Result, drawing.App.ActiveLayer.Shapes[1].Name);
		}
	}
}
