/*
 * Finds curves that lie exactly on top of others, then highlights, deletes or joins them.
 * FindUnderlyingDups ungroups the selection and converts it to curves. It marks every shape whose
 * position, size and node count match an earlier shape within 0.0001, plus any shape smaller than
 * that in both dimensions, and keeps them in ShapesToDelete. The highlight and delete steps run the
 * search again on the current selection, and deletion selects and stores the remaining shapes
 * for CloseOpenGeometries. The async wrappers run each step on a thread-pool task.
 */
using Corel.Interop.VGCore;
using System;
using System.Threading.Tasks;

namespace LaserTool
{
    public class UnderlyingDuplicateLinesRemover : ProgressNotifier
    {
        private Corel.Interop.VGCore.Application corelApp;

        private ShapeRange ShapesToDelete { get; set; }
        /// <summary>
        /// DeleteUnderlyingDups sets this to the selection left after deletion, and each new search
        /// clears it so CloseOpenGeometries does not reuse an older range.
        /// </summary>
        private ShapeRange ShapeRangeAfterDuplicatesRemoved { get; set; }
        

        public UnderlyingDuplicateLinesRemover(Corel.Interop.VGCore.Application corelApp)
        {
            this.corelApp = corelApp;
        }

        public async Task FindUnderlyingDupsAsync()
        {
            await Task.Run(() => { FindUnderlyingDups(); }).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task HighlightUnderlyingDupsAsync()
        {
            await Task.Run(() => { HighlightUnderlyingDups(); }).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task DeleteUnderlyingDupsAsync()
        {
            await Task.Run(() => { DeleteUnderlyingDups(); }).ConfigureAwait(continueOnCapturedContext: false);
        }


        public void FindUnderlyingDups()
        {
            ShapeRangeAfterDuplicatesRemoved = null;
            ShapesToDelete = null;

            // Columns 0 to 4 hold the X, Y, width, height and node count of each shape kept as an
            // original.
            double[,] storeAttributes = { };
            double i = 0;
            double curID = 0;
            double x, y, w, h;
            // This tolerance is used for every coordinate and size comparison below.
            double threshold = .0001;

            try
            {
                CorelAppExtension.BoostStart(corelApp, "", true);


                int pts;
                bool Found;

                ShapeRange selRange = CorelAppExtension.GetActiveSelectionRange(corelApp);

                // An empty selection ends the boost session and returns here with no
                // ShapesToDelete.
                if (selRange.Count == 0)
                {
                    CorelAppExtension.BoostFinish(corelApp, true);
                    return;
                }

                selRange.UngroupAll();
                selRange.ConvertToCurves();

                // The selection is fetched again after ungrouping and conversion, and the array is
                // sized from this fresh count.
                selRange = CorelAppExtension.GetActiveSelectionRange(corelApp);

                storeAttributes = (double[,])storeAttributes.ResizeArray(selRange.Count, 5);
                OnUpdateUInfo(Properties.Language.FindingDuplicateCurves);
                OnUpdateProgressBar(0);

                ShapesToDelete = corelApp.CreateShapeRange();

                foreach (Shape s in selRange.Shapes)
                {
                    curID++;
                    // curID is a double, so with 8 shapes the second one reports 25.
                    OnUpdateProgressBar(Convert.ToInt32((curID/selRange.Count)*100));
                    x = s.PositionX;
                    y = s.PositionY;
                    pts = s.Curve.Nodes.Count;
                    w = s.SizeWidth;
                    h = s.SizeHeight;
                    Found = false;
                    // Shapes narrower and shorter than the tolerance count as degenerate and are
                    // marked without being compared.
                    if (w < threshold && h < threshold)
                    {
                        ShapesToDelete.Add(s);
                        i++;
                    }
                    else
                    {
                        for (int N = 0; N < i; N++)
                        {
                            if (Math.Abs(storeAttributes[N, 0] - x) < threshold)
                            {
                                if (Math.Abs(storeAttributes[N, 1] - y) < threshold)
                                {
                                    if (Math.Abs(storeAttributes[N, 2] - w) < threshold)
                                    {
                                        if (Math.Abs(storeAttributes[N, 3] - h) < threshold)
                                        {
                                            // A match needs all four measurements within 0.0001
                                            // and an equal node count. For example, two four-node
                                            // squares at X 10 and X 10.00005 match, so the later
                                            // one is marked and the first one stays.
                                            if (storeAttributes[N, 4] == pts)
                                            {
                                                ShapesToDelete.Add(s);
                                                Found = true;
                                                OnUpdateUInfo(string.Format(Properties.Language.UnderlyingDuplicateLinesFound, ShapesToDelete.Count));
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Only shapes that matched nothing become new reference rows, so later
                        // copies are compared against the first occurrence.
                        if (!Found)
                        {
                            storeAttributes[Convert.ToInt32(i), 0] = x;
                            storeAttributes[Convert.ToInt32(i), 1] = y;
                            storeAttributes[Convert.ToInt32(i), 2] = w;
                            storeAttributes[Convert.ToInt32(i), 3] = h;
                            storeAttributes[Convert.ToInt32(i), 4] = pts;
                            i++;
                        }
                    }
                }
                CorelAppExtension.BoostFinish(corelApp, true);

                corelApp.ActiveWindow.ActiveView.ToFitSelection();
                OnUpdateUInfo(string.Format(Properties.Language.UnderlyingDuplicateLinesFound, ShapesToDelete.Count));
            }
            catch (System.Exception ex)
            {
                CorelAppExtension.BoostFinish(corelApp, true);
                // On failure, the boost session is closed, Undo is called on the document and the
                // error text is reported.
                corelApp.ActiveDocument.Undo(0);
                OnUpdateUInfo(ex.Message);
            }
            
        }

        public void HighlightUnderlyingDups()
        {
            // The search runs on every call, so highlighting works without a prior Find call and
            // never reuses shapes of an earlier selection.
            FindUnderlyingDups();

            try
            {
                // The list can still be null when the search returned on an empty selection before
                // creating it.
                if (ShapesToDelete == null) { return; }
                if (ShapesToDelete.Count == 0) { return; }
            }
            catch (Exception msg)
            {
                MessageBox.MsgShow(corelApp, msg.Message);
            }

            OnUpdateProgressBar(0);

            string messageUdates;
            int curID;

            messageUdates = string.Format(Properties.Language.UnderlyingDuplicateLinesHighlighted, ShapesToDelete.Count);
            curID = 0;

            //Get the units for use later
            var docUnits = "";
            if (corelApp != null)
            {
                if (corelApp.AppWindow != null)
                {
                    //Sometimes the welcome screen will be the current window and no document is open/created.
                    if (corelApp.AppWindow.Caption.Contains("Welcome Screen"))
                    {

                    }
                    else
                    {
                        if (corelApp.ActiveDocument != null)
                        {
                            docUnits = corelApp.ActiveDocument.Unit.ToString();
                            // Any unit other than millimetres is treated as inches.
                            if (docUnits == "cdrMillimeter") { docUnits = "mm"; } else { docUnits = "inch"; }
                        }
                    }
                }
            }

            var lineOutWidth = 1.0;
            // The highlight outline is 1 mm wide, or 1/25.4 ≈ 0.0394 in inch documents.
            if (docUnits == "inch") { lineOutWidth = lineOutWidth / 25.4; }


            foreach (Shape shape in ShapesToDelete)
            {
                shape.Outline.SetProperties(lineOutWidth, null, corelApp.Application.CreateRGBColor(255, 255, 0), null, null, cdrTriState.cdrUndefined, cdrTriState.cdrUndefined, cdrOutlineLineCaps.cdrOutlineUndefinedLineCaps, cdrOutlineLineJoin.cdrOutlineUndefinedLineJoin, -9999, 0, -1, 0, 0);

                curID++;
                // Integer arithmetic: with 3 marked shapes, the bar reads 33, 66 and 100.
                OnUpdateProgressBar(curID * 100 / ShapesToDelete.Count);
                OnUpdateUInfo(String.Format(Properties.Language.DuplicateLinesHighlighted, curID));
            }
            OnUpdateUInfo(Properties.Language.AllDuplicateLinesHighlighted);
            OnUpdateUInfo(messageUdates);
          
        }

        public void DeleteUnderlyingDups()
        {
            FindUnderlyingDups();

            try
            {
                if (ShapesToDelete == null) { return; }
                if (ShapesToDelete.Count == 0) { return; }
            }
            catch (Exception msg)
            {
                MessageBox.MsgShow(corelApp, msg.Message);
            }

            // The count is taken before Delete so the message reports the number of shapes
            // removed.
            int delCount = ShapesToDelete.Count;
            ShapeRange remaining = CorelAppExtension.GetActiveSelectionRange(corelApp);
            remaining.RemoveRange(ShapesToDelete);
            ShapesToDelete.CreateSelection();
            ShapesToDelete.Delete();
            // The rest of the selection is selected again, so the selection read afterwards holds
            // what remains for CloseOpenGeometries and for a contour that follows.
            remaining.CreateSelection();

            OnUpdateUInfo(string.Format(Properties.Language.UnderlyingDuplicateLinesDeleted, delCount));

            ShapeRangeAfterDuplicatesRemoved = CorelAppExtension.GetActiveSelectionRange(corelApp);
        }

        public void CloseOpenGeometries()
        {
            // Falls back to the current selection when no deletion pass has stored one.
            if (ShapeRangeAfterDuplicatesRemoved == null || ShapeRangeAfterDuplicatesRemoved.Shapes.Count == 0)
            {
                ShapeRangeAfterDuplicatesRemoved = CorelAppExtension.GetActiveSelectionRange(corelApp);
            }

            if (ShapeRangeAfterDuplicatesRemoved.Count == 0) { return; }

            OnUpdateUInfo(Properties.Language.ClosingOpenGeometries);

            ShapeRangeAfterDuplicatesRemoved.CreateSelection();
            object[] parameters = new object[] { 0.01 };
            // The JoinCurves custom command acts on the selection made just before it and receives
            // 0.01 as its single parameter.
            ShapeRangeAfterDuplicatesRemoved.CustomCommand("ConvertTo", "JoinCurves", ref parameters);

            OnUpdateUInfo(Properties.Language.OpenGeometriesClosed);
        }
    }
}
