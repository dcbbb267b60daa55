/*
 * Contract for driving a print dialog: definition and parameter file paths, a definition-file
 * check, and two async automation routes.
 */
using System.Threading.Tasks;

namespace LaserTool.Interfaces
{
	internal interface IPrinterDialog
	{
		string DefFilePath { get; }
		string ParameterFilePath { get; }

		Task AutomateByName(string printerName, int mainProcessId);
		bool DefFileExists();
		Task AutomateByVisibility(int mainProcessId, nint mainWindowHandle, nint printDialogHandle);
	}
}
