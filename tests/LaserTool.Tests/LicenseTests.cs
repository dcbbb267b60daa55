/*
 * Tests start-up validation against a licence object that refuses every key. With no stored key,
 * it must ask for activation with the no-key message; with stored keys, it must still fail and ask
 * for activation.
 */
using LaserTool.Properties;
using QLM;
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
		public void Stored_keys_are_refused_and_still_ask_for_activation()
		{
			var validator = new LicenseValidator();
			// Keys are stored only on this validator's licence object, so the start-up check below
			// finds them.
			validator.QlmLicenseObject.StoreKeys("ANY-KEY", "ANY-COMPUTER-KEY");
			bool needsActivation = false;
			string message = "";

			bool valid = validator.ValidateLicenseAtStartup("computer", ref needsActivation, ref message);

			Assert.False(valid);
			Assert.True(needsActivation);
		}
	}
}
