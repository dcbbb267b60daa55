/*
 * Resizes an array of any rank: a new array of the same element type with the given lengths,
 * holding every old cell whose indexes still fit.
 */
using System;

namespace LaserTool
{
	public static class ArrayExtensions
	{
		public static Array ResizeArray(this Array array, params int[] lengths)
		{
			Array resized = Array.CreateInstance(array.GetType().GetElementType(), lengths);
			int[] index = new int[array.Rank];
			for (int cell = 0; cell < array.Length; cell++)
			{
				// Walks the old cells in row-major order.
				int rest = cell;
				bool fits = true;
				for (int dimension = array.Rank - 1; dimension >= 0; dimension--)
				{
					index[dimension] = rest % array.GetLength(dimension);
					rest /= array.GetLength(dimension);
					fits &= index[dimension] < lengths[dimension];
				}
				if (fits) resized.SetValue(array.GetValue(index), index);
			}
			return resized;
		}
	}
}
