/*
 * Adds helpers to Unity's Range: Last gives from + count - 1 (from 5, count 3 gives 7; an empty
 * range throws), and Contains tests the half-open span from..from + count.
 */
using System;
using UnityEngine;

namespace Prinovio {
	internal static class RangeExtensions {
		
		public static int Last(this UnityEngine.SocialPlatforms.Range range)
		{
			if(range.count == 0)
			{
				throw new System.InvalidOperationException("Empty range has no to()");
			}
			return range.from + range.count - 1;
		}
		
		public static bool Contains(this UnityEngine.SocialPlatforms.Range range, int num)
		{
			return num >= range.from && num < range.from + range.count;
		}
	}
}
