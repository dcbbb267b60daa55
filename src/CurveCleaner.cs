/*
 * Turns the selected shapes into contour outlines and then tidies the result. ApplyContour can
 * first remove stacked duplicates through the base class. It then contours each shape, separates
 * the contour from its source and deletes the source, keeping the separated pieces in its own
 * ShapesToDelete. DeleteOldObjects later removes those pieces, and FinalizeContour strips the
 * fill, breaks apart, outlines in red and groups whatever is selected. The async wrappers run the
 * same methods on a thread-pool task, and every step reports through the inherited progress
 * events.
 */
using Corel.Interop.VGCore;
using System;
using System.Threading.Tasks;

namespace LaserTool
{
    public class CurveCleaner : UnderlyingDuplicateLinesRemover
    {
        private Corel.Interop.VGCore.Application corelApp;
        /// <summary>
        /// This list is separate from the base class's private list of duplicates. It holds only
        /// what ApplyContour separated and stays null until ApplyContour first runs.
        /// </summary>
        private ShapeRange ShapesToDelete { get; set; }
        public CurveCleaner(Corel.Interop.VGCore.Application corelApp) : base(corelApp)
        {
            this.corelApp = corelApp;

        }
        public async Task ApplyContourAsync(cdrContourDirection cdrContourDirection = cdrContourDirection.cdrContourOutside, double contourValue = .025, bool enableOptimization = true, bool deleteUnderlyingDupLines = false)
        {
            await Task.Run(() => { ApplyContour(cdrContourDirection, contourValue, enableOptimization, deleteUnderlyingDupLines); }).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task DeleteOldObjectsAsync()
        {
            await Task.Run(() => { DeleteOldObjects(); }).ConfigureAwait(continueOnCapturedContext: false);
        }

        public void ApplyContour(cdrContourDirection cdrContourDirection, double value, bool enableOptimization, bool deleteUnderlyingDupLines)
        {
            ShapeRange shapes = corelApp.CreateShapeRange();
            // The list is reset on every run, so DeleteOldObjects sees leftovers from the latest
            // contour pass alone.
            ShapesToDelete = corelApp.CreateShapeRange();

            try
            {
                // Duplicate removal runs before BoostStart because the base search opens and
                // closes its own boost session.
                if (deleteUnderlyingDupLines) { DeleteUnderlyingDups(); }
                CorelAppExtension.BoostStart(corelApp, $"{cdrContourDirection}", enableOptimization);

                shapes = CorelAppExtension.GetActiveSelectionRange(corelApp);
                shapes.CreateSelection();
                shapes.UngroupAll();

                double progressValue = 0;
                foreach (Shape s in shapes)
                {
                    if (enableOptimization) s.CreateSelection();
                    // The offset is taken as millimetres and converted to the document unit, so
                    // 0.025 mm becomes about 0.000984 in an inch document. One contour step is
                    // made, and it copies the source's uniform fill colour.
                    var effect = s.CreateContour(cdrContourDirection, corelApp.ConvertUnits(value, cdrUnit.cdrMillimeter, corelApp.ActiveDocument.Unit), 1, cdrFountainFillBlendType.cdrDirectFountainFillBlend, null, s.Fill.UniformColor.GetCopy(), null, 0, 0, cdrContourEndCapType.cdrContourSquareCap, cdrContourCornerType.cdrContourCornerMiteredOffsetBevel, 0);

                    var separation = effect.Separate();
                    // Separate splits the contour effect into independent shapes, which are queued
                    // for DeleteOldObjects before the source shape is removed.
                    if (separation != null) { ShapesToDelete.AddRange(separation); }
                    s.Delete();

                    // progressValue is a double, so the division keeps fractions: with 4 shapes
                    // the bar reads 25, 50, 75 and 100.
                    OnUpdateProgressBar(Convert.ToInt32(((progressValue += 1) / shapes.Count) * 100));
                    OnUpdateUInfo(string.Format(Properties.Language.ApplyingContourCaption, progressValue));
                }

                CorelAppExtension.BoostFinish(corelApp, true);
            }
            catch (Exception ex)
            {
                CorelAppExtension.BoostFinish(corelApp, true);
                OnUpdateUInfo(ex.Message);
                corelApp.ActiveDocument.Undo(0);
            }
           
        }

        public void SelectSmartFillTool()
        {
            // The method stops early for a missing or empty selection.
            if ((corelApp.ActiveSelection?.Shapes.Count ?? 0) == 0) { return; }

            // The click-inside hint is shown only when the application's major version is above
            // 17.
            if (corelApp.Application.VersionMajor > 17)
            {
                corelApp.FrameWork.ShowMessageBox(LaserTool.Properties.Language.ClickInsideGeometry, null, 0, null, null, null, cuiMessageBoxFlags.Default, null);
            }

            // select tool
            corelApp.ActiveTool = cdrTools.cdrToolFill;
            corelApp.ActiveWindow.Activate();

            // activate smart fill tool
            corelApp.FrameWork.Automation.InvokeItem(Core.InvokeNumber.SmartFillTool);

            // update message
            OnUpdateUInfo(string.Format(Properties.Language.SelectSmartFillToolCaption));

            // Sets the Name object data of the current selection to the localized Result text.
            corelApp.ActiveSelection.ObjectData["Name"].Value = Properties.Language.Result;
        }

        public void DeleteOldObjects()
        {
            try
            {
                CorelAppExtension.BoostStart(corelApp, Properties.Language.DeleteOldObjects, enableOptimization: true);

                // This branch covers calls made before any contour pass, and the finally block
                // still ends the boost session after the early return.
                if (ShapesToDelete == null || ShapesToDelete.Count == 0)
                {
                    OnUpdateUInfo(String.Format(Properties.Language.ObjectsDeleted, ShapesToDelete?.Count ?? 0));
                    return;
                }
                else
                {
                    int count = ShapesToDelete.Count;
                    ShapesToDelete.CreateSelection();
                    ShapesToDelete.Delete();
                    // The pieces are gone, so a second call has nothing left to delete.
                    ShapesToDelete = corelApp.CreateShapeRange();
                    
                    OnUpdateUInfo(string.Format(Properties.Language.ObjectsDeleted, count));
                }
            }
            finally { CorelAppExtension.BoostFinish(corelApp, refreshWindow: true); }

        }

        public void FinalizeContour()
        {
            try
            {
                CorelAppExtension.BoostStart(corelApp, Properties.Language.NoFill_PenWidth, true);

                ShapeRange refreshedShapes = CorelAppExtension.GetActiveSelectionRange(corelApp);

                refreshedShapes.ApplyNoFill();
                // BreakApart runs after the fill is removed, splitting combined curves into
                // separate shapes; the selection is read again so each piece gets its own outline
                // below.
                refreshedShapes.BreakApart();
                refreshedShapes = CorelAppExtension.GetActiveSelectionRange(corelApp);

                foreach (Shape s in refreshedShapes)
                {
                    // Each shape gets a 0.003-wide red outline, and the remaining arguments are
                    // left undefined.
                    s.Outline.SetProperties(Core.PenWidth.HairLine, null, corelApp.Application.CreateRGBColor(255, 0, 0), null, null, cdrTriState.cdrUndefined, cdrTriState.cdrUndefined, cdrOutlineLineCaps.cdrOutlineUndefinedLineCaps, cdrOutlineLineJoin.cdrOutlineUndefinedLineJoin, -9999, 0, -1, 0, 0);
                }
                
                refreshedShapes.Group();

                CorelAppExtension.BoostFinish(corelApp, true);
            }
            catch (Exception ex)
            {
                CorelAppExtension.BoostFinish(corelApp, true);
                OnUpdateUInfo(ex.Message);
                corelApp.ActiveDocument.Undo(0);
            }
            
        }

    }
}
