/*
 * Draws barcodes into the host's drawing: ZXing renders the content to a bitmap, which is saved
 * as a temporary PNG, imported into the given layer, sized, placed and named. Content the format
 * cannot encode throws, and the caller asks the user what to do.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Corel.Interop.VGCore;
using ZXing;
using ZXing.Common;

namespace CodeGenerator
{
	public class CodeGenerator
	{
		private readonly Application corelApp;

		public CodeGenerator(Application corelApp)
		{
			this.corelApp = corelApp;
		}

		/// <summary>Places the barcode with its top-left corner at x/y, sized width x height in document units.</summary>
		public Shape CreateBarcode(BarcodeFormat format, EncodingOptions options, Layer layer, string content, int width, int height, double x, double y, string name)
		{
			var writer = new BarcodeWriter { Format = format, Options = options };
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			try
			{
				using (var bitmap = writer.Write(content))
				{
					bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
				}
				layer.Import(path, cdrFilter.cdrPNG, null);
				Shape shape = corelApp.ActiveShape;
				shape.SizeWidth = width;
				shape.SizeHeight = height;
				shape.PositionX = x;
				shape.PositionY = y;
				shape.Name = name;
				return shape;
			}
			finally
			{
				File.Delete(path);
			}
		}

		/// <summary>Formats drawn with equal width and height.</summary>
		public static bool IsSquareShapedFormat(BarcodeFormat format)
		{
			return format == BarcodeFormat.QR_CODE || format == BarcodeFormat.DATA_MATRIX || format == BarcodeFormat.AZTEC;
		}

		/// <summary>Names of the BarcodeFormat members no ZXing writer can encode.</summary>
		public static List<string> GetBitmapRendererEncoderUnsupportedFormatsList()
		{
			return Enum.GetValues(typeof(BarcodeFormat)).Cast<BarcodeFormat>()
				.Where(f => !MultiFormatWriter.SupportedWriters.Contains(f))
				.Select(f => f.ToString())
				.ToList();
		}
	}
}
