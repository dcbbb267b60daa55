/*
 * Integer codes 0, 1 and 2 that name the three registration mark shapes.
 */
namespace LaserTool
{
	public static class MarkType
	{
		public const int Square = 0;
		public const int Cross = 1;
		public const int Circle = 2;
	}
}
