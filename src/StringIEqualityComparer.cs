/*
 * Compares strings without regard to case, e.g. barcode format names typed in any case.
 */
using System;
using System.Collections.Generic;

namespace LaserTool
{
	public class StringIEqualityComparer : IEqualityComparer<string>
	{
		public bool Equals(string x, string y)
		{
			return string.Equals(x, y, StringComparison.OrdinalIgnoreCase);
		}

		public int GetHashCode(string obj)
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
		}
	}
}
