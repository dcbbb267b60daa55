/*
 * Checks the licence stored on this computer through the licence client's QlmLicense object. At
 * start-up it reads the stored keys (none: activation is needed) and validates them for the
 * computer; a licence is valid only when the client reports a demo or permanent key that is neither
 * invalid nor tampered with.
 */
using QlmLicenseLib;

namespace QLM
{
	public class LicenseValidator
	{
		public QlmLicense QlmLicenseObject { get; } = new QlmLicense();

		/// <summary>
		/// -1 for a permanent licence, the days left for a valid evaluation licence, otherwise 0.
		/// </summary>
		public int EvaluationRemainingDays
		{
			get
			{
				ELicenseStatus status = QlmLicenseObject.GetStatus();
				if (!IsValid(status))
					return 0;
				if ((status & ELicenseStatus.EKeyPermanent) != 0)
					return -1;
				return QlmLicenseObject.DaysLeft;
			}
		}

		/// <summary>
		/// Reads the stored keys and validates them for computerID. Without a stored computer key,
		/// needsActivation is set, errorMsg is NoLicenseKeyFound and the result is false; otherwise
		/// needsActivation is set whenever the keys are not valid.
		/// </summary>
		public bool ValidateLicenseAtStartup(string computerID, ref bool needsActivation, ref string errorMsg)
		{
			string activationKey = string.Empty;
			string computerKey = string.Empty;
			QlmLicenseObject.ReadKeys(ref activationKey, ref computerKey);

			if (string.IsNullOrEmpty(computerKey))
			{
				needsActivation = true;
				errorMsg = LaserTool.Properties.Language.NoLicenseKeyFound;
				return false;
			}

			bool keyTampered = false;
			bool isValid = ValidateLicense(activationKey, computerKey, ref computerID, 0, ref keyTampered, ref errorMsg);
			needsActivation = !isValid;
			return isValid;
		}

		/// <summary>
		/// Validates the key pair for computerID through the licence object; valid only when the
		/// status is a good key and the licence holds every bit of requiredFeatures (0: any).
		/// </summary>
		public bool ValidateLicense(string activationKey, string computerKey, ref string computerID, int requiredFeatures, ref bool keyTampered, ref string errorMsg)
		{
			errorMsg = QlmLicenseObject.ValidateLicenseEx(activationKey, computerKey, computerID);
			ELicenseStatus status = QlmLicenseObject.GetStatus();
			keyTampered = (status & ELicenseStatus.EKeyTampered) != 0;
			return IsValid(status) && (QlmLicenseObject.Features & requiredFeatures) == requiredFeatures;
		}

		public void DeleteAllKeys()
		{
			QlmLicenseObject.DeleteKeys();
		}

		private static bool IsValid(ELicenseStatus status)
		{
			return (status & (ELicenseStatus.EKeyInvalid | ELicenseStatus.EKeyTampered)) == 0
				&& (status & (ELicenseStatus.EKeyDemo | ELicenseStatus.EKeyPermanent)) != 0;
		}
	}
}
