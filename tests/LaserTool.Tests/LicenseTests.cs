using LaserTool.Properties;
using QLM;
using QlmLicenseLib;
using Xunit;

namespace LaserTool.Tests
{
	public class LicenseTests
	{
		[Fact]
		public void Start_up_without_a_stored_key_asks_for_activation()
		{
			bool needsActivation = false;
			string message = "";

			bool valid = new LicenseValidator().ValidateLicenseAtStartup("computer", ref needsActivation, ref message);

			Assert.False(valid);
			Assert.True(needsActivation);
			Assert.Equal(Language.NoLicenseKeyFound, message);
		}

		[Fact]
		public void Activation_is_refused_and_unlocks_no_feature()
		{
			var validator = new LicenseValidator();
			string response = "";
			ILicenseInfo info = new LicenseInfo();
			string message = "";

			validator.QlmLicenseObject.ActivateLicense("https://licensing.example/qlmlicenseserver/qlmservice.asmx", "ANY-KEY", "computer", "computer", "5.0.00", "", ref response);

			Assert.False(validator.QlmLicenseObject.ParseResults(response, ref info, ref message));
			Assert.Equal(0, validator.QlmLicenseObject.Features);
			Assert.Equal("", info.ComputerKey);
		}
	}
}
