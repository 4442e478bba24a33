using System;

namespace ExtensionMethods
{
	public static class StringExtensions
	{
		/// <summary>Whether value occurs in source under the given comparison.</summary>
		public static bool Contains(this string source, string value, StringComparison comparison)
		{
			return source.IndexOf(value, comparison) >= 0;
		}
	}
}
