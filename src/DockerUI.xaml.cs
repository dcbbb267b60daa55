/*
 * Drives a panel that works on the active drawing through the host's automation object. It draws
 * black registration marks around the selected artwork, sizes and starts a grid of copies of the
 * selection, and turns tab-separated clipboard text into a table whose column headers become named
 * text placeholders. The copy settings are bindable properties that raise change notifications and
 * save themselves to application settings on every change, except while _isInitializing is set.
 * Drawing handlers first switch the document unit to the horizontal ruler unit, so measured sizes
 * and the millimetre constants (rescaled when units is "inch") use one unit. Clipboard import runs
 * ConvertClipboardTextToDataTable, expands rows by their xCopy count and binds the result to the
 * grid, which Btn_Create_Labels later reads through DtTbl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using System.Xml.XPath;
using ZXing;
using LaserTool.Properties;
using Language = LaserTool.Properties.Language;
using Corel.Interop.VGCore;
using Resources = System.Windows.Resources;
using CodeGenerator;
using QlmLicenseLib;

namespace LaserTool
{
    /// <summary>
    /// Interaction logic for DockerUI.xaml
    /// </summary>
    public partial class DockerUI : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Horizontal gap between neighbouring copies. Like the other copy settings, the setter
        /// does nothing when the value is unchanged, so rebinding the same number neither raises
        /// PropertyChanged nor rewrites settings.
        /// </summary>
        public double CopyOffsetX
        {
            get => _copyOffsetX;
            set
            {
                if (_copyOffsetX != value)
                {
                    _copyOffsetX = value;
                    OnPropertyChanged(nameof(CopyOffsetX));
                    SaveCopySettings();
                }
            }
        }

        /// <summary>
        /// Vertical gap between copies, with the same notify-and-save-on-change pattern as
        /// CopyOffsetX.
        /// </summary>
        public double CopyOffsetY
        {
            get => _copyOffsetY;
            set
            {
                if (_copyOffsetY != value)
                {
                    _copyOffsetY = value;
                    OnPropertyChanged(nameof(CopyOffsetY));
                    SaveCopySettings();
                }
            }
        }

        /// <summary>
        /// Origin offsets follow the same pattern. A change to any one of them saves all copy
        /// settings together.
        /// </summary>
        public double OriginOffsetX
        {
            get => _originOffsetX;
            set
            {
                if (_originOffsetX != value)
                {
                    _originOffsetX = value;
                    OnPropertyChanged(nameof(OriginOffsetX));
                    SaveCopySettings();
                }
            }
        }

        public double OriginOffsetY
        {
            get => _originOffsetY;
            set
            {
                if (_originOffsetY != value)
                {
                    _originOffsetY = value;
                    OnPropertyChanged(nameof(OriginOffsetY));
                    SaveCopySettings();
                }
            }
        }

        /// <summary>
        /// Workpiece width, set by BtnGetWorkpiceSize_Click and read by the auto-fill handler. It
        /// raises PropertyChanged but is not written by SaveCopySettings.
        /// </summary>
        public double WorkPieceSizeX
        {
            get => _workpieceSizeX;
            set
            {
                if (_workpieceSizeX != value)
                {
                    _workpieceSizeX = value;
                    OnPropertyChanged(nameof(WorkPieceSizeX));
                }
            }
        }

        public double WorkPieceSizeY
        {
            get => _workpieceSizeY;
            set
            {
                if (_workpieceSizeY != value)
                {
                    _workpieceSizeY = value;
                    OnPropertyChanged(nameof(WorkPieceSizeY));
                }
            }
        }

        /// <summary>
        /// The copy count is held as a double, and the auto-fill handler assigns whole numbers to
        /// it.
        /// </summary>
        public double CopyCountX
        {
            get => _copyCountX;
            set
            {
                if (_copyCountX != value)
                {
                    _copyCountX = value;
                    OnPropertyChanged(nameof(CopyCountX));
                    SaveCopySettings();
                }
            }
        }

        public double CopyCountY
        {
            get => _copyCountY;
            set
            {
                if (_copyCountY != value)
                {
                    _copyCountY = value;
                    OnPropertyChanged(nameof(CopyCountY));
                    SaveCopySettings();
                }
            }
        }

        /// <summary>
        /// Writes every copy setting at once, whichever property changed. Offsets pass through
        /// DocUnitToMm before they are stored as strings, while the counts are stored unconverted.
        /// </summary>
        private void SaveCopySettings()
        {
            // Skips saving while _isInitializing is set, so loading stored values into the
            // properties does not write them straight back.
            if (_isInitializing) return;

            //Copy
            Settings.Default.TbxOriginOffsetX = Convert.ToString(DocUnitToMm(OriginOffsetX));
            Settings.Default.TbxOriginOffsetY = Convert.ToString(DocUnitToMm(OriginOffsetY));

            Settings.Default.TbxCopyOffsetX = Convert.ToString(DocUnitToMm(CopyOffsetX));
            Settings.Default.TbxCopyOffsetY = Convert.ToString(DocUnitToMm(CopyOffsetY));

            Settings.Default.TbxCopyCountX = Convert.ToString(CopyCountX);
            Settings.Default.TbxCopyCountY = Convert.ToString(CopyCountY);

            // One Save call stores all six values, so each property change causes a full settings
            // write.
            Settings.Default.Save();
        }

        /// <summary>
        /// Places black registration marks outside the corners of the selection, with a layer named
        /// from Language.Marks created first. The mark shape follows MarkMode (0 squares, 1
        /// crosses, 2 ellipses) unless selectedLaser is "DFS", which always uses larger squares.
        /// All drawing runs between boostStart and boostFinish, and the finally block makes
        /// boostFinish run even when a host call throws.
        /// </summary>
        private void Create_CCD_Marks_Click(object sender, RoutedEventArgs e)
        {
            if (corelApp.ActiveSelection?.Shapes.Count == 0)
            {
                // Hosts up to version 17 report in the panel's info text, and newer hosts use the
                // host message box.
                if (corelVersion <= 17) { TB_Info.Text = LaserTool.Properties.Language.SelectCCDMarks; }
                else
                {
                    corelApp.FrameWork.ShowMessageBox(LaserTool.Properties.Language.SelectCCDMarks);
                }
            }
            else
            {
                try
                {
                    boostStart(LaserTool.Properties.Language.Create_CCD_Marks_Button);
                    // Mark dimensions are in millimetres here and are rescaled below when units is
                    // "inch".
                    double markCircleDiameter = 2.5;
                    double markSize = 2.5;
                    double markCrossLength = 5;
                    double markLineWidth = 0.5;
                    double markSpread = 12.5 * 1;
                    double markSpreadVert = 10 * 1;
                    double markSpreadVertAdd = 100;


                    // Makes the following sizes and coordinates use the horizontal ruler unit,
                    // which the units check below assumes.
                    corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;

                    // The selection is grouped so its size and position describe one bounding box
                    // around all selected shapes. The group stays in the document afterwards.
                    corelApp.ActiveSelection.Shapes.All().CreateSelection();
                    corelApp.ActiveSelection.Shapes.All().Group();
                    double shapesWidth = corelApp.ActiveSelection.SizeWidth;
                    double shapesHeight = corelApp.ActiveSelection.SizeHeight;
                    // PositionX and PositionY give the left and top edges. Y grows upwards, so
                    // lower edges are computed as PositionY minus the height.
                    double shapesPositionX = corelApp.ActiveSelection.PositionX; //left side
                    double shapesPositionY = corelApp.ActiveSelection.PositionY; //top side

                    corelApp.ActivePage.CreateLayer(LaserTool.Properties.Language.Marks);

                    // 0.0393700787401575 is inches per millimetre, so each value keeps its
                    // physical size. For example, the 12.5 mm spread becomes about 0.492 in.
                    if (units == "inch")
                    {
                        markCircleDiameter = 2.5 * 0.0393700787401575;
                        markSize = 2.5 * 0.0393700787401575;
                        markCrossLength = 5 * 0.0393700787401575;
                        markLineWidth = 0.5 * 0.0393700787401575;
                        markSpread = 12.5 * 0.0393700787401575;
                        markSpreadVert = 10 * 0.0393700787401575;
                        markSpreadVertAdd = 100 * 0.0393700787401575;
                    }

                    if (selectedLaser != "DFS")
                    {
                        switch (MarkMode)
                        {
                            // Each square is markSize wide, centred markSpread outside the left or
                            // right edge and markSpreadVert above the top or below the bottom.
                            // With the selection at X=100, Y=200, 50 wide and 120 high (mm), the
                            // top-left square is centred at (87.5, 210) and spans 86.25 to 88.75
                            // by 208.75 to 211.25, and the bottom row sits at Y=70.
                            case MarkType.Square:
                                corelApp.ActiveLayer.CreateRectangle(
                                shapesPositionX - markSpread - markSize / 2,
                                shapesPositionY + markSpreadVert + markSize / 2,
                                shapesPositionX - markSpread + markSize / 2,
                                shapesPositionY + markSpreadVert - markSize / 2);
                                // ActiveShape is the shape just created, so styling must directly
                                // follow each create call: no outline and a solid 100% black fill.
                                corelApp.ActiveShape.Outline.SetNoOutline();
                                corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                corelApp.ActiveLayer.CreateRectangle(
                                    shapesPositionX + shapesWidth + markSpread - markSize / 2,
                                    shapesPositionY + markSpreadVert + markSize / 2,
                                    shapesPositionX + shapesWidth + markSpread + markSize / 2,
                                    shapesPositionY + markSpreadVert - markSize / 2);
                                corelApp.ActiveShape.Outline.SetNoOutline();
                                corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                corelApp.ActiveLayer.CreateRectangle(
                                    shapesPositionX - markSpread - markSize / 2,
                                    shapesPositionY - shapesHeight - markSpreadVert + markSize / 2,
                                    shapesPositionX - markSpread + markSize / 2,
                                    shapesPositionY - shapesHeight - markSpreadVert - markSize / 2);
                                corelApp.ActiveShape.Outline.SetNoOutline();
                                corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                corelApp.ActiveLayer.CreateRectangle(
                                    shapesPositionX + shapesWidth + markSpread - markSize / 2,
                                    shapesPositionY - shapesHeight - markSpreadVert + markSize / 2,
                                    shapesPositionX + shapesWidth + markSpread + markSize / 2,
                                    shapesPositionY - shapesHeight - markSpreadVert - markSize / 2);
                                corelApp.ActiveShape.Outline.SetNoOutline();
                                corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                // Selections at least markSpreadVertAdd tall get a fifth mark on
                                // the left, half of markSpreadVertAdd below the top-left mark. In
                                // the example above its centre is at Y = 200 + 10 - 50 = 160.
                                if (shapesHeight >= markSpreadVertAdd)
                                {
                                    corelApp.ActiveLayer.CreateRectangle(
                                    shapesPositionX - markSpread - markSize / 2,
                                    shapesPositionY + markSpreadVert - markSpreadVertAdd / 2 + markSize / 2,
                                    shapesPositionX - markSpread + markSize / 2,
                                    shapesPositionY + markSpreadVert - markSpreadVertAdd / 2 - markSize / 2);
                                    corelApp.ActiveShape.Outline.SetNoOutline();
                                    corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);
                                }
                                break;
                            // Ellipses use markCircleDiameter as their diameter and are centred at
                            // the same positions as the squares.
                            case MarkType.Circle:
                                corelApp.ActiveLayer.CreateEllipse(
                                    shapesPositionX - markSpread - markCircleDiameter / 2,
                                    shapesPositionY + markSpreadVert + markCircleDiameter / 2,
                                    shapesPositionX - markSpread + markCircleDiameter / 2,
                                    shapesPositionY + markSpreadVert - markCircleDiameter / 2, 90, 90, false);
                                corelApp.ActiveShape.Outline.SetNoOutline();
                                corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                corelApp.ActiveLayer.CreateEllipse(
                                    shapesPositionX + shapesWidth + markSpread - markCircleDiameter / 2,
                                    shapesPositionY + markSpreadVert + markCircleDiameter / 2,
                                    shapesPositionX + shapesWidth + markSpread + markCircleDiameter / 2,
                                    shapesPositionY + markSpreadVert - markCircleDiameter / 2, 90, 90, false);
                                corelApp.ActiveShape.Outline.SetNoOutline();
                                corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                corelApp.ActiveLayer.CreateEllipse(
                                    shapesPositionX - markSpread - markCircleDiameter / 2,
                                    shapesPositionY - shapesHeight - markSpreadVert + markCircleDiameter / 2,
                                    shapesPositionX - markSpread + markCircleDiameter / 2,
                                    shapesPositionY - shapesHeight - markSpreadVert - markCircleDiameter / 2, 90, 90, false);
                                corelApp.ActiveShape.Outline.SetNoOutline();
                                corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                corelApp.ActiveLayer.CreateEllipse(
                                    shapesPositionX + shapesWidth + markSpread - markCircleDiameter / 2,
                                    shapesPositionY - shapesHeight - markSpreadVert + markCircleDiameter / 2,
                                    shapesPositionX + shapesWidth + markSpread + markCircleDiameter / 2,
                                    shapesPositionY - shapesHeight - markSpreadVert - markCircleDiameter / 2, 90, 90, false);
                                corelApp.ActiveShape.Outline.SetNoOutline();
                                corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                if (shapesHeight >= markSpreadVertAdd)
                                {
                                    corelApp.ActiveLayer.CreateEllipse(
                                    shapesPositionX - markSpread - markCircleDiameter / 2,
                                    shapesPositionY + markSpreadVert - markSpreadVertAdd / 2 + markCircleDiameter / 2,
                                    shapesPositionX - markSpread + markCircleDiameter / 2,
                                    shapesPositionY + markSpreadVert - markSpreadVertAdd / 2 - markCircleDiameter / 2, 90, 90, false);
                                    corelApp.ActiveShape.Outline.SetNoOutline();
                                    corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                }
                                break;
                            // Each bar is markCrossLength long and markLineWidth thick. It is then
                            // duplicated and rotated 90 degrees, so the pair forms a cross centred
                            // on the mark position.
                            case MarkType.Cross:
                                corelApp.ActiveLayer.CreateRectangle(
                                    shapesPositionX - markSpread - markCrossLength / 2,
                                    shapesPositionY + markSpreadVert + markLineWidth / 2,
                                    shapesPositionX - markSpread + markCrossLength / 2,
                                    shapesPositionY + markSpreadVert - markLineWidth / 2);
                                corelApp.ActiveShape.Outline.SetNoOutline();
                                corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                corelApp.ActiveShape.Duplicate();
                                corelApp.ActiveShape.Rotate(90);
                                corelApp.ActiveLayer.CreateRectangle(
                                    shapesPositionX + shapesWidth + markSpread - markCrossLength / 2,
                                    shapesPositionY + markSpreadVert + markLineWidth / 2,
                                    shapesPositionX + shapesWidth + markSpread + markCrossLength / 2,
                                    shapesPositionY + markSpreadVert - markLineWidth / 2);
                                corelApp.ActiveShape.Outline.SetNoOutline();
                                corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                corelApp.ActiveShape.Duplicate();
                                corelApp.ActiveShape.Rotate(90);
                                corelApp.ActiveLayer.CreateRectangle(
                                    shapesPositionX - markSpread - markCrossLength / 2,
                                    shapesPositionY - shapesHeight - markSpreadVert + markLineWidth / 2,
                                    shapesPositionX - markSpread + markCrossLength / 2,
                                    shapesPositionY - shapesHeight - markSpreadVert - markLineWidth / 2);
                                corelApp.ActiveShape.Outline.SetNoOutline();
                                corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                corelApp.ActiveShape.Duplicate();
                                corelApp.ActiveShape.Rotate(90);
                                corelApp.ActiveLayer.CreateRectangle(
                                    shapesPositionX + shapesWidth + markSpread - markCrossLength / 2,
                                    shapesPositionY - shapesHeight - markSpreadVert + markLineWidth / 2,
                                    shapesPositionX + shapesWidth + markSpread + markCrossLength / 2,
                                    shapesPositionY - shapesHeight - markSpreadVert - markLineWidth / 2);
                                corelApp.ActiveShape.Outline.SetNoOutline();
                                corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                corelApp.ActiveShape.Duplicate();
                                corelApp.ActiveShape.Rotate(90);

                                if (shapesHeight >= markSpreadVertAdd)
                                {
                                    corelApp.ActiveLayer.CreateRectangle(
                                    shapesPositionX - markSpread - markCrossLength / 2,
                                    shapesPositionY + markSpreadVert - markSpreadVertAdd / 2 + markLineWidth / 2,
                                    shapesPositionX - markSpread + markCrossLength / 2,
                                    shapesPositionY + markSpreadVert - markSpreadVertAdd / 2 - markLineWidth / 2);
                                    corelApp.ActiveShape.Outline.SetNoOutline();
                                    corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                                    corelApp.ActiveShape.Duplicate();
                                    corelApp.ActiveShape.Rotate(90);
                                }
                                break;
                        }
                    }
                    else //DFS
                    {
                        // DFS always draws squares, whatever MarkMode is, and makes them 4 mm wide
                        // instead of 2.5.
                        markSize = 4 * 1;
                        if (units == "inch")
                        {
                            markSize = 4 * 0.0393700787401575;

                            markSpread = 12.5 * 0.0393700787401575;
                            markSpreadVert = 10 * 0.0393700787401575;
                        }
                        CCD_Option.Opacity = 1; //pouze nezakázat, abych si mohl získat indikaci z textu
                        StandardSize.Opacity = 1; //pouze nezakázat, abych si mohl získat indikaci z textu

                            corelApp.ActiveLayer.CreateRectangle(
                            shapesPositionX - markSpread - markSize / 2,
                            shapesPositionY + markSpreadVert + markSize / 2,
                            shapesPositionX - markSpread + markSize / 2,
                            shapesPositionY + markSpreadVert - markSize / 2);
                        corelApp.ActiveShape.Outline.SetNoOutline();
                        corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                        corelApp.ActiveLayer.CreateRectangle(
                            shapesPositionX + shapesWidth + markSpread - markSize / 2,
                            shapesPositionY + markSpreadVert + markSize / 2,
                            shapesPositionX + shapesWidth + markSpread + markSize / 2,
                            shapesPositionY + markSpreadVert - markSize / 2);
                        corelApp.ActiveShape.Outline.SetNoOutline();
                        corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                        corelApp.ActiveLayer.CreateRectangle(
                            shapesPositionX - markSpread - markSize / 2,
                            shapesPositionY - shapesHeight - markSpreadVert + markSize / 2,
                            shapesPositionX - markSpread + markSize / 2,
                            shapesPositionY - shapesHeight - markSpreadVert - markSize / 2);
                        corelApp.ActiveShape.Outline.SetNoOutline();
                        corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                        corelApp.ActiveLayer.CreateRectangle(
                            shapesPositionX + shapesWidth + markSpread - markSize / 2,
                            shapesPositionY - shapesHeight - markSpreadVert + markSize / 2,
                            shapesPositionX + shapesWidth + markSpread + markSize / 2,
                            shapesPositionY - shapesHeight - markSpreadVert - markSize / 2);
                        corelApp.ActiveShape.Outline.SetNoOutline();
                        corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                        // ExtendTable adds two more squares at a fixed horizontal position. X is
                        // set to 290 mm (11.417 in) and the width to 0, so their centres land at
                        // 290 + 12.5 = 302.5 mm, level with the existing top and bottom rows.
                        if (ExtendTable.IsChecked == true)
                        {
                            shapesPositionX = 290; 
                            if (units == "inch") shapesPositionX = 11.41732283464567;
                            shapesWidth = 0;

                            corelApp.ActiveLayer.CreateRectangle(
                                shapesPositionX + shapesWidth + markSpread - markSize / 2,
                                shapesPositionY + markSpreadVert + markSize / 2,
                                shapesPositionX + shapesWidth + markSpread + markSize / 2,
                                shapesPositionY + markSpreadVert - markSize / 2);
                            corelApp.ActiveShape.Outline.SetNoOutline();
                            corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);

                            corelApp.ActiveLayer.CreateRectangle(
                                shapesPositionX + shapesWidth + markSpread - markSize / 2,
                                shapesPositionY - shapesHeight - markSpreadVert + markSize / 2,
                                shapesPositionX + shapesWidth + markSpread + markSize / 2,
                                shapesPositionY - shapesHeight - markSpreadVert - markSize / 2);
                            corelApp.ActiveShape.Outline.SetNoOutline();
                            corelApp.ActiveShape.Fill.UniformColor.CMYKAssign(0, 0, 0, 100);
                        }
                    }
                }
                finally { boostFinish(); }
            }
        }

        /// <summary>
        /// Hands the copy job to CopySimpleSign and passes HandleException to Await for failures.
        /// </summary>
        private void BtnCopy_Click(object sender, RoutedEventArgs e)
        {
            if (corelApp.ActiveSelection?.Shapes.Count == 0)
            {
                if (corelVersion <= 17) { TB_Info.Text = LaserTool.Properties.Language.SelectObjectsToCopy; }
                else
                {
                    corelApp.FrameWork.ShowMessageBox(LaserTool.Properties.Language.SelectObjectsToCopy);
                }
            }
            else
            {
                CopySimpleSign().Await(HandleException);
            }
        }

        /// <summary>
        /// Fills the workpiece with copies. It counts how many selection-sized tiles, a gap between
        /// each two, fit along each axis, stores the results in the count properties (which saves
        /// them), then runs the same copy job as BtnCopy_Click.
        /// </summary>
        private void BtnCopy_AutoFill_Click(object sender, RoutedEventArgs e)
        {
            if (corelApp.ActiveSelection?.Shapes.Count == 0)
            {
                if (corelVersion <= 17) { TB_Info.Text = LaserTool.Properties.Language.SelectObjectsToCopy; }
                else
                {
                    corelApp.FrameWork.ShowMessageBox(LaserTool.Properties.Language.SelectObjectsToCopy);
                }
            }
            else
            {
                corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;
                double shapeWidth = corelApp.ActiveSelection.SizeWidth;
                double shapeHeight = corelApp.ActiveSelection.SizeHeight;
                // The int cast truncates, so partial tiles are dropped. The last tile needs no
                // trailing gap: a workpiece 90 wide, artwork 40 wide and a gap of 10 give
                // (90 + 10) / 50 = 2 copies.
                CopyCountX = (int)((WorkPieceSizeX + CopyOffsetX) / (shapeWidth + CopyOffsetX));
                CopyCountY = (int)((WorkPieceSizeY + CopyOffsetY) / (shapeHeight + CopyOffsetY));

                CopySimpleSign().Await(HandleException);
            }
        }

        /// <summary>
        /// Takes the selected object's width and height, in ruler units, as the workpiece size,
        /// then clears the selection.
        /// </summary>
        private void BtnGetWorkpiceSize_Click(object sender, RoutedEventArgs e)
        {
            if (corelApp.ActiveSelection?.Shapes.Count == 0)
            {
                if (corelVersion <= 17) { TB_Info.Text = LaserTool.Properties.Language.PleaseSelectWorkpiece; }
                else
                {
                    corelApp.FrameWork.ShowMessageBox(LaserTool.Properties.Language.PleaseSelectWorkpiece);
                }
            }
            else
            {
                corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;

                WorkPieceSizeX = corelApp.ActiveSelection.SizeWidth;
                WorkPieceSizeY = corelApp.ActiveSelection.SizeHeight;

                corelApp.ActiveDocument.ClearSelection();
            }
        }

        /// <summary>
        /// Shared text box handler that selects the whole contents, so typing replaces the value.
        /// </summary>
        private void TbSelectAllText(object sender, EventArgs e)
        {
            if (sender is TextBox textBox)
            {
                textBox.SelectAll();
            }
        }

        private void DeleteExcelData_Click(object sender, RoutedEventArgs e)
        {
            ClearExcelDataGrid();
        }

        /// <summary>
        /// Empties the rows and columns of DtTbl, unbinds the grid and detaches the header handler.
        /// Btn_Read_Excel calls this before it attaches the handler again, which keeps the handler
        /// to at most one subscription. Any exception is shown in the info text instead of
        /// propagating.
        /// </summary>
        private void ClearExcelDataGrid()
        {
            try
            {
                DtTbl?.Clear();
                DtTbl.Columns.Clear();
                DataGridExcel.DataContext = null;
                DataGridExcel.AutoGeneratingColumn -= DataGridExcel_AutoGeneratingColumn;
            }
            catch (Exception ex)
            {
                TB_Info.Text = ex.Message;
            }
        }

        /// <summary>
        /// Creates one artistic text placeholder for each table column except xCopy, laid out left
        /// to right along y=0. The text is the column name between pipes, and the shape is named
        /// after the column. A document is created first when none is open. Any failure, including
        /// a null DtTbl, ends with the no-placeholders message.
        /// </summary>
        private void Btn_Create_Labels(object sender, RoutedEventArgs e)
        {
            if (corelApp.Documents.Count == 0)
            {
                TB_Info.Text = LaserTool.Properties.Language.NewDocumentCreated;
                corelApp.Application.CreateDocument();
            }
            try
            {
            boostStart(LaserTool.Properties.Language.CreatePlaceholderLabel);
            corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;

                if (DtTbl.Columns.Count > 0)
                {
                    int colPosition = 0;
                    // Each label advances the position by its rounded width plus this gap. With
                    // two 40-wide text columns the positions passed are 0 and 50, and a 15-wide
                    // barcode column after them would get 100.
                    int spaceBetweenLabels = 10;

                    foreach (DataColumn col in DtTbl.Columns)
                    {
                        if (!col.ColumnName.Equals("xCopy", StringComparison.OrdinalIgnoreCase))
                        {
                            // The size depends on whether the header names a barcode format.
                            Size size = GetObjectShapeSize(DtTbl.Columns[col.Ordinal].ToString());
                            Shape placeholderShape = corelApp.ActiveLayer.CreateArtisticText(0, 0, $"|{DtTbl.Columns[col.Ordinal].ToString()}|");
                            placeholderShape.SetBoundingBox(
                            colPosition,
                            0,
                            size.Width,
                            size.Height,
                            false,
                            cdrReferencePoint.cdrCenter);
                            placeholderShape.Name = DtTbl.Columns[col.Ordinal].ToString();
                            colPosition += Convert.ToInt32(size.Width) + spaceBetweenLabels;
                        }
                    }
                }
            }
            catch (Exception)
            {
                TB_Info.Text = LaserTool.Properties.Language.NoPlaceholdersInTheExcelFile;
            }
            finally { boostFinish(); }
        }

        /// <summary>
        /// Returns 40 by 12 for columns that are not barcode names. For a barcode it returns 15 by
        /// 15 when CodeGenerator.IsSquareShapedFormat reports the format as square, and 40 by 12
        /// otherwise.
        /// </summary>
        private Size GetObjectShapeSize(string placeholderText)
        {
            Size size = new(40, 12);

            BarcodeFormat barcodeFormat = GetBarcodeFormatFromText(placeholderText);

            // Zero is GetBarcodeFormatFromText's marker for no barcode match.
            if(barcodeFormat == (BarcodeFormat)0) //default formats list
            {
                return size;
            }

            return (CodeGenerator.CodeGenerator.IsSquareShapedFormat(barcodeFormat)) ? new Size(15, 15) : new Size(40, 12);
        }

        /// <summary>
        /// Matches the placeholder, ignoring case, against the BarcodeFormat names the renderer can
        /// encode and returns that format. "QR" alone is accepted as an alias, and 0 is returned
        /// when nothing matches.
        /// </summary>
        private BarcodeFormat GetBarcodeFormatFromText(string placeholder)
        {
            List<string> supportedTypes = Enum.GetNames(typeof(BarcodeFormat))
             .Except(CodeGenerator.CodeGenerator.GetBitmapRendererEncoderUnsupportedFormatsList())
             .ToList();

            // The initial QR_CODE is what the "QR" alias returns. "QR" is not an enum name, so the
            // Contains test fails, && short-circuits and TryParse never overwrites this value.
            BarcodeFormat typeFormat = BarcodeFormat.QR_CODE;

            // && binds tighter than ||, so the alias check stands on its own.
            if(supportedTypes.Contains(placeholder, new StringIEqualityComparer()) && Enum.TryParse<BarcodeFormat>(placeholder, true, out typeFormat) || placeholder.Equals("QR", StringComparison.OrdinalIgnoreCase))
            {
                return typeFormat;
            }

            return 0;
        }

        /// <summary>
        /// Turns tab-separated clipboard text into a table of strings: the first non-empty line is
        /// the header row and every later line is a data row. Splitting on both \r and \n with
        /// empty entries removed handles CRLF line ends and drops blank lines. Lines are split
        /// before quotes are examined, so a quoted cell containing a line break becomes separate
        /// rows. tabsReplaced reports whether any quoted cell had tabs turned into spaces. Empty
        /// input gives a table with no columns.
        /// </summary>
        private static DataTable ConvertClipboardTextToDataTable(string clipboardText, out bool tabsReplaced)
        {
            DataTable dtTblTemp = new DataTable();
            tabsReplaced = false;

            string[] rows = clipboardText.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (rows.Length == 0)
                return dtTblTemp;

            string[] headers = SplitClipboardRow(rows[0], out tabsReplaced);

            foreach (string header in headers)
            {
                // Header names are trimmed. A repeated name makes Columns.Add throw
                // DuplicateNameException, which the caller reports as invalid data. An empty name
                // gets a default column name.
                dtTblTemp.Columns.Add(header.Trim());
            }

            for (int i = 1; i < rows.Length; i++)
            {
                bool rowTabsReplaced;
                string[] cells = SplitClipboardRow(rows[i], out rowTabsReplaced);
                tabsReplaced = tabsReplaced || rowTabsReplaced;

                DataRow row = dtTblTemp.NewRow();
                // Cells beyond the header count are dropped and missing trailing cells stay
                // DBNull, so a row never fails on a width mismatch.
                for (int j = 0; j < Math.Min(cells.Length, dtTblTemp.Columns.Count); j++)
                {
                    row[j] = cells[j].Trim();
                }
                dtTblTemp.Rows.Add(row);
            }

            return dtTblTemp;
        }

        /// <summary>
        /// Splits one line at tabs that are outside double quotes. A quote character toggles the
        /// quoted state and is not kept, a doubled quote inside quotes yields one literal quote,
        /// and a tab inside quotes becomes two spaces. For example, the line a TAB "b TAB c" TAB
        /// "say ""hi""" gives a, then b and c joined by two spaces, then say "hi", with
        /// tabsReplaced set to true.
        /// </summary>
        private static string[] SplitClipboardRow(string line, out bool tabsReplaced)
        {
            List<string> cells = new List<string>();
            StringBuilder currentCell = new StringBuilder();
            bool insideQuotes = false;
            tabsReplaced = false;

            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];

                if (c == '"')
                {
                    // Handle escaped quotes ("" inside a quoted cell)
                    if (insideQuotes && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        currentCell.Append(c);
                        i++; // Skip the next quote
                    }
                    else
                    {
                        insideQuotes = !insideQuotes;
                    }
                }
                else if (c == '\t')
                {
                    if (insideQuotes)
                    {
                        // Replace tab with 2 spaces
                        currentCell.Append("  ");
                        tabsReplaced = true;
                    }
                    else
                    {
                        // Split at tab when outside quotes
                        cells.Add(currentCell.ToString());
                        currentCell.Clear();
                    }
                }
                else
                {
                    currentCell.Append(c);
                }
            }

            // Add the last cell
            cells.Add(currentCell.ToString());

            // The last cell is always added, so an empty line yields one empty cell and a trailing
            // tab yields an empty last cell.
            return cells.ToArray();
        }

        /// <summary>
        /// Reads Unicode text from the clipboard into DtTbl, expands rows by their xCopy count and
        /// binds the result to DataGridExcel. Each failing stage writes its own status message and
        /// stops. A table without data rows ends with the no-data message, whatever was shown
        /// before.
        /// </summary>
        private void Btn_Read_Excel(object sender, RoutedEventArgs e)
        {
            ClearExcelDataGrid();
            TB_Info.Clear();

            string clipboardText = System.Windows.Clipboard.GetText(System.Windows.TextDataFormat.UnicodeText);

            // The catch covers a null clipboard result, where reading Length throws.
            try
            {
                if (clipboardText.Length == 0)
                {
                    TB_Info.Text = resourceManager.GetString("NoExcelDataInTheClipboard");
                    return;
                }
            }
            catch (Exception)
            {
                TB_Info.Text = resourceManager.GetString("NoExcelDataInTheClipboard");
                return;
            }

            bool tabsReplaced = false;
            try
            {
                DtTbl = ConvertClipboardTextToDataTable(clipboardText, out tabsReplaced);
            }
            catch (System.Exception)
            {
                TB_Info.Text = resourceManager.GetString("NoValidExcelDataInTheClipboard");
                return;
            }

            // Clone copies only the columns, giving an empty table with the same schema to collect
            // the expanded rows.
            DataTable DtTblTemp = DtTbl.Clone();
            try
            {
                int xCopyColIndex = 0;
                int numOfDuplicates = 0;
                if (DtTbl.Columns.Contains("xCopy"))
                {
                    xCopyColIndex = DtTbl.Columns.IndexOf("xCopy");
                    // A row whose xCopy value is above 1 is imported that many times. Otherwise it
                    // is imported once.
                    foreach (DataRow dtRow in DtTbl.Rows)
                    {
                        try
                        {
                            numOfDuplicates = int.Parse((string)dtRow[xCopyColIndex]);
                        }
                        catch (Exception)
                        {
                            // This stage fails too: no half-expanded table is left for the copy job.
                            TB_Info.Text = resourceManager.GetString("ErrorXCopyMustBeANumber");
                            DtTbl.Clear();
                            return;
                        }
                        if (numOfDuplicates > 1)
                        {
                            TB_Info.Text = LaserTool.Properties.Language.Current;
                            // Each pass imports the row as it currently stands, then rewrites its
                            // xCopy text for the next copy. For xCopy 3, pass 0 imports "3" and
                            // sets "copy 2", pass 1 imports "copy 2" and sets "copy 3", and pass 2
                            // imports "copy 3" and sets "copy 4". The table gets "3", "copy 2" and
                            // "copy 3", and the source row is left at "copy 4".
                            for (int k = 0; k < numOfDuplicates; k++)
                            {
                                try
                                {
                                    string rowValue = (string)dtRow[xCopyColIndex];
                                    DtTblTemp.ImportRow(dtRow);
                                    dtRow["xCopy"] = dtRow["xCopy"].ToString().Replace(rowValue, "copy " + (k + 2).ToString());
                                }
                                catch (Exception)
                                {
                                    throw;
                                }
                            }
                        }
                        else
                        {
                            DtTblTemp.ImportRow(dtRow);
                        }
                    }
                    // The expanded table replaces DtTbl only when an xCopy column exists.
                    // Otherwise DtTbl stays as parsed.
                    DtTbl = DtTblTemp;
                }

                DataGridExcel.AutoGenerateColumns = true;
                // Attached after ClearExcelDataGrid detached it, so each load holds one
                // subscription.
                DataGridExcel.AutoGeneratingColumn += DataGridExcel_AutoGeneratingColumn;
                // Dots are removed from the first header because WPF binding reads a dot in a
                // column name as a property path separator.
                DtTbl.Columns[0].ColumnName = DtTbl.Columns[0].ColumnName.Replace(".", "");

                DataGridExcel.DataContext = DtTbl;
                TB_Info.Text = resourceManager.GetString("ExcelSuccessfullyLoadedFor") + DtTbl.Rows.Count.ToString() + resourceManager.GetString("Signs");
                if (tabsReplaced) TB_Info.Text += Environment.NewLine + resourceManager.GetString("ExcelTabsReplaced");
            }
            catch (Exception)
            {
                TB_Info.Text = resourceManager.GetString("NoValidExcelDataInTheClipboard");
            }

            if (DtTbl.Rows.Count == 0)
            {
                TB_Info.Text = resourceManager.GetString("NoExcelDataInTheClipboard");
            }
        }

        /// <summary>
        /// WPF takes a single underscore in header text as an access-key marker and hides it.
        /// Doubling it makes the header show the underscore as typed, so part_no is displayed as
        /// part_no.
        /// </summary>
        private void DataGridExcel_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            e.Column.Header = e.Column.Header.ToString().Replace("_", "__");
        }
    }
}
