/*
 * Dialog that shows a formatted current/total status line and a bar. The caller supplies the
 * percent, which fits the bar's default 0–100 range.
 */
using System.Windows;
using LaserTool.Properties;

namespace LaserTool
{
	/// <summary>
	/// Interaction logic for ProgressDialog.xaml
	/// </summary>
	public partial class ProgressDialog : Window
	{
		public ProgressDialog()
		{
			InitializeComponent();
		}

		public void UpdateProgress(int current, int total, double percent)
		{
			StatusText.Text = string.Format(LaserTool.Properties.Language.ProgressDialogStatus, current, total);
			ProgressBar.Value = percent;
		}
	}
}
