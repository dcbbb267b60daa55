/*
 * Message boxes for the panel and its tools. Show uses WPF's box; MsgShow asks the host's own
 * message box with the buttons chosen and maps the pressed button back to a result.
 */
using Corel.Interop.VGCore;

namespace LaserTool
{
	public static class MessageBox
	{
		public enum DialogButtons
		{
			Ok,
			YesNo
		}

		public enum DialogResult
		{
			Ok,
			Yes,
			No
		}

		public static System.Windows.MessageBoxResult Show(string text)
		{
			return System.Windows.MessageBox.Show(text);
		}

		public static DialogResult MsgShow(Application app, string text, string caption = "", DialogButtons buttons = DialogButtons.Ok)
		{
			if (buttons == DialogButtons.YesNo)
			{
				// The host answers with the number of the pressed button, counting from 1.
				return app.FrameWork.ShowMessageBox(text, caption, 0, "Yes", "No") == 2 ? DialogResult.No : DialogResult.Yes;
			}
			app.FrameWork.ShowMessageBox(text, caption, 0, "OK");
			return DialogResult.Ok;
		}
	}
}
