/*
 * Gives the panel the colours of the host's window scheme: a dark scheme gets a dark background
 * with light text, any other scheme a light one with dark text. DockerUI.xaml reads the two brushes
 * as dynamic resources, so a new theme shows at once.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace LaserTool.Styles
{
	public class StylesController
	{
		private readonly ResourceDictionary resources;
		private readonly Corel.Interop.VGCore.Application corelApp;

		public StylesController(ResourceDictionary resources, Corel.Interop.VGCore.Application corelApp)
		{
			this.resources = resources;
			this.corelApp = corelApp;
		}

		public void LoadThemeFromPreference()
		{
			string scheme = Convert.ToString(corelApp.GetApplicationPreferenceValue("WindowScheme", "Colorscheme"));
			bool dark = scheme.IndexOf("dark", StringComparison.OrdinalIgnoreCase) >= 0 || scheme.IndexOf("black", StringComparison.OrdinalIgnoreCase) >= 0;
			resources["PanelBackgroundBrush"] = new SolidColorBrush(dark ? Color.FromRgb(0x3C, 0x3C, 0x3C) : Color.FromRgb(0xF0, 0xF0, 0xF0));
			resources["PanelForegroundBrush"] = dark ? Brushes.WhiteSmoke : Brushes.Black;
		}
	}
}
