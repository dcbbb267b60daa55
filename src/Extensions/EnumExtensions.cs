/*
 * Finds the enum member whose description, or else name, is the given text.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace LaserTool.Extensions
{
	public static class EnumExtensions
	{
		public static T GetValueFromDescription<T>(this string description)
		{
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if (field.GetCustomAttribute<DescriptionAttribute>()?.Description == description || field.Name == description)
				{
					return (T)field.GetValue(null);
				}
			}
			return default(T);
		}
	}
}
