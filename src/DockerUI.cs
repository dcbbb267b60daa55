/*
 * Code-behind for the docker panel. On load it builds the caption from a product name, `level` and
 * the assembly version, and applies the saved theme. It then attaches a window message hook and a
 * thread keyboard hook, fills the barcode-format list and refreshes the image-integration state.
 * The licence check is awaited last. Two helpers report network availability, one inline and one
 * on a background thread, and both treat any exception as "unavailable".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using LaserTool.Core.Static;
using QlmLicenseLib;

namespace LaserTool
{
	public partial class DockerUI : UserControl
	{
		/// <summary>
		/// Records an exported image's path and last write time, along with the original file path,
		/// shape, layer, position, size, rotation and name captured for one image edit.
		/// </summary>
		private sealed class LaserImageEditSession
		{
			public string ExportedImagePath
			{
				get;
				set;
			}

			public DateTime ExportedImageWriteTimeUtc
			{
				get;
				set;
			}

			public string OriginalFilePath
			{
				get;
				set;
			}

			public Corel.Interop.VGCore.Shape OriginalShape
			{
				get;
				set;
			}

			public Corel.Interop.VGCore.Layer OriginalLayer
			{
				get;
				set;
			}

			public double LeftX
			{
				get;
				set;
			}

			public double TopY
			{
				get;
				set;
			}

			public double Width
			{
				get;
				set;
			}

			public double Height
			{
				get;
				set;
			}

			public double RotationAngle
			{
				get;
				set;
			}

			public string OriginalName
			{
				get;
				set;
			}
		}

		public static class xHoles
		{
			public const int FourHoles = 0;
			public const int TwoHoles = 1;
		}

		private static int LicFeatures = 0;

		/// <summary>
		/// Matches each run of one or more non-digit characters, so "12-ab3" has the single match
		/// "-ab".
		/// </summary>
		private static readonly Regex _nonDigitRegex = new Regex("[^0-9]+");

		private void ErrorMessage_Check_EncodeableObjects()
		{
			TB_Info.Text = resourceManager.GetString("CopySignWarningNoObjectSelected");
		}

		// If an exception occurs, we assume the network is disconnected.
		internal static bool IsNetworkAvailableFast_Sync()
		{
			bool returnValue = false;
			try
			{
				returnValue = NetworkInterface.GetIsNetworkAvailable();
			}
			catch
			{
				returnValue = false;
			}
			return returnValue;
		}

		/// <summary>
		/// Runs the same query on a thread-pool thread so the awaiting UI thread is not blocked,
		/// and any exception again yields false.
		/// </summary>
		internal async static Task<bool> IsNetworkAvailableFast_Async()
		{
			bool returnValue = false;
			try
			{
				returnValue = await Task.Run(() => NetworkInterface.GetIsNetworkAvailable());
			}
			catch
			{
				returnValue = false;
			}
			return returnValue;
		}

		private async void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			string productName;
			if (Brand.IsVelvivikPrepocessorDefined())
			{
				productName = LaserTool.Properties.Language.ProductName_Velvivik;
			}
			else
			{
				productName = LaserTool.Properties.Language.ProductName_WELMELIO;
			}
			AddonCaption.Content = productName + level + " " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
			stylesController.LoadThemeFromPreference();
			_hwndSource = PresentationSource.FromVisual(this) as HwndSource;
			if (_hwndSource != null)
			{
				_hwndSource.AddHook(TabKeyHook);
			}
			// The zero-handle check stops a second hook being installed if Loaded fires again. The
			// delegate is kept in a field so the garbage collector cannot free it while native
			// code still calls it.
			if (_keyboardHookHandle == IntPtr.Zero)
			{
				_keyboardHookProc = KeyboardHookCallback;
				// Passing the current thread id with a null module handle limits the hook to this
				// UI thread.
				_keyboardHookHandle = SetWindowsHookEx(2, _keyboardHookProc, IntPtr.Zero, GetCurrentThreadId());
			}
			if (sortTypeComboBox.Items?.Count > 0)
			{
				sortTypeComboBox.SelectedIndex = 0;
			}
			// Every name in ZXing's BarcodeFormat enum except those the bitmap renderer cannot
			// encode. Except also removes duplicate names.
			List<string> encodeableFormats = Enum.GetNames(typeof(ZXing.BarcodeFormat))
				.Except(CodeGenerator.CodeGenerator.GetBitmapRendererEncoderUnsupportedFormatsList())
				.ToList();
			CB_EncodeableBarcodeFormats.ItemsSource = encodeableFormats;
			if (CB_EncodeableBarcodeFormats.Items.Count > 0)
			{
				CB_EncodeableBarcodeFormats.SelectedItem = encodeableFormats.FirstOrDefault();
			}
			UpdateLaserImageIntegrationState();
			await CheckLicense();
		}

		private delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

		public delegate void QlmCloseHandler();

		public delegate void QlmActivateHandler(ELicenseStatus status, string message);
	}
}
