/*
 * Handlers the panel's XAML wires for marks, holes, the sign generator, 3D effects, the stamp cut
 * outline, the preview box and the offer calculation. Like their neighbours they report an empty
 * selection in the host's message box (or in TB_Info up to host version 17), wrap drawing edits in
 * boostStart/boostFinish, work in the ruler's unit and save lengths as millimetres. The preview box
 * goes to the chosen printer as a raw PCL job through the Windows spooler.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using Corel.Interop.VGCore;
using LaserTool.Core;

namespace LaserTool
{
    public partial class DockerUI
    {
        private void Mark_Square_Checked(object sender, RoutedEventArgs e)
        {
            MarkMode = MarkType.Square;
        }

        private void Mark_Cross_Checked(object sender, RoutedEventArgs e)
        {
            MarkMode = MarkType.Cross;
        }

        private void Mark_Circle_Checked(object sender, RoutedEventArgs e)
        {
            MarkMode = MarkType.Circle;
        }

        private void FourHolesRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            HolesCount = xHoles.FourHoles;
        }

        private void TwoHolesRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            HolesCount = xHoles.TwoHoles;
        }

        /// <summary>
        /// Opens the CCD options when CCD is chosen; the uncheck handlers close them again.
        /// </summary>
        private void CCD_Option_Click(object sender, RoutedEventArgs e)
        {
            if (CCD_Option.IsChecked == true) Expander_CCD_Options.IsExpanded = true;
        }

        /// <summary>
        /// Shows the message in the host's message box, or in TB_Info up to host version 17.
        /// </summary>
        private void ShowSelectionMessage(string message)
        {
            if (corelVersion <= 17) { TB_Info.Text = message; }
            else
            {
                corelApp.FrameWork.ShowMessageBox(message);
            }
        }

        private bool SelectionIsEmpty => (corelApp.ActiveSelection?.Shapes.Count ?? 0) == 0;

        /// <summary>
        /// Runs the edit on a non-empty selection as one undo step and returns true; an empty
        /// selection gets the message instead.
        /// </summary>
        private bool EditSelection(string emptySelectionMessage, string undoName, Action edit)
        {
            if (SelectionIsEmpty)
            {
                ShowSelectionMessage(emptySelectionMessage);
                return false;
            }
            try
            {
                boostStart(undoName);
                edit();
            }
            finally
            {
                boostFinish(true);
            }
            return true;
        }

        private void ConvertSelectionToGrayscaleBitmap()
        {
            corelApp.ActiveSelection.ConvertToBitmapEx(cdrImageType.cdrGrayscaleImage, false, true, ImagResolution, cdrAntiAliasingType.cdrNormalAntiAliasing, false).CreateSelection();
        }

        private static double ParseOrZero(string text)
        {
            return TryParseFlexibleDouble(text, out double value) ? value : 0;
        }

        /// <summary>
        /// Draws the sign from the sign boxes with its bottom-left corner on the page origin: a
        /// rectangle with the corner radius and, by HolesCount, four holes (one inset by a hole
        /// diameter in each corner) or two (left and right middle), all without fill, grouped.
        /// </summary>
        private Shape DrawSign()
        {
            corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;
            double length = LabelCreatorSignLength;
            double height = LabelCreatorSignHeight;
            double radius = ParseOrZero(LblRadius.Text);
            double hole = ParseOrZero(LblHohleSize.Text);

            ShapeRange sign = corelApp.CreateShapeRange();
            sign.Add(corelApp.ActiveLayer.CreateRectangle2(0, 0, length, height, radius, radius, radius, radius));
            if (hole > 0)
            {
                double[] holeCentres = HolesCount == xHoles.FourHoles
                    ? new[] { hole, hole, length - hole, hole, hole, height - hole, length - hole, height - hole }
                    : new[] { hole, height / 2, length - hole, height / 2 };
                for (int i = 0; i < holeCentres.Length; i += 2)
                {
                    sign.Add(corelApp.ActiveLayer.CreateEllipse2(holeCentres[i], holeCentres[i + 1], hole / 2, hole / 2, 90, 90, false));
                }
            }
            sign.ApplyNoFill();
            Shape group = sign.Group();
            group.CreateSelection();
            return group;
        }

        private void CmdCreateSign(object sender, RoutedEventArgs e)
        {
            try
            {
                boostStart(Properties.Language.LabelGeneratorLabel);
                DrawSign();
                Properties.Settings.Default.LabelXSize = ToSettingString(DocUnitToMm(LabelCreatorSignLength));
                Properties.Settings.Default.LabelYSize = ToSettingString(DocUnitToMm(LabelCreatorSignHeight));
                Properties.Settings.Default.LabelCornerRadius = ToSettingString(DocUnitToMm(ParseOrZero(LblRadius.Text)));
                Properties.Settings.Default.LabelHoleSize = ToSettingString(DocUnitToMm(ParseOrZero(LblHohleSize.Text)));
                Properties.Settings.Default.Save();
            }
            finally
            {
                boostFinish(true);
            }
        }

        /// <summary>
        /// Replaces the selected sign by one drawn from the boxes' current text, at its place.
        /// </summary>
        private void BtnUpdateText_Click(object sender, RoutedEventArgs e)
        {
            EditSelection(Properties.Language.SelectAShape, Properties.Language.LabelGeneratorLabel, () =>
            {
                corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;
                double left = corelApp.ActiveSelection.PositionX;
                double top = corelApp.ActiveSelection.PositionY;
                corelApp.ActiveSelection.Delete();
                DrawSign().SetPosition(left, top);
            });
        }

        /// <summary>
        /// Puts a red hairline cut outline without fill around each selected shape, the distance
        /// in TB_Stamp_CutLine_Distance (millimetres) away.
        /// </summary>
        private void Create_Stamp_Cut_Outline_Click(object sender, RoutedEventArgs e)
        {
            if (TryParseFlexibleDouble(TB_Stamp_CutLine_Distance.Text, out double distance)) _stampCutOutlineDistance = distance;
            EditSelection(Properties.Language.SelectStampObject, Properties.Language.Create_Stamp_Cut_Outline, () =>
            {
                double offset = corelApp.ActiveDocument.ToUnits(_stampCutOutlineDistance, cdrUnit.cdrMillimeter);
                foreach (Shape shape in corelApp.ActiveSelectionRange)
                {
                    Effect contour = shape.CreateContour(cdrContourDirection.cdrContourOutside, offset, 1, cdrFountainFillBlendType.cdrDirectFountainFillBlend, null, null, null, 0, 0, cdrContourEndCapType.cdrContourSquareCap, cdrContourCornerType.cdrContourCornerMiteredOffsetBevel, 0);
                    foreach (Shape cutLine in contour.Separate())
                    {
                        cutLine.Fill.ApplyNoFill();
                        cutLine.Outline.SetProperties(PenWidth.HairLine, null, corelApp.CreateRGBColor(255, 0, 0));
                    }
                }
            });
        }

        /// <summary>
        /// Turns the selection into a grayscale bitmap at ImagResolution and opens the host's
        /// lighting effect on it.
        /// </summary>
        private void Create_3D_Click(object sender, RoutedEventArgs e)
        {
            if (EditSelection(Properties.Language.SelectObjectFor3DMode, Properties.Language.Create_3D_btn, ConvertSelectionToGrayscaleBitmap))
            {
                corelApp.FrameWork.Automation.Invoke(id: InvokeNumber.LightCommand);
            }
        }

        /// <summary>
        /// Inverts the selected bitmaps.
        /// </summary>
        private void Create_Negative3D_Click(object sender, RoutedEventArgs e)
        {
            EditSelection(Properties.Language.SelectObjectFor3DMode, Properties.Language.Create_Negative3D_Btn, () =>
            {
                foreach (Shape shape in corelApp.ActiveSelectionRange)
                {
                    if (shape.Type == cdrShapeType.cdrBitmapShape) shape.ApplyEffectInvert();
                }
            });
        }

        /// <summary>
        /// Merges the selection into one grayscale bitmap at ImagResolution for the preview.
        /// </summary>
        private void Render3DObjets_Click(object sender, RoutedEventArgs e)
        {
            EditSelection(Properties.Language.SelectObjectsToRender, Properties.Language.Render3DObjets_Btn, ConvertSelectionToGrayscaleBitmap);
        }

        private enum PreviewBox
        {
            Center,
            Relative,
            Absolute
        }

        private void Center_Preview_Button_Click(object sender, RoutedEventArgs e)
        {
            SendPreviewBox(PreviewBox.Center);
        }

        private void Relative_Preview_Button_Click(object sender, RoutedEventArgs e)
        {
            SendPreviewBox(PreviewBox.Relative);
        }

        private void Absolute_Preview_Button_Click(object sender, RoutedEventArgs e)
        {
            SendPreviewBox(PreviewBox.Absolute);
        }

        /// <summary>
        /// Sends the selection's box to the laser chosen in Printers_ComboBox as a raw job:
        /// WritePclHeader, the box as an HP-GL/2 rectangle in plotter units (40 a millimetre,
        /// measured from the page's top-left corner), WritePclFooter. Center puts a box of the
        /// selection's size in the middle of the page, Relative at the selection's place, and
        /// Absolute spans from the page origin to the selection's far corner.
        /// </summary>
        private void SendPreviewBox(PreviewBox mode)
        {
            if (SelectionIsEmpty)
            {
                ShowSelectionMessage(Properties.Language.SelectAShape);
                return;
            }
            if (Printers_ComboBox.SelectedItem == null) return;

            Shape selection = corelApp.ActiveSelection;
            double width = DocUnitToMm(selection.SizeWidth);
            double height = DocUnitToMm(selection.SizeHeight);
            double left = DocUnitToMm(selection.LeftX - corelApp.ActivePage.LeftX);
            double top = DocUnitToMm(corelApp.ActivePage.TopY - selection.TopY);
            double x1 = mode == PreviewBox.Center ? (DocUnitToMm(corelApp.ActivePage.SizeWidth) - width) / 2 : mode == PreviewBox.Relative ? left : 0;
            double y1 = mode == PreviewBox.Center ? (DocUnitToMm(corelApp.ActivePage.SizeHeight) - height) / 2 : mode == PreviewBox.Relative ? top : 0;
            double x2 = mode == PreviewBox.Absolute ? left + width : x1 + width;
            double y2 = mode == PreviewBox.Absolute ? top + height : y1 + height;

            string ToPlotterUnits(double mm) => Math.Round(mm * 40).ToString(CultureInfo.InvariantCulture);
            string box = ESC + "%1B" + $"IN;PU{ToPlotterUnits(x1)},{ToPlotterUnits(y1)};PD{ToPlotterUnits(x2)},{ToPlotterUnits(y1)},{ToPlotterUnits(x2)},{ToPlotterUnits(y2)},{ToPlotterUnits(x1)},{ToPlotterUnits(y2)},{ToPlotterUnits(x1)},{ToPlotterUnits(y1)};PU;" + ESC + "%1A";
            SendRawJob(Printers_ComboBox.SelectedItem.ToString(), WritePclHeader("Preview") + box + WritePclFooter());
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class DOCINFO
        {
            public string pDocName;
            public string pOutputFile;
            public string pDataType;
        }

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool StartDocPrinter(IntPtr hPrinter, int level, [In] DOCINFO pDocInfo);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, out int dwWritten);

        /// <summary>
        /// Writes the job unchanged (data type RAW) to the printer through the Windows spooler.
        /// </summary>
        private void SendRawJob(string printerName, string job)
        {
            if (!OpenPrinter(printerName, out IntPtr printer, IntPtr.Zero))
            {
                TB_Info.Text = new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message;
                return;
            }
            try
            {
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(job);
                if (StartDocPrinter(printer, 1, new DOCINFO { pDocName = "LaserTool Preview", pDataType = "RAW" }))
                {
                    StartPagePrinter(printer);
                    WritePrinter(printer, bytes, bytes.Length, out _);
                    EndPagePrinter(printer);
                    EndDocPrinter(printer);
                }
            }
            finally
            {
                ClosePrinter(printer);
            }
        }

        /// <summary>
        /// Estimates the job from the selection, in millimetres: the cut line length, the engraved
        /// area and the X-axis travel of the raster lines (height / 25.4 x DPI lines, each as wide
        /// as the selection). One piece takes travel / engraving speed + line length / cutting
        /// speed + shapes x pierce time seconds (speeds in mm/s, a speed of 0 adds nothing); the
        /// time is that in minutes for all pieces, and the cost the initial and material prices
        /// plus those minutes at the price per minute. Boxes that do not parse count as 0.
        /// </summary>
        private void Calc_Duration(object sender, RoutedEventArgs e)
        {
            if (SelectionIsEmpty)
            {
                ShowSelectionMessage(Properties.Language.SelectAShape);
                return;
            }
            corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;
            ShapeRange shapes = corelApp.ActiveSelection.Shapes.FindShapes();
            double lineLength = 0;
            int pierces = 0;
            foreach (Shape shape in shapes)
            {
                if (shape.Type == cdrShapeType.cdrGroupShape) continue;
                lineLength += DocUnitToMm(shape.DisplayCurve.Length);
                pierces++;
            }
            double width = DocUnitToMm(corelApp.ActiveSelection.SizeWidth);
            double height = DocUnitToMm(corelApp.ActiveSelection.SizeHeight);
            double moveWay = height / 25.4 * ParseOrZero(TB_EngravingDPI.Text) * width;

            double engravingSpeed = ParseOrZero(TB_EngravingSpeed.Text);
            double cuttingSpeed = ParseOrZero(TB_CuttingSpeed.Text);
            double seconds = (engravingSpeed > 0 ? moveWay / engravingSpeed : 0)
                + (cuttingSpeed > 0 ? lineLength / cuttingSpeed : 0)
                + pierces * ParseOrZero(TB_PierceTime.Text);
            double minutes = seconds / 60 * ParseOrZero(TB_CountObjects.Text);

            TB_LineLength.Text = lineLength.ToString("0.##", CultureInfo.CurrentCulture);
            TB_EngravingArea.Text = (width * height).ToString("0.##", CultureInfo.CurrentCulture);
            TB_XAxisMoveWay.Text = moveWay.ToString("0.##", CultureInfo.CurrentCulture);
            TB_EngravingTime.Text = minutes.ToString("0.##", CultureInfo.CurrentCulture);
            TB_EngravingCost.Text = (ParseOrZero(TB_InitialPrice.Text) + ParseOrZero(TB_MaterialPrice.Text) + minutes * ParseOrZero(TB_PricePerMinute.Text)).ToString("0.00", CultureInfo.CurrentCulture);
        }
    }
}
