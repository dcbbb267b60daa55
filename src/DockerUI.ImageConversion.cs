/*
 * Handles the panel's buttons, sliders and combo boxes for two jobs: a guided pencil-sketch
 * sequence built from duplicates of the selected picture, and a live black-and-white conversion
 * preview. The slider ValueChanged handlers only store numbers in shared fields (imgIntensity,
 * imgThreshold, imgAngle, imgHalftoneSize). The preview is rebuilt by DuplicateMove only when a
 * slider is released, a combo box changes or the preview button is pressed. origImg, dplS and
 * previewImg are shared across handlers: a null origImg means no conversion session is open, and
 * BtnImageResultOK closes the session, places the result and saves the settings. Every
 * laser-option checkbox and the laser combo box go through Select_Laser_Type.
 */
using Corel.Interop.VGCore;
using LaserTool.Properties;
using LaserTool.Core;
using System;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Microsoft.Win32;
using System.Windows.Media;
using QlmLicenseLib;
using Rectangle = Corel.Interop.VGCore.Rectangle;
using System.Windows.Input;



namespace LaserTool
{
    /// <summary>
    /// Interaktionslogik für DockerUI.xaml
    /// </summary>
    public partial class DockerUI : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Runs the sketch effect as a fixed chain: each step shows its instruction and then
        /// invokes an application command by ID, so the user gets each instruction before that
        /// step's command starts. Exactly one selected shape is required; zero or several shapes
        /// stop here with a message.
        /// </summary>
        private void create_Sketch_Click(object sender, RoutedEventArgs e)
        {
            // Sets the document unit to the horizontal ruler unit, so the offset passed to Move
            // below is in the units the user sees.
            corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;
            // With ?. a missing selection yields null, which is not 1, so it is rejected like a
            // wrong count.
            if (corelApp.ActiveSelection?.Shapes.Count != 1)
            {
                // Above version 17 the instruction appears as a message box; otherwise it goes
                // into the TB_Info text block. Every step below uses the same split.
                if(corelVersion > 17)
                {
                    corelApp.FrameWork.ShowMessageBox(Properties.Language.NoPictureSelectedException_Sketch);

                } else
                {
                    TB_Info.Text = Properties.Language.NoPictureSelectedException_Sketch;
                }
                return;
            }
            else
            {
                origImg = corelApp.ActiveSelection.Shapes.All().FirstShape;
                // The first copy goes to the right of the original with a 4-unit gap, e.g. a
                // 50-wide picture gets a copy moved 54 units right.
                dplS = origImg.Duplicate();
                dplS.Move(origImg.SizeWidth + 4,0);
                corelApp.ActiveWindow.ActiveView.ToFitAllObjects();
                if (corelVersion > 17)
                {
                    corelApp.FrameWork.ShowMessageBox(Properties.Language.FirstStepSetSaturation_Sketch);

                }
                else
                {
                    TB_Info.Text = Properties.Language.FirstStepSetSaturation_Sketch;
                }
                corelApp.FrameWork.Automation.Invoke(id: InvokeNumber.HueSatLigthness);

                if (corelVersion > 17)
                {
                    corelApp.FrameWork.ShowMessageBox(Properties.Language.SecondStepDuplicate_Sketch);

                }
                else
                {
                    TB_Info.Text = Properties.Language.SecondStepDuplicate_Sketch;
                }
                // A fresh duplicate replaces dplS, and the selection moves onto it, so the next
                // command acts on the copy rather than the original.
                dplS = origImg.Duplicate();
                origImg.Selected = false;
                dplS.Selected = true;
                corelApp.FrameWork.Automation.Invoke(id: InvokeNumber.invertColorsGuid);
                if (corelVersion > 17)
                {
                    corelApp.FrameWork.ShowMessageBox(Properties.Language.ThirdStepInverseDuplicate_Sketch);

                }
                else
                {
                    TB_Info.Text = Properties.Language.ThirdStepInverseDuplicate_Sketch;
                }
                // The copy is made opaque, set to dodge blending and stacked in front of the
                // original, so it blends with the picture beneath it.
                dplS.Transparency.ApplyUniformTransparency(0);
                dplS.Transparency.MergeMode = cdrMergeMode.cdrMergeDodge;
                dplS.OrderFrontOf(origImg);
               dplS.Selected = true;
                corelApp.FrameWork.Automation.Invoke(id: InvokeNumber.GaussianBlur);
                if (corelVersion > 17)
                {
                    corelApp.FrameWork.ShowMessageBox(Properties.Language.FourthStepDuplicate_Sketch);

                }
                else
                {
                    TB_Info.Text = Properties.Language.FourthStepDuplicate_Sketch;
                }
                // Both the dodge copy and the original are selected so ConvertToBitmapEx flattens
                // them into one bitmap.
                dplS.AddToSelection();
                origImg.AddToSelection();

                // The merged bitmap keeps the original's horizontal resolution, so its pixel
                // density matches the source picture.
                dplS = corelApp.ActiveSelection.ConvertToBitmapEx(cdrImageType.cdrRGBColorImage, false, true, origImg.Bitmap.ResolutionX, (cdrAntiAliasingType)imgAntialiasingType, false);
                dplS.Transparency.ApplyUniformTransparency(0);
                dplS.Transparency.MergeMode = cdrMergeMode.cdrMergeMultiply;
                // Each pass duplicates the previous copy, giving four more copies of the merged
                // bitmap; dplS ends on the last one.
                for (int i = 0; i < 4; i++)
                {
                    dplS = dplS.Duplicate();
                }
                // Clearing origImg makes the next DuplicateMove call treat the selection as a new
                // original.
                origImg = null;
                return;
            }
        }

        /// <summary>
        /// Unlike the sketch steps, the command runs first and the editing instruction is shown
        /// after it.
        /// </summary>
        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            corelApp.FrameWork.Automation.Invoke(id: InvokeNumber.EditImage);
            if (corelVersion > 17)
            {
                corelApp.FrameWork.ShowMessageBox(Properties.Language.Edit_Sketch);

            }
            else
            {
                TB_Info.Text = Properties.Language.Edit_Sketch;
            }
        }


        /// <summary>
        /// Rebuilds the preview. It does nothing unless the application is present, the
        /// Expander_Laserbild_erstellen section is expanded and exactly one shape is selected. The
        /// first call takes the selection as the original. Later calls delete the previous
        /// converted copy and preview and start again from a fresh duplicate of the original, so
        /// changed settings never stack on an already converted image.
        /// </summary>
        private void DuplicateMove()
        {
          
            if (corelApp != null && Expander_Laserbild_erstellen.IsExpanded)
            { if(corelApp.ActiveSelection?.Shapes.Count == 1)
                {
                    // A valid session exists from here on, so the OK button's work is allowed.
                    ImageConvertOK_Btn_Enabled = true;
                    corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;
                    if (origImg == null)
                    {
                        if (corelApp.ActiveSelection.Shapes.Count == 1)
                        {
                            origImg = corelApp.ActiveSelection.Shapes.All().FirstShape;
                            dplS = origImg.Duplicate();
                            // The copy ends 1 unit left of the original: an original at LeftX 100
                            // and 40 wide gives a copy at 59, whose right edge is 99.
                            dplS.LeftX = origImg.LeftX - origImg.SizeWidth - 1;
                            corelApp.ActiveWindow.ActiveView.ToFitAllObjects();
                        }
                       
                    }
                    else
                    {
                        try
                        {
                            dplS.Delete();
                        }
                        catch (Exception)
                        {
                            throw;
                        }

                        try
                        {
                            this.previewImg.Delete();
                        }
                        catch (Exception)
                        {
                            throw;
                        }

                        dplS = origImg.Duplicate();
                        dplS.LeftX = origImg.LeftX - origImg.SizeWidth - 1;
                       
                    }


                    // The copy becomes grayscale at the chosen DPI and is then reduced to black
                    // and white with the stored settings. The int fields are cast straight to the
                    // interop enums, so each combo box's item order must match that enum's values.
                    dplS = dplS.ConvertToBitmapEx(cdrImageType.cdrGrayscaleImage, false, true, ImagResolution, (cdrAntiAliasingType)imgAntialiasingType, false);
                    dplS.Bitmap.ConvertToBW((cdrRenderType)imgMode, imgIntensity, imgThreshold, (cdrHalftoneType)imgHalftoneType, imgAngle, imgHalftoneSize);
                    // The preview is a separate copy placed below. With LeftX 100, width 40, TopY
                    // 200 and height 30 it lands at LeftX 79 and TopY 169, straddling the copy and
                    // the original, 1 unit under the original's bottom edge at 170.
                    this.previewImg = dplS.Duplicate();
                    previewImg.LeftX = this.origImg.LeftX - (origImg.SizeWidth / 2) - 1;
                    previewImg.TopY = origImg.TopY - origImg.SizeHeight - 1;
                    previewImg.Fill.ApplyNoFill();
                  
                    // Only the preview is inverted here, with a 20% black outline; the converted
                    // copy itself is inverted later in BtnImageResultOK.
                    if (Picture_Mode_Invert.IsChecked == true)
                    {
                        previewImg.ApplyEffectInvert();
                        previewImg.Outline.Color.CMYKAssign(0, 0, 0, 20);
                    }
                    else
                    { 
                        // A non-inverted preview gets a dark four-ink outline.
                        previewImg.Outline.Color.CMYKAssign(66, 81, 87, 99);
                    } 
                 }
            } 
           
        }
        /// <summary>
        /// Closes an open session by moving the converted copy to the original's left edge, which
        /// puts it in the original's place, and then saves the current settings.
        /// </summary>
        private void BtnImageResultOK(object sender, RoutedEventArgs e)
        {
           if (ImageConvertOK_Btn_Enabled == true)
            {
                double x;
                // The position is read before origImg is cleared, because the copy is moved to it
                // afterwards.
                x = origImg.LeftX;
                origImg.Selected = false;
                // A null origImg makes the next DuplicateMove start a new session from whatever is
                // selected.
                origImg = null;
                dplS.LeftX = x;
                ImageConvertOK_Btn_Enabled = false;

                // In invert mode the converted copy of the open session is selected and the same
                // command ID as the sketch's second step runs on it, once.
                if (Picture_Mode_Invert.IsChecked == true)
                {
                    dplS.Selected = true;
                    corelApp.FrameWork.Automation.Invoke(id: InvokeNumber.invertColorsGuid);
                }
            }

            // Combo boxes are stored as indexes and sliders as strings, so restoring them relies
            // on the same item order and on text that parses back to numbers.
            Properties.Settings.Default.imageLaserHalftoneModeComboBox = imageLaserHalftoneModeComboBox.SelectedIndex;
            Properties.Settings.Default.imageLaserModeComboBox = imageLaserModeComboBox.SelectedIndex;
            Properties.Settings.Default.TextBox_Halftone_Size = System.Convert.ToString(imgHalftoneSize);
            Properties.Settings.Default.TextBox_Intensity = System.Convert.ToString(imgIntensity);
            Properties.Settings.Default.imageLaserDPIComboBox = imageLaserDPIComboBox.SelectedIndex;
            Properties.Settings.Default.TextBox_Threshold = System.Convert.ToString(imgThreshold);
            Properties.Settings.Default.TextBox_Angle = System.Convert.ToString(imgAngle);
            Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Only stores the value; Convert.ToInt32 rounds half to even, so 12.5 becomes 12. The
        /// preview redraw waits for mouse release.
        /// </summary>
        private void ImageSliderIntensity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider s = sender as Slider;
           
           imgIntensity = System.Convert.ToInt32(s.Value);
        }

        /// <summary>
        /// The bitmap is rebuilt only when the slider is released, not on every step while it is
        /// dragged.
        /// </summary>
        private void ImageSliderIntesity_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DuplicateMove();
        }

        private void imageLaserDPI_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The DPI comes from the item's text, so each DPI item's content must be a whole
            // number.
            ComboBoxItem s = (ComboBoxItem)imageLaserDPIComboBox.SelectedItem;
            ImagResolution = System.Convert.ToInt32(s.Content);
            DuplicateMove();
        }

        private void ImageSliderThreshold_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider s = sender as Slider;
            imgThreshold = System.Convert.ToInt32(s.Value);
            // The null check covers value changes raised before the text box exists.
            if (TextBox_Threshold != null) TextBox_Threshold.Text = System.Convert.ToString(imgThreshold);
        }

        private void ImageSliderThreshold_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DuplicateMove();
        }

        private void imageLaserModeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           // Every conversion control is dimmed first, then only those used by the chosen mode are
           // turned back on. Mode 0 enables threshold, mode 5 enables angle, halftone size and
           // halftone type, and modes 1–4, 6 and 7 enable intensity. An index outside 0–7 leaves
           // all of them disabled.
           imgMode = imageLaserModeComboBox.SelectedIndex;
           
            this.ImageSliderIntesity.IsEnabled = false;
            this.ImageSliderIntesity.Opacity = 0.2;
            this.TextBox_Intensity.IsEnabled = false;
            this.TextBox_Intensity.Opacity = 0.2;

            this.ImageSliderThreshold.IsEnabled = false;
            this.ImageSliderThreshold.Opacity = 0.2;
            this.TextBox_Threshold.IsEnabled = false;
            this.TextBox_Threshold.Opacity = 0.2;
            this.ImageSliderAngle.IsEnabled = false;
            this.ImageSliderAngle.Opacity = 0.2;
            this.TextBox_Angle.IsEnabled = false;
            this.TextBox_Angle.Opacity = 0.2;
            this.ImageSliderHalftoneSize.IsEnabled = false;
            this.ImageSliderHalftoneSize.Opacity = 0.2;
            this.TextBox_Halftone_Size.IsEnabled = false;
            this.TextBox_Halftone_Size.Opacity = 0.2;
            this.imageLaserHalftoneModeComboBox.IsEnabled = false;
            this.imageLaserHalftoneModeComboBox.Opacity = 0.2;

            switch (imgMode)
            {
                case 0: // Threshold 
                    this.ImageSliderThreshold.IsEnabled = true;
                    this.ImageSliderThreshold.Opacity = 1;
                    this.TextBox_Threshold.IsEnabled = true;
                    this.TextBox_Threshold.Opacity = 1;
                    break;
                case 1:
                    this.ImageSliderIntesity.IsEnabled = true;
                    this.ImageSliderIntesity.Opacity = 1;
                    this.TextBox_Intensity.IsEnabled = true;
                    this.TextBox_Intensity.Opacity = 1;
                    break;
                case 2:
                    this.ImageSliderIntesity.IsEnabled = true;
                    this.ImageSliderIntesity.Opacity = 1;
                    this.TextBox_Intensity.IsEnabled = true;
                    this.TextBox_Intensity.Opacity = 1;
                    break;
                case 3:
                    this.ImageSliderIntesity.IsEnabled = true;
                    this.ImageSliderIntesity.Opacity = 1;
                    this.TextBox_Intensity.IsEnabled = true;
                    this.TextBox_Intensity.Opacity = 1;
                    break;
                case 4:
                    this.ImageSliderIntesity.IsEnabled = true;
                    this.ImageSliderIntesity.Opacity = 1;
                    this.TextBox_Intensity.IsEnabled = true;
                    this.TextBox_Intensity.Opacity = 1;
                    break;
                case 5:
                    this.ImageSliderAngle.IsEnabled = true;
                    this.ImageSliderAngle.Opacity = 1;
                    this.TextBox_Angle.IsEnabled = true;
                    this.TextBox_Angle.Opacity = 1;
                    this.ImageSliderHalftoneSize.IsEnabled = true;
                    this.ImageSliderHalftoneSize.Opacity = 1;
                    this.TextBox_Halftone_Size.IsEnabled = true;
                    this.TextBox_Halftone_Size.Opacity = 1;
                    this.imageLaserHalftoneModeComboBox.IsEnabled = true;
                    this.imageLaserHalftoneModeComboBox.Opacity = 1;
                    break;
                case 6:
                    this.ImageSliderIntesity.IsEnabled = true;
                    this.ImageSliderIntesity.Opacity = 1;
                    this.TextBox_Intensity.IsEnabled = true;
                    this.TextBox_Intensity.Opacity = 1;
                    break;
                case 7:
                    this.ImageSliderIntesity.IsEnabled = true;
                    this.ImageSliderIntesity.Opacity = 1;
                    this.TextBox_Intensity.IsEnabled = true;
                    this.TextBox_Intensity.Opacity = 1;
                    break;
            }
            // Redraws the preview so the new mode shows at once.
            DuplicateMove();
        }

       


        private void imageLaserHalftoneModeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stores the halftone type; it has an effect only in mode 5, where the BW conversion
            // uses it.
            imgHalftoneType = imageLaserHalftoneModeComboBox.SelectedIndex;
            DuplicateMove();
        }

        private void ImageSliderAngle_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider s = sender as Slider;
            imgAngle = System.Convert.ToInt32(s.Value);
            if (TextBox_Angle != null) TextBox_Angle.Text = System.Convert.ToString(imgAngle);
        }

        private void ImageSliderAngle_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DuplicateMove();
        }

        private void ImageSliderHalftoneSize_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider s = sender as Slider;
            imgHalftoneSize = System.Convert.ToInt32(s.Value);
            if (TextBox_Halftone_Size != null) TextBox_Halftone_Size.Text = System.Convert.ToString(imgHalftoneSize);
        }

        private void ImageSliderHalftoneSize_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DuplicateMove();
        }

        private void Vorschau_Click(object sender, RoutedEventArgs e)
        {
            DuplicateMove();
        }

        /// <summary>
        /// Every laser-option checkbox, checked or unchecked, re-runs Select_Laser_Type so the
        /// laser type reflects the current combination.
        /// </summary>
        private void ExtendTable_Checked(object sender, RoutedEventArgs e)
        {
            Select_Laser_Type();
        }

        private void ExtendTable_Unchecked(object sender, RoutedEventArgs e)
        {
            Select_Laser_Type();
        }
        private void CCD_Option_Checked(object sender, RoutedEventArgs e)
        {
            Select_Laser_Type();
        }

        private void CCD_Option_Unchecked(object sender, RoutedEventArgs e)
        {
            Select_Laser_Type();
            // Unchecking CCD also collapses the CCD options expander; the null check covers events
            // raised while the panel is still loading.
            if (Expander_CCD_Options != null) Expander_CCD_Options.IsExpanded = false;
        }

        private void AAS_Checked(object sender, RoutedEventArgs e)
        {
            Select_Laser_Type();
        }

        private void AAS_Unchecked(object sender, RoutedEventArgs e)
        {
            Select_Laser_Type();
            // Unchecking AAS collapses the same CCD options expander.
            if (Expander_CCD_Options != null) Expander_CCD_Options.IsExpanded = false;
        }

        private void GridTable_Checked(object sender, RoutedEventArgs e)
        {
            Select_Laser_Type();
        }

        private void GridTable_Unchecked(object sender, RoutedEventArgs e)
        {
            Select_Laser_Type();
        }

        private void laserTypComboBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Laser_Type();
        }


        /// <summary>
        /// Stores the item's text in selectedLaser, re-applies the laser type, and then saves the
        /// combo index and the extend-table flag. Settings are saved only in this handler, so a
        /// checkbox change alone is stored only at the next laser-type change or at
        /// BtnImageResultOK's save.
        /// </summary>
        private void Laser_Typ_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem s = (ComboBoxItem)laserTypComboBox.SelectedItem;
            selectedLaser = s.Content.ToString();
            Select_Laser_Type();
            Settings.Default.LaserType = laserTypComboBox.SelectedIndex;

            // IsChecked is a nullable bool, so the indeterminate state is saved as false.
            if (ExtendTable.IsChecked == true)
            {
                Settings.Default.LaserTypeExtendSize = true;
            } else
            {
                Settings.Default.LaserTypeExtendSize = false;
            }


                Settings.Default.Save();
        }
    }

}
