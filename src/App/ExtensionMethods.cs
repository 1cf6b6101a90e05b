using System;

namespace App
{
	internal static class TimeSpanFormatting
	{
		public static string ToHumanString(this TimeSpan span)
		{
			string result = "";
			if (Holder48.Invoke(ref span) > CodeMapper.Resolve(1092))
			{
				int firstPart = Holder48.Invoke(ref span);
				result = Holder152.Invoke(result, DefaultHolder069.Invoke(StringConstants.Get(4383), DefaultHolder138.Invoke(ref firstPart)));
				int secondPart = Holder62.Invoke(ref span);
				result = Holder152.Invoke(result, DefaultHolder069.Invoke(StringConstants.Get(4383), Holder54.Invoke(ref secondPart, StringConstants.Get(4392))));
				int thirdPart = InstanceHolder101.Invoke(ref span);
				result = Holder152.Invoke(result, DefaultHolder069.Invoke(StringConstants.Get(4397), Holder54.Invoke(ref thirdPart, StringConstants.Get(4392))));
			}
			else if (Holder62.Invoke(ref span) > CodeMapper.Resolve(1096))
			{
				int secondPart = Holder62.Invoke(ref span);
				result = Holder152.Invoke(result, DefaultHolder069.Invoke(StringConstants.Get(4383), DefaultHolder138.Invoke(ref secondPart)));
				int thirdPart = InstanceHolder101.Invoke(ref span);
				result = Holder152.Invoke(result, DefaultHolder069.Invoke(StringConstants.Get(4397), Holder54.Invoke(ref thirdPart, StringConstants.Get(4392))));
			}
			else if (InstanceHolder101.Invoke(ref span) > CodeMapper.Resolve(1100))
			{
				int thirdPart = InstanceHolder101.Invoke(ref span);
				result = Holder152.Invoke(result, DefaultHolder069.Invoke(StringConstants.Get(4397), DefaultHolder138.Invoke(ref thirdPart)));
			}
			return result;
		}

		public static string ToCompactString(this TimeSpan span)
		{
			string result = "";
			if (Holder48.Invoke(ref span) > CodeMapper.Resolve(1104))
			{
				int firstPart = Holder48.Invoke(ref span);
				result = Holder152.Invoke(result, DefaultHolder069.Invoke(StringConstants.Get(4404), DefaultHolder138.Invoke(ref firstPart)));
			}
			if (Holder62.Invoke(ref span) > CodeMapper.Resolve(1108))
			{
				int secondPart = Holder62.Invoke(ref span);
				result = Holder152.Invoke(result, DefaultHolder069.Invoke(StringConstants.Get(4413), DefaultHolder138.Invoke(ref secondPart)));
			}
			if (InstanceHolder101.Invoke(ref span) > CodeMapper.Resolve(1112))
			{
				int thirdPart = InstanceHolder101.Invoke(ref span);
				result = Holder152.Invoke(result, DefaultHolder069.Invoke(StringConstants.Get(4422), DefaultHolder138.Invoke(ref thirdPart)));
			}
			return result;
		}
	}
}
