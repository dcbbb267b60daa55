using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Shapes;
namespace LaserTool;

public partial class DockerUI : UserControl, INotifyPropertyChanged, IComponentConnector
{
	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	void IComponentConnector.Connect(int connectionId, object target)
	{
		switch (connectionId)
		{
		case 1:
			((DockerUI)target).Loaded += new RoutedEventHandler(UserControl_Loaded);
			((DockerUI)target).Unloaded += new RoutedEventHandler(UserControl_Unloaded);
			break;
		case 2:
			velvivikLogoButton = (Button)target;
			velvivikLogoButton.Click += new RoutedEventHandler(velvivikLogoButton_Click);
			break;
		case 3:
			Expander_Info_Box = (Expander)target;
			break;
		case 4:
			AddonCaption = (Label)target;
			break;
		case 5:
			TB_Info = (TextBox)target;
			break;
		case 6:
			Progress_Bar = (ProgressBar)target;
			break;
		case 7:
			Progress_Bar_Label = (TextBlock)target;
			break;
		case 8:
			Expander_Laser_Modell = (Expander)target;
			break;
		case 9:
			LaserSelectBorder = (Rectangle)target;
			break;
		case 10:
			laserTypePicture = (Image)target;
			break;
		case 11:
			LaserTypeTextBox = (TextBox)target;
			break;
		case 12:
			laserTypComboBox = (ComboBox)target;
			laserTypComboBox.MouseDoubleClick += new MouseButtonEventHandler(laserTypComboBox_MouseLeftButtonDown);
			laserTypComboBox.SelectionChanged += new SelectionChangedEventHandler(Laser_Typ_SelectionChanged);
			break;
		case 13:
			ExtendTable = (RadioButton)target;
			ExtendTable.Checked += new RoutedEventHandler(ExtendTable_Checked);
			ExtendTable.Unchecked += new RoutedEventHandler(ExtendTable_Unchecked);
			break;
		case 14:
			StandardSize = (RadioButton)target;
			StandardSize.Checked += new RoutedEventHandler(CCD_Option_Checked);
			StandardSize.Unchecked += new RoutedEventHandler(CCD_Option_Unchecked);
			break;
		case 15:
			GridTable = (RadioButton)target;
			GridTable.Checked += new RoutedEventHandler(GridTable_Checked);
			GridTable.Unchecked += new RoutedEventHandler(GridTable_Unchecked);
			break;
		case 16:
			CCD_Option = (RadioButton)target;
			CCD_Option.Checked += new RoutedEventHandler(CCD_Option_Checked);
			CCD_Option.Unchecked += new RoutedEventHandler(CCD_Option_Unchecked);
			CCD_Option.Click += new RoutedEventHandler(CCD_Option_Click);
			break;
		case 17:
			AAS = (RadioButton)target;
			AAS.Checked += new RoutedEventHandler(AAS_Checked);
			AAS.Unchecked += new RoutedEventHandler(AAS_Unchecked);
			break;
		case 18:
			Expander_CCD_Options = (Expander)target;
			break;
		case 19:
			Create_CCD_Marks = (Button)target;
			Create_CCD_Marks.Click += new RoutedEventHandler(Create_CCD_Marks_Click);
			break;
		case 20:
			Mark_Square = (RadioButton)target;
			Mark_Square.Checked += new RoutedEventHandler(Mark_Square_Checked);
			break;
		case 21:
			Mark_Cross = (RadioButton)target;
			Mark_Cross.Checked += new RoutedEventHandler(Mark_Cross_Checked);
			break;
		case 22:
			Mark_Circle = (RadioButton)target;
			Mark_Circle.Checked += new RoutedEventHandler(Mark_Circle_Checked);
			break;
		case 23:
			Expander_CNC = (Expander)target;
			break;
		case 24:
			Generate_CNC_Code = (Button)target;
			break;
		case 25:
			Expander_Preview = (Expander)target;
			break;
		case 26:
			Center_Preview_Button = (Button)target;
			Center_Preview_Button.Click += new RoutedEventHandler(Center_Preview_Button_Click);
			break;
		case 27:
			Relative_Preview_Button = (Button)target;
			Relative_Preview_Button.Click += new RoutedEventHandler(Relative_Preview_Button_Click);
			break;
		case 28:
			Absolute_Preview_Button = (Button)target;
			Absolute_Preview_Button.Click += new RoutedEventHandler(Absolute_Preview_Button_Click);
			break;
		case 29:
			Printers_ComboBox = (ComboBox)target;
			Printers_ComboBox.SelectionChanged += new SelectionChangedEventHandler(Printers_ComboBox_SelectionChanged);
			break;
		case 30:
			Expander_SmartEYES = (Expander)target;
			break;
		case 31:
			Get_Image = (Button)target;
			Get_Image.Click += new RoutedEventHandler(Get_Image_Click);
			break;
		case 32:
			Select_SmartEYES_Folder = (Button)target;
			Select_SmartEYES_Folder.Click += new RoutedEventHandler(Select_SmartEYES_Folder_Click);
			break;
		case 33:
			SmartEYES_Live = (Button)target;
			SmartEYES_Live.Click += new RoutedEventHandler(SmartEYES_Live_Click);
			break;
		case 34:
			TxBox_X_Offset_SmartEYES = (TextBox)target;
			TxBox_X_Offset_SmartEYES.PreviewKeyDown += new KeyEventHandler(TextBox_PreviewKeyDown);
			TxBox_X_Offset_SmartEYES.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(TextBox_GotKeyboardFocus);
			TxBox_X_Offset_SmartEYES.PreviewMouseDown += new MouseButtonEventHandler(TextBox_PreviewMouseDown);
			TxBox_X_Offset_SmartEYES.PreviewTextInput += new TextCompositionEventHandler(TextBox_PreviewTextInput);
			break;
		case 35:
			TxBox_Y_Offset_SmartEYES = (TextBox)target;
			TxBox_Y_Offset_SmartEYES.PreviewKeyDown += new KeyEventHandler(TextBox_PreviewKeyDown);
			TxBox_Y_Offset_SmartEYES.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(TextBox_GotKeyboardFocus);
			TxBox_Y_Offset_SmartEYES.PreviewMouseDown += new MouseButtonEventHandler(TextBox_PreviewMouseDown);
			TxBox_Y_Offset_SmartEYES.PreviewTextInput += new TextCompositionEventHandler(TextBox_PreviewTextInput);
			break;
		case 36:
			Expander_Schilder_Generator = (Expander)target;
			break;
		case 37:
			LblSignLength = (TextBox)target;
			LblSignLength.PreviewKeyDown += new KeyEventHandler(SignGeneratorTextBox_PreviewKeyDown);
			LblSignLength.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			LblSignLength.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 38:
			LblSignHeight = (TextBox)target;
			LblSignHeight.PreviewKeyDown += new KeyEventHandler(SignGeneratorTextBox_PreviewKeyDown);
			LblSignHeight.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			LblSignHeight.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 39:
			LblRadius = (TextBox)target;
			LblRadius.PreviewKeyDown += new KeyEventHandler(SignGeneratorTextBox_PreviewKeyDown);
			LblRadius.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			LblRadius.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 40:
			Radius_Slider = (Slider)target;
			break;
		case 41:
			FourHolesRadioButton = (RadioButton)target;
			FourHolesRadioButton.Checked += new RoutedEventHandler(FourHolesRadioButton_Checked);
			break;
		case 42:
			TwoHolesRadioButton = (RadioButton)target;
			TwoHolesRadioButton.Checked += new RoutedEventHandler(TwoHolesRadioButton_Checked);
			break;
		case 43:
			LblHohleSize = (TextBox)target;
			LblHohleSize.PreviewKeyDown += new KeyEventHandler(SignGeneratorTextBox_PreviewKeyDown);
			LblHohleSize.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			LblHohleSize.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 44:
			BtnCreateSign = (Button)target;
			BtnCreateSign.Click += new RoutedEventHandler(CmdCreateSign);
			break;
		case 45:
			BtnUpdateText = (Button)target;
			BtnUpdateText.Click += new RoutedEventHandler(BtnUpdateText_Click);
			break;
		case 46:
			Expander_Intelligentes_Kopieren = (Expander)target;
			break;
		case 47:
			TbxCopyOffsetX = (TextBox)target;
			TbxCopyOffsetX.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			TbxCopyOffsetX.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			TbxCopyOffsetX.GotFocus += new RoutedEventHandler(TbSelectAllText);
			break;
		case 48:
			TbxOriginOffsetX = (TextBox)target;
			TbxOriginOffsetX.GotFocus += new RoutedEventHandler(TbSelectAllText);
			TbxOriginOffsetX.PreviewTextInput += new TextCompositionEventHandler(NumberValidationTextBox);
			TbxOriginOffsetX.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(NumberTextBoxPasting));
			break;
		case 49:
			TbxOriginOffsetY = (TextBox)target;
			TbxOriginOffsetY.GotFocus += new RoutedEventHandler(TbSelectAllText);
			TbxOriginOffsetY.PreviewTextInput += new TextCompositionEventHandler(NumberValidationTextBox);
			TbxOriginOffsetY.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(NumberTextBoxPasting));
			break;
		case 50:
			TbxCopyOffsetY = (TextBox)target;
			TbxCopyOffsetY.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			TbxCopyOffsetY.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			TbxCopyOffsetY.GotFocus += new RoutedEventHandler(TbSelectAllText);
			break;
		case 51:
			TbxCopyCountX = (TextBox)target;
			TbxCopyCountX.PreviewTextInput += new TextCompositionEventHandler(NumberValidationTextBox);
			TbxCopyCountX.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(NumberTextBoxPasting));
			TbxCopyCountX.GotFocus += new RoutedEventHandler(TbSelectAllText);
			TbxCopyCountX.LostFocus += new RoutedEventHandler(CopyCountTextBox_LostFocus);
			break;
		case 52:
			TbxCopyCountY = (TextBox)target;
			TbxCopyCountY.PreviewTextInput += new TextCompositionEventHandler(NumberValidationTextBox);
			TbxCopyCountY.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(NumberTextBoxPasting));
			TbxCopyCountY.GotFocus += new RoutedEventHandler(TbSelectAllText);
			TbxCopyCountY.LostFocus += new RoutedEventHandler(CopyCountTextBox_LostFocus);
			break;
		case 53:
			BtnCopy = (Button)target;
			BtnCopy.Click += new RoutedEventHandler(BtnCopy_Click);
			break;
		case 54:
			TbxCopySizeX = (TextBox)target;
			TbxCopySizeX.PreviewTextInput += new TextCompositionEventHandler(NumberValidationTextBox);
			TbxCopySizeX.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(NumberTextBoxPasting));
			TbxCopySizeX.GotFocus += new RoutedEventHandler(TbSelectAllText);
			break;
		case 55:
			TbxCopySizeY = (TextBox)target;
			TbxCopySizeY.PreviewTextInput += new TextCompositionEventHandler(NumberValidationTextBox);
			TbxCopySizeY.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(NumberTextBoxPasting));
			TbxCopySizeY.GotFocus += new RoutedEventHandler(TbSelectAllText);
			break;
		case 56:
			BtnGetWorkpiceSize = (Button)target;
			BtnGetWorkpiceSize.Click += new RoutedEventHandler(BtnGetWorkpiceSize_Click);
			break;
		case 57:
			BtnCopy_AutoFill = (Button)target;
			BtnCopy_AutoFill.Click += new RoutedEventHandler(BtnCopy_AutoFill_Click);
			break;
		case 58:
			Expander_Excel_Lesen = (Expander)target;
			break;
		case 59:
			((Button)target).Click += new RoutedEventHandler(BtnInfoPlaceholder_Click);
			break;
		case 60:
			DeleteExcelData = (Button)target;
			DeleteExcelData.Click += new RoutedEventHandler(DeleteExcelData_Click);
			break;
		case 61:
			((Button)target).Click += new RoutedEventHandler(Btn_Read_Excel);
			break;
		case 62:
			((Button)target).Click += new RoutedEventHandler(Btn_Create_Labels);
			break;
		case 63:
			DataGridExcel = (DataGrid)target;
			break;
		case 64:
			CopyExcelData = (Button)target;
			CopyExcelData.Click += new RoutedEventHandler(Button_Click);
			break;
		case 65:
			CB_EncodeableBarcodeFormats = (ComboBox)target;
			CB_EncodeableBarcodeFormats.SelectionChanged += new SelectionChangedEventHandler(CB_EncodeableBarcodeFormats_SelectionChanged);
			break;
		case 66:
			BarcodeFormat_Desciption = (TextBlock)target;
			break;
		case 67:
			BarcodeFormat_CharacterSet = (Run)target;
			break;
		case 68:
			BarcodeFormat_Length = (Run)target;
			break;
		case 69:
			BarcodeFormat_Catagory = (Run)target;
			break;
		case 70:
			Expander_Optimize_vector = (Expander)target;
			break;
		case 71:
			FindOverlayLines = (Button)target;
			FindOverlayLines.Click += new RoutedEventHandler(FindOverlayLines_Click);
			break;
		case 72:
			HighlightOverlayLines = (Button)target;
			HighlightOverlayLines.Click += new RoutedEventHandler(HighlightOverlayLines_Click);
			break;
		case 73:
			DeleteOverlayLines = (Button)target;
			DeleteOverlayLines.Click += new RoutedEventHandler(DeleteOverlayLines_Click);
			break;
		case 74:
			JoinCurves = (Button)target;
			JoinCurves.Click += new RoutedEventHandler(JoinCurves_Click);
			break;
		case 75:
			SelectSmartFill = (Button)target;
			SelectSmartFill.Click += new RoutedEventHandler(SelectSmartFillTool_Click);
			break;
		case 76:
			FinishGeometry = (Button)target;
			FinishGeometry.Click += new RoutedEventHandler(FinishGeometry_Click);
			break;
		case 77:
			Clean_Up_Geometry = (Expander)target;
			break;
		case 78:
			EnableOptimization_CB = (CheckBox)target;
			break;
		case 79:
			DeleteDupLines_CB = (CheckBox)target;
			break;
		case 80:
			GeometryCleaner_Step_1_Label = (Label)target;
			break;
		case 81:
			OutsideContour = (Button)target;
			OutsideContour.Click += new RoutedEventHandler(ApplyOutsideContour_Click);
			break;
		case 82:
			SelectSmartFillTool = (Button)target;
			SelectSmartFillTool.Click += new RoutedEventHandler(SelectSmartFillTool_Click);
			break;
		case 83:
			DeleteOldObjects = (Button)target;
			DeleteOldObjects.Click += new RoutedEventHandler(DeleteOldObjects_Click);
			break;
		case 84:
			FinalizeContourButton = (Button)target;
			FinalizeContourButton.Click += new RoutedEventHandler(FinalizeContourButton_Click);
			break;
		case 85:
			InsideContour = (Button)target;
			InsideContour.Click += new RoutedEventHandler(ApplyInsideContour_Click);
			break;
		case 86:
			((Button)target).Click += new RoutedEventHandler(SelectSmartFillTool_Click);
			break;
		case 87:
			DeleteOldObjects_InsideContour = (Button)target;
			DeleteOldObjects_InsideContour.Click += new RoutedEventHandler(DeleteOldObjects_Click);
			break;
		case 88:
			FinalizeInsideContourButton = (Button)target;
			FinalizeInsideContourButton.Click += new RoutedEventHandler(FinalizeContourButton_Click);
			break;
		case 89:
			Expander_Sort_Geometry = (Expander)target;
			break;
		case 90:
			sortTypeComboBox = (ComboBox)target;
			break;
		case 91:
			LeftToRightSort = (Button)target;
			LeftToRightSort.Click += new RoutedEventHandler(ApplySort_Click);
			break;
		case 92:
			Expander_Laserbild_erstellen = (Expander)target;
			break;
		case 93:
			GridBitmapView = (Grid)target;
			break;
		case 94:
			TextBox_Intensity = (TextBox)target;
			TextBox_Intensity.PreviewTextInput += new TextCompositionEventHandler(NumberValidationTextBox);
			TextBox_Intensity.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(NumberTextBoxPasting));
			break;
		case 95:
			ImageSliderIntesity = (Slider)target;
			ImageSliderIntesity.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(ImageSliderIntesity_PreviewMouseLeftButtonUp);
			ImageSliderIntesity.ValueChanged += new RoutedPropertyChangedEventHandler<double>(ImageSliderIntensity_ValueChanged);
			break;
		case 96:
			TextBox_Threshold = (TextBox)target;
			TextBox_Threshold.PreviewTextInput += new TextCompositionEventHandler(NumberValidationTextBox);
			TextBox_Threshold.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(NumberTextBoxPasting));
			break;
		case 97:
			ImageSliderThreshold = (Slider)target;
			ImageSliderThreshold.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(ImageSliderThreshold_PreviewMouseLeftButtonUp);
			ImageSliderThreshold.ValueChanged += new RoutedPropertyChangedEventHandler<double>(ImageSliderThreshold_ValueChanged);
			break;
		case 98:
			TextBox_Angle = (TextBox)target;
			TextBox_Angle.PreviewTextInput += new TextCompositionEventHandler(NumberValidationTextBox);
			TextBox_Angle.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(NumberTextBoxPasting));
			break;
		case 99:
			ImageSliderAngle = (Slider)target;
			ImageSliderAngle.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(ImageSliderAngle_PreviewMouseLeftButtonUp);
			ImageSliderAngle.ValueChanged += new RoutedPropertyChangedEventHandler<double>(ImageSliderAngle_ValueChanged);
			break;
		case 100:
			TextBox_Halftone_Size = (TextBox)target;
			TextBox_Halftone_Size.PreviewTextInput += new TextCompositionEventHandler(NumberValidationTextBox);
			TextBox_Halftone_Size.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(NumberTextBoxPasting));
			break;
		case 101:
			ImageSliderHalftoneSize = (Slider)target;
			ImageSliderHalftoneSize.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(ImageSliderHalftoneSize_PreviewMouseLeftButtonUp);
			ImageSliderHalftoneSize.ValueChanged += new RoutedPropertyChangedEventHandler<double>(ImageSliderHalftoneSize_ValueChanged);
			break;
		case 102:
			imageLaserModeComboBox = (ComboBox)target;
			imageLaserModeComboBox.SelectionChanged += new SelectionChangedEventHandler(imageLaserModeComboBox_SelectionChanged);
			break;
		case 103:
			imageLaserHalftoneModeComboBox = (ComboBox)target;
			imageLaserHalftoneModeComboBox.SelectionChanged += new SelectionChangedEventHandler(imageLaserHalftoneModeComboBox_SelectionChanged);
			break;
		case 104:
			imageLaserDPIComboBox = (ComboBox)target;
			imageLaserDPIComboBox.SelectionChanged += new SelectionChangedEventHandler(imageLaserDPI_SelectionChanged);
			break;
		case 105:
			PreviewBtn = (Button)target;
			PreviewBtn.Click += new RoutedEventHandler(Vorschau_Click);
			break;
		case 106:
			Edit = (Button)target;
			Edit.Click += new RoutedEventHandler(Edit_Click);
			break;
		case 107:
			((Button)target).Click += new RoutedEventHandler(BtnImageResultOK);
			break;
		case 108:
			Picture_Mode_Normal = (RadioButton)target;
			break;
		case 109:
			Picture_Mode_Invert = (RadioButton)target;
			break;
		case 110:
			create_Sketch = (Button)target;
			create_Sketch.Click += new RoutedEventHandler(create_Sketch_Click);
			break;
		case 111:
			LaserImageIntegrationPanel = (Border)target;
			break;
		case 112:
			LaserImageMissingText = (TextBlock)target;
			break;
		case 113:
			LaserImageMissingActions = (StackPanel)target;
			break;
		case 114:
			LaserImageDownloadButton = (Button)target;
			LaserImageDownloadButton.Click += new RoutedEventHandler(LaserImageDownloadButton_Click);
			break;
		case 115:
			LaserImageBuyButton = (Button)target;
			LaserImageBuyButton.Click += new RoutedEventHandler(LaserImageBuyButton_Click);
			break;
		case 116:
			LaserImageOpenButton = (Button)target;
			LaserImageOpenButton.Click += new RoutedEventHandler(LaserImageOpenButton_Click);
			break;
		case 117:
			Expander_3D = (Expander)target;
			break;
		case 118:
			Create_3D = (Button)target;
			Create_3D.Click += new RoutedEventHandler(Create_3D_Click);
			break;
		case 119:
			Create_Negative3D = (Button)target;
			Create_Negative3D.Click += new RoutedEventHandler(Create_Negative3D_Click);
			break;
		case 120:
			Render3DObjets = (Button)target;
			Render3DObjets.Click += new RoutedEventHandler(Render3DObjets_Click);
			break;
		case 121:
			Expander_Stamp = (Expander)target;
			break;
		case 122:
			TB_Stamp_CutLine_Distance = (TextBox)target;
			TB_Stamp_CutLine_Distance.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			TB_Stamp_CutLine_Distance.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 123:
			Create_Stamp_Cut_Outline = (Button)target;
			Create_Stamp_Cut_Outline.Click += new RoutedEventHandler(Create_Stamp_Cut_Outline_Click);
			break;
		case 124:
			Expander_Offerte_erstellen = (Expander)target;
			break;
		case 125:
			((Button)target).Click += new RoutedEventHandler(Calc_Duration);
			break;
		case 126:
			TB_LineLength = (TextBox)target;
			break;
		case 127:
			TB_CountObjects = (TextBox)target;
			TB_CountObjects.PreviewTextInput += new TextCompositionEventHandler(NumberValidationTextBox);
			TB_CountObjects.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(NumberTextBoxPasting));
			break;
		case 128:
			TB_EngravingArea = (TextBox)target;
			break;
		case 129:
			TB_XAxisMoveWay = (TextBox)target;
			break;
		case 130:
			TB_EngravingSpeed = (TextBox)target;
			TB_EngravingSpeed.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			TB_EngravingSpeed.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 131:
			TB_EngravingDPI = (TextBox)target;
			TB_EngravingDPI.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			TB_EngravingDPI.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 132:
			TB_CuttingSpeed = (TextBox)target;
			TB_CuttingSpeed.PreviewTextInput += new TextCompositionEventHandler(NumberValidationTextBox);
			TB_CuttingSpeed.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(NumberTextBoxPasting));
			break;
		case 133:
			TB_PierceTime = (TextBox)target;
			TB_PierceTime.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			TB_PierceTime.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 134:
			TB_PricePerMinute = (TextBox)target;
			TB_PricePerMinute.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			TB_PricePerMinute.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 135:
			TB_InitialPrice = (TextBox)target;
			TB_InitialPrice.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			TB_InitialPrice.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 136:
			TB_MaterialPrice = (TextBox)target;
			TB_MaterialPrice.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			TB_MaterialPrice.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 137:
			TB_EngravingTime = (TextBox)target;
			break;
		case 138:
			TB_EngravingCost = (TextBox)target;
			break;
		case 139:
			Expander_Rhinestone = (Expander)target;
			break;
		case 140:
			TB_Rhinestone_FillColor = (TextBox)target;
			break;
		case 141:
			TB_Rhinestone_CircleWidth = (TextBox)target;
			TB_Rhinestone_CircleWidth.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			TB_Rhinestone_CircleWidth.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 142:
			TB_Rhinestone_CircleHeight = (TextBox)target;
			TB_Rhinestone_CircleHeight.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			TB_Rhinestone_CircleHeight.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 143:
			TB_Rhinestone_CircleDistance = (TextBox)target;
			TB_Rhinestone_CircleDistance.PreviewTextInput += new TextCompositionEventHandler(DecimalTextBoxInput);
			TB_Rhinestone_CircleDistance.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(DecimalTextBoxPasting));
			break;
		case 144:
			RSSHapeType = (ComboBox)target;
			break;
		case 145:
			RSModeSelector = (ComboBox)target;
			break;
		case 146:
			RSAngleModeSelector = (ComboBox)target;
			break;
		case 147:
			CB_Rhinestone_SharpCorner = (CheckBox)target;
			break;
		case 148:
			CB_Rhinestone_Distance = (CheckBox)target;
			break;
		case 149:
			CB_Rhinestone_Color = (CheckBox)target;
			break;
		case 150:
			((Button)target).Click += new RoutedEventHandler(RSEngine);
			break;
		case 151:
			Expander_Settings = (Expander)target;
			break;
		case 152:
			TB_ActivationKey_Input = (TextBox)target;
			TB_ActivationKey_Input.TextChanged += new TextChangedEventHandler(TB_Machine_Key_TextChanged);
			TB_ActivationKey_Input.GotFocus += new RoutedEventHandler(TB_ActivationKey_Input_GotFocus);
			TB_ActivationKey_Input.GotMouseCapture += new MouseEventHandler(TB_ActivationKey_Input_GotMouseCapture);
			break;
		case 153:
			TB_License_Info = (TextBox)target;
			break;
		case 154:
			((Button)target).Click += new RoutedEventHandler(Button_activate_license);
			break;
		case 155:
			((Button)target).Click += new RoutedEventHandler(Button_deactivate_license);
			break;
		case 156:
			TBCredits = (TextBox)target;
			break;
		case 157:
			UndoButton = (Button)target;
			UndoButton.Click += new RoutedEventHandler(UndoButton_Click);
			break;
		default:
			_contentLoaded = true;
			break;
		}
	}
}
