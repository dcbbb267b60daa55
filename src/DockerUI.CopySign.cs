/*
 * Fills copies of the selected drawing with the rows of a loaded data table, lays them out in a
 * grid, and can draw cut lines along the grid. The Start button runs CopySign with a cancellation
 * token. CopySign splits the rows into chunks of CopyCountX, each placed as one row by
 * CopySignHorizontally, which fills named or "|key|" placeholder shapes with text or with barcodes
 * from GenerateBarcodeShape. CopySimpleSign makes a plain grid without data. Other handlers start
 * external capture tools and import the captured frame as a locked background layer, filter
 * numeric text box input, pick the printer and build PCL job text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Resources;
using Corel.Interop.VGCore;
using CodeGenerator;

using LaserTool.Properties;
using ZXing;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;
using Process = System.Diagnostics.Process;

namespace LaserTool
{
   
    public partial class DockerUI : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Groups the selection as a template and records its size in _xSize and _ySize for
        /// CreateTileCut. It splits the table into chunks of CopyCountX rows and places each chunk
        /// as one grid row, one below the other. The template is then deleted. Cancellation is
        /// rethrown to Button_Click. Any other failure only writes its message to TB_Info. The
        /// finally block runs even on the early returns, so the progress dialog is always closed
        /// and boostFinish always called.
        /// </summary>
        private async Task CopySign(CancellationToken cancellationToken)
        {
            ProgressDialog progressDialog = null;
            try
            {
                boostStart(resourceManager.GetString("SmartCopyLabel"));
                RunOnUIThread(new Action(() => { TB_Info.Clear(); }));
                

                if (corelApp.ActiveSelection.Shapes.All().Count ==0 )
                {
                    RunOnUIThread(new Action(() =>
                    {
                        TB_Info.Text = Properties.Language.SelectAShape;
                    }));
                    return;
                }

                // The unit is set to the horizontal ruler unit, so the sizes read below and the
                // offsets used later share the unit the user sees.
                corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;
                corelApp.ActiveSelection.Shapes.All().CreateSelection();
                corelApp.ActiveSelection.Shapes.All().Group();
                _xSize = corelApp.ActiveSelection.SizeWidth;
                _ySize = corelApp.ActiveSelection.SizeHeight;

                ShapeRange selectionRange = corelApp.ActiveSelectionRange;
                selectionRange.Group();


                // If reading the row count throws, its message is shown and nothing is copied.
                try
                {
                    _copyCountTotal = DtTbl.Rows.Count;
                }
                catch (Exception ex)
                {
                    RunOnUIThread(new Action(() =>
                    {
                        TB_Info.Text = ex.Message;
                    }));
                    return;
                }

                if (_copyCountTotal == 0)
                {
                    RunOnUIThread(new Action(() =>
                    {
                        TB_Info.Text = resourceManager.GetString("ExcelWarningNoDataLoad");
                    }));
                    return;
                }
                
                // VerticalAxisPosition starts at 1 as a marker for "no row placed yet" (see
                // GetVerticalStartingPoint). ProgressValue counts the labels placed, and
                // CurrentRowNumber counts the grid rows.
                CopySignCore sharedData = new CopySignCore
                {
                    VerticalAxisPosition = 1,
                    ProgressValue = 0, CurrentRowNumber = 0
                };

                Layer masterLayer = corelApp.ActiveDocument.ActiveLayer;
                // Each chunk becomes one horizontal row of labels. Label numbering in
                // CopySignHorizontally assumes every row before the current one held CopyCountX
                // labels.
                var subDataTables = DtTbl.ToDynamic().SplitList(Convert.ToInt32(CopyCountX));

                // Only the first row is checked, because every row has the same column keys. The
                // validator shows its own message when it fails.
                if (!ValidateDataTableRowWithShapes(DtTbl.ToDynamic().Take(1), selectionRange)) return;

                var progressTotal = Convert.ToInt32(_copyCountTotal);
                // The dialog is created only after validation passes, so the early returns never
                // show it. The null-conditional Close in finally handles both cases.
                progressDialog = new ProgressDialog();
                progressDialog.UpdateProgress(0, progressTotal, 0);
                progressDialog.Show();

                foreach (var ShapesData in subDataTables)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // The first row is placed at vertical offset 0, and each later row one label
                    // height plus CopyOffsetY further down.
                    var verticalPoint = GetVerticalStartingPoint(sharedData);
                    var rowNumber = ++sharedData.CurrentRowNumber;
                    CopySignHorizontally(masterLayer, ShapesData, verticalPoint, rowNumber, sharedData, selectionRange,  cancellationToken);
                    var progressValue = Convert.ToInt32(sharedData.ProgressValue);
                    var progressPercent = progressValue / _copyCountTotal * 100;
                    progressDialog.UpdateProgress(progressValue, progressTotal, progressPercent);
                    // Invoking an empty action at Background priority lets pending higher-priority
                    // dispatcher work, such as rendering and input, run before the next row. This
                    // keeps the dialog and the Cancel button responsive.
                    this.Dispatcher.Invoke(() => { },DispatcherPriority.Background);
                }

                // Only the filled duplicates remain. The template they were copied from is
                // ungrouped and removed.
                selectionRange.Ungroup();
                selectionRange.Delete();

                // Cut lines are drawn at exact multiples of the label size, so they only line up
                // when the copies touch with no gap.
                if (_copyOffsetX == 0 && _copyOffsetY == 0)
                {
                    CreateTileCut();
                }

                corelApp.ActiveWindow.ActiveView.ToFitAllObjects();
                RunOnUIThread(new Action(() => { Progress_Bar.Value = 100; }));
                RunOnUIThread(new Action(() => { TB_Info.Text = resourceManager.GetString("CopyDoneLabel"); }));
            }
            catch (OperationCanceledException exc)
            {
                throw exc;
            }
            catch (Exception e)
            {
                RunOnUIThread(new Action(() => { TB_Info.Text = e.Message; }));
            }
            finally
            {
                // Runs on every exit path, including cancellation and the early returns above.
                progressDialog?.Close();
                boostFinish(true);
            }
        }

        /// <summary>
        /// Checks that every data key except "xcopy" names a shape in the selection, either by
        /// shape name or as a text shape reading "|key|", using the same rule as FindShape. Missing
        /// keys are collected into one message, shown in a dialog and in TB_Info, and the method
        /// returns false. Note that it groups the range it is given.
        /// </summary>
        private bool ValidateDataTableRowWithShapes(IEnumerable<object> ShapesData, ShapeRange shapeRange)
        {
            var isValid = true;
            // When grouping leaves children, those are searched. Otherwise the range's own shapes
            // are used.
            var selectedShape = shapeRange.Shapes.All().Group();
            var shapesNotFound = new List<string>();

            foreach (var shapeData in ShapesData)
            {
                foreach (var kvp in (IEnumerable<KeyValuePair<string, dynamic>>) shapeData)
                {
                    // The "xcopy" column is not a field on the label, so it is skipped in any
                    // letter case.
                    if (kvp.Key.ToLower().Equals("xcopy")) continue;

                    var shapes = selectedShape.Shapes.Count != 0 ? selectedShape.Shapes : shapeRange.Shapes;

                    var shape = FindShape(shapes, kvp);

                    if (shape == null)
                    {
                        shapesNotFound.Add(kvp.Key);
                        isValid = false;
                    }
                }
            }

            if (shapesNotFound.Count > 0)
            {
                var msg = Properties.Language.TheLabel + shapesNotFound.First() + Properties.Language.WasNotFound;
                if (shapesNotFound.Count > 1)
                {
                    // With missing keys A, B and C, the first placeholder gets "A, B" (all but the
                    // last, comma-joined) and the second gets "C".
                    msg = string.Format(Properties.Language.LabelsWereNotFound,
                        string.Join(", ", shapesNotFound.ToArray(), 0, shapesNotFound.Count - 1),
                        shapesNotFound.Last());
                }

                // Joining resource strings can leave doubled spaces, so they are collapsed to one.
                msg = msg.Replace("  ", " ");

                // The dialog must be shown on the UI thread. The result is not used; isValid alone
                // decides whether CopySign continues.
                RunOnUIThread(new Action(() =>
                {
                    MessageBox.MsgShow(corelApp,msg, Properties.Language.ShapeNameErrorCaption,MessageBox.DialogButtons.Ok);
                    TB_Info.Text = msg;
                }));
            }

            return isValid;
        }

        /// <summary>
        /// Places one grid row. Each data record gets a duplicate of the template at x =
        /// horizontalPoint * (LabelCreatorSignLength + CopyOffsetX) and at verticalPoint. With a
        /// length of 50 and an offset of 5, copies land at x = 0, 55, 110. Each copy is named "Copy
        /// n", where n continues from (rowNumber - 1) * CopyCountX. For row 3 with CopyCountX 4,
        /// the first label is "Copy 9". Each field is then written into its matching shape.
        /// </summary>
        private void CopySignHorizontally(Layer masterLayer, List<object> ShapesData, double verticalPoint, int rowNumber , CopySignCore sharedData, ShapeRange shapeRange, CancellationToken cancellationToken)
        {
            try
            {
                double horizontalPoint = 0;
                var labelNumber =
                    Convert.ToInt32((rowNumber - 1) *
                                    CopyCountX);

                var barcodeGenerator = new CodeGenerator.CodeGenerator(corelApp);

                foreach (var labelData in ShapesData)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    var sName = string.Format("{0} {1}", Properties.Language.Copy, ++labelNumber);
                    var singleShapeRange =
                        shapeRange.Duplicate(
                            horizontalPoint * (LabelCreatorSignLength + CopyOffsetX),
                            verticalPoint);

                    var sgShape = singleShapeRange.Shapes.All().Group();
                    if (sgShape.Shapes.Count >0) sgShape.ObjectData["Name"].Value = sName;

                    var shapes = sgShape.Shapes.Count != 0 ? sgShape.Shapes : singleShapeRange.Shapes;

                    // Both maps are built once per copy, so field lookups don't rescan the shapes.
                    // They are case-insensitive, and on duplicate names or texts the first shape
                    // wins.
                    var shapesByName = new Dictionary<string, Shape>(StringComparer.OrdinalIgnoreCase);
                    var shapesByText = new Dictionary<string, Shape>(StringComparer.OrdinalIgnoreCase);

                    foreach (Shape each in shapes)
                    {
                        // name-based lookups; ordinal-insensitive
                        var n = each.Name;
                        if (!string.IsNullOrEmpty(n) && !shapesByName.ContainsKey(n))
                            shapesByName[n] = each;

                        // text shapes keyed by their text
                        if (each.Type == cdrShapeType.cdrTextShape)
                        {
                            var txt = each.Text.Story.Text;
                            if (!string.IsNullOrEmpty(txt) && !shapesByText.ContainsKey(txt))
                                shapesByText[txt] = each;
                        }
                    }

                    foreach (var kvp in (IEnumerable<KeyValuePair<string, dynamic>>) labelData)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                
                        
                        try


                        {
                            if (kvp.Key.ToLower().Equals("xcopy")) continue;
                            
                            // resolve in the *selection* via dictionaries
                            Shape placeholder = null;
                            // A shape name match takes precedence over a text placeholder of the
                            // form "|key|".
                            if (shapesByName.TryGetValue(kvp.Key, out var s)) placeholder = s;
                            else if (shapesByText.TryGetValue($"|{kvp.Key}|", out var ts)) placeholder = ts;

                            // A nonzero format from the key selects barcode generation. Zero
                            // treats the field as plain text.
                            var barcodeFormat = GetBarcodeFormatFromText(kvp.Key);

                            if (barcodeFormat != 0)
                            {
                                // The placeholder is deleted only when a barcode shape was
                                // actually created. Otherwise it stays in place.
                                if (placeholder != null && GenerateBarcodeShape(masterLayer,barcodeGenerator, kvp.Value.ToString(), placeholder, barcodeFormat))
                                {
                                    placeholder.Delete(); // remove placeholder
                                }
                            }
                            else
                            {
                                if (placeholder != null)
                                {
                                    placeholder.Name = $"|{kvp.Value}|";
                                    placeholder.Text.Story.Text = kvp.Value.ToString(); 
                                }
                            }

                            // A field with no matching shape is raised as an exception, so the
                            // shared catch below reports it like any other field error.
                            if (placeholder == null)
                            {
                                throw new ArgumentNullException(); // nothing to copy/update
                            }
                        }
                        catch (Exception e)
                        {
                            // If the run was cancelled meanwhile, it stops here instead of asking
                            // the user about this field.
                            cancellationToken.ThrowIfCancellationRequested();

                            var msg = $"{e.Message}{Environment.NewLine}{Properties.Language.ContinueDialog}";
                            RunOnUIThread(new Action(() =>
                            {
                                // Yes continues with the next field. No cancels the token, and the
                                // next ThrowIfCancellationRequested ends the run.
                                var returnValue = MessageBox.MsgShow(corelApp,msg, Properties.Language.BarcodeGeneratorError,MessageBox.DialogButtons.YesNo);
                                if (returnValue == MessageBox.DialogResult.No)
                                {
                                    CancelExcelDataCopy();
                                }           
                                TB_Info.Text = e.Message;
                            }));
                        }
                    }

                    // The counter is shared across rows, so CopySign can report the total number
                    // of labels placed.
                    sharedData.ProgressValue++;
                    horizontalPoint++;
                }
                
            }
            catch (COMException c)
            {
                RunOnUIThread(new Action(() =>
                {
                    TB_Info.Text = resourceManager.GetString("CopySignWarningNoObjectSelected");
                }));
            }
            catch (OperationCanceledException e)
            {
                RunOnUIThread(new Action(() =>
                {
                    TB_Info.Text = e.Message;
                }));
                
                // Rethrown so CopySign and Button_Click see the cancellation.
                throw;
            }
            catch (Exception e)
            {
                RunOnUIThread(new Action(() =>
                {
                    TB_Info.Text = e.Message;
                }));
            }
        }

        #region CodabarGeneration
        /// <summary>
        /// Sizes the barcode to the placeholder, with its width and height rounded to whole numbers
        /// by Convert.ToInt32 (12.5 becomes 12, 13.5 becomes 14). The barcode is placed at the
        /// placeholder's position and ordered just in front of it. Returns true only when
        /// CreateBarcode produced a shape.
        /// </summary>
        private static bool GenerateBarcodeShape(Layer masterLayer, CodeGenerator.CodeGenerator barcodeGenerator ,string content, Shape placeholder, BarcodeFormat barcodeFormat)
        {
            var wasSuccessFul = false;

        var encodingOptions = new ZXing.QrCode.QrCodeEncodingOptions
        {
            CharacterSet = "UTF-8",
            Width = Convert.ToInt32(placeholder.SizeWidth),
            Height = Convert.ToInt32(placeholder.SizeHeight)
        };
            
            
            var newShape = barcodeGenerator.CreateBarcode(barcodeFormat, encodingOptions, masterLayer, content,
                Convert.ToInt32(placeholder.SizeWidth),
                Convert.ToInt32(placeholder.SizeHeight),
                placeholder.PositionX,
                placeholder.PositionY, content);

            if (newShape != null)
            {
                wasSuccessFul = true;
                newShape.OrderFrontOf(placeholder);
            }

            return wasSuccessFul;
        }
        #endregion
        #region Find shapes
        /// <summary>
        /// Returns the first shape whose name equals the key, or the first text shape whose text is
        /// "|key|", both compared case-insensitively. Returns null when there is none. With
        /// changeShapeName, the match is renamed to "|value|".
        /// </summary>
        private static Shape FindShape(Shapes shapes, KeyValuePair<string, dynamic> kvp, bool changeShapeName = false)
        {
            Shape iShape = null;
            
            foreach (Shape each in shapes)
            {
                if (each.Name.Equals(kvp.Key, StringComparison.OrdinalIgnoreCase) || (each.Type  == cdrShapeType.cdrTextShape && each.Text.Story.Text.Equals("|" + kvp.Key + "|",StringComparison.OrdinalIgnoreCase)))
                {
                    iShape = each;
                    if (changeShapeName)
                    {
                        iShape.Name = string.Format("|{0}|", kvp.Value);
                    }
                    break;
                }
            }

            return iShape;
        }

        #endregion

        #region VerticalMethods
        /// <summary>
        /// A position of 1 means no row has been placed yet. That call resets it to 0 and returns
        /// 0. Each later call moves down by the label height plus CopyOffsetY. With a height of 30
        /// and an offset of 2, the rows start at 0, -32 and -64.
        /// </summary>
        private double GetVerticalStartingPoint(CopySignCore sharedData)
        {
            if (sharedData.VerticalAxisPosition == 1)
            {
                return sharedData.VerticalAxisPosition = 0;
            }
            else
            {
                sharedData.VerticalAxisPosition -= (LabelCreatorSignHeight + CopyOffsetY);
                return sharedData.VerticalAxisPosition;
            }
        }
        #endregion

        /// <summary>
        /// Removes earlier cut rectangles that match the outline query. It then draws _copyCountX +
        /// 1 vertical and _copyCountY + 1 horizontal lines on the label grid, starting at the
        /// origin offsets. With _copyCountX 3, _xSize 50 and _originOffsetX 10, the vertical lines
        /// fall at x = 10, 60, 110 and 160. The lines are grouped and named.
        /// </summary>
        private void CreateTileCut()
        {
            corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;

            corelApp.ActiveSelection.Shapes.FindShapes(Type: cdrShapeType.cdrNoShape, Recursive: true,
                Query: "@outline.color = RGB(255, 0, 0) and @outline.width = {0.0762 mm} and @type = 'rectangle' ").Delete();

            var cutLines = corelApp.CreateShapeRange();

            // Even lines run top to bottom and odd lines bottom to top, so each line starts at the
            // end where the previous one finished.
            for (var i=0;i  <= _copyCountX ; i++)
            {
                if (i % 2 == 0)
                {
                    cutLines.Add(corelApp.ActiveLayer.CreateLineSegment(_originOffsetX + (i * _xSize), _originOffsetY,
                        _originOffsetX + (_xSize * i), _originOffsetY - (_copyCountY * _ySize)));
                }
                else
                {
                    cutLines.Add(corelApp.ActiveLayer.CreateLineSegment(_originOffsetX + (i * _xSize),
                        _originOffsetY - (_copyCountY * _ySize),
                        _originOffsetX + (_xSize * i), _originOffsetY));
                }
            }

            // The horizontal lines alternate the same way, left to right and then right to left.
            for (var j = 0; j <= _copyCountY; j++)
            {
                if (j % 2 == 0)
                {
                    cutLines.Add(corelApp.ActiveLayer.CreateLineSegment(_originOffsetX, _originOffsetY - (j * _ySize),
                        _originOffsetX + (_copyCountX * _xSize), _originOffsetY - (_ySize * j)));
                }
                else
                {
                    cutLines.Add(corelApp.ActiveLayer.CreateLineSegment(_originOffsetX + (_copyCountX * _xSize),
                        _originOffsetY - (j * _ySize),
                        _originOffsetX, _originOffsetY - (_ySize * j)));
                }
            }

            cutLines.Group();
            corelApp.ActiveLayer.Shapes[1].ObjectData["Name"].Value = "Cut Lines";
        }

        /// <summary>
        /// Makes a plain CopyCountX by CopyCountY grid of the grouped selection, with no data
        /// filling. The original, renamed to the Origin label, stays in cell (0,0). Each duplicate
        /// moves right by x * (width + CopyOffsetX) and down by y * (height + CopyOffsetY); with a
        /// width of 40 and an offset of 5, column 2 lands at 90. The whole layer is then shifted by
        /// the origin offsets, and cut lines are added when there are no gaps.
        /// </summary>
        private async Task CopySimpleSign()
        {
            try
            {
                // If either count is zero, the product is zero and nothing is copied.
                _copyCountTotal = (CopyCountX * CopyCountY);

                if (_copyCountTotal == 0)
                {
                    return;
                }

                boostStart(resourceManager.GetString("SmartCopyLabel"));
                // The Progress<int> is created on the UI thread, so Report calls from inside
                // Task.Run are posted back to it to update Progress_Bar.
                IProgress<int> progress = new Progress<int>((int value) => Progress_Bar.Value = value);
                corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;

                corelApp.ActiveSelection.Shapes.All().CreateSelection();
                var selectedShape = corelApp.ActiveSelection.Shapes.All().Group();

                var copyWidth = selectedShape.SizeWidth;
                var copyHeight = selectedShape.SizeHeight;
                _xSize = copyWidth;
                _ySize = copyHeight;

                selectedShape.Name = Properties.Language.Origin;

                TB_Info.Text = resourceManager.GetString("PleaseWaitLabel");

                await Task.Run(async () =>
                {
                    int count = 1;
                    if (_copyCountTotal == 0)
                    {
                        return;
                    }

                    for (var x = 0; x < CopyCountX; x++)
                    {
                        for (var y = 0; y < CopyCountY; y++)
                        {
                            // Cell (0,0) is skipped because the original already occupies it.
                            if (x + y != 0)
                            {
                                var duplicateShape = selectedShape.Duplicate(0, 0);

                                duplicateShape.Move(x * (copyWidth + CopyOffsetX), 0 - (y * (copyHeight + CopyOffsetY)));
                                await Task.Delay(3);
                                progress.Report(Convert.ToInt32((++count) / _copyCountTotal * 99));
                            }
                        }
                    }

                    corelApp.ActiveLayer.Shapes.All().CreateSelection();
                    // The Y offset is negated so that a positive value moves the grid down, the
                    // same way the rows grow.
                    if (!(OriginOffsetX == 0 && OriginOffsetY == 0))
                    {
                        corelApp.ActiveSelection.Shapes.All().Move(OriginOffsetX, 0 - OriginOffsetY);
                    }

                    if (_copyOffsetX == 0 && _copyOffsetY == 0)
                    {
                        CreateTileCut();
                    }

                    corelApp.ActiveWindow.ActiveView.ToFitSelection();
                });

                // After the await, execution is back on the UI thread, so controls are set
                // directly. The message ends with the copy count, for example "... 12 copies".
                Progress_Bar.Value = 100;
                string message = resourceManager.GetString("CopyDoneLabel");
                message = message + " " + (_copyCountTotal).ToString() + " " + Properties.Language.Copies;
                TB_Info.Text = message;
            }
            finally
            {
                boostFinish(true);
            }
        }

        #region Button-Events

        /// <summary>
        /// The same button both starts and cancels. When it shows the Cancel label, a click cancels
        /// the running copy. When it shows the Start label, it switches to Cancel, creates a fresh
        /// token source and awaits CopySign. On cancellation, the progress bar is reset and the
        /// document's Undo is called.
        /// </summary>
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            if (CopyExcelData.Content.Equals(Properties.Language.CancelButtonLabel))
            {
                CancelExcelDataCopy();
                return;
            }

            try
            {
                if (CopyExcelData.Content.Equals(Properties.Language.StartSmartCopyButton))
                {
                    CopyExcelData.Content = Properties.Language.CancelButtonLabel;
                    _tokenSource = new CancellationTokenSource();
                    var token = _tokenSource.Token;

                    await CopySign(token);

                    // On cancellation, the label was already reset by CancelExcelDataCopy.
                    if (!token.IsCancellationRequested)
                    {
                        CopyExcelData.Content = Properties.Language.StartSmartCopyButton;
                    }
                }
            }
            catch (OperationCanceledException exc)
            {
                Progress_Bar.Value = 0;
                corelApp.ActiveDocument.Undo(0);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                // The source is disposed after every run. The next start creates a new one, which
                // is why CancelExcelDataCopy tolerates a disposed source.
                _tokenSource?.Dispose();
            }
        }

        /// <summary>
        /// Can be called from the button or from the field error dialog, including after the run
        /// has finished. A disposed source is therefore ignored. The button label is reset at once
        /// either way.
        /// </summary>
        private void CancelExcelDataCopy()
        {
            try
            {
                _tokenSource?.Cancel();
            }
            catch (ObjectDisposedException)
            {
            }

            CopyExcelData.Content = Properties.Language.StartSmartCopyButton;
        }

        /// <summary>
        /// Remembers the active layer and clears the shapes on any existing "FullView Layer". It
        /// then starts the external capture program and waits for it to exit, checking once per
        /// second. The captured image is imported by process_Exited, and finally the remembered
        /// layer is made active again.
        /// </summary>
        private void Get_Image_Click(object sender, RoutedEventArgs e)
        {

            corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;
            userUsedLayerName = corelApp.ActiveLayer.Name;

            foreach (Layer layer in corelApp.ActivePage.Layers)
            {
              if(layer.Name == "FullView Layer")
              {
                corelApp.ActivePage.Layers["FullView Layer"].SelectableShapes.All().Delete();
              }
            }

            Process process = new Process();

            // If the capture tool's folder is missing, only a message is shown and nothing is
            // started.
            if (!Directory.Exists(@"C:\WELMELIO\FullViewCCD"))
            {
                corelApp.FrameWork.ShowMessageBox("Please install the FullViewCCD Software from WELMELIO");
            }
            else
            {
                process.StartInfo.FileName = @"C:\WELMELIO\FullViewCCD\GCapture.exe";
                process.StartInfo.Arguments = "parameter1 parameter2";
                process.EnableRaisingEvents = true;
                process.Exited += process_Exited;
                process.Start();

                while (!process.HasExited)
                {
                    System.Threading.Thread.Sleep(1000);
                }
                corelApp.ActivePage.Layers[userUsedLayerName].Activate();
            }
            process.Dispose();

           

        }


        /// <summary>
        /// Runs when the capture program exits. It recreates "FullView Layer", creating it directly
        /// if the delete fails. It imports the captured frame, sizes it, and positions it from the
        /// SmartEYES offset boxes. It locks "FullView Layer" against editing and printing, then
        /// reactivates the user's layer above the background. Errors in that last step are ignored.
        /// </summary>
        void process_Exited(object sender, EventArgs e)
        {
            try
            {
                corelApp.ActivePage.Layers["FullView Layer"].Delete();
                corelApp.ActivePage.CreateLayer("FullView Layer");
            }
            catch (Exception)
            {
                corelApp.ActivePage.CreateLayer("FullView Layer");
            }


            corelApp.ActiveLayer.Import(@"C:\WELMELIO\FullViewCCD\CaptureDLL\frame.jpeg", cdrFilter.cdrAutoSense, null);
            Shape sh = corelApp.ActiveShape;
            sh.SizeWidth = 916;
            sh.SizeHeight = 610;


            Dispatcher.Invoke(new Action(() =>
            {
                // The offsets are parsed with the current culture. Text that does not parse throws
                // here, before the settings are saved.
                double xOffset = double.Parse(TxBox_X_Offset_SmartEYES.Text);
                double yOffset = double.Parse(TxBox_Y_Offset_SmartEYES.Text);

                // The raw entries are saved, before the adjustment below is applied.
                LaserTool.Properties.Settings.Default.SmartEyeOffsetX = Convert.ToString(xOffset);
                LaserTool.Properties.Settings.Default.SmartEyeOffsetY = Convert.ToString(yOffset);
                LaserTool.Properties.Settings.Default.Save();
                // ExtendTable takes precedence. CCD_Option is checked only when ExtendTable is
                // not.
                if (ExtendTable.IsChecked == true)
                {
                    xOffset = xOffset + 50;
                }
                else if (CCD_Option.IsChecked == true)
                {
                    sh.SizeWidth = 840;
                }

                sh.SetPosition(xOffset, yOffset);
            }));

            // Named, because the click handler may have made the user's layer active by now.
            corelApp.ActivePage.Layers["FullView Layer"].Editable = false;
            corelApp.ActivePage.Layers["FullView Layer"].Printable = false;

            try
            {
                if (corelApp != null)
                {
                    if (corelApp.ActivePage != null)
                    {
                        if (corelApp.ActivePage.Layers[userUsedLayerName] != null)
                        {
                            corelApp.ActivePage.Layers[userUsedLayerName].Activate();
                            corelApp.ActivePage.Layers[userUsedLayerName].MoveAbove(corelApp.ActivePage.Layers["FullView Layer"]);
                            corelApp.Refresh();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Starts the folder-selection helper without waiting for it.
        /// </summary>
        private void Select_SmartEYES_Folder_Click(object sender, RoutedEventArgs e)
        {
            if (!Directory.Exists(@"C:\WELMELIO\FullViewCCD"))
            {
                corelApp.FrameWork.ShowMessageBox("Please install the FullViewCCD Software from WELMELIO");
            }
            else
            {   
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = @"C:\WELMELIO\FullViewCCD\GPath.exe";
                startInfo.Arguments = "parameter1 parameter2";
                Process.Start(startInfo);
            }


        }

        /// <summary>
        /// Starts the live-view helper without waiting for it.
        /// </summary>
        private void SmartEYES_Live_Click(object sender, RoutedEventArgs e)
        {
            if (!Directory.Exists(@"C:\WELMELIO\FullViewCCD"))
            {
                corelApp.FrameWork.ShowMessageBox("Please install the FullViewCCD Software from WELMELIO");
            }
            else
            {   
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = @"C:\WELMELIO\FullViewCCD\GSmartEYES400.exe";
                startInfo.Arguments = "parameter1 parameter2";
                Process.Start(startInfo);
            }
        }
        #endregion

        #region ALL-TEXTBOX-MANIPULATIONS



        /// <summary>
        /// Enter moves focus down and Tab moves it to the next control. Marking the key handled
        /// stops the default handling.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                TraversalRequest tRequest =
                    new TraversalRequest(e.Key == Key.Tab ? FocusNavigationDirection.Next : FocusNavigationDirection.Down);
                ((UIElement) sender).MoveFocus(tRequest);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Selecting all on focus lets typing replace the whole value.
        /// </summary>
        private void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// The first click only focuses the box and is swallowed, so the click does not place the
        /// caret and undo the select-all.
        /// </summary>
        private void TextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                if (!textBox.IsKeyboardFocusWithin)
                {
                    textBox.Focus();
                    e.Handled = true;
                }
            }
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var textBox = (TextBox) sender;
            // Builds the text as it would look after this keystroke, replacing any selection. For
            // "12.5" with "2" selected, typing "7" gives "1" + "7" + ".5" = "17.5".
            var future = textBox.Text.Substring(0, textBox.SelectionStart) 
                              + e.Text 
                              + textBox.Text.Substring(textBox.SelectionStart + textBox.SelectionLength);

            // Input is allowed if the result, less one leading "-", matches decimalRegex, so a
            // minus sign can be typed before the digits.
            if (!decimalRegex.IsMatch(future.StartsWith("-") ? future.Substring(1) : future))
            {
                e.Handled = true; // reject
            }
        }

        /// <summary>
        /// Lists the printers installed on this computer in Printers_ComboBox.
        /// </summary>
        private void PrinterList()
        {
            Printers_ComboBox.Items.Clear();
            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                Printers_ComboBox.Items.Add(printer);
            }
        }

        private void Printers_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected item's text is passed as the printer name to the active document's
            // print settings.
            var selectedPrtinter = Printers_ComboBox.SelectedItem.ToString();
            RunOnUIThread(new Action(() => corelApp.ActiveDocument.PrintSettings.SelectPrinter(selectedPrtinter)));
        }

        #endregion

        /// <summary>
        /// Builds the start of a PCL job from the ESC field. The file name is length-prefixed:
        /// "job.prn" becomes ESC "!m7N" followed by "job.prn".
        /// </summary>
        private string WritePclHeader(string fileName)
        {
            string HeaderPCL = ESC + "%-12345X"; /* Universal Exit Language = UEL - just a method of escape to use PJL - Printjob Language See HP Pjl Readme */
            HeaderPCL += ESC + "E";                 /* Resets Printer to default omit if you want to change printer settings for all subsequent jobs */
            HeaderPCL += ESC + "!r0A";              /* Resets Signature Color to default otherwise all Jobs after this will have the same Color FF000000 to CCFF00FF (Sample) etc. */
            HeaderPCL += ESC + "!m" + fileName.Length.ToString() + "N" + fileName; /* Tells Printer Which file we are going to print */
            return HeaderPCL;
        }

        /*Print Job Termination*/
        private string WritePclFooter()
        {
            // Mirrors the header in reverse order: reset first, then the Universal Exit Language
            // sequence, so header, body and footer enclose one job.
            string FooterPCL = ESC + "E";   /* Resets Printer to default omit if you want to change printer settings for all subsequent jobs */
            FooterPCL += ESC + "%-12345X"; /* Universal Exit Language = UEL - just a method of escape to use PJL */
            return FooterPCL;
        }
    }
}
