/*
 * Backs a docker panel inside the CorelDRAW VGCore host. The constructor takes the host
 * application object and restores saved settings into the controls. Stored lengths are kept in
 * millimetres and converted to document units on load. It also wires keyboard and mouse handlers
 * so every text box selects its contents and moves focus on Tab or Enter. PlaceRhinestones turns the
 * selection into temporary curves named br1, splits them at midpoints and sharp corners, and lays
 * evenly spaced ellipses or rectangles along each piece, optionally resolving overlaps. The
 * LaserImage helpers locate an external executable, show the matching buttons and swap a bitmap
 * returned on the clipboard in for the one sent out, using the geometry saved in a
 * LaserImageEditSession; GetAppSetting reads link addresses from configuration with a built-in
 * fallback, and OpenExternalUrl hands them to the shell.
 */
using Corel.Interop.VGCore;
using LaserTool.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using QLM;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Globalization;

namespace LaserTool
{
    /// <summary>
    /// Interaction logic for DockerUI.xaml
    /// </summary>
    public partial class DockerUI : UserControl, INotifyPropertyChanged
    {
        private DataTable DtTbl = new DataTable();
        /// <summary>
        /// Accepts only digits with at most one dot, and also matches the empty string, "12." and
        /// ".5"; a sign, an exponent or a comma makes it fail.
        /// </summary>
        private readonly Regex decimalRegex = new Regex("^[0-9]*(\\.[0-9]*)?$");
        private string ESC = "\u001B";
        private double _stampCutOutlineDistance = 1.5;
        /// <summary>
        /// Image-laser defaults; the constructor falls back to the same 100, 128, 45 and 25 when
        /// the stored intensity, threshold, angle or halftone size strings do not parse.
        /// </summary>
        private int imgIntensity = 100;
        private int imgThreshold = 128;
        private int imgAngle = 45;
        private int imgHalftoneSize = 25;
        private int imgAntialiasingType = 1;
        private int imgMode = 4;
        private int imgHalftoneType = 0;
        private bool ImageConvertOK_Btn_Enabled = false;
        private int _imagResolution = 500;
        private LicenseValidator lv = new LicenseValidator();
        private string activationKey = string.Empty;
        private string computerKey = string.Empty;
        private string qlmVersion = "5.0.00";
        private string qlmUserData = string.Empty;
        protected string webServiceUrl = "https://licensing.example/qlmlicenseserver/qlmservice.asmx";
        protected string communicationEncryptionKey = "<communication-encryption-key>";
        /// <summary>
        /// Resolves strings from the LaserTool.Properties.Language resources embedded in this
        /// assembly.
        /// </summary>
        private ResourceManager resourceManager = new ResourceManager("LaserTool.Properties.Language", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Default rhinestone fill as a six-digit hex string, the form PlaceRhinestones writes into
        /// UniformColor.HexValue.
        /// </summary>
        private string _rhinestoneFillColor = "008DD2";
        private double _rhinestoneCircleWidth = 2;
        private double _rhinestoneCircleHeight = 2;
        private double _rhinestoneCircleDistance = 1;
        private double _copyOffsetX = 0;
        private double _copyOffsetY = 0;
        private double _originOffsetX = 0;
        private double _originOffsetY = 0;
        private double _copyCountTotal = 0;
        private double _workpieceSizeX = 0;
        private double _workpieceSizeY = 0;
        private double _copyCountX = 0;
        private double _copyCountY = 0;
        private string selectedLaser = "Laser";
        public int MarkMode = MarkType.Circle;
        public int HolesCount = xHoles.FourHoles;
        private string level = "";
        /// <summary>
        /// Holds "mm" or "inch" once CheckUnits has seen an open document, and stays empty
        /// otherwise.
        /// </summary>
        private string units = "";
        public int corelVersion = 0;
        private IntPtr _keyboardHookHandle = IntPtr.Zero;
        private int previewTimes = 1;
        private Corel.Interop.VGCore.Application corelApp;
        private Styles.StylesController stylesController;
        private CurveCleaner _curveCleaner;
        private bool _isInitializing;
        private System.Windows.Interop.HwndSource _hwndSource;
        private LowLevelKeyboardProc _keyboardHookProc;
        private CancellationTokenSource _tokenSource;
        /// <summary>Size of the copy template, taken from the selection when copying starts.</summary>
        private double _xSize;
        private double _ySize;
        private string userUsedLayerName;
        /// <summary>The picture of the open black-and-white session, its working duplicate and the preview.</summary>
        private Shape origImg;
        private Shape dplS;
        private Shape previewImg;
        /// <summary>The rhinestone bead PlaceRhinestones placed last.</summary>
        private Shape bead;
        private string _laserImageExecutablePath;
        private string _laserImageTempDirectory;
        /// <summary>Work-area height shared by the models whose table reads "40 x 24".</summary>
        private const int WorkAreaHeightInch = 24;

        public int ImagResolution
        {
            get { return _imagResolution; }
            set { _imagResolution = value; }
        }

        /// <summary>The sign size boxes in document units; text that does not parse counts as 0.</summary>
        private double LabelCreatorSignLength => ParseOrZero(LblSignLength.Text);
        private double LabelCreatorSignHeight => ParseOrZero(LblSignHeight.Text);

        /// <summary>
        /// Takes the host application as a plain object and casts it to the VGCore Application; if
        /// the cast or the styles controller throws, only a message box is shown and construction
        /// continues.
        /// </summary>
        public DockerUI(object app)
        {
            // Binding to itself lets the XAML read the panel's own properties, and setting
            // Language from the current culture makes WPF bindings format and parse numbers with
            // the user's decimal separator instead of the en-US default.
            this.DataContext = this;
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            // Registered on the panel itself, these routed handlers run for every text box inside
            // it, so no per-box wiring is needed.
            this.AddHandler(UIElement.GotKeyboardFocusEvent, new RoutedEventHandler(OnTextBoxGotKeyboardFocus));
            this.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(OnTextBoxPreviewMouseDown));
            this.AddHandler(Keyboard.PreviewKeyDownEvent, new KeyEventHandler(OnPreviewKeyDownForTab));
            try
            {
                corelApp = app as Corel.Interop.VGCore.Application;
                stylesController = new Styles.StylesController(this.Resources, corelApp);
            }
            catch
            {
                MessageBox.Show(Properties.Language.VGCoreError_Exception);
            }

            // _isInitializing is true only while saved values are copied in below. Lengths in
            // Settings are millimetre strings, and each is converted to the document's unit before
            // display, so with an inch document a stored 25.4 shows as 1.
            _isInitializing = true;
            ExtendTable.IsChecked = Settings.Default.LaserTypeExtendSize;
            laserTypComboBox.SelectedIndex = Settings.Default.LaserType;
            LblSignLength.Text = ConvertSettingToDocUnit(Settings.Default.LabelXSize);
            LblSignHeight.Text = ConvertSettingToDocUnit(Settings.Default.LabelYSize);
            LblHohleSize.Text = ConvertSettingToDocUnit(Settings.Default.LabelHoleSize);
            LblRadius.Text = ConvertSettingToDocUnit(Settings.Default.LabelCornerRadius);
            if (TryParseFlexibleDouble(ConvertSettingToDocUnit(Settings.Default.TbxOriginOffsetX), out double originX)) OriginOffsetX = originX;
            if (TryParseFlexibleDouble(ConvertSettingToDocUnit(Settings.Default.TbxOriginOffsetY), out double originY)) OriginOffsetY = originY;
            if (TryParseFlexibleDouble(ConvertSettingToDocUnit(Settings.Default.TbxCopyOffsetX), out double copyX)) CopyOffsetX = copyX;
            if (TryParseFlexibleDouble(ConvertSettingToDocUnit(Settings.Default.TbxCopyOffsetY), out double copyY)) CopyOffsetY = copyY;
            // Copy counts are plain numbers, not lengths, so they are parsed without unit
            // conversion and default to 2 when the stored text is blank or unreadable.
            CopyCountX = TryParseFlexibleDouble(Settings.Default.TbxCopyCountX, out double countX) ? countX : 2;
            CopyCountY = TryParseFlexibleDouble(Settings.Default.TbxCopyCountY, out double countY) ? countY : 2;
            _isInitializing = false;

            // Each image value goes to both its text box and its slider so the two start in step;
            // unparseable settings fall back to the field defaults.
            long intensity = long.TryParse(Settings.Default.TextBox_Intensity, out long parsedIntensity) ? parsedIntensity : 100;
            TextBox_Intensity.Text = intensity.ToString();
            ImageSliderIntesity.Value = intensity;
            long threshold = long.TryParse(Settings.Default.TextBox_Threshold, out long parsedThreshold) ? parsedThreshold : 128;
            TextBox_Threshold.Text = threshold.ToString();
            ImageSliderThreshold.Value = threshold;
            long angle = long.TryParse(Settings.Default.TextBox_Angle, out long parsedAngle) ? parsedAngle : 45;
            TextBox_Angle.Text = angle.ToString();
            ImageSliderAngle.Value = angle;
            long halftoneSize = long.TryParse(Settings.Default.TextBox_Halftone_Size, out long parsedHalftoneSize) ? parsedHalftoneSize : 25;
            TextBox_Halftone_Size.Text = halftoneSize.ToString();
            ImageSliderHalftoneSize.Value = halftoneSize;
            imageLaserModeComboBox.SelectedIndex = Settings.Default.imageLaserModeComboBox;
            imageLaserHalftoneModeComboBox.SelectedIndex = Settings.Default.imageLaserHalftoneModeComboBox;
            imageLaserDPIComboBox.SelectedIndex = Settings.Default.imageLaserDPIComboBox;
            TxBox_X_Offset_SmartEYES.Text = Settings.Default.SmartEyeOffsetX;
            TxBox_Y_Offset_SmartEYES.Text = Settings.Default.SmartEyeOffsetY;
            TBCredits.Text = string.Format(Properties.Language.SoftwareCredits, Environment.NewLine, Environment.NewLine, Environment.NewLine);
            corelVersion = corelApp.Application.VersionMajor;
            _curveCleaner = new CurveCleaner(corelApp);
            _curveCleaner.UpdateInfo += CurveCleaner_UpdateInfo;
            _curveCleaner.UpdateProgressBar += CurveCleaner_UpdateProgressBar;
            // CheckUnits runs after the conversions above, which ask the active document directly
            // and do not depend on the units field.
            CheckUnits();
            // System.Timers.Timer raises Elapsed every 600000 ms (ten minutes) on a thread-pool
            // thread rather than the UI thread, and keeps repeating because AutoReset defaults to
            // true.
            System.Timers.Timer trialTimer = new System.Timers.Timer(600000);
            trialTimer.Elapsed += TimerTrial_Elapsed;
            trialTimer.Start();
        }

        /// <summary>
        /// Selecting everything on focus lets a new value be typed over the old one without
        /// clearing it first.
        /// </summary>
        private static void OnTextBoxGotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is TextBox textBox)
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// A click usually lands on an inner element of the text box, so the loop climbs from the
        /// original source until it reaches a TextBox. Visual and Visual3D nodes step to their
        /// visual parent, content elements such as text runs to their logical parent, and any other
        /// node stops the search.
        /// </summary>
        private static void OnTextBoxPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject current = e.OriginalSource as DependencyObject;
            while (current != null && !(current is TextBox))
            {
                if (current is System.Windows.Media.Visual || current is System.Windows.Media.Media3D.Visual3D)
                {
                    current = System.Windows.Media.VisualTreeHelper.GetParent(current);
                }
                else if (current is FrameworkContentElement contentElement)
                {
                    current = contentElement.Parent;
                }
                else
                {
                    break;
                }
            }

            // Only an unfocused box is handled: focusing it triggers the select-all above, and
            // marking the click handled stops the box from placing the caret and undoing that
            // selection. A box that already has focus gets the click normally, so the caret can be
            // positioned.
            if (current is TextBox textBox && !textBox.IsKeyboardFocusWithin)
            {
                textBox.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Makes Tab and Enter in any text box move to the next focusable element, or the previous
        /// one while Shift is held, which also covers Shift+Enter. Handling the key keeps Enter
        /// from reaching the box.
        /// </summary>
        private static void OnPreviewKeyDownForTab(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Tab || e.Key == Key.Return) && e.OriginalSource is TextBox textBox)
            {
                FocusNavigationDirection direction = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift
                    ? FocusNavigationDirection.Previous
                    : FocusNavigationDirection.Next;
                textBox.MoveFocus(new TraversalRequest(direction));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gives the four sign-size boxes a fixed ring, Length, Height, Radius, HoleSize and back
        /// to Length, whatever the layout order. Only Shift+Tab goes backwards here, and Enter
        /// always moves forward; any other sender leaves next null and the key unhandled.
        /// </summary>
        private void SignGeneratorTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!(e.Key == Key.Tab || e.Key == Key.Return) || !(sender is TextBox textBox))
            {
                return;
            }

            bool backwards = e.Key == Key.Tab && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
            TextBox next = null;
            if (textBox == LblSignLength) next = backwards ? LblHohleSize : LblSignHeight;
            else if (textBox == LblSignHeight) next = backwards ? LblSignLength : LblRadius;
            else if (textBox == LblRadius) next = backwards ? LblSignHeight : LblHohleSize;
            else if (textBox == LblHohleSize) next = backwards ? LblRadius : LblSignLength;

            if (next != null)
            {
                next.Focus();
                next.SelectAll();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Leaves the previous value while the host window caption contains "Welcome Screen" or no
        /// document is open.
        /// </summary>
        private void CheckUnits()
        {
            if (corelApp != null && corelApp.AppWindow != null && !corelApp.AppWindow.Caption.Contains("Welcome Screen"))
            {
                if (corelApp.ActiveDocument != null)
                {
                    // Only cdrMillimeter maps to "mm"; every other document unit, including points
                    // or centimetres, is recorded as "inch".
                    units = corelApp.ActiveDocument.Unit.ToString();
                    if (units == "cdrMillimeter")
                    {
                        units = "mm";
                    }
                    else
                    {
                        units = "inch";
                    }
                }
            }
        }

        /// <summary>
        /// ToUnits reads mmValue as millimetres and returns it in the active document's unit, so
        /// 25.4 becomes 1 in an inch document. Without a document, or if the call throws, the value
        /// comes back unchanged, and millimetres are then treated as document units.
        /// </summary>
        private double MmToDocUnit(double mmValue)
        {
            try
            {
                if (corelApp?.ActiveDocument != null)
                {
                    return corelApp.ActiveDocument.ToUnits(mmValue, cdrUnit.cdrMillimeter);
                }
            }
            catch
            {
            }
            return mmValue;
        }

        /// <summary>
        /// Reverses MmToDocUnit by dividing by the number of document units in one millimetre. In
        /// an inch document oneMm is about 0.03937, so 1 becomes 25.4. A non-positive factor, no
        /// document or an exception returns the input unchanged.
        /// </summary>
        private double DocUnitToMm(double docValue)
        {
            try
            {
                if (corelApp?.ActiveDocument != null)
                {
                    double oneMm = corelApp.ActiveDocument.ToUnits(1, cdrUnit.cdrMillimeter);
                    if (oneMm > 0)
                    {
                        return docValue / oneMm;
                    }
                }
            }
            catch
            {
            }
            return docValue;
        }

        /// <summary>
        /// Text that does not parse as a number is passed through as is; parsed values are written
        /// back in the current culture to match the panel's WPF language.
        /// </summary>
        private string ConvertSettingToDocUnit(string mmSettingValue)
        {
            if (TryParseFlexibleDouble(mmSettingValue, out double mmValue))
            {
                return MmToDocUnit(mmValue).ToString(CultureInfo.CurrentCulture);
            }
            return mmSettingValue;
        }

        /// <summary>
        /// Tries the current culture, then the invariant culture, then a copy with every comma and
        /// dot replaced by the current decimal separator. NumberStyles.Float allows no thousands
        /// separator, so in en-US "1,5" fails the first two tries and becomes "1.5" = 1.5, while in
        /// de-DE "1.5" is read by the invariant try. Mixed text such as "1.234,5" ends up with two
        /// separators and fails; null or blank input returns false with result 0.
        /// </summary>
        private static bool TryParseFlexibleDouble(string value, out double result)
        {
            result = 0;
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            value = value.Trim();
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                return true;
            }
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return true;
            }

            string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string normalized = value.Replace(",", decimalSeparator).Replace(".", decimalSeparator);
            return double.TryParse(normalized, NumberStyles.Float, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// Settings are written with the invariant culture, so a value saved under one locale still
        /// parses after the user's regional format changes.
        /// </summary>
        private static string ToSettingString(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Lays beads along the selected shapes, with width, height and distance read in the
        /// horizontal ruler unit. modeOverlap picks the overlap rule (1 or less checks nothing),
        /// sharpCorners restarts beads at sharp corners, useDefaultOutline and outlineInFillColor
        /// pick outline styling and fillC is the hex fill. angleMode above 0 turns beads along the
        /// path, 2 also swapping width and height, and shapeType 1 or 2 makes ellipses while 3 or 4
        /// makes rectangles.
        /// </summary>
        private void PlaceRhinestones(ShapeRange srT, long modeOverlap, bool sharpCorners, bool useDefaultOutline, bool outlineInFillColor, string fillC, double width, double height, double distance, long angleMode, long shapeType)
        {
            if (angleMode == 2)
            {
                var hh = width;
                width = height;
                height = hh;
            }

            // Switches the document's unit to the horizontal ruler unit and leaves it there, so
            // every size passed to the VGCore calls below is measured in the unit the user sees on
            // the ruler.
            corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;

            ShapeRange workingShapes = corelApp.ActiveSelectionRange;

            // The copies made by Duplicate are not kept in a variable. The shapes workingShapes still
            // refers to are the ones converted, renamed br1 and deleted at the end, so the copies
            // are what stays on the page.
            workingShapes.Duplicate();
            if (workingShapes != null)
            {
                workingShapes.UngroupAll();
            }
            else
            {
                TB_Info.Text = Properties.Language.SelectAShape;
                return;
            }

            // Clears any br1 curves still on the page before new ones are named, since every later
            // step finds its working curves by that name.
            corelApp.ActivePage.Shapes.FindShapes(Name: "br1").Delete();
            foreach (Shape itm in workingShapes.Shapes)
            {
                itm.ConvertToCurves();
                itm.Name = "br1";
                // Walks segments from last to first so the node added in the middle of each does
                // not shift the indexes still to be visited. The two AutoReduceNodes passes then
                // thin the nodes before the shape is split into one object per subpath.
                for (var i = itm.Curve.Segments.Count; i >= 1; i += -1)
                {
                    itm.Curve.Segments[i].AddNodeAt(0.5, cdrSegmentOffsetType.cdrParamSegmentOffset);
                }
                itm.Curve.AutoReduceNodes(-1, false);
                itm.Curve.AutoReduceNodes(-1, false);
                itm.BreakApartEx();
            }

            NodeRange cornerNodes = corelApp.CreateNodeRange();
            // Marks nodes where the path turns. The angle between the incoming segment's end
            // control point and the outgoing one's start control point is 180 on a smooth node, so
            // anything outside 170 to 190 counts as a corner. A node qualifies only if one of its
            // segments is longer than three bead pitches, 3 × (width + distance), which is 9 for
            // width 2 and distance 1.
            if (sharpCorners == true)
            {
                foreach (Shape itm in corelApp.ActivePage.Shapes.FindShapes(Name: "br1"))
                {
                    foreach (Node node in itm.Curve.Nodes)
                    {
                        Segment prevSegment = node.PrevSegment;
                        Segment nextSegment = node.NextSegment;
                        if (prevSegment != null && nextSegment != null)
                        {
                            double angle = prevSegment.EndingControlPointAngle - nextSegment.StartingControlPointAngle;
                            // Brings negative differences into 0 to 360, e.g. 90 − 270 = −180
                            // becomes 180.
                            if (angle < 0)
                            {
                                angle = 360 + angle;
                            }
                            if (width * 3 + distance * 3 < node.PrevSegment.Length || width * 3 + distance * 3 < node.NextSegment.Length)
                            {
                                if (angle < 170 || 190 < angle)
                                {
                                    cornerNodes.Add(node);
                                }
                            }
                        }
                    }
                    // Breaking at the collected nodes splits the curve there so bead runs restart
                    // at corners, and emptying the range makes the next shape start with no nodes.
                    cornerNodes.BreakApart();
                    cornerNodes.RemoveAll();
                }
            }

            // Separates the pieces created by the corner breaks into their own shapes, since the
            // placement loop reads only SubPaths[1] of each.
            foreach (Shape itm in corelApp.ActivePage.Shapes.FindShapes(Name: "br1"))
            {
                itm.BreakApart();
            }
            // placedBeads collects every bead placed so far across all pieces; it is the set the
            // end-point test and the overlap checks look at.
            ShapeRange placedBeads = corelApp.CreateShapeRange();

            foreach (Shape itm in corelApp.ActivePage.Shapes.FindShapes(Name: "br1"))
            {
                double pieceLength = itm.DisplayCurve.Length;
                // Convert.ToInt64 rounds to the nearest whole number, and the decrement undoes a
                // round-up so gaps are never shorter than width + distance. With pitch 3, a length
                // of 10 gives 3.33 → 3, and 11 gives 3.67 → 4, reduced to 3; both place 4 beads at
                // i = 0..3, spaced 3.33 and 3.67 apart.
                var stepCount = Convert.ToInt64(((pieceLength - 0) / (width + distance)));
                if (pieceLength < stepCount * (width + distance))
                {
                    stepCount--;
                }

                var curSubpath = itm.Curve.SubPaths[1];
                // Pieces no longer than two pitches get no beads. For a piece with a single
                // subpath this check makes stepCount at least 2, so the division below has a
                // nonzero divisor.
                if (curSubpath.Length > width * 2 + distance * 2)
                {
                    for (var i = 0; i <= stepCount; i++)
                    {
                        double beadX, beadY;
                        double fraction = (double)i / stepCount;
                        // The bead centre sits at fraction i / stepCount of the subpath, so
                        // the first and last beads land exactly on its ends.
                        curSubpath.GetPointPositionAt(out beadX, out beadY, fraction, cdrSegmentOffsetType.cdrRelativeSegmentOffset);
                        long skipBead = 0;
                        ShapeRange contourShapes = corelApp.CreateShapeRange();
                        ShapeRange pairRange = corelApp.CreateShapeRange();
                        // At either end of a piece, a point that exactly equals the centre of the
                        // first or last bead already placed is skipped, as happens on a closed
                        // path whose end meets its start. Each of those beads is briefly rotated
                        // back to 0 to read its centre and then restored.
                        if (((i == 0) && (placedBeads.Count > 1)) || ((i == stepCount) && (placedBeads.Count > 1)))
                        {
                            var firstAngle = placedBeads.FirstShape.RotationAngle;
                            placedBeads.FirstShape.Rotate(-firstAngle);
                            var firstX = placedBeads.FirstShape.CenterX;
                            var firstY = placedBeads.FirstShape.CenterY;
                            placedBeads.FirstShape.Rotate(firstAngle);
                            var lastAngle = placedBeads.LastShape.RotationAngle;
                            placedBeads.LastShape.Rotate(-lastAngle);
                            var lastX = placedBeads.LastShape.CenterX;
                            var lastY = placedBeads.LastShape.CenterY;
                            placedBeads.LastShape.Rotate(lastAngle);
                            if ((firstX == beadX & firstY == beadY) | (lastX == beadX & lastY == beadY))
                            {
                                skipBead = 1;
                            }
                        }
                        // Ellipses are centred on the point with radii width/2 and height/2;
                        // rectangles are created at the point and then moved so their centre lands
                        // on it.
                        if ((skipBead == 0 && shapeType == 1) || (skipBead == 0 && shapeType == 2))
                        {
                            bead = corelApp.ActiveLayer.CreateEllipse2(beadX, beadY, width / 2, height / 2, 90, 90, false);
                            bead.Fill.UniformColor.HexValue = fillC;
                        }
                        else if ((skipBead == 0 && shapeType == 3) || (skipBead == 0 && shapeType == 4))
                        {
                            bead = corelApp.ActiveLayer.CreateRectangle2(beadX, beadY, width, height, 0, 0, 0, 0);
                            bead.CenterX = beadX;
                            bead.CenterY = beadY;
                            bead.Fill.UniformColor.HexValue = fillC;
                        }
                        if (angleMode > 0 & skipBead == 0)
                        {
                            // The path tangent is folded into 0 to 180 before rotating, e.g. 270
                            // becomes 90, because a bead turned half a revolution looks the same.
                            double tangentAngle = ((curSubpath.GetTangentAt(fraction, cdrSegmentOffsetType.cdrRelativeSegmentOffset)) > 180 ? (curSubpath.GetTangentAt(fraction, cdrSegmentOffsetType.cdrRelativeSegmentOffset)) - 180 : (curSubpath.GetTangentAt(fraction, cdrSegmentOffsetType.cdrRelativeSegmentOffset)));
                            bead.Rotate(tangentAngle);
                        }
                        if (useDefaultOutline == true && skipBead == 0)
                        {
                            // Copies outline width and colour from the document's default graphic
                            // style "~graphic~"; outlineInFillColor afterwards overrides the colour with the
                            // fill colour.
                            bead.Outline.Width = corelApp.ActiveDocument.StyleSheet.FindStyle("~graphic~").Outline.Width;
                            bead.Outline.Color = corelApp.ActiveDocument.StyleSheet.FindStyle("~graphic~").Outline.Color;
                        }
                        if (outlineInFillColor == true && skipBead == 0)
                        {
                            bead.Outline.Color.HexValue = fillC;
                        }
                        if (skipBead == 0)
                        {
                            bead.Outline.BehindFill = true;
                        }

                        // A temporary outside contour at distance − 0.1 is separated into its own
                        // shape, and the first earlier bead touching both the new bead and that
                        // contour is handled by mode. Mode 2 recolours both outlines and 3 deletes
                        // the new bead. Mode 4 moves the earlier bead to the new bead's position
                        // and deletes the new one, and mode 5 moves the earlier bead to the centre
                        // of the pair, recolours it and deletes the new one. The contour shape is
                        // deleted afterwards in every case.
                        if (modeOverlap > 1 & skipBead == 0)
                        {
                            Effect effectX = bead.CreateContour(cdrContourDirection.cdrContourOutside, distance - 0.1, 1, cdrFountainFillBlendType.cdrDirectFountainFillBlend, null, null, null, 0, 0, cdrContourEndCapType.cdrContourSquareCap, cdrContourCornerType.cdrContourCornerMiteredOffsetBevel, 0);
                            contourShapes = effectX.Separate();
                            foreach (Shape itm1 in placedBeads)
                            {
                                if (itm1.DisplayCurve.IntersectsWith(bead.DisplayCurve) && itm1.DisplayCurve.IntersectsWith(contourShapes.FirstShape.DisplayCurve))
                                {
                                    if (modeOverlap == 2)
                                    {
                                        bead.Outline.Color.HexValue = "009846";
                                        itm1.Outline.Color.HexValue = "009846";
                                    }
                                    else if (modeOverlap == 3)
                                    {
                                        bead.Delete();
                                    }
                                    else if (modeOverlap == 4)
                                    {
                                        itm1.PositionX = bead.PositionX;
                                        itm1.PositionY = bead.PositionY;
                                        bead.Delete();
                                    }
                                    else if (modeOverlap == 5)
                                    {
                                        pairRange.Add(itm1);
                                        pairRange.Add(bead);
                                        itm1.CenterX = pairRange.CenterX;
                                        itm1.CenterY = pairRange.CenterY;
                                        itm1.Outline.Color.HexValue = "009846";
                                        pairRange.RemoveAll();
                                        bead.Delete();
                                    }
                                    // Setting skipBead after any match keeps the new bead out
                                    // of placedBeads, even in mode 2 where it stays on the page, so
                                    // later checks never compare against it.
                                    skipBead = 1;
                                    break;
                                }
                            }
                            contourShapes.FirstShape.Delete();
                        }
                        if (skipBead == 0)
                        {
                            placedBeads.Add(bead);
                        }
                        skipBead = 0;
                    }
                }
            }
            // Removes the working br1 curves, leaving the beads and the duplicated artwork.
            corelApp.ActivePage.Shapes.FindShapes(Name: "br1").Delete();
        }

        /// <summary>
        /// Predicts a text box's content after input is typed: the selection is removed and input
        /// is inserted at its start, both clamped to the current text. For "12.5" with "2" selected
        /// (start 1, length 1) and input "7", the result is "17.5".
        /// </summary>
        private static string GetTextAfterInput(System.Windows.Controls.TextBox textBox, string input)
        {
            string currentText = textBox.Text ?? string.Empty;
            int selectionStart = Math.Max(0, Math.Min(textBox.SelectionStart, currentText.Length));
            int selectionLength = Math.Max(0, Math.Min(textBox.SelectionLength, currentText.Length - selectionStart));

            if (selectionLength > 0)
            {
                currentText = currentText.Remove(selectionStart, selectionLength);
            }

            return currentText.Insert(selectionStart, input);
        }

        /// <summary>
        /// Shows the open button only when a path was found and the file still exists. Otherwise it
        /// shows the missing text with the download and buy buttons, and the path found is kept in
        /// _laserImageExecutablePath.
        /// </summary>
        private void UpdateLaserImageIntegrationState()
        {
            _laserImageExecutablePath = FindLaserImageExecutablePath();
            bool laserImageAvailable = !string.IsNullOrWhiteSpace(_laserImageExecutablePath) && File.Exists(_laserImageExecutablePath);

            SetElementVisibility("LaserImageMissingText", laserImageAvailable ? Visibility.Collapsed : Visibility.Visible);
            SetElementVisibility("LaserImageDownloadButton", laserImageAvailable ? Visibility.Collapsed : Visibility.Visible);
            SetElementVisibility("LaserImageBuyButton", laserImageAvailable ? Visibility.Collapsed : Visibility.Visible);
            SetElementVisibility("LaserImageOpenButton", laserImageAvailable ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// Elements are looked up by name, so a layout without one of them is skipped without
        /// error.
        /// </summary>
        private void SetElementVisibility(string elementName, Visibility visibility)
        {
            if (FindName(elementName) is UIElement element)
            {
                element.Visibility = visibility;
            }
        }

        /// <summary>
        /// Checks each key in HKLM, then HKCU, and returns the first candidate that exists as a
        /// file. Only then are the fixed install folders tried, and null comes back if nothing is
        /// found.
        /// </summary>
        private string FindLaserImageExecutablePath()
        {
            string[] registryKeyPaths = new[]
            {
                @"SOFTWARE\LaserImage",
                @"SOFTWARE\WOW6432Node\LaserImage",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\LaserImage.exe"
            };

            foreach (string keyPath in registryKeyPaths)
            {
                string executablePath = ReadLaserImagePathFromRegistry(Microsoft.Win32.Registry.LocalMachine, keyPath);
                if (string.IsNullOrWhiteSpace(executablePath) || !File.Exists(executablePath))
                {
                    executablePath = ReadLaserImagePathFromRegistry(Microsoft.Win32.Registry.CurrentUser, keyPath);
                }

                if (!string.IsNullOrWhiteSpace(executablePath) && File.Exists(executablePath))
                {
                    return executablePath;
                }
            }

            string[] fallbackPaths = new[]
            {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "LaserImage", "LaserImage.exe"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "LaserImage", "LaserImage.exe"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LaserImage", "LaserImage.exe")
            };

            return fallbackPaths.FirstOrDefault(File.Exists);
        }

        /// <summary>
        /// Reads the value names in order, and both the empty name and "(Default)" read the key's
        /// default value. A value ending in .exe is returned without checking the disk, leaving
        /// that to the caller; any other value is taken as a folder that must contain
        /// LaserImage.exe. Registry errors such as denied access return null.
        /// </summary>
        private static string ReadLaserImagePathFromRegistry(Microsoft.Win32.RegistryKey rootKey, string keyPath)
        {
            try
            {
                using (Microsoft.Win32.RegistryKey key = rootKey.OpenSubKey(keyPath))
                {
                    if (key == null)
                    {
                        return null;
                    }

                    string[] valueNames = new[] { "Path", "InstallPath", "InstallLocation", string.Empty, "(Default)" };
                    foreach (string valueName in valueNames)
                    {
                        object rawValue = string.IsNullOrEmpty(valueName) || valueName == "(Default)" ? key.GetValue(null) : key.GetValue(valueName);
                        string value = rawValue as string;
                        if (string.IsNullOrWhiteSpace(value))
                        {
                            continue;
                        }

                        if (value.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                        {
                            return value;
                        }

                        string exePath = Path.Combine(value, "LaserImage.exe");
                        if (File.Exists(exePath))
                        {
                            return exePath;
                        }
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Tries up to 10 times to paste a clipboard image into the session's original layer. It
        /// sleeps 150 ms when no image is present yet or the paste throws, so the calling thread
        /// can block for about 1.5 s, while an empty paste retries at once. A bitmap in the pasted
        /// range is preferred, otherwise the first shape (VGCore collections start at 1); null
        /// comes back after the last attempt or when no layer is stored.
        /// </summary>
        private Shape PasteClipboardImageToCorel(LaserImageEditSession session)
        {
            if (session?.OriginalLayer == null)
            {
                return null;
            }

            for (int attempt = 0; attempt < 10; attempt++)
            {
                if (!System.Windows.Clipboard.ContainsImage())
                {
                    System.Threading.Thread.Sleep(150);
                    continue;
                }

                try
                {
                    StructPasteOptions pasteOptions = corelApp.CreateStructPasteOptions();
                    ShapeRange importedRange = session.OriginalLayer.PasteEx(pasteOptions);

                    if (importedRange == null || importedRange.Count == 0)
                    {
                        continue;
                    }

                    foreach (Shape shape in importedRange.Shapes)
                    {
                        if (shape.Type == cdrShapeType.cdrBitmapShape)
                        {
                            return shape;
                        }
                    }

                    return importedRange.Shapes[1];
                }
                catch
                {
                    System.Threading.Thread.Sleep(150);
                }
            }

            return null;
        }

        /// <summary>
        /// Puts the returned bitmap where the original was: size and left/top position are applied
        /// first, then the stored angle is reapplied and the name carries over. It is ordered in
        /// front of the original before the original is deleted, because OrderFrontOf needs that
        /// shape. TryDeleteLaserImageWorkingCopy is called only after the swap.
        /// </summary>
        private void ApplyReturnedLaserImageShape(Shape returnedShape, LaserImageEditSession session)
        {
            if (returnedShape == null || session?.OriginalShape == null)
            {
                return;
            }

            returnedShape.SetSize(session.Width, session.Height);
            returnedShape.LeftX = session.LeftX;
            returnedShape.TopY = session.TopY;
            returnedShape.Name = session.OriginalName;

            // Angles within double.Epsilon of zero skip the rotation.
            if (Math.Abs(session.RotationAngle) > double.Epsilon)
            {
                returnedShape.Rotate(session.RotationAngle);
            }

            returnedShape.OrderFrontOf(session.OriginalShape);
            session.OriginalShape.Delete();
            returnedShape.CreateSelection();

            TryDeleteLaserImageWorkingCopy(session);
        }

        /// <summary>
        /// Looks for key first in the current AppDomain's configuration file, then in an embedded
        /// resource whose name ends with app.config, and otherwise returns the built-in fallback
        /// address. Blank values are skipped, and any load or parse error also yields the fallback.
        /// </summary>
        private static string GetAppSetting(string key)
        {
            const string fallbackUrl = "https://vendor.example";
            try
            {
                string configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                if (File.Exists(configFile))
                {
                    XDocument configDocument = XDocument.Load(configFile);
                    string configValue = FindAppSettingValue(configDocument, key);
                    if (!string.IsNullOrWhiteSpace(configValue))
                    {
                        return configValue;
                    }
                }

                Assembly assembly = Assembly.GetExecutingAssembly();
                string resourceName = assembly.GetManifestResourceNames()
                    .FirstOrDefault(name => name.EndsWith("app.config", StringComparison.OrdinalIgnoreCase));
                if (!string.IsNullOrWhiteSpace(resourceName))
                {
                    using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                    {
                        if (stream != null)
                        {
                            XDocument resourceDocument = XDocument.Load(stream);
                            string resourceValue = FindAppSettingValue(resourceDocument, key);
                            if (!string.IsNullOrWhiteSpace(resourceValue))
                            {
                                return resourceValue;
                            }
                        }
                    }
                }

                return fallbackUrl;
            }
            catch
            {
                return fallbackUrl;
            }
        }

        /// <summary>
        /// Matches any add element anywhere in the document and compares keys ignoring case. It
        /// returns the first non-blank value, or null when none exists.
        /// </summary>
        private static string FindAppSettingValue(XDocument document, string key)
        {
            return document.Descendants("add")
                .Where(element => string.Equals((string)element.Attribute("key"), key, StringComparison.OrdinalIgnoreCase))
                .Select(element => (string)element.Attribute("value"))
                .FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));
        }

        /// <summary>
        /// Process.Start on .NET Framework uses shell execution by default, so the URL opens with
        /// its registered handler. A blank URL or a launch failure is reported in TB_Info instead
        /// of throwing.
        /// </summary>
        private void OpenExternalUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                TB_Info.Text = Properties.Language.LaserImageLinkNotConfigured;
                return;
            }

            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                TB_Info.Text = string.Format(Properties.Language.LaserImageLinkCouldNotBeOpened, ex.Message);
            }
        }

        /// <summary>
        /// Returns a shape only when exactly one is selected and it is a bitmap; a group or any
        /// other type gives null.
        /// </summary>
        private Shape GetSelectedLaserImageShape()
        {
            if (corelApp?.ActiveSelection?.Shapes == null || corelApp.ActiveSelection.Shapes.Count != 1)
            {
                return null;
            }

            Shape shape = corelApp.ActiveSelection.Shapes.All().FirstShape;
            return shape != null && shape.Type == cdrShapeType.cdrBitmapShape ? shape : null;
        }
    }
}
