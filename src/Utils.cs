using System;

public static class Utils
{
	public static T ToEnum<T>(string value)
	{
		return (T)Enum.Parse(typeof(T), value);
	}
}
