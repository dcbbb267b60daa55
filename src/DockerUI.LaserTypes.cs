/*
 * Maps the model name in selectedLaser to that machine's picture, option labels, option opacity
 * and work-area size, all inside Select_Laser_Type. CheckUnits runs first. Then a single switch
 * case reads the shared option controls' IsChecked state and the units field, chooses a pair of
 * numbers, passes them to Set_Canvas_and_Laser_settings and writes the same pair as text into
 * LaserTypeTextBox. The five option controls are shared by every model, so each case rewrites
 * their labels and opacity, and may clear their checks, before it reads them. Nothing is returned:
 * every result is a change to controls and to whatever Set_Canvas_and_Laser_settings updates.
 */
using Microsoft.Win32;
using QlmLicenseLib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

using Color = System.Windows.Media.Color;
using Path = System.IO.Path;

namespace LaserTool
{
    public partial class DockerUI : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Re-applies the whole model display each time it runs, so it can be called again after
        /// the model, the unit or any table option changes. Each call overwrites what the previous
        /// call set. Each case stands alone: it sets the picture and labels, sets the opacity of
        /// the options, and then makes one or two Set_Canvas_and_Laser_settings calls. The first
        /// argument of each call is the number shown first in the matching text, which is written
        /// right after the call.
        /// </summary>
        private void Select_Laser_Type()
        {
            // Called before the switch so that every branch testing units runs after CheckUnits
            // has finished. If this call moved below the switch, the branches would read units
            // before CheckUnits had run. It also runs for the prompt entry and for an unknown
            // model name, where no branch then reads units.
            CheckUnits();

            // Matching is an exact, case-sensitive string comparison against the labels below, and
            // there is no default case. A null, empty, misspelled or unlisted name falls through
            // without touching the picture, options, canvas or text, so the previous model's
            // display stays as it was. Adding a model means adding a case that repeats the same
            // steps.
            switch (selectedLaser)
            {
                // The prompt entry also changes nothing, so the picture, size text and canvas keep
                // whatever the last real model set.
                case "Bitte Laser wählen":
                    break;

                // A case with three live table choices. ExtendTable, CCD_Option and StandardSize
                // are shown at full opacity, while GridTable and AAS are faded and unchecked, so a
                // check left on them by another model is dropped here.
                case "S400":
                    // A new BitmapImage is built on each selection from a relative URI under
                    // Resources/Laser_images. Renaming or moving an image file means changing this
                    // path to match.
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/S400_sml.jpg", UriKind.Relative));
                    // The labels are restored from Properties.Language in every case that uses
                    // them, because another case writes fixed literal labels into these same
                    // controls. Without this reset, those literal labels would stay on screen
                    // after switching models.
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 1;
                    CCD_Option.Opacity = 1;
                    StandardSize.Opacity = 1;
                    // Opacity only fades a control. It does not disable it or block clicks, so a
                    // faded option can still be checked by the user. Whether a faded option has
                    // any effect depends only on whether the case reads its IsChecked.
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;

                    // The options are tested in a fixed priority: ExtendTable, then CCD_Option,
                    // with the standard size as the final else. If both were checked, the extended
                    // size would win. IsChecked is a nullable bool, and comparing it to true
                    // treats null the same as unchecked. When nothing is checked, the standard
                    // size is used.
                    if (ExtendTable.IsChecked == true)
                    {
                        // Only the exact string "inch" selects the inch pair. Any other units
                        // value, including null or a different capitalization, falls to the
                        // millimetre pair.
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(40, WorkAreaHeightInch);
                            LaserTypeTextBox.Text = "40 x 24 " + units;
                        }
                        else
                        {
                            // The millimetre pair is a separate literal and is not converted from
                            // the inch pair. For example, 1016 / 25.4 = 40 exactly and 610 / 25.4
                            // ≈ 24.02. Editing one unit's size means editing the other by hand.
                            Set_Canvas_and_Laser_settings(1016.0, 610.0);
                            // The text is a literal and is not built from the numbers passed
                            // above, so the call and this string must be changed together. The
                            // current units value is appended after a space. For example, a
                            // millimetre units value of "mm" would give "1016 x 610 mm".
                            LaserTypeTextBox.Text = "1016 x 610 " + units;
                        }
                    }
                    else if (CCD_Option.IsChecked == true)
                    {
                        // Reached only when ExtendTable is not checked and CCD_Option is.
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(33, 24);
                            LaserTypeTextBox.Text = "33 x 24 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(840, 610);
                            LaserTypeTextBox.Text = "840 x 610 " + units;
                        }
                    }
                    else
                    {
                        // Also reached when neither ExtendTable nor CCD_Option is checked. For
                        // example, after a model that clears every check, this standard pair is
                        // what appears.
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(36, 24);
                            LaserTypeTextBox.Text = "36 x 24 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(916.0, 610.0);
                            LaserTypeTextBox.Text = "916 x 610 " + units;
                        }
                    }

                    break;

                // A fixed-size case. All five options are faded, GridTable and AAS are unchecked,
                // and no IsChecked is read, so the size depends only on units. ExtendTable,
                // CCD_Option and StandardSize keep their checks, and those checks apply again if
                // the user switches back to a model that reads them.
                case "PIOLAS 400":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/PIOLAS_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 0.2;
                    CCD_Option.Opacity = 0.2;
                    StandardSize.Opacity = 0.2;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;

                    if (units == "inch")
                    {
                        Set_Canvas_and_Laser_settings(40, WorkAreaHeightInch);
                        LaserTypeTextBox.Text = "40 x 24 " + units;
                    }
                    else
                    {
                        // This is the same millimetre pair as the extended-table branch of the
                        // first case. The two are separate literals, so changing one leaves the
                        // other as it is.
                        Set_Canvas_and_Laser_settings(1016.0, 610.0);
                        LaserTypeTextBox.Text = "1016 x 610 " + units;
                    }

                    break;

                // Fixed size like the previous case, with its own picture. Every option is faded
                // and no check is read.
                case "PIOLAS 280":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/PIOLAS_280.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 0.2;
                    CCD_Option.Opacity = 0.2;
                    StandardSize.Opacity = 0.2;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;

                    if (units == "inch")
                    {
                        // The inch pair is close to the millimetre pair divided by 25.4: 710 /
                        // 25.4 ≈ 27.95, shown as 27.9, and 510 / 25.4 ≈ 20.08, shown as 20.
                        Set_Canvas_and_Laser_settings(27.9, 20);
                        LaserTypeTextBox.Text = "27.9 x 20 " + units;
                    }
                    else
                    {
                        Set_Canvas_and_Laser_settings(710, 510);
                        LaserTypeTextBox.Text = "710 x 510 " + units;
                    }

                    break;

                // Same structure as the first case: three live choices in the order ExtendTable,
                // CCD_Option, then standard. GridTable and AAS are faded and unchecked. Only the
                // picture and the numbers differ.
                case "Spirit (LS)":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/SpiritLS_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 1.00;
                    CCD_Option.Opacity = 1.00;
                    StandardSize.Opacity = 1.00;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (ExtendTable.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            // For example, 740 / 25.4 ≈ 29.13 and 460 / 25.4 ≈ 18.11, which gives
                            // the 29 x 18 inch pair.
                            Set_Canvas_and_Laser_settings(29, 18);
                            LaserTypeTextBox.Text = "29 x 18 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(740, 460);
                            LaserTypeTextBox.Text = "740 x 460 " + units;
                        }
                    }
                    else if (CCD_Option.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(21, 18);
                            LaserTypeTextBox.Text = "21 x 18 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(550, 440);
                            LaserTypeTextBox.Text = "550 x 440 " + units;
                        }
                    }
                    else
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(25, 18);
                            LaserTypeTextBox.Text = "25 x 18 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(640, 460);
                            LaserTypeTextBox.Text = "640 x 460 " + units;
                        }
                    }

                    break;

                // This case has the same sizes as the previous one, and only the picture path
                // differs. Each case holds its own literals, so updating one model's size does not
                // change the other.
                case "Spirit (LS PRO)":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/SpiritLSPRO_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 1.00;
                    CCD_Option.Opacity = 1.00;
                    StandardSize.Opacity = 1.00;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (ExtendTable.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(29, 18);
                            LaserTypeTextBox.Text = "29 x 18 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(740, 460);
                            LaserTypeTextBox.Text = "740 x 460 " + units;
                        }
                    }
                    else if (CCD_Option.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(21, 18);
                            LaserTypeTextBox.Text = "21 x 18 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(550, 440);
                            LaserTypeTextBox.Text = "550 x 440 " + units;
                        }
                    }
                    else
                    {
                        if (units == "inch") {
                            Set_Canvas_and_Laser_settings(25, 18);
                            LaserTypeTextBox.Text = "25 x 18 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(640, 460);
                            LaserTypeTextBox.Text = "640 x 460 " + units;
                        }
                    }

                    break;

                // A three-choice case with larger sizes. The option handling matches the first
                // case, and ExtendTable takes priority over CCD_Option.
                case "Spirit (GX) (GLS)":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/Spirit_GLS_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 1.00;
                    CCD_Option.Opacity = 1.00;
                    StandardSize.Opacity = 1.00;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (ExtendTable.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(38, WorkAreaHeightInch);
                            LaserTypeTextBox.Text = "38 x 24 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(960, 610);
                            LaserTypeTextBox.Text = "960 x 610 " + units;
                        }
                    }
                    else if (CCD_Option.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            // The inch pair follows the millimetre pair divided by 25.4: 770 /
                            // 25.4 ≈ 30.31, shown as 30, and 595 / 25.4 ≈ 23.43, shown as 23.
                            Set_Canvas_and_Laser_settings(30, 23);
                            LaserTypeTextBox.Text = "30 x 23 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(770, 595);
                            LaserTypeTextBox.Text = "770 x 595 " + units;
                        }
                    }
                    else
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(34, WorkAreaHeightInch);
                            LaserTypeTextBox.Text = "34 x 24 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(860, 610);
                            LaserTypeTextBox.Text = "860 x 610 " + units;
                        }
                    }

                    break;

                // Same option handling and sizes as the previous case, with a different picture.
                case "Spirit (GLS PRO)":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/Spirit_GLSPRO_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 1.00;
                    CCD_Option.Opacity = 1.00;
                    StandardSize.Opacity = 1.00;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (ExtendTable.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(38, WorkAreaHeightInch);
                            LaserTypeTextBox.Text = "38 x 24 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(960, 610);
                            LaserTypeTextBox.Text = "960 x 610 " + units;
                        }
                    }
                    else if (CCD_Option.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(30, 23);
                            LaserTypeTextBox.Text = "30 x 23 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(770, 595);
                            LaserTypeTextBox.Text = "770 x 595 " + units;
                        }
                    }
                    else
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(34, WorkAreaHeightInch);
                            LaserTypeTextBox.Text = "34 x 24 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(860, 610);
                            LaserTypeTextBox.Text = "860 x 610 " + units;
                        }
                    }

                    break;

                // This fixed-size case clears all five checks, not just GridTable and AAS. After
                // selecting this model, switching back to a three-choice model finds nothing
                // checked, so that model falls to its standard-size else branch.
                case "C180":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/C180_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 0.2;
                    ExtendTable.IsChecked = false;
                    CCD_Option.Opacity = 0.2;
                    CCD_Option.IsChecked = false;
                    StandardSize.Opacity = 0.2;
                    StandardSize.IsChecked = false;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (units == "inch")
                    {
                        Set_Canvas_and_Laser_settings(18, 12);
                        LaserTypeTextBox.Text = "18 x 12 " + units;
                    }
                    else
                    {
                        // The millimetre pair matches the inch pair: 458 / 25.4 ≈ 18.03 and 305 /
                        // 25.4 ≈ 12.01.
                        Set_Canvas_and_Laser_settings(458, 305);
                        LaserTypeTextBox.Text = "458 x 305 " + units;
                    }

                    break;

                // Only StandardSize and AAS are shown at full opacity. ExtendTable is faded and
                // unchecked, and CCD_Option is faded but keeps its check. Of these options, only
                // AAS is read below. The CCD_Option label is not rewritten here, so it keeps
                // whatever text it last had.
                case "X252":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/X252_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;

                    ExtendTable.Opacity = 0.2;
                    ExtendTable.IsChecked = false;
                    CCD_Option.Opacity = 0.2;
                    StandardSize.Opacity = 1.00;
                    AAS.Opacity = 1.00;

                    // The standard pair is always applied first, whatever the options say.
                    if (units == "inch")
                    {
                        Set_Canvas_and_Laser_settings(25, 18);
                        LaserTypeTextBox.Text = "25 x 18 " + units;
                    }
                    else
                    {
                        Set_Canvas_and_Laser_settings(635, 458);
                        LaserTypeTextBox.Text = "635 x 458  " + units;
                    }
                    // If AAS is checked, a second Set_Canvas_and_Laser_settings call and a second
                    // text write replace the standard pair, and the last call wins. For example,
                    // with AAS checked and a millimetre unit, the canvas first gets 635 and 458,
                    // then 458 and 432, and the text ends as "458 x 432".
                    if (AAS.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(18, 17);
                            LaserTypeTextBox.Text = "18 x 17 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(458, 432);
                            LaserTypeTextBox.Text = "458 x 432 " + units;
                        }
                    }
                    

                    break;

                // Same two-step pattern as the previous AAS case: the standard size is set first
                // and replaced if AAS is checked. This case also fades and clears GridTable.
                case "X380":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/X380_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    ExtendTable.Opacity = 0.2;
                    ExtendTable.IsChecked = false;
                    CCD_Option.Opacity = 0.2;
                    StandardSize.Opacity = 1.00;
                    AAS.Opacity = 1.00;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (units == "inch")
                    {
                        Set_Canvas_and_Laser_settings(38, WorkAreaHeightInch);
                        LaserTypeTextBox.Text = "38 x 24 " + units;
                    }
                    else
                    {
                        Set_Canvas_and_Laser_settings(966, 610);
                        LaserTypeTextBox.Text = "966 x 610 " + units;
                    }
                    // For example, with AAS checked and units "inch", the 38-wide standard call
                    // runs first and is then replaced by 31.1 x 22.8. That is about 790 / 25.4 ≈
                    // 31.10 and 580 / 25.4 ≈ 22.83.
                    if (AAS.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(31.1, 22.8);
                            LaserTypeTextBox.Text = "31.1 x 22.8 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(790, 580);
                            LaserTypeTextBox.Text = "790 x 580 " + units;
                        }
                    }

                    break;

                // A fixed-size case that clears all five checks, the same as the earlier case that
                // clears everything.
                case "Mercury":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/Mercury_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 0.2;
                    ExtendTable.IsChecked = false;
                    CCD_Option.Opacity = 0.2;
                    CCD_Option.IsChecked = false;
                    StandardSize.Opacity = 0.2;
                    StandardSize.IsChecked = false;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (units == "inch")
                    {
                        Set_Canvas_and_Laser_settings(25, 18);
                        LaserTypeTextBox.Text = "25 x 18 " + units;
                    }
                    else
                    {
                        Set_Canvas_and_Laser_settings(635, 458);
                        LaserTypeTextBox.Text = "635 x 458 " + units;
                    }

                    break;

                // A fixed-size case with all checks cleared. The inch pair follows 300 / 25.4 ≈
                // 11.81 and 210 / 25.4 ≈ 8.27, shown as 11.8 x 8.3.
                case "Venus":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/Venus_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 0.2;
                    ExtendTable.IsChecked = false;
                    CCD_Option.Opacity = 0.2;
                    CCD_Option.IsChecked = false;
                    StandardSize.Opacity = 0.2;
                    StandardSize.IsChecked = false;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (units == "inch")
                    {
                        Set_Canvas_and_Laser_settings(11.8, 8.3);
                        LaserTypeTextBox.Text = "11.8 x 8.3 " + units;
                    }
                    else
                    {
                        Set_Canvas_and_Laser_settings(300, 210);
                        LaserTypeTextBox.Text = "300 x 210 " + units;
                    }

                    break;

                // A fixed-size case with all checks cleared. The inch pair follows 510 / 25.4 ≈
                // 20.08 and 330 / 25.4 ≈ 12.99, shown as 20 x 12.9.
                case "E200":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/E200_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 0.2;
                    ExtendTable.IsChecked = false;
                    CCD_Option.Opacity = 0.2;
                    CCD_Option.IsChecked = false;
                    StandardSize.Opacity = 0.2;
                    StandardSize.IsChecked = false;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (units == "inch")
                    {
                        Set_Canvas_and_Laser_settings(20, 12.9);
                        LaserTypeTextBox.Text = "20 x 12.9 " + units;
                    }
                    else
                    {
                        Set_Canvas_and_Laser_settings(510, 330);
                        LaserTypeTextBox.Text = "510 x 330 " + units;
                    }

                    break;

                // Same options, sizes and two-step AAS override as the earlier case with the 966 x
                // 610 standard size. Only the picture differs, and each case keeps its own copy of
                // the numbers.
                case "MG380Hybrid":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/MG380Hybrid_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    ExtendTable.Opacity = 0.2;
                    ExtendTable.IsChecked = false;
                    CCD_Option.Opacity = 0.2;
                    StandardSize.Opacity = 1.00;
                    AAS.Opacity = 1.00;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (units == "inch")
                    {
                        Set_Canvas_and_Laser_settings(38, WorkAreaHeightInch);
                        LaserTypeTextBox.Text = "38 x 24 " + units;
                    }
                    else
                    {
                        Set_Canvas_and_Laser_settings(966, 610);
                        LaserTypeTextBox.Text = "966 x 610 " + units;
                    }
                    if (AAS.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(31.1, 22.8);
                            LaserTypeTextBox.Text = "31.1 x 22.8 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(790, 580);
                            LaserTypeTextBox.Text = "790 x 580 " + units;
                        }
                    }



                    break;

                // A fixed-size case with all checks cleared. For example, 1300 / 25.4 ≈ 51.18 and
                // 905 / 25.4 ≈ 35.63, shown as 51 x 35.
                case "T500":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/T500_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 0.2;
                    ExtendTable.IsChecked = false;
                    CCD_Option.Opacity = 0.2;
                    CCD_Option.IsChecked = false;
                    StandardSize.Opacity = 0.2;
                    StandardSize.IsChecked = false;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (units == "inch")
                    {
                        Set_Canvas_and_Laser_settings(51, 35);
                        LaserTypeTextBox.Text = "51 x 35 " + units;
                    }
                    else
                    {
                        Set_Canvas_and_Laser_settings(1300, 905);
                        LaserTypeTextBox.Text = "1300 x 905 " + units;
                    }

                    break;

                // The only case where all five options are live and none of their checks is
                // cleared. It writes fixed literal labels into ExtendTable, CCD_Option and
                // StandardSize instead of the localized ones, which is why the other cases restore
                // those labels. The CCD_Option label is set here, but CCD_Option's check is never
                // read in this case.
                case "X500":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/X500_sml.jpg", UriKind.Relative));
                    ExtendTable.Opacity = 1.00;
                    ExtendTable.Content = "AAS + Ext.";
                    CCD_Option.Opacity = 1.00;
                    CCD_Option.Content = "Honeycomb";
                    StandardSize.Opacity = 1.00;
                    StandardSize.Content = "Standard";
                    GridTable.Opacity = 1.00;
                    AAS.Opacity = 1.00;

                    // The checks are tested in the order ExtendTable, AAS, StandardSize,
                    // GridTable, with a final else. For example, with both AAS and GridTable
                    // checked, the AAS branch wins: 1120 x 916 millimetres, with the expander
                    // opened.
                    if (ExtendTable.IsChecked == true)
                    {
                        // Every branch sets Expander_CCD_Options.IsExpanded, so its state always
                        // follows the current choice rather than an earlier one. It is opened for
                        // ExtendTable, AAS and the no-check case, and closed for StandardSize and
                        // GridTable.
                        Expander_CCD_Options.IsExpanded = true;

                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(47.6, 36.1);
                            LaserTypeTextBox.Text = "47.6 x 36.1 " + units;
                        }
                        else
                        {
                            // The inch pair follows 1210 / 25.4 ≈ 47.64 and 916 / 25.4 ≈ 36.06,
                            // shown as 47.6 x 36.1.
                            Set_Canvas_and_Laser_settings(1210, 916);
                            LaserTypeTextBox.Text = "1210 x 916 " + units;
                        }
                    }
                    else if (AAS.IsChecked == true)
                    {
                        Expander_CCD_Options.IsExpanded = true;

                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(44.1, 36.1);
                            LaserTypeTextBox.Text = "44.1 x 36.1 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(1120, 916);
                            LaserTypeTextBox.Text = "1120 x 916 " + units;
                        }
                    }
                    else if (StandardSize.IsChecked == true)
                    {
                        Expander_CCD_Options.IsExpanded = false;
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(51, 36.1);
                            LaserTypeTextBox.Text = "51 x 36.1 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(1300, 916);
                            LaserTypeTextBox.Text = "1300 x 916 " + units;
                        }
                    }
                    else if (GridTable.IsChecked == true)
                    {
                        // Reached only when ExtendTable, AAS and StandardSize are all unchecked
                        // and GridTable is checked.
                        Expander_CCD_Options.IsExpanded = false;
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(49.8, 35.2);
                            LaserTypeTextBox.Text = "49.8 x 35.2 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(1265, 895);
                            LaserTypeTextBox.Text = "1265 x 895 " + units;
                        }
                    }
                    else
                    {
                        // Reached when none of the four tested options is checked. For example,
                        // arriving from a model that cleared every check, the canvas gets 1240 x
                        // 820 millimetres and the expander opens.
                        Expander_CCD_Options.IsExpanded = true;

                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(48.8, 32.3);
                            LaserTypeTextBox.Text = "48.8 x 32.3 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(1240, 820);
                            LaserTypeTextBox.Text = "1240 x 820 " + units;
                        }
                    }


                    break;

                // A two-choice case. ExtendTable and StandardSize are shown at full opacity, while
                // CCD_Option, AAS and GridTable are faded and unchecked. Only ExtendTable is read,
                // and the standard size is the else branch, so it is also used when nothing is
                // checked.
                case "S290LS":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/S290LS_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 1;
                    StandardSize.Opacity = 1;
                    CCD_Option.Opacity = 0.2;
                    CCD_Option.IsChecked = false;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (ExtendTable.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(29, 18);
                            LaserTypeTextBox.Text = "29 x 18 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(740.0, 460.0);
                            LaserTypeTextBox.Text = "740 x 460 " + units;
                        }
                    }
                    else
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(25, 18);
                            LaserTypeTextBox.Text = "25 x 18 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(640, 460);
                            LaserTypeTextBox.Text = "640 x 460 " + units;
                        }
                    }

                    break;

                // A fixed-size case with all checks cleared. The inch pair follows 712 / 25.4 ≈
                // 28.03 and 370 / 25.4 ≈ 14.57.
                case "FMC280":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/FMC280_sml.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 0.2;
                    ExtendTable.IsChecked = false;
                    CCD_Option.Opacity = 0.2;
                    CCD_Option.IsChecked = false;
                    StandardSize.Opacity = 0.2;
                    StandardSize.IsChecked = false;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (units == "inch")
                    {
                        Set_Canvas_and_Laser_settings(28, 14.5);
                        LaserTypeTextBox.Text = "28 x 14.5 " + units;
                    }
                    else
                    {
                        Set_Canvas_and_Laser_settings(712, 370);
                        LaserTypeTextBox.Text = "712 x 370 " + units;
                    }

                    break;

                // A two-choice case like the earlier one with the same option handling. The
                // standard work area is square and the extended one is wider.
                case "DFS":
                    laserTypePicture.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Resources/Laser_images/DFS.jpg", UriKind.Relative));
                    ExtendTable.Content = Properties.Language.ExtendTableRadioButton;
                    StandardSize.Content = Properties.Language.Standard;
                    CCD_Option.Content = Properties.Language.CCD;
                    ExtendTable.Opacity = 1;
                    CCD_Option.Opacity = 0.2;
                    CCD_Option.IsChecked = false;
                    StandardSize.Opacity = 1;
                    AAS.Opacity = 0.2;
                    AAS.IsChecked = false;
                    GridTable.Opacity = 0.2;
                    GridTable.IsChecked = false;

                    if (ExtendTable.IsChecked == true)
                    {
                        if (units == "inch")
                        {
                            Set_Canvas_and_Laser_settings(19.6, 12.6);
                            LaserTypeTextBox.Text = "19.6 x 12.6 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(500, 320);
                            LaserTypeTextBox.Text = "500 x 320 " + units;
                        }
                    }
                    else
                    {
                        if (units == "inch")
                        {
                            // For example, 320 / 25.4 ≈ 12.60, so both sides of the square appear
                            // as 12.6 inches.
                            Set_Canvas_and_Laser_settings(12.6, 12.6);
                            LaserTypeTextBox.Text = "12.6 x 12.6 " + units;
                        }
                        else
                        {
                            Set_Canvas_and_Laser_settings(320, 320);
                            LaserTypeTextBox.Text = "320 x 320 " + units;
                        }
                    }
                    // Nothing follows the switch. On every path, including no match, the method
                    // returns right after the case's last text write.
                    break;
            }
        }


    }
}
