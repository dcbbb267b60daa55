/*
 * Plays the host's part: makes the host stand-in's application with one new document, creates the
 * panel with it as the host does (new DockerUI(app)) and shows it in a window.
 */
using System;
using System.Windows;

namespace DockerHost
{
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			var app = new Corel.Interop.VGCore.Application();
			app.CreateDocument();
			new Application().Run(new Window { Title = "LaserTool", Width = 420, Height = 800, Content = new LaserTool.DockerUI(app) });
		}
	}
}
