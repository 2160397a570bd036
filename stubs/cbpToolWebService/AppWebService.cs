// Stand-in for cbpToolWebService.AppWebService, the proxy of the licence server (cbpRegisterForm.cs, LicenceDialog).
// No server is reached: every key is answered WSRETURN_INVALID_KEY, so a key typed in the licence dialog is refused.

namespace cbpToolWebService
{
	public class AppWebService
	{
		public static string WSRETURN_INVALID_KEY = "INVALID_KEY";
		public static string WSRETURN_KEY_SUBMITTED = "KEY_SUBMITTED";
		public static string WSRETURN_PROCESSED = "PROCESSED";

		public static string ERROR_KEY_VALIDATION = "The licence key could not be validated.";
		public static string ERROR_KEY_ALREADY_USED = "The licence key has already been used.";
		public static string SUCCESS_KEY_SUBMIT = "The licence key has been registered.";
		public static string ERROR_KEY_SUBMIT = "The licence key could not be submitted.";

		public AppWebService()
		{
		}

		public string KeyValidation(string encryptedKey)
		{
			return WSRETURN_INVALID_KEY;
		}
	}
}
