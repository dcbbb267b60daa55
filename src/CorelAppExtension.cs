/*
 * Opens and closes one undoable, fast editing session on the host for the non-UI tools, with the
 * same steps as the panel's boostStart and boostFinish, and reads the active selection as a range.
 */
using Corel.Interop.VGCore;

namespace LaserTool
{
	public static class CorelAppExtension
	{
		public static void BoostStart(Application app, string undoName, bool enableOptimization)
		{
			app.ActiveDocument.BeginCommandGroup(undoName);
			app.Optimization = enableOptimization;
			app.EventsEnabled = false;
			app.ActiveDocument.SaveSettings();
			app.ActiveDocument.PreserveSelection = false;
		}

		public static void BoostFinish(Application app, bool refreshWindow)
		{
			app.ActiveDocument.PreserveSelection = true;
			app.ActiveDocument.RestoreSettings();
			app.EventsEnabled = true;
			app.Optimization = false;
			app.ActiveDocument.EndCommandGroup();
			app.Refresh();
			if (refreshWindow) app.ActiveWindow.Refresh();
		}

		public static ShapeRange GetActiveSelectionRange(Application app)
		{
			return app.ActiveSelectionRange;
		}
	}
}
