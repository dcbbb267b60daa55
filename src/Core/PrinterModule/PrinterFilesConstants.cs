/*
 * Fixed absolute paths to the S400 definition and parameter files under the public user folder.
 */
namespace LaserTool.Core.PrinterModule
{
	public static class PrinterFilesConstants
	{
		public const string S400_DefFilePath = @"C:\Users\Public\S400.Def";
		public const string S400_ParameterFilePath = @"C:\Users\Public\ParameterDef.S400";
	}
}
