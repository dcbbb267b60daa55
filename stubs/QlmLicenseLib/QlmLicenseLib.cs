/*
 * Stand-in for the licence client library (QlmLicenseLib). Its licence server always refuses:
 * activation, release, validation and look-ups fail every time with a refusal message, no key is
 * ever valid, Features stays 0 and GetStatus never reports a valid licence. Keys handed to StoreKeys
 * are only kept in memory by the licence object that received them.
 */
using System;

namespace QlmLicenseLib
{
	[Flags]
	public enum ELicenseStatus
	{
		EKeyInvalid = 1,
		EKeyTampered = 2,
		EKeyDemo = 4,
		EKeyPermanent = 8
	}

	public interface ILicenseInfo
	{
		string ActivationKey { get; set; }
		string ComputerKey { get; set; }
	}

	public class LicenseInfo : ILicenseInfo
	{
		public string ActivationKey { get; set; } = string.Empty;
		public string ComputerKey { get; set; } = string.Empty;
	}

	public interface IQlmCustomerInfo
	{
		string Company { get; }
		string Email { get; }
	}

	public class QlmLicense
	{
		public const string Refused = "The licence server refused the request.";

		private string storedActivationKey = string.Empty;
		private string storedComputerKey = string.Empty;

		public string CommunicationEncryptionKey { get; set; } = string.Empty;

		/// <summary>Feature bits of the validated licence: always 0, nothing is ever licensed.</summary>
		public int Features
		{
			get { return 0; }
		}

		/// <summary>Days left of an evaluation licence: always 0, there is never a trial.</summary>
		public int DaysLeft
		{
			get { return 0; }
		}

		public void ActivateLicense(string webServiceUrl, string activationKey, string machineID, string computerName, string version, string userData, ref string response)
		{
			response = Refused;
		}

		public void ReleaseLicense(string webServiceUrl, string activationKey, string machineID, ref string response)
		{
			response = Refused;
		}

		public bool ParseResults(string response, ref ILicenseInfo licenseInfo, ref string message)
		{
			message = Refused;
			return false;
		}

		public void StoreKeys(string activationKey, string computerKey)
		{
			storedActivationKey = activationKey ?? string.Empty;
			storedComputerKey = computerKey ?? string.Empty;
		}

		public void ReadKeys(ref string activationKey, ref string computerKey)
		{
			activationKey = storedActivationKey;
			computerKey = storedComputerKey;
		}

		public void DeleteKeys()
		{
			storedActivationKey = string.Empty;
			storedComputerKey = string.Empty;
		}

		/// <summary>Checks a key pair for the computer; every key is refused.</summary>
		public string ValidateLicenseEx(string activationKey, string computerKey, string computerID)
		{
			return Refused;
		}

		public ELicenseStatus GetStatus()
		{
			return ELicenseStatus.EKeyInvalid;
		}

		public IQlmCustomerInfo GetCustomerInfo(string webServiceUrl, string activationKey)
		{
			throw new InvalidOperationException(Refused);
		}

		public void GetOrganizations(string webServiceUrl, string filter, ref string response, ref string dbError)
		{
			response = string.Empty;
			dbError = Refused;
		}
	}
}
