using System;
using garreBex;

namespace ralbeMex
{
    /// <summary>
    /// Class API to Generate/Validate Licence Keys
    /// 
    /// To manage licence keys to provide access to software functionality and to act as software registration.
    /// 
    /// </summary>
    public class AppLicenceKey
    {
		public AppLicenceKey()
		{
		}

        /// <summary>
        /// To call utility method to verify that licence key is valid
        /// </summary>
        /// <param name="licenceKey">An instance of the LicenceKey class containing the licence details</param>
        /// <returns>True if key validates OK</returns>
        /// <exception cref="System.Exception">On individual step errors</exception>  
        public static bool ValidateLicenceKey(LicenceKey licenceKey)
        {   
            bool Valid = false;

            //validate Application licence
            if (licenceKey.ApplicationId == LicenceKey.LICAPP_WINDOWS_PRO_ID || licenceKey.ApplicationId == LicenceKey.LICAPP_WINDOWS_STANDARD_ID) {
                Valid = true;
            } else {
                //Error handling
                throw new System.Exception("App Licence id was NOT valid");
            }
            
            //validate Type licence
            if (licenceKey.LicenceType == LicenceKey.LICTYPE_DEMO_ID || licenceKey.LicenceType == LicenceKey.LICTYPE_REGISTERED_ID) {
                Valid = true;
            }else {
                //Error handling
                throw new System.Exception("Licence Type was NOT valid");
            }
            
            //validate LicenceID licence
            if (licenceKey.LicenceId.Length == 7) {
                Valid = true;
            } else {
                //Error handling
                throw new System.Exception("Licence Id was NOT valid");
            }

            //validate CheckDigit
            if (licenceKey.CheckDigit == licenceKey.CreatedDate.Day + licenceKey.CreatedDate.Month + licenceKey.CreatedDate.Year) {
                Valid = true;
            } else {
                //Error handling
                throw new System.Exception("Licence Check Digit was NOT valid");
            }

            return Valid;
        }

        /// <summary>
        /// To create a Licence Key
        /// </summary>
        /// <param name="licenceAppName">The name of the application that requires a licence</param>
        /// <param name="licenceType">The type of licence being generated - one of Demo, Lite or Pro</param>
        /// <param name="licenceId">A 7 character limit to a unique identifier for the licence key</param>
        /// <param name="licenceDate">The date the licence was first issued</param>
        /// <param name="CheckDigit">A numeric value based on the Day, Month and Year to ensure that the key resolves correctly</param>
        /// <param name="publicKey">The (public) key to be used to encrypt the licence key data</param>
        /// <returns>An instance of the LicenceKey class containing the licence details</returns>
        public static LicenceKey CreateLicenceKey(string licenceAppName, string licenceType, string licenceId, DateTime licenceDate, int checkDigit, string publicKey)
        {
            LicenceKey licenceKey = new LicenceKey();

            licenceKey.ApplicationId = licenceAppName;
            licenceKey.LicenceType = licenceType;
            licenceKey.CreatedDate = licenceDate;
            licenceKey.LicenceId = licenceId;
            // The digit is stored as given and not computed. ValidateLicenceKey accepts it only
            // when it equals the date sum.
            licenceKey.CheckDigit = checkDigit;

            licenceKey.EncryptedKey = LicenceKey_Encrypt(licenceKey, publicKey);

            return licenceKey;
        }

        /// <summary>
        /// To create a Licence Key based on some pre-existing decrypted licence data (i.e. a much more natural/legible format)
        /// </summary>
        /// <param name="encryptedKey">The encrypted version of a licence key</param>
        /// <param name="publicKey">The (public) key to be used to decrypt the licence key data</param>
        /// <returns>An instance of the LicenceKey class containing the licence details in an easier format</returns>
        public static LicenceKey ResolveLicenceKey(string encryptedKey, string publicKey)
        {
            // No validation happens here. Call ValidateLicenceKey on the result to check it.
            LicenceKey licenceKey = LicenceKey_Decrypt(encryptedKey, publicKey);
            return licenceKey;
        }

        /// <summary>
        /// To encrypt the passed licence key into an encrypted string value
        /// </summary>
        /// <param name="licenceKey">An instance of the LicenceKey class containing the licence details</param>
        /// <param name="publicKey">The (public) key to be used to encrypt the licence key data</param>
        /// <returns>An encrypted string based on the passed in licence key.</returns>
        private static string LicenceKey_Encrypt(LicenceKey licenceKey, string publicKey)
        {
            string LICENCE_DELIMITER = "|";
            string encryptedkey = String.Empty;
            string decryptedKey;

            // The field order must match the indexes read in LicenceKey_Decrypt: app, type, id,
            // date, check digit. A '|' inside any field shifts every later field.
            decryptedKey = licenceKey.ApplicationId + LICENCE_DELIMITER + licenceKey.LicenceType + LICENCE_DELIMITER + licenceKey.LicenceId + LICENCE_DELIMITER +
                            licenceKey.CreatedDate.ToString(LicenceKey.DATETIME_FORMAT) + LICENCE_DELIMITER + licenceKey.CheckDigit.ToString();

            try {
                AppEncryption appEncrypt = new AppEncryption();
                appEncrypt.PublicKey = publicKey;

                encryptedkey = appEncrypt.Encrypt(decryptedKey);
            }catch(System.Exception eEncrpt){
                // Only the message survives. The original exception type and stack are replaced by
                // a plain Exception.
                throw new System.Exception("AppLicenceKey_Save Failed: " + eEncrpt.Message );
            }

            return encryptedkey;
        }

        /// <summary>
        /// To decrypt the passed licence key (string) into a much more readable format
        /// </summary>
        /// <param name="EncryptedKey">The encrypted string to be decrypted</param>
        /// <param name="publicKey">The (public) key to be used to decrypt the licence key data</param>
        /// <returns>An instance of the LicenceKey class containing the licence details</returns>
        private static LicenceKey LicenceKey_Decrypt(string EncryptedKey, string publicKey)
        {
            LicenceKey licenceKey = new LicenceKey();

            AppEncryption appEncrypt = new AppEncryption();
            appEncrypt.PublicKey = publicKey;

            try {
                String decryptedKey = appEncrypt.Decrypt(EncryptedKey);
                // The split uses the same '|' as LICENCE_DELIMITER. Fewer than five parts gives an
                // index error, which the catch below wraps.
                String[] Licence_Split = decryptedKey.Split('|');

                // Stays empty for an unrecognised application id, since decrypting does not reject
                // it.
                licenceKey.ApplicationName = String.Empty;
                licenceKey.ApplicationId = Licence_Split[0];
                licenceKey.LicenceType = Licence_Split[1];
                licenceKey.LicenceId = Licence_Split[2];
                // DateTime.Parse uses the current culture. The text must be readable in that
                // culture in the format written by LicenceKey.DATETIME_FORMAT.
                licenceKey.CreatedDate = DateTime.Parse(Licence_Split[3]);
                licenceKey.CheckDigit = Int32.Parse(Licence_Split[4]);
                licenceKey.EncryptedKey = EncryptedKey;

                if (licenceKey.ApplicationId == LicenceKey.LICAPP_WINDOWS_STANDARD_ID) {
                    licenceKey.ApplicationName = LicenceKey.LICAPP_WINDOWS_STANDARD_NAME;
                } else if (licenceKey.ApplicationId == LicenceKey.LICAPP_WINDOWS_PRO_ID) {
                    licenceKey.ApplicationName = LicenceKey.LICAPP_WINDOWS_PRO_NAME;
                }

            }catch(System.Exception eDecrpt){
                //Invalid licence key passed to function
                throw new System.Exception("AppLicenceKey_Load Failed: " + eDecrpt.Message );
            }

            return licenceKey;
        }

    }
}
