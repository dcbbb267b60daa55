/*
 * Checks the barcode generator and the row-splitting helper on a fresh drawing. A generated code
 * must land on the active layer as a bitmap with the asked place, size and name. Content a format
 * cannot encode must throw and leave the layer empty, and the unsupported and square format lists
 * must hold known members.
 */
using System;
using System.Data;
using System.Linq;
using Corel.Interop.VGCore;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace LaserTool.Tests
{
	public class BarcodeTests
	{
		[Theory]
		[InlineData(BarcodeFormat.QR_CODE, "https://example.org", 20, 20)]
		public void CreateBarcode_places_the_code_on_the_layer_at_the_asked_place_and_size(BarcodeFormat format, string content, int width, int height)
		{
			var drawing = new Drawing();
			var options = new QrCodeEncodingOptions { Width = width, Height = height };

			Shape code = new CodeGenerator.CodeGenerator(drawing.App).CreateBarcode(format, options, drawing.App.ActiveLayer, content, width, height, 5, 50, content);

			// Host shape collections count from 1, so Shapes[1] is the front shape, here the only
			// one.
			Assert.Same(code, drawing.App.ActiveLayer.Shapes[1]);
			Assert.Equal("cdrBitmapShape", Drawing.EnumText(code, "Type"));
			// Left 5 and top 50 come from the call above; each value is rounded to 9 decimals
			// before comparing.
			Assert.Equal(new[] { 5.0, 50, width, height }, new[] { code.LeftX, code.TopY, code.SizeWidth, code.SizeHeight }.Select(v => Math.Round(v, 9)));
			Assert.Equal(content, code.Name);
		}

		[Fact]
		public void CreateBarcode_throws_on_content_the_format_cannot_encode()
		{
			var drawing = new Drawing();
			// EAN-13 takes digits only, so this text fails, and the count check proves no partial
			// shape is left behind.
			Assert.ThrowsAny<Exception>(() => new CodeGenerator.CodeGenerator(drawing.App)
				.CreateBarcode(BarcodeFormat.EAN_13, new EncodingOptions(), drawing.App.ActiveLayer, "not a number", 40, 12, 0, 0, "x"));
			Assert.Equal(0, drawing.App.ActiveLayer.Shapes.Count);
		}

		[Fact]
		public void Unsupported_formats_and_square_formats()
		{
			var unsupported = CodeGenerator.CodeGenerator.GetBitmapRendererEncoderUnsupportedFormatsList();
			Assert.Contains("MAXICODE", unsupported);
			Assert.DoesNotContain("QR_CODE", unsupported);
			Assert.DoesNotContain("EAN_13", unsupported);

			Assert.True(CodeGenerator.CodeGenerator.IsSquareShapedFormat(BarcodeFormat.DATA_MATRIX));
			Assert.False(CodeGenerator.CodeGenerator.IsSquareShapedFormat(BarcodeFormat.EAN_13));
		}
	}

	public class SmartCopyRowTests
	{
		[Fact]
		public void Table_rows_split_into_runs_of_n_and_the_rest()
		{
			var table = new DataTable();
			table.Columns.Add("Name");
			for (int i = 1; i <= 10; i++) table.Rows.Add("row" + i);

			// Ten rows in runs of 4 give 4, 4 and 2, so the third run starts with row9.
			var runs = table.ToDynamic().SplitList(4).ToList();

			Assert.Equal(new[] { 4, 4, 2 }, runs.Select(r => r.Count));
			Assert.Equal("row9", (string)runs[2][0].Name);
		}
	}
}
