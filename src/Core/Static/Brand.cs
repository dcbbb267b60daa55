/*
 * Tells which brand this build is for: the VELVIVIK build symbol selects that brand, its absence
 * the default one.
 */
namespace LaserTool.Core.Static
{
	public static class Brand
	{
		public static bool IsVelvivikPrepocessorDefined()
		{
#if VELVIVIK
			return true;
#else
			return false;
#endif
		}
	}
}
