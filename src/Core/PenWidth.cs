/*
 * Holds one fixed outline width, 0.003, as a double.
 */
namespace LaserTool.Core
{
	public static class PenWidth
	{
		public const double HairLine = 0.003;
	}
}
