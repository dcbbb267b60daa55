/*
 * Sets up the drawing page, laser table guides and default outline style in CorelDRAW, turns the
 * panel's tool expanders on or off by licence tier, and activates, releases and checks the licence
 * through the QLM licence object. It also places rhinestone circles along the current selection.
 * Licence activation, deactivation and startup all end by setting LicFeatures and calling
 * SetFeatures, so the visible panels always follow the last licence result. The activationKey and
 * computerKey fields are shared: LoadLicenseInfo and Activate fill them, and deactivation sends
 * activationKey to the web service. Rhinestone placement runs inside a pair of Optimize calls so
 * that CorelDRAW treats the whole run as a single undo step.
 */
using Corel.Interop.VGCore;
using Microsoft.Win32;
using QLM;
using QlmLicenseLib;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Xml;


namespace LaserTool
{
    public partial class DockerUI : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// Resizes the active page to xSize by ySize in the document's ruler units, creating a
        /// document first if none is open, then sets the default graphic outline and, for the DFS
        /// laser with an extended table, adds a guide.
        /// </summary>
        private void Set_Canvas_and_Laser_settings(double xSize, double ySize)
        {
            // With no open document there are no shapes to keep in place, so the new page is
            // simply sized and the drawing origin shifted.
            if (corelApp.Documents.Count == 0)
            {

                corelApp.Application.CreateDocument();
                corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;
                corelApp.ActiveDocument.ActivePage.SizeHeight = ySize;
                corelApp.ActiveDocument.ActivePage.SizeWidth = xSize;
                // Adds the page's left and top edge coordinates to the drawing origin, so the
                // origin moves by the page's current offset from it.
                corelApp.ActiveDocument.DrawingOriginX += corelApp.ActivePage.LeftX;
                corelApp.ActiveDocument.DrawingOriginY += corelApp.ActivePage.TopY;

                TB_Info.Clear();
                TB_Info.Text = resourceManager.GetString("NewDocumentCreated");
            }
            else
            {
                if (corelApp.ActiveDocument != null)
                {   

                    // Reading the ruler units can throw on some documents; millimetres are then
                    // used, so every later size is read in a known unit.
                    try
                    {
                        corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;
                    }
                    catch 
                    {
                        corelApp.ActiveDocument.Unit = Corel.Interop.VGCore.cdrUnit.cdrMillimeter;
                    }
                }

                else
                {
                    // Reached when documents exist but none is active; this repeats the
                    // new-document setup above.
                    corelApp.Application.CreateDocument();
                    corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;
                    corelApp.ActiveDocument.ActivePage.SizeHeight = ySize;
                    corelApp.ActiveDocument.ActivePage.SizeWidth = xSize;
                    corelApp.ActiveDocument.DrawingOriginX += corelApp.ActivePage.LeftX;
                    corelApp.ActiveDocument.DrawingOriginY += corelApp.ActivePage.TopY;

                }

                // The page size is read before resizing so the shapes can be shifted by the
                // difference. Example: an old page of 210 by 297 resized to 600 by 400 moves every
                // shape by (210 - 600) / 2 = -195 in x and (400 - 297) / 2 = 51.5 in y.
                double pagewidth = corelApp.ActiveDocument.ActivePage.SizeWidth;
                double pageheight = corelApp.ActiveDocument.ActivePage.SizeHeight;

                ShapeRange selectAll = corelApp.ActiveDocument.ActivePage.Shapes.All();
                // Locked shapes would not follow Move, so all shapes are unlocked first; they stay
                // unlocked afterwards.
                selectAll.Unlock();
                selectAll.Move((pagewidth - xSize) / 2, (ySize - pageheight) / 2);

                // The new size is applied after the shapes are moved, and then the origin is
                // shifted by the page edges, as in the new-document path.
                corelApp.ActiveDocument.ActivePage.SizeHeight = ySize;
                corelApp.ActiveDocument.ActivePage.SizeWidth = xSize;
                corelApp.ActiveDocument.DrawingOriginX += corelApp.ActivePage.LeftX;
                corelApp.ActiveDocument.DrawingOriginY += corelApp.ActivePage.TopY;

                TB_Info.Clear();
                TB_Info.Text = resourceManager.GetString("ChangedPageSize");
            }

            // Sets the "~graphic~" default style to a red outline 762 tenth-microns wide (0.0762
            // mm, which is 0.003 inch). This affects shapes drawn afterwards that use the default
            // style, not shapes that already exist.
            corelApp.ActiveDocument.StyleSheet.FindStyle("~graphic~").Outline.Width = corelApp.ActiveDocument.ToUnits(762, Corel.Interop.VGCore.cdrUnit.cdrTenthMicron);
            corelApp.ActiveDocument.StyleSheet.FindStyle("~graphic~").Outline.Color = corelApp.Application.CreateRGBColor(255, 0, 0);

            // The guide is added only when the ExtendTable box is checked and selectedLaser is
            // exactly "DFS"; otherwise the method ends after setting the style.
            if (ExtendTable.IsChecked == true && selectedLaser == "DFS")
            {
                if (units == "inch")
                {
                    // 12.598425196850394 is 320 / 25.4, so both branches put the vertical (90
                    // degree) guide through the same x position when units matches the document
                    // unit.
                    corelApp.ActivePage.GuidesLayer.CreateGuideAngle(12.598425196850394, 0, 90);
                }
                else
                {
                    corelApp.ActivePage.GuidesLayer.CreateGuideAngle(320, 0, 90);
                }
                // Gives the application's active shape a 0.003 blue outline with no arrowheads and
                // butt caps.
                corelApp.ActiveShape.Outline.SetProperties(Core.PenWidth.HairLine, corelApp.OutlineStyles[0], corelApp.CreateRGBColor(0, 0, 255), corelApp.ArrowHeads[0], corelApp.ArrowHeads[0], Corel.Interop.VGCore.cdrTriState.cdrUndefined, Corel.Interop.VGCore.cdrTriState.cdrUndefined, Corel.Interop.VGCore.cdrOutlineLineCaps.cdrOutlineButtLineCaps, Corel.Interop.VGCore.cdrOutlineLineJoin.cdrOutlineUndefinedLineJoin, -9999, 100, -1, 0, 0);

            }
        }
        /// <summary>
        /// Shows, hides and collapses the tool expanders according to LicFeatures, and sets the
        /// tier label in level. Each case sets every expander explicitly, and panels that are
        /// turned off also get Height 0 so they take no space. A case never relies on the state
        /// left by an earlier call.
        /// </summary>
        private void SetFeatures()
        {
            switch (LicFeatures)
            {
                // Tier 1 (" BASIC"): info, laser model, CCD, sign generator, rhinestone and
                // settings panels are usable; the info box is the only expanded panel besides
                // none.
                case 1:
                    Expander_Info_Box.IsEnabled = true;
                    Expander_Info_Box.IsExpanded = true;

                    Expander_Laser_Modell.IsEnabled = true;
                    Expander_Laser_Modell.IsExpanded = false;

                    Expander_CCD_Options.IsEnabled = true;
                    Expander_CCD_Options.IsExpanded = false;

                    Expander_SmartEYES.IsEnabled = false;
                    Expander_SmartEYES.IsExpanded = false;
                    Expander_SmartEYES.Height = 0;

                    Expander_CNC.IsEnabled = false;
                    Expander_CNC.IsExpanded = false;
                    Expander_CNC.Height = 0;

                    Expander_Preview.IsEnabled = false;
                    Expander_Preview.IsExpanded = false;
                    Expander_Preview.Height = 0;

                    Expander_Schilder_Generator.IsEnabled = true;
                    Expander_Schilder_Generator.IsExpanded = false;

                    Expander_Rhinestone.IsEnabled = true;
                    Expander_Rhinestone.IsExpanded = false;

                    Expander_Settings.IsEnabled = true;


                    Expander_Intelligentes_Kopieren.IsEnabled = false;
                    Expander_Intelligentes_Kopieren.IsExpanded = false;
                    Expander_Intelligentes_Kopieren.Height = 0;

                    Expander_Excel_Lesen.IsEnabled = false;
                    Expander_Excel_Lesen.IsExpanded = false;
                    Expander_Excel_Lesen.Height = 0;

                    Expander_Optimize_vector.IsEnabled = false;
                    Expander_Optimize_vector.IsExpanded = false;
                    Expander_Optimize_vector.Height = 0;

                    Clean_Up_Geometry.IsEnabled = false;
                    Clean_Up_Geometry.IsExpanded = false;
                    Clean_Up_Geometry.Height = 0;

                    Expander_Sort_Geometry.IsEnabled = false;
                    Expander_Sort_Geometry.IsExpanded = false;
                    Expander_Sort_Geometry.Height = 0;

                    Expander_Laserbild_erstellen.IsEnabled = false;
                    Expander_Laserbild_erstellen.IsExpanded = false;
                    Expander_Laserbild_erstellen.Height = 0;

                    Expander_3D.IsEnabled = false;
                    Expander_3D.IsExpanded = false;
                    Expander_3D.Height = 0;

                    Expander_Stamp.IsEnabled = false;
                    Expander_Stamp.IsExpanded = false;
                    Expander_Stamp.Height = 0;

                    Expander_Offerte_erstellen.IsEnabled = false;
                    Expander_Offerte_erstellen.IsExpanded = false;
                    Expander_Offerte_erstellen.Height = 0;

                    level = " BASIC";
                    break;
                // Tier 3 (" ADVANCED"): the BASIC panels plus intelligent copy, Excel reading,
                // vector optimizing and geometry sorting; the laser model panel opens expanded.
                case 3:
                    Expander_Info_Box.IsEnabled = true;
                    Expander_Info_Box.IsExpanded = true;


                    Expander_CCD_Options.IsEnabled = true;
                    Expander_CCD_Options.IsExpanded = false;

                    Expander_Laser_Modell.IsEnabled = true;
                    Expander_Laser_Modell.IsExpanded = true;

                    Expander_SmartEYES.IsEnabled = false;
                    Expander_SmartEYES.IsExpanded = false;
                    Expander_SmartEYES.Height = 0;

                    Expander_CNC.IsEnabled = false;
                    Expander_CNC.IsExpanded = false;
                    Expander_CNC.Height = 0;

                    Expander_Preview.IsEnabled = false;
                    Expander_Preview.IsExpanded = false;
                    Expander_Preview.Height = 0;

                    Expander_Schilder_Generator.IsEnabled = true;
                    Expander_Schilder_Generator.IsExpanded = false;


                    Expander_Intelligentes_Kopieren.IsEnabled = true;
                    Expander_Intelligentes_Kopieren.IsExpanded = false;


                    Expander_Excel_Lesen.IsEnabled = true;
                    Expander_Excel_Lesen.IsExpanded = false;


                    Expander_Optimize_vector.IsEnabled = true;
                    Expander_Optimize_vector.IsExpanded = false;

                    Expander_Sort_Geometry.IsEnabled = true;
                    Expander_Sort_Geometry.IsExpanded = false;

                    Expander_Rhinestone.IsEnabled = true;
                    Expander_Rhinestone.IsExpanded = false;

                    Expander_Settings.IsEnabled = true;

                    Expander_Laserbild_erstellen.IsEnabled = false;
                    Expander_Laserbild_erstellen.IsExpanded = false;
                    Expander_Laserbild_erstellen.Height = 0;

                    Expander_3D.IsEnabled = false;
                    Expander_3D.IsExpanded = false;
                    Expander_3D.Height = 0;

                    Expander_Stamp.IsEnabled = false;
                    Expander_Stamp.IsExpanded = false;
                    Expander_Stamp.Height = 0;

                    Clean_Up_Geometry.IsEnabled = false;
                    Clean_Up_Geometry.IsExpanded = false;
                    Clean_Up_Geometry.Height = 0;

                    Expander_Offerte_erstellen.IsEnabled = false;
                    Expander_Offerte_erstellen.IsExpanded = false;
                    Expander_Offerte_erstellen.Height = 0;

                    level = " ADVANCED";
                    break;

                // Tier 4 enables only info, CCD, laser model, laser image and settings, and leaves
                // level unchanged because no value is assigned in this case.
                case 4:
                    Expander_Info_Box.IsEnabled = true;
                    Expander_Info_Box.IsExpanded = true;


                    Expander_CCD_Options.IsEnabled = true;
                    Expander_CCD_Options.IsExpanded = false;

                    Expander_Laser_Modell.IsEnabled = true;
                    Expander_Laser_Modell.IsExpanded = true;

                    Expander_SmartEYES.IsEnabled = false;
                    Expander_SmartEYES.IsExpanded = false;
                    Expander_SmartEYES.Height = 0;

                    Expander_CNC.IsEnabled = false;
                    Expander_CNC.IsExpanded = false;
                    Expander_CNC.Height = 0;

                    Expander_Preview.IsEnabled = false;
                    Expander_Preview.IsExpanded = false;
                    Expander_Preview.Height = 0;

                    Expander_Schilder_Generator.IsEnabled = false;
                    Expander_Schilder_Generator.IsExpanded = false;
                    Expander_Schilder_Generator.Height = 0;

                    Expander_Intelligentes_Kopieren.IsEnabled = false;
                    Expander_Intelligentes_Kopieren.IsExpanded = false;
                    Expander_Intelligentes_Kopieren.Height = 0;

                    Expander_Excel_Lesen.IsEnabled = false;
                    Expander_Excel_Lesen.IsExpanded = false;
                    Expander_Excel_Lesen.Height = 0;

                    Expander_Optimize_vector.IsEnabled = false;
                    Expander_Optimize_vector.IsExpanded = false;
                    Expander_Optimize_vector.Height = 0;

                    Expander_Sort_Geometry.IsEnabled = false;
                    Expander_Sort_Geometry.IsExpanded = false;
                    Expander_Sort_Geometry.Height = 0;

                    Expander_3D.IsEnabled = false;
                    Expander_3D.IsExpanded = false;
                    Expander_3D.Height = 0;

                    Expander_Laserbild_erstellen.IsEnabled = true;
                    Expander_Laserbild_erstellen.IsExpanded = false;

                    Expander_Settings.IsEnabled = true;

                    Expander_Rhinestone.IsEnabled = false;
                    Expander_Rhinestone.IsExpanded = false;

                    Expander_Stamp.IsEnabled = false;
                    Expander_Stamp.IsExpanded = false;

                    Expander_Offerte_erstellen.IsEnabled = false;
                    Expander_Offerte_erstellen.IsExpanded = false;
                    Expander_Offerte_erstellen.Height = 0;

                    Clean_Up_Geometry.IsEnabled = false;
                    Clean_Up_Geometry.IsExpanded = false;
                    Clean_Up_Geometry.Height = 0;
                    break;

                // Tier 7 is the 4+2+1 bit sum and enables the ADVANCED panels plus 3D, laser image
                // and stamp, labelled " PRO".
                case 7: //4+2+1
                    Expander_Info_Box.IsEnabled = true;
                    Expander_Info_Box.IsExpanded = true;


                    Expander_CCD_Options.IsEnabled = true;
                    Expander_CCD_Options.IsExpanded = false;

                    Expander_Laser_Modell.IsEnabled = true;
                    Expander_Laser_Modell.IsExpanded = true;

                    Expander_SmartEYES.IsEnabled = false;
                    Expander_SmartEYES.IsExpanded = false;
                    Expander_SmartEYES.Height = 0;

                    Expander_CNC.IsEnabled = false;
                    Expander_CNC.IsExpanded = false;
                    Expander_CNC.Height = 0;

                    Expander_Preview.IsEnabled = false;
                    Expander_Preview.IsExpanded = false;
                    Expander_Preview.Height = 0;

                    Expander_Schilder_Generator.IsEnabled = true;
                    Expander_Schilder_Generator.IsExpanded = false;


                    Expander_Intelligentes_Kopieren.IsEnabled = true;
                    Expander_Intelligentes_Kopieren.IsExpanded = false;


                    Expander_Excel_Lesen.IsEnabled = true;
                    Expander_Excel_Lesen.IsExpanded = false;


                    Expander_Optimize_vector.IsEnabled = true;
                    Expander_Optimize_vector.IsExpanded = false;


                    Expander_Sort_Geometry.IsEnabled = true;
                    Expander_Sort_Geometry.IsExpanded = false;

                    Expander_3D.IsEnabled = true;
                    Expander_3D.IsExpanded = false;

                    Expander_Laserbild_erstellen.IsEnabled = true;
                    Expander_Laserbild_erstellen.IsExpanded = false;

                    Expander_Settings.IsEnabled = true;

                    Expander_Rhinestone.IsEnabled = true;
                    Expander_Rhinestone.IsExpanded = false;

                    Expander_Stamp.IsEnabled = true;
                    Expander_Stamp.IsExpanded = false;


                    Clean_Up_Geometry.IsEnabled = false;
                    Clean_Up_Geometry.IsExpanded = false;
                    Clean_Up_Geometry.Height = 0;

                    Expander_Offerte_erstellen.IsEnabled = false;
                    Expander_Offerte_erstellen.IsExpanded = false;
                    Expander_Offerte_erstellen.Height = 0;

                    level = " PRO";
                    break;
                // Any other value, including 0 after deactivation or a failed activation, leaves
                // only info, laser model, CCD and settings enabled and leaves level unchanged.
                default:
                    Expander_Info_Box.IsEnabled = true;
                    Expander_Info_Box.IsExpanded = true;


                    Expander_Laser_Modell.IsEnabled = true;
                    Expander_Laser_Modell.IsExpanded = true;


                    Expander_CCD_Options.IsEnabled = true;
                    Expander_CCD_Options.IsExpanded = false;

                    Expander_SmartEYES.IsEnabled = false;
                    Expander_SmartEYES.IsExpanded = false;
                    Expander_SmartEYES.Height = 0;

                    Expander_CNC.IsEnabled = false;
                    Expander_CNC.IsExpanded = false;
                    Expander_CNC.Height = 0;

                    Expander_Preview.IsEnabled = false;
                    Expander_Preview.IsExpanded = false;
                    Expander_Preview.Height = 0;

                    Expander_Schilder_Generator.IsEnabled = false;
                    Expander_Schilder_Generator.IsExpanded = false;


                    Expander_Intelligentes_Kopieren.IsEnabled = false;
                    Expander_Intelligentes_Kopieren.IsExpanded = false;


                    Expander_Excel_Lesen.IsEnabled = false;
                    Expander_Excel_Lesen.IsExpanded = false;


                    Expander_Optimize_vector.IsEnabled = false;
                    Expander_Optimize_vector.IsExpanded = false;

                    Clean_Up_Geometry.IsEnabled = false;
                    Clean_Up_Geometry.IsExpanded = false;

                    Expander_Sort_Geometry.IsEnabled = false;
                    Expander_Sort_Geometry.IsExpanded = false;

                    Expander_Laserbild_erstellen.IsEnabled = false;
                    Expander_Laserbild_erstellen.IsExpanded = false;

                    Expander_3D.IsEnabled = false;
                    Expander_3D.IsExpanded = false;

                    Expander_Settings.IsEnabled = true;

                    Expander_Rhinestone.IsEnabled = false;
                    Expander_Rhinestone.IsExpanded = false;

                    Expander_Stamp.IsEnabled = false;
                    Expander_Stamp.IsExpanded = false;

                    Expander_Offerte_erstellen.IsEnabled = false;
                    Expander_Offerte_erstellen.IsExpanded = false;
                    Expander_Offerte_erstellen.Height = 0;
                    break;
            }

            // The printer list is loaded only when the preview panel ended up enabled by the case
            // above.
            if (Expander_Preview.IsEnabled)
                PrinterList();
        }


        /// <summary>
        /// Raised by OnQlmActivate at the end of Activate with the licence status and the key text
        /// from the input box.
        /// </summary>
        public event QlmActivateHandler QlmActivate;


        /// <summary>
        /// Releases the licence for this machine on the web service and drops back to the lowest
        /// feature set whatever the result.
        /// </summary>
        private void Button_deactivate_license(object sender, System.Windows.RoutedEventArgs e)
        {
            TB_License_Info.Clear();
            // Stored keys are deleted before the server call, so the local licence is gone even if
            // the release request throws or is refused.
            lv.DeleteAllKeys();

            try
            {
                string responseXml = string.Empty;
                string machineID = GetMachineID();
                ILicenseInfo licInfo = new LicenseInfo();
                string errorMessage = string.Empty;

                lv.DeleteAllKeys();
                // Sends the activationKey field held by this panel, not the text box contents,
                // together with the machine name as the machine ID.
                lv.QlmLicenseObject.ReleaseLicense(webServiceUrl, activationKey, machineID, ref responseXml);

                // ParseResults fills errorMessage in both outcomes, so the server's message is
                // shown whether the release succeeded or not.
                if (lv.QlmLicenseObject.ParseResults(responseXml, ref licInfo, ref errorMessage))
                {
                    TB_License_Info.Text = errorMessage;
                    
                }
                else
                {
                    // update the UI information from the error reported from the web service
                    TB_License_Info.Text = errorMessage;
                    
                }
                LicFeatures = 0;
                SetFeatures();

            }
            catch (System.Exception ex)
            {
                TB_License_Info.Text = ex.Message;
                
            }
            // Runs after the try and catch, so a failed web call still resets LicFeatures to 0 and
            // hides the licensed panels.
            LicFeatures = 0;
            SetFeatures();

        }

        /// <summary>
        /// Validates the stored licence for this machine name and writes the result only when it is
        /// not clean: "False" if validation failed, or "True" if it passed but the library asked
        /// for the key to be removed. A clean pass leaves the box empty.
        /// </summary>
        private void Button_license_info(object sender, System.Windows.RoutedEventArgs e)
        {
            TB_License_Info.Clear();
            bool removeKey = false;
            string errormsg = string.Empty;
            bool status = lv.ValidateLicenseAtStartup(Environment.MachineName, ref removeKey, ref errormsg);
            if (removeKey || status == false)
            {
                TB_License_Info.Text = status.ToString();
            }

        }

        private void TB_Machine_Key_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {

        }
        /// <summary>
        /// Empties the activation key box every time it gains focus, including a key shown by
        /// LoadLicenseInfo, so the user always types the key afresh.
        /// </summary>
        private void TB_ActivationKey_Input_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.TextBox tb = (sender as System.Windows.Controls.TextBox);
            if (tb != null)
            {
                tb.Text = string.Empty;
            }
        }

        private void Button_activate_license(object sender, System.Windows.RoutedEventArgs e)
        {
            Activate(sender, e);
        }
        /// <summary>
        /// Activates the key typed into TB_ActivationKey_Input with the web service, stores the
        /// returned keys, then reloads them and applies the licensed features and raises
        /// QlmActivate.
        /// </summary>
        public void Activate(object sender, EventArgs e)
        {
            try
            {
                string machineID = GetMachineID();
                string responseXml = string.Empty;
                // The encryption key must be set before ActivateLicense so the request and
                // response use it.
                lv.QlmLicenseObject.CommunicationEncryptionKey = communicationEncryptionKey;
                lv.QlmLicenseObject.ActivateLicense(webServiceUrl
                                            , TB_ActivationKey_Input.Text
                                            , machineID
                                            , Environment.MachineName
                                            , qlmVersion
                                            , qlmUserData
                                            , ref responseXml);

                // Get the updated information for the license key from the response XML
                ILicenseInfo licInfo = new LicenseInfo();

                string errorMessage = string.Empty;
                // ParseResults returns false when the server refuses the key; its message is then
                // shown, features drop to 0 and the method returns without reloading keys or
                // raising QlmActivate.
                if (lv.QlmLicenseObject.ParseResults(responseXml, ref licInfo, ref errorMessage))
                {
                    TB_License_Info.Text = errorMessage; ;
                    // The typed key is copied into licInfo and the fields so StoreKeys saves the
                    // key as entered next to the computer key the server returned.
                    licInfo.ActivationKey = TB_ActivationKey_Input.Text;
                    activationKey = licInfo.ActivationKey;
                    computerKey = licInfo.ComputerKey;

                    // save the key information if activation was successful
                    lv.QlmLicenseObject.StoreKeys(activationKey, computerKey);


                    
                }
                else
                {
                    // update the UI information from the error reported from the web service
                    TB_License_Info.Text = errorMessage;
                    LicFeatures = 0;
                    SetFeatures();
                    return;
                    
                }
            }

            catch (System.Exception ex)
            {
                // An exception is only reported; control falls through to LoadLicenseInfo, so
                // features then come from whatever keys are already stored.
                TB_License_Info.Text = resourceManager.GetString("YourLicenseFailedToActivate") + ex.Message;
                

            }
            LoadLicenseInfo();
            
            // Features is read from the licence object after LoadLicenseInfo has validated the
            // stored keys; the values handled by SetFeatures are 1, 3, 4 and 7.
            LicFeatures = lv.QlmLicenseObject.Features;
            SetFeatures();
            OnQlmActivate(sender, e);

        }
        /// <summary>
        /// The machine name is used both as the machine ID and as the computer name in activation,
        /// so renaming the computer changes the ID the licence is bound to.
        /// </summary>
        protected string GetMachineID()
        {
            return Environment.MachineName;

        }
        /// <summary>
        /// Does nothing when no handler is attached to QlmActivate; otherwise it passes the current
        /// licence status and the key text from the input box.
        /// </summary>
        public void OnQlmActivate(object sender, EventArgs e)
        {
            if (null != QlmActivate)
            {
                QlmActivate(lv.QlmLicenseObject.GetStatus(), TB_ActivationKey_Input.Text);
            }
        }
        /// <summary>
        /// Reads the stored activation and computer keys into the shared fields, shows the
        /// activation key and, when a computer key exists, validates the pair locally against this
        /// machine name. ReadKeys is expected to leave both fields non-null because their Length is
        /// read right after.
        /// </summary>
        public void LoadLicenseInfo()
        {
            bool licenseStatus = false;

            // read the stored activation key and computer key (if they exist)
            lv.QlmLicenseObject.ReadKeys(ref activationKey, ref computerKey);

            // if the activation key exists then show it in the UI
            if (activationKey.Length > 0)
            {
                TB_ActivationKey_Input.Text = activationKey;
            }


            // if the computer key exists then check to see if it is valid
            if (computerKey.Length > 0)
            {
                bool keyTampered = false;
                string errorMessage = string.Empty;
                string machineIDInfo = GetMachineID();

                // VALIDATE the license locally
                licenseStatus = lv.ValidateLicense(activationKey, computerKey, ref machineIDInfo, 0, ref keyTampered, ref errorMessage);


            }


        }

        /// <summary>
        /// Looks up an organization by exact name and returns the OrganizationID of the first
        /// matching row, or -1 when the response is empty or has no rows.
        /// </summary>
        private long GetOrganizationID(string organizationName)
        {
            long organizationID = -1;
            string responseXML = string.Empty;
            string dbError = string.Empty;

            // build a filter to locate organization
            string orgFilter = string.Format("OrganizationName='{0}'", (organizationName ?? string.Empty).Replace("'", "''"));

            // get all of the organizations for organizations that match the filter criteria
            lv.QlmLicenseObject.GetOrganizations(string.Empty, orgFilter, ref responseXML, ref dbError);

            DataSet ds = new DataSet("NewDataSet");
            // Setting XmlResolver to null stops the reader from resolving external resources named
            // in the response.
            XmlReader xmlReader = new XmlTextReader(responseXML, XmlNodeType.Document, null) { XmlResolver = null };

            if (!string.IsNullOrEmpty(responseXML))
            {
                // read the xml into the reader for the dataset
                ds.ReadXml(xmlReader);

                // if we have records then let's get them
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // load the organization table view of the dataset
                    DataRowCollection dr = ds.Tables[0].Rows;

                    if (dr != null)
                    {
                        foreach (DataRow myrow in dr)
                        {
                            // Unboxing with (long) requires the column to hold Int64 values; any
                            // other numeric type throws InvalidCastException.
                            organizationID = (long)myrow["OrganizationID"];
                            break;
                        }
                    }
                }
            }
            return organizationID;
        }
        private void TB_ActivationKey_Input_GotMouseCapture(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }
        /// <summary>
        /// Fill colour text for the rhinestones, stored as given, for example "FF0000" without the
        /// hash.
        /// </summary>
        public string RhinestoneFillColor
        {
            get { return _rhinestoneFillColor; }
            set
            {
                string rhinestone_Fill_Color = value;
                // Adds a leading '#' when the text has none anywhere, so "FF0000" is checked as
                // "#FF0000" and "#FF0000" is left as it is.
                if (rhinestone_Fill_Color.Contains("#") == false)
                {
                    rhinestone_Fill_Color = rhinestone_Fill_Color.Insert(0, "#");
                }
                // BrushConverter throws for text it cannot parse, so an unreadable colour leaves
                // _rhinestoneFillColor unchanged. A null value throws earlier, at Contains.
                new BrushConverter().ConvertFromString(rhinestone_Fill_Color);

                _rhinestoneFillColor = value;
            }
        }
        /// <summary>
        /// Circle width handed to PlaceRhinestones by RSEngine; the setter stores any value without checks.
        /// </summary>
        public double RhinestoneCircleWidth
        {
            get { return _rhinestoneCircleWidth; }
            set
            {
                _rhinestoneCircleWidth = value;
            }
        }

        /// <summary>
        /// Circle height handed to PlaceRhinestones; stored without checks, like the width.
        /// </summary>
        public double RhinestoneCircleHeight
        {
            get { return _rhinestoneCircleHeight; }
            set
            {
                _rhinestoneCircleHeight = value;

            }
        }

        /// <summary>
        /// Spacing between circles handed to PlaceRhinestones; stored without checks.
        /// </summary>
        public double RhinestoneCircleDistance
        {
            get { return _rhinestoneCircleDistance; }
            set
            {
                _rhinestoneCircleDistance = value;

            }
        }


        /// <summary>
        /// Opens (true) or closes (false) a batch of CorelDRAW edits. Calls must come in pairs on
        /// the same active document, because the false branch ends the command group and restores
        /// the settings that the true branch began and saved.
        /// </summary>
        private void Optimize(bool use)
        {
            if (use)
            {
                corelApp.CorelScriptTools().BeginWaitCursor();
                // Everything between BeginCommandGroup and EndCommandGroup becomes one undo step
                // in CorelDRAW.
                corelApp.ActiveDocument.BeginCommandGroup();
                corelApp.Optimization = true;
                // Events are turned off and optimization on so CorelDRAW does not redraw or fire
                // handlers for each shape created during the batch.
                corelApp.EventsEnabled = false;
                corelApp.ActiveDocument.SaveSettings();
                corelApp.ActiveDocument.PreserveSelection = false;

            }
            else
            {
                // Undoes the true branch in reverse order, then refreshes the window and
                // application so the shapes created during the batch are drawn.
                corelApp.ActiveDocument.PreserveSelection = true;
                corelApp.ActiveDocument.RestoreSettings();
                corelApp.EventsEnabled = true;
                corelApp.Optimization = false;
                corelApp.ActiveDocument.EndCommandGroup();

                corelApp.ActiveWindow.Refresh();
                corelApp.Application.Refresh();
            }
        }

        /// <summary>
        /// Places rhinestone circles along the selected shapes using the panel's current settings,
        /// inside one Optimize batch.
        /// </summary>
        private void RSEngine(object sender, RoutedEventArgs e)
        {

            Optimize(true);
            try
            {
                // The selection is read after Optimize(true), which has already set
                // PreserveSelection to false.
                var selection = corelApp.ActiveSelectionRange;
                // The selector indices are zero-based and PlaceRhinestones takes one-based modes, so the
                // first entry in each list is passed as 1. IsChecked.Value throws if a check box is
                // in the indeterminate (null) state; the batch is closed all the same.
                PlaceRhinestones(selection,
                        RSModeSelector.SelectedIndex + 1,
                        CB_Rhinestone_SharpCorner.IsChecked.Value,
                        CB_Rhinestone_Distance.IsChecked.Value,
                        CB_Rhinestone_Color.IsChecked.Value,
                        TB_Rhinestone_FillColor.Text,
                        RhinestoneCircleWidth,
                        RhinestoneCircleHeight,
                        RhinestoneCircleDistance,
                        RSAngleModeSelector.SelectedIndex + 1,
                        RSSHapeType.SelectedIndex + 1);
            }
            finally
            {
                Optimize(false);
            }
        }
    }
}
