/*
 * Holds the application's licence and database-level state in static fields, loading it from the
 * options store and writing it back encrypted. Options_Load decrypts the stored Key01 to Key05
 * values into those fields. Options_Validate reads those fields, so it must run after
 * Options_Load. It resolves the stored key, starts a seven-day demo when none has begun and no
 * campaign transactions exist, recomputes the days left, and checks a registered copy against the
 * machine name. Options_RegMe records a registered key, and both it and the demo start persist
 * values through Options_Write, whose upsert overwrites earlier values.
 */
using System;
using System.IO;

using ralbeMex;
using garreBex;
using mitaVio;

namespace cbpApplication
{
	public class AppDatabaseOptions
	{
		#region "constructor"

		public AppDatabaseOptions()
		{
		}

		#endregion

		#region "members"

		/// <summary>
		/// Used by Options_Write for stored dates: two-digit day, abbreviated month name,
		/// four-digit year.
		/// </summary>
		public const string CONST_DATETIME_FORMAT = "dd-MMM-yyyy";

		/// <summary>
		/// database information
		/// </summary>
		public static string DatabaseLevel = string.Empty;

		/// <summary>
		/// encryption information
		/// </summary>
		private static string PUBLIC_KEY = @"YOUR_PUBLIC_KEY";
		/// <summary>
		/// Handed to AppLicenceKey.ResolveLicenceKey whenever licence key text is resolved.
		/// </summary>
		private static string PASSPHRASE = @"YOUR_PASSPHRASE";
		/// <summary>
		/// Prefixed to every cleartext before encryption in Options_Write; Options_Load removes it,
		/// together with a fixed per-option suffix, after decryption.
		/// </summary>
		private static string DELIMETER = @"VELTADEX|";

		/// <summary>
		/// license information
		/// </summary>
		public static LicenceKey LicenceKey = new LicenceKey();
		/// <summary>
		/// Machine name recorded at demo start or registration; Options_Validate compares it with
		/// Environment.MachineName for registered copies.
		/// </summary>
		public static string HostName = string.Empty;
		/// <summary>
		/// DateTime.MinValue here means no date was stored or the stored text failed to parse;
		/// Options_Validate tests the year against MinValue's year to spot a demo that has not
		/// started.
		/// </summary>
		public static DateTime DateOfDemo = DateTime.MinValue;
		public static DateTime DateOfRegister = DateTime.MinValue;

		/// <summary>
		/// license type if user is using a demo or a fully register version of the application
		/// </summary>
		public static LicenceKey.LicenceTypes LicenceType = LicenceKey.LicenceTypes.Null;
		/// <summary>
		/// Set to 7 at demo start, recomputed as 7 minus the day difference while a demo runs, and
		/// set to 0 on registration.
		/// </summary>
		public static int DaysRemaining = 0;
		public static string DaysRemainingText = string.Empty;
		
		/// <summary>
		/// this is a constant for the bad license key message
		/// </summary>
		public const string CONST_MSG_INVALID_LICENCE = @"Invalid Licence Key";

		#endregion

		#region "methods"

		/// <summary>
		/// Demo gives the demo start date, Registered gives the registration date, and any other
		/// type gives DateTime.MinValue.
		/// </summary>
		public static DateTime GetInfo_LicenceDate()
		{
			DateTime retDate = DateTime.MinValue;
			if (LicenceType == LicenceKey.LicenceTypes.Demo)
			{
				retDate = DateOfDemo;
			}
			else if (LicenceType == LicenceKey.LicenceTypes.Registered)
			{
				retDate = DateOfRegister;
			}
			return retDate;
		}	//	method

		/// <summary>
		/// Maps the four known licence types to their display names; Null or any other value gives
		/// an empty string.
		/// </summary>
		public static string GetInfo_LicenceType()
		{
			string retLicenseType = string.Empty;
			if (LicenceType == LicenceKey.LicenceTypes.Demo)
			{
				retLicenseType = LicenceKey.LICTYPE_DEMO_NAME;
			}
			else if (LicenceType == LicenceKey.LicenceTypes.Registered)
			{
				retLicenseType = LicenceKey.LICTYPE_REGISTERED_NAME;
			}
			else if (LicenceType == LicenceKey.LicenceTypes.Expired)
			{
				retLicenseType = LicenceKey.LICTYPE_EXPIRED_NAME;
			}
			else if (LicenceType == LicenceKey.LicenceTypes.InvalidHostName)
			{
				retLicenseType = LicenceKey.LICTYPE_INVALID_HOSTNAME;
			}
			return retLicenseType;
		}	//	method

		/// <summary>
		/// Any exception from reading the machine name is swallowed, so callers get an empty string
		/// rather than an error.
		/// </summary>
		public static string GetInfo_HostName()
		{
			string retHostName = string.Empty;
			try
			{
				retHostName = Environment.MachineName;
			}
			catch
			{
			}
			return retHostName;
		}	//	method

		public static void Test_Encryption()
		{
			try
			{
				AppEncryption encryption = new AppEncryption();
				encryption.PublicKey	= AppDatabaseOptions.PUBLIC_KEY;
			}
			catch(Exception err)
			{
				Debug_WriteLine(AppSettings.Application_DebugFileName, @"Test_Encryption() - " + err.Message);		
			}
			finally
			{
			}
		}	//	method

		/// <summary>
		/// Fills the static fields by option name; names outside the handled cases are ignored, and
		/// each case writes its own field, so record order does not matter.
		/// </summary>
		public static void Options_Load()
		{			
			//
			// instanciate the class for encryption
			//
			AppEncryption encryption = new AppEncryption();
			encryption.PublicKey = AppDatabaseOptions.PUBLIC_KEY;

			string strOptionResult = string.Empty;

			try
			{
				Options dbOptions = OptionServices.ReadAll();
				foreach (Option dbOption in dbOptions.Items)
				{
					switch (dbOption.OptionName)
					{
						case @"DatabaseLevel":
							//	don't need to decrypt this one this is not sensitive
							DatabaseLevel = dbOption.OptionValue;
							break;
						case @"Key01":
							strOptionResult = encryption.Decrypt(dbOption.OptionValue);
							// If the delimiter-plus-marker text is absent, Replace leaves the
							// decrypted text unchanged.
							LicenceKey.EncryptedKey = strOptionResult.Replace(AppDatabaseOptions.DELIMETER + @"TEST_KEY", string.Empty);
							break;
						case @"Key02":
							strOptionResult = encryption.Decrypt(dbOption.OptionValue);
							HostName = strOptionResult.Replace(AppDatabaseOptions.DELIMETER + @"TEST_HOST", string.Empty);
							break;
						case @"Key03":
							strOptionResult = encryption.Decrypt(dbOption.OptionValue);
							strOptionResult = strOptionResult.Replace(AppDatabaseOptions.DELIMETER + @"TEST_DEMO_DATE", string.Empty);
							// Parse_Date turns empty or unparsable text into DateTime.MinValue, so
							// a bad stored date reads as no date.
							DateOfDemo = Parse_Date(strOptionResult);
							break;
						case @"Key04":
							strOptionResult = encryption.Decrypt(dbOption.OptionValue);
							strOptionResult = strOptionResult.Replace(AppDatabaseOptions.DELIMETER + @"TEST_REG_DATE", string.Empty);
							DateOfRegister = Parse_Date(strOptionResult);
							break;
						case @"Key05":
							strOptionResult = encryption.Decrypt(dbOption.OptionValue);
							strOptionResult = strOptionResult.Replace(AppDatabaseOptions.DELIMETER + @"TEST_CODE", string.Empty);
							// Only the demo or registered ids give a known type; any other
							// decrypted value resets LicenceType to Null.
							if (strOptionResult == LicenceKey.LICTYPE_DEMO_ID)
							{
								LicenceType = LicenceKey.LicenceTypes.Demo;
							}
							else if (strOptionResult == LicenceKey.LICTYPE_REGISTERED_ID)
							{
								LicenceType = LicenceKey.LicenceTypes.Registered;
							}
							else
							{
								LicenceType = LicenceKey.LicenceTypes.Null;
							}
							break;
					}	//	switch
				}	//	loop
			}
			catch(Exception err)
			{
				// Any failure while reading or decrypting is rethrown as a plain Exception
				// carrying only the message.
				throw new Exception(err.Message);
			}
			finally
			{
			}		
		}	//	method
		
		/// <summary>
		/// Resolves licence text supplied by the caller without changing any static field; any
		/// failure surfaces as the invalid-licence message.
		/// </summary>
		public static LicenceKey Options_Validate(string licenceKeyText)
		{
			LicenceKey retLicKey = new LicenceKey();

			try
			{
				AppEncryption encryption = new AppEncryption();
				encryption.PublicKey = AppDatabaseOptions.PUBLIC_KEY;
				retLicKey = AppLicenceKey.ResolveLicenceKey(licenceKeyText, AppDatabaseOptions.PASSPHRASE);
			}
			catch	// just trap and set message
			{
				throw new Exception(AppDatabaseOptions.CONST_MSG_INVALID_LICENCE);
			}
			return retLicKey;
		}	//	method

		public static void Options_Validate()
		{
			LicenceKey licKey = new LicenceKey();

			AppEncryption encryption = new AppEncryption();
			encryption.PublicKey = AppDatabaseOptions.PUBLIC_KEY;

			//
			// set the passphrase for the licence decryption
			//
			try
			{
				// Replaces the static LicenceKey with the resolved one; on failure the type is set
				// to Null before the invalid-licence message is thrown.
				LicenceKey = AppLicenceKey.ResolveLicenceKey(LicenceKey.EncryptedKey, AppDatabaseOptions.PASSPHRASE);
			}
			catch
			{
				LicenceType = LicenceKey.LicenceTypes.Null;
				throw new Exception(AppDatabaseOptions.CONST_MSG_INVALID_LICENCE);
			}
			
			//
			// transfer the key to the settings
			//
			AppSettings.App_LicenceKey = LicenceKey.EncryptedKey;

			//
			// write or modify the demo registry key
			//
			int demoCount;
			try
			{
				// A demo starts only when the resolved key carries the demo id, the loaded type is
				// Demo, and no demo date was stored.
				if (LicenceKey.LicenceType == LicenceKey.LICTYPE_DEMO_ID)
				{
					if ((LicenceType == LicenceKey.LicenceTypes.Demo) && (DateOfDemo.Year == DateTime.MinValue.Year))
					{
						// A demo may only begin on an empty campaign; any existing transaction
						// sets the licence to Null and throws the invalid-licence message.
						demoCount = TransactionServices.GetCount(AppSettings.App_CampaignCtx);
						if (demoCount == 0)
						{
							DateOfDemo = DateTime.Now;
							HostName = Environment.MachineName;
							LicenceType = LicenceKey.LicenceTypes.Demo;
							DaysRemaining = 7;
							DaysRemainingText = Options_FormatDaysRemainingText();
							// Persists host, demo date and demo id so the next Options_Load finds
							// the demo already started.
							Options_Write(@"Key02", 2, HostName);
							Options_Write(@"Key03", 3, DateOfDemo);
							Options_Write(@"Key05", 5, LicenceKey.LICTYPE_DEMO_ID);
						}
						else
						{
							LicenceType = LicenceKey.LicenceTypes.Null;
							throw new Exception(AppDatabaseOptions.CONST_MSG_INVALID_LICENCE);
						}
					}
				}
			}
			catch(Exception err)
			{
				throw new Exception(err.Message);
			}
			finally
			{
			}

			//
			// count the days remaining if it is a demo
			//
			int DateOfDemoDays;
			try
			{
				if (LicenceKey.LicenceType == LicenceKey.LICTYPE_DEMO_ID)
				{
					if ((LicenceType == LicenceKey.LicenceTypes.Demo) && (DateOfDemo.Year > DateTime.MinValue.Year))
					{
						// Example: if DateDiff yields 3, DaysRemaining becomes 4 and the text
						// reads "4 days"; right after a demo start this step also runs,
						// recomputing from the new DateOfDemo.
						DateOfDemoDays = (int)mitaVio.DateFunctions.DateDiff("D", DateTime.Now, DateOfDemo);
						DaysRemaining = 7 - DateOfDemoDays;
						DaysRemainingText = Options_FormatDaysRemainingText();
					}
				}
			}
			catch(Exception err)
			{
				throw new Exception(err.Message);
			}
			finally
			{
			}

			//
			// check if the license matches this machine's name
			//
			try
			{
				// Only Registered copies are tied to a machine; a different machine name sets
				// InvalidHostName and throws.
				if (LicenceType == LicenceKey.LicenceTypes.Registered)
				{
					string machine_name = Environment.MachineName;
					if (machine_name != HostName)
					{
						LicenceType = LicenceKey.LicenceTypes.InvalidHostName;
						throw new Exception(AppDatabaseOptions.CONST_MSG_INVALID_LICENCE);
					}
				}
			}
			catch(Exception err)
			{
				throw new Exception(err.Message);
			}
			finally
			{
			}
		}	//	method

		/// <summary>
		/// Accepts only a key whose type string equals the registered id; anything else sets
		/// LicenceType to Null and throws the invalid-licence message.
		/// </summary>
		public static void Options_RegMe(LicenceKey licenceKey)
		{
			AppEncryption encryption = new AppEncryption();
			encryption.PublicKey = AppDatabaseOptions.PUBLIC_KEY;

			try
			{
				//
				// write or modify the reg key
				//
				if (licenceKey.LicenceType == LicenceKey.LICTYPE_REGISTERED_ID)
				{
					//
					// save the date and host names
					//
					DateOfRegister = DateTime.Now;
					HostName = Environment.MachineName;
					
					LicenceType = LicenceKey.LicenceTypes.Registered;
					DaysRemaining = 0;

					// Key01 is written from the static LicenceKey field, not from the argument,
					// while Key05 takes the argument's type string.
					Options_Write(@"Key01", 1, LicenceKey.EncryptedKey);
					Options_Write(@"Key02", 2, HostName);
					Options_Write(@"Key04", 4, DateOfRegister);
					Options_Write(@"Key05", 5, licenceKey.LicenceType);
				}
				else
				{
					LicenceType = LicenceKey.LicenceTypes.Null;
					throw new Exception(AppDatabaseOptions.CONST_MSG_INVALID_LICENCE);
				}
			}
			catch(Exception err)
			{
				throw new Exception(err.Message);
			}
		}	//	method

		/// <summary>
		/// Encrypts the delimiter, then the option code, then the formatted date, and saves the
		/// result through OptionServices.Create, which updates an existing record for the option or
		/// creates one; each failing step rethrows with a message naming the option.
		/// </summary>
		private static void Options_Write(string optionName, int optionCode, DateTime dateValue)
		{
			AppEncryption encryption = new AppEncryption();
			encryption.PublicKey = AppDatabaseOptions.PUBLIC_KEY;

			string res = string.Empty;
			try
			{
				string cleartext = AppDatabaseOptions.DELIMETER + optionCode.ToString() + dateValue.ToString(CONST_DATETIME_FORMAT);
				res = encryption.Encrypt(cleartext);
			}
			catch(Exception err)
			{
				throw new Exception(@"[Options_Write] failed to encrypt "+ optionName + " info. [ERROR] - " + err.Message);
			}

			try
			{
				Option option = new Option(optionName, res);
				OptionServices.Create(option);
			}
			catch(Exception err)
			{
				throw new Exception(@"[Options_Write] failed to save "+ optionName +" that were passed in. [ERROR] - " + err.Message);
			}
		}	//	method

		/// <summary>
		/// Same as the date overload but appends the string as is: code 2 with a host name gives
		/// the delimiter, then "2", then the name.
		/// </summary>
		private static void Options_Write(string optionName, int optionCode, string stringValue)
		{
			AppEncryption encryption = new AppEncryption();
			encryption.PublicKey = AppDatabaseOptions.PUBLIC_KEY;

			string res = string.Empty;
			try
			{
				string cleartext = AppDatabaseOptions.DELIMETER + optionCode.ToString() + stringValue;
				res = encryption.Encrypt(cleartext);
			}
			catch(Exception err)
			{
				throw new Exception(@"[Options_Write] failed to encrypt "+ optionName + " info. [ERROR] - " + err.Message);
			}

			try
			{
				Option option = new Option(optionName, res);
				OptionServices.Create(option);
			}
			catch(Exception err)
			{
				throw new Exception(@"[Options_Write] failed to save "+ optionName +" that were passed in. [ERROR] - " + err.Message);
			}
		}	//	method

		/// <summary>
		/// Appends one line to the file, creating the file if it does not exist; each line starts
		/// with a MM-dd-yyyy HH:mm:ss timestamp.
		/// </summary>
		private static void Debug_WriteLine(string fileName, string dataLine)
		{
			string logDate = DateTime.Now.ToString(@"MM-dd-yyyy HH:mm:ss");

			if (File.Exists(fileName))
			{
				StreamWriter streamWriter = new StreamWriter(fileName, true);
				streamWriter.WriteLine(logDate + @" - " + dataLine);
				streamWriter.Flush();
				streamWriter.Close();
			}
			else
			{
				FileInfo fileInfo = new FileInfo(fileName);
				StreamWriter streamWriter = fileInfo.CreateText();
				streamWriter.WriteLine(logDate + @" - " + dataLine);
				streamWriter.Flush();
				streamWriter.Close();
			}
		}	//	method

		/// <summary>
		/// DaysRemaining of 1 gives "day", 5 gives "5 days", and 0 or negative gives just "days".
		/// </summary>
		private static string Options_FormatDaysRemainingText()
		{
			string retMessage = @"days";
			if (DaysRemaining == 1)
			{
				retMessage = @"day";
			}
			else if (DaysRemaining > 1)
			{
				retMessage = DaysRemaining.ToString() + @" days";
			}
			return retMessage;
		}	//	method

		/// <summary>
		/// Empty text returns DateTime.MinValue at once; null or unparsable text reaches
		/// DateTime.Parse, whose exception is swallowed, so MinValue is returned.
		/// </summary>
		private static DateTime Parse_Date(string dateText)
		{
			//
			// set to oldest date
			//
			DateTime retDate = DateTime.MinValue;

			if (dateText == string.Empty)
			{
				return DateTime.MinValue;
			}

			try
			{
				retDate = DateTime.Parse(dateText);
				return retDate;
			}
			catch
			{
			}
			return retDate;
		}	//	method

		#endregion
	}	//	class
}
