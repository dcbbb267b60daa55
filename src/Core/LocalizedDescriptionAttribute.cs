/*
 * A description whose text is looked up by key in a resource class, so enum labels follow the
 * language of the resources.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace LaserTool.Core
{
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private readonly string _key;
		private readonly ResourceManager _resourceManager;

		public LocalizedDescriptionAttribute(string key, Type resourceType)
		{
			_key = key;
			_resourceManager = (ResourceManager)resourceType.GetProperty(nameof(Properties.Language.ResourceManager)).GetValue(null);
		}

		public override string Description => _resourceManager.GetString(_key);
	}
}
