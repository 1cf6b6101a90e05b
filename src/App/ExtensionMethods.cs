/*
 * Extension methods that turn a TimeSpan into text in two layouts, taking format strings and
 * per-unit thresholds from StringConstants and CodeMapper lookups. Both read the Hours, Minutes
 * and Seconds components, so whole days and milliseconds never show, and both return an empty
 * string when no unit passes its threshold.
 */
using System;

namespace App
{
	internal static class TimeSpanFormatting
	{
		public static string ToHumanString(this TimeSpan span)
		{
			string result = "";
			// Only the first branch whose leading unit passes runs, and that branch also adds
			// every smaller unit.
			if (span.Hours > CodeMapper.Resolve(1092))
			{
				result = string.Concat(result, string.Format(StringConstants.Get(4383), span.Hours.ToString()));
				// Trailing units take a looked-up number format, unlike the leading unit's plain
				// ToString.
				result = string.Concat(result, string.Format(StringConstants.Get(4383), span.Minutes.ToString(StringConstants.Get(4392))));
				result = string.Concat(result, string.Format(StringConstants.Get(4397), span.Seconds.ToString(StringConstants.Get(4392))));
			}
			else if (span.Minutes > CodeMapper.Resolve(1096))
			{
				result = string.Concat(result, string.Format(StringConstants.Get(4383), span.Minutes.ToString()));
				result = string.Concat(result, string.Format(StringConstants.Get(4397), span.Seconds.ToString(StringConstants.Get(4392))));
			}
			else if (span.Seconds > CodeMapper.Resolve(1100))
			{
				result = string.Concat(result, string.Format(StringConstants.Get(4397), span.Seconds.ToString()));
			}
			return result;
		}

		public static string ToCompactString(this TimeSpan span)
		{
			string result = "";
			// Each unit is tested on its own, so a middle unit can be left out while the units
			// around it still appear.
			if (span.Hours > CodeMapper.Resolve(1104))
			{
				result = string.Concat(result, string.Format(StringConstants.Get(4404), span.Hours.ToString()));
			}
			if (span.Minutes > CodeMapper.Resolve(1108))
			{
				result = string.Concat(result, string.Format(StringConstants.Get(4413), span.Minutes.ToString()));
			}
			if (span.Seconds > CodeMapper.Resolve(1112))
			{
				result = string.Concat(result, string.Format(StringConstants.Get(4422), span.Seconds.ToString()));
			}
			return result;
		}
	}
}
