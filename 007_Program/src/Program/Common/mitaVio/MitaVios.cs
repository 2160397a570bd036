/*
 * Gathers shared helpers for a Windows Forms program. AppEncrypt turns a text key into key bytes
 * sized to the current symmetric provider, builds a CBC encryptor or decryptor, and converts
 * between plain strings and Base64 cipher text through a CryptoStream. MitaVios computes hourly
 * rates, ratios, ROI, averages and standard deviations, and sends every division through DivideMe
 * so that zero or out-of-range inputs give 0 instead of an exception. ClipboardFunctions holds
 * rich-text editing actions and ColorFunctions holds shared colour settings. ComboFunctions binds
 * key/value lists to combo boxes and then selects the entry whose value matches a given default.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;

using Xceed.Editors;
using Umbrae.DateTimeSlicker;
using Xceed.Grid;
using Xceed.UI;      

using garreBex;
using ralbeMex;

namespace mitaVio
{
	/// <summary>
	/// Symmetric encryption and decryption of strings.
	/// </summary>
	public class AppEncrypt
	{
		#region local variables

        /// <summary>
        /// Encryption/Decryption types.
        /// </summary>
        private enum CryptoAction
        {
            /// <summary>
            /// Passed to CreateTransform to pick CreateEncryptor or CreateDecryptor; any other
            /// value makes it throw.
            /// </summary>
            Encrypt = 0,
            Decrypt = 1
        }

        /// <summary>
        /// Encryption algorithms.
        /// </summary>
        public enum EncryptionAlgorithm
        {
            /// <summary>
            /// Each value maps to one provider class in CreateTransform, and every provider runs in
            /// CBC mode.
            /// </summary>
            DES = 0,
            RC2 = 1,
            Rijndael = 2,
            TripleDES = 3
        }

        /// <summary>
        /// Symmetric encryption object.
        /// </summary>
        private SymmetricAlgorithm cryptoService = null;

        // Encryption algorithm.
        private EncryptionAlgorithm algorithm = EncryptionAlgorithm.DES;

        /// <summary>
        /// Public key encryption string.
        /// </summary>
        private String publicKey = String.Empty;

        /// <summary>
        /// Encryption key.
        /// </summary>
        private byte[] key;

        /// <summary>
        /// Encryption IV.
        /// </summary>
        private byte[] iv;

		#endregion

		#region constructors
		/// <summary>
		/// Public constructor
		/// </summary>
        public AppEncrypt()
        {
            // A DES provider exists from construction because CreateKey reads
            // cryptoService.LegalKeySizes before CreateTransform builds a fresh provider.
            this.cryptoService = new DESCryptoServiceProvider();
            // CreateTransform switches on this field, and nothing in the class assigns it another
            // value, so the DES branch is the one taken.
            this.algorithm = EncryptionAlgorithm.DES;
        }
        #endregion

        #region public properties

        /// <summary>
        /// Text from which Encrypt and Decrypt derive the key bytes through CreateKey; both sides
        /// need the same text for a round trip.
        /// </summary>
        public String PublicKey
        {
            get { return this.publicKey; }

            set { this.publicKey = value; }
        }

        /// <summary>
        /// Holds the key bytes of the last CreateTransform call; a value set here is replaced on
        /// the next Encrypt or Decrypt.
        /// </summary>
        public Byte[] EncryptionKey
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// When left null, the first CreateTransform call stores the key bytes here, and that IV
        /// stays in use for later calls even if PublicKey changes.
        /// </summary>
        public Byte[] EncryptionIV
        {
            get { return iv; }
            set { iv = value; }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Create and initialize the crypto algorithm.
        /// </summary>
        private ICryptoTransform CreateTransform(byte[] keyBytes, CryptoAction action)
        {
            // Builds a new provider on every call, replacing the one whose key sizes CreateKey has
            // just read.
            switch (algorithm)
            {
                case EncryptionAlgorithm.DES:
                    this.cryptoService = new DESCryptoServiceProvider();
                    this.cryptoService.Mode = CipherMode.CBC;
                    break;

                case EncryptionAlgorithm.TripleDES:
                    this.cryptoService = new TripleDESCryptoServiceProvider();
                    this.cryptoService.Mode = CipherMode.CBC;
                    break;

                case EncryptionAlgorithm.RC2:
                    this.cryptoService = new RC2CryptoServiceProvider();
                    this.cryptoService.Mode = CipherMode.CBC;
                    break;

                case EncryptionAlgorithm.Rijndael:
                    this.cryptoService = new RijndaelManaged();
                    this.cryptoService.Mode = CipherMode.CBC;
                    break;

                default:
                    // An unknown algorithm value ends in a CryptographicException whose message
                    // includes that value.
                    throw new CryptographicException((b.m(1434679098)) + algorithm + (b.m(1434679239)));
            }

            // The key field always follows the latest call, so EncryptionKey reflects the last
            // derived key.
            this.key = keyBytes;
            if (iv == null)
            {
                iv = keyBytes;
            }

            switch (action)
            {
                case CryptoAction.Encrypt:
                    return this.cryptoService.CreateEncryptor(this.key, iv);
                case CryptoAction.Decrypt:
                    return this.cryptoService.CreateDecryptor(this.key, iv);
                default:
                    throw new CryptographicException((b.m(1434679278)) + action + (b.m(1434679239)));
            }
        }

        /// <summary>
        /// Create a symmetric key from the specified string.
        /// </summary>
        /// <param name="keyText">String value key for symmetric algorithm.</param>
        /// <returns>Key for symmetric algorithm.</returns>
        private byte[] CreateKey(string keyText)
        {
            // Counts loop passes so that key growth stops after 1000 steps.
            int iterations = 0;
            string paddedKey;
            // Only the first legal key size range is consulted, and the key grows from its minimum
            // in SkipSize steps until it covers the text's bit length. Example with Rijndael (128
            // to 256, step 64): a 20-character text is 160 bits, so keySize moves from 128 to 192
            // and the text is padded with spaces to 24 characters.
            if (this.cryptoService.LegalKeySizes.Length > 0)
            {
                // Key sizes are in bits
                int keySize =
                    this.cryptoService.LegalKeySizes[0].MinSize;
                // Assumes one byte per character when comparing the text length with the key size
                // in bits.
                while ((keyText.Length * 8) > keySize)
                {
                    keySize +=
                        this.cryptoService.LegalKeySizes[0].SkipSize;
                    iterations++;
                    // With a SkipSize of 0 the size never grows, so this cap is what ends the
                    // loop.
                    if (iterations > 1000)//sanity check
                    {
                        break;
                    }
                }
                // PadRight only adds spaces and never shortens, so text longer than keySize/8
                // characters keeps its full length.
                paddedKey = keyText.PadRight(keySize / 8, ' ');
            }
            else
            {
                // With no legal size range the text is used as it is.
                paddedKey = keyText;
            }
            // The padded text is turned into bytes with a named encoding looked up at run time.
            return System.Text.Encoding.GetEncoding((b.m(1434679293))).GetBytes(paddedKey);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Encrypt the specified string using symmetric encryption algorithm.
        /// </summary>
        /// <param name="Source">String to encrypt.</param>
        /// <returns>Encrypted string.</returns>
        public string Encrypt(String Source)
        {
            // Source is encoded as ASCII before it is encrypted.
            Byte[] sourceBytes = System.Text.ASCIIEncoding.ASCII.GetBytes(Source);
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            // The key is derived afresh on each call from PublicKey, so changing PublicKey between
            // calls changes the key.
            byte[] keyBytes = CreateKey(this.publicKey);
            ICryptoTransform transform = CreateTransform(keyBytes, CryptoAction.Encrypt);
            CryptoStream cryptoStream =
                new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
            cryptoStream.Write(sourceBytes, 0, sourceBytes.Length);
            // FlushFinalBlock writes the padded last block; without it the output would lack its
            // final bytes and would not decrypt.
            cryptoStream.FlushFinalBlock();
            byte[] encrypted = memoryStream.ToArray();
            // Cipher bytes are returned as Base64 so they can be kept as text; Decrypt expects
            // exactly this form.
            return Convert.ToBase64String(encrypted);
        }

        /// <summary>
        /// Decrypt the specified string using symmetric encryption algorithm.
        /// </summary>
        /// <param name="Source">String to decrypt.</param>
        /// <returns>Decrypted string.</returns>
        public string Decrypt(String Source)
        {
            // Input that is not valid Base64 makes Convert.FromBase64String throw a
            // FormatException, which is not caught here.
            byte[] sourceBytes = Convert.FromBase64String(Source);
            System.IO.MemoryStream memoryStream =
                new System.IO.MemoryStream(sourceBytes, 0, sourceBytes.Length);
            byte[] keyBytes = CreateKey(this.publicKey);
            // Key and IV must match those used by Encrypt, which means the same PublicKey text and
            // the same stored IV.
            ICryptoTransform transform = CreateTransform(keyBytes, AppEncrypt.CryptoAction.Decrypt);
            CryptoStream cryptoStream =
                new CryptoStream(memoryStream, transform, CryptoStreamMode.Read);
            // StreamReader decodes the decrypted bytes with its default encoding and reads until
            // the crypto stream ends.
            StreamReader reader =
                new System.IO.StreamReader(cryptoStream);
            return reader.ReadToEnd();
        }
        #endregion  
	}

	
	
	/// <summary>
	/// Statistics calculations for game results.
	/// </summary>
	public class MitaVios
	{
		/// <summary>
		/// Return the result of value1/value2,but returns 0 if value2 is 0.
		/// </summary>
		public static decimal DivideMe(System.Double value1,System.Double value2)
		{
			// The result defaults to 0 and stays 0 if the conversion to decimal or the division
			// throws, because the catch below swallows the exception.
			decimal result = new decimal(0);
			// A zero on either side returns 0, so callers never see a DivideByZeroException;
			// DivideMe(0, 5) and DivideMe(5, 0) both give 0.
			if(value1 == 0 || value2 == 0){return new decimal(0);}
			try
			{
				// Both doubles are converted to decimal first, and a NaN, an infinity or a value
				// beyond decimal's range throws OverflowException and leads to 0. Example:
				// DivideMe(90, 60) gives 1.5.
				result = System.Decimal.Divide((decimal)(System.Double)value1,(decimal)(System.Double)value2);
			}
			catch {}
			return result;
		}

		/// <summary>
		/// Convert total minutes to hours.
		/// </summary>
		public static double CalculateHours(int totalMinutes)
		{
			double result = 0;
			try
			{
				// Example: 90 minutes give 1.5 hours, and 0 minutes give 0 through DivideMe.
				result = (double) DivideMe(totalMinutes ,60);
			}
			catch
			{}

			return result;

		}

		/// <summary>
		/// Calculates the cents per hour thats won/lost in a bankroll.
		/// </summary>
		public static double CalculateWinLossHourRate(double totalWinLoss , int totalMinutes)
		{
			double result = 0;
			// No play time or no result gives a rate of 0.
			if(totalWinLoss == 0 || totalMinutes == 0){return 0;}
			try
			{
				double hours = CalculateHours(totalMinutes);
				// Negative minutes give negative hours, which are treated like no time and return
				// 0.
				if(hours > 0)
				{
					// Example: a win of 30 over 90 minutes is 30 / 1.5 = 20 per hour.
					result = (double)DivideMe(totalWinLoss , hours);
				}
			}
			catch
			{}
			return result;

		}

		/// <summary>
		/// Returns the ratio of the number of winning hands to the total number of hands.
		/// </summary>
		public static double CalculateWinLossRatio(int totalGames ,int winningGames)
		{
			double result = 0;
			if(totalGames == 0 || winningGames == 0){return 0;}
			try
			{
				// Wins are divided by total games, so 3 winning games out of 12 give 0.25.
				decimal ratioInteger = DivideMe(winningGames ,totalGames);
				result = (double)ratioInteger;
			}
			catch
			{}
			return result;
		}

		/// <summary>
		/// Calculates Return on Investment.
		/// </summary>
		public static double CalculateROI(double cashIn, double cashOut)
		{
			double result = 0;
			// Without an initial stake there is nothing to measure against, so 0 is returned.
			if(cashIn == 0){return 0;}
			try
			{
				// ROI is the net gain over the stake: cashIn 100 and cashOut 150 give 50 / 100 =
				// 0.5, and cashOut 0 gives -1. Equal amounts give 0 because DivideMe returns 0 for
				// a zero numerator.
				decimal roi = DivideMe(cashOut-cashIn,cashIn);
				result = (double)roi;
			}
			catch
			{}
			return result;
		}

		/// <summary>
		/// Returns the average for a list of game dates calculations.
		/// </summary>
		public static double CalculateAverage(double total,double count)
		{
			double result = 0;
			// A zero total returns 0, which is also the true average in that case.
			if(total == 0 || count == 0)
				return result;
			
			try
			{
				result = (double)DivideMe(total , count);
			}
			catch
			{}
			return result;
		}

		/// <summary>
		/// Returns the standard deviation for array of bankroll result per date
		/// </summary>
		public static double CalculateStdDev(double[] data)
		{
			double stdDev = 0;	

			int dCount = data.Length;
			double total = 0;
			double avg = 0;
			double variance = 0;
			
			// An empty array gives a deviation of 0.
			if (dCount == 0)
				return stdDev;
	
			try
			{
				for (int i = 0; i < data.Length; i++)
				{
					total = total + data[i];
				}

				// The mean is the total over the count, so {2, 4, 6} sum to 12 and have a mean of
				// 4.
				avg = CalculateAverage(total,data.Length);

				// Squared deviations from the mean are summed; for {2, 4, 6} that is 4 + 0 + 4 =
				// 8.
				for (int i = 0; i < dCount; i++)
				{
					variance = variance + System.Math.Pow(data[i]- avg,2);
				}

				
				// Dividing by the count minus one gives the sample deviation: 8 / 2 = 4, whose
				// square root is 2. With a single value the divisor is 0, CalculateAverage returns
				// 0 and the result is 0.
				stdDev = System.Math.Sqrt(CalculateAverage(variance,dCount-1));
				

			}
			catch
			{}
			return stdDev;
		}

		/// <summary>
		/// Returns the standard deviation per day.
		/// </summary>
		public static double CalculateStdDev(System.Collections.ArrayList data, double average)
		{
			// Uses the same sample formula as the array overload, but the caller supplies the
			// mean.
			double stdDev = 0;	
			double variance = 0;

			if (data == null)
				return stdDev;

			if (data.Count == 0)
				return stdDev;
	
			try
			{
				int i;
				double diffSqr;
				for (i = 0; i < data.Count; i++)
				{
					// Each item is unboxed as double, so an item boxed as any other type throws
					// InvalidCastException; the catch below then runs and the method returns 0.
					diffSqr =  (double)data[i];
					variance = variance + System.Math.Pow((diffSqr - average),2);
				}

				// Divides by the count minus one; with one item DivideMe gets a zero divisor and
				// returns 0.
				decimal devm1 = DivideMe(variance , data.Count-1);
				stdDev = System.Math.Sqrt((double)devm1);				
			}
			catch
			{}
			return stdDev;
		}

		/// <summary>
		/// Returns the standard deviation per hour.
		/// </summary>
		public static double CalculateStdDevHour(System.Collections.ArrayList dataWinLoss, System.Collections.ArrayList dataMinutesPlayed , double hourWinRate)
		{
			double stdDev = 0;	
			double result = 0;

			if (dataWinLoss == null || dataMinutesPlayed == null)
				return stdDev;

			if (dataWinLoss.Count == 0 || dataMinutesPlayed.Count == 0)
				return stdDev;
	
			try
			{
				int i;
				double winloss;
				int minutes;
				double hours;
				double hourDiff;
				// The loop runs over dataWinLoss.Count and indexes dataMinutesPlayed in step with
				// it; if that list is shorter, the indexer throws, the catch runs and 0 is
				// returned.
				for (i = 0; i < dataWinLoss.Count; i++)
				{
					winloss = StringFunctions.GetDouble(dataWinLoss[i]);
					minutes = StringFunctions.GetInteger(dataMinutesPlayed[i]);
					hours = CalculateHours(minutes);
					// Each session's deviation is its actual result minus the result expected at
					// hourWinRate for its length, squared.
					hourDiff = System.Math.Pow((winloss - (hourWinRate*hours)),2);
					// Dividing by hours scales each squared deviation to one hour. A session of 0
					// minutes adds nothing here but is still counted in the division below.
					// Example: a result of 30 over 120 minutes at rate 10 expects 20, so the
					// deviation is 10 and 100 / 2 = 50.
					result = result + (double)DivideMe(hourDiff , hours);
				}

				// Unlike the other overloads, this divides by the count and not by the count minus
				// one; for the single session above, 50 / 1 gives the square root of 50, about
				// 7.07.
				double hourtotal = (double)DivideMe(result , dataWinLoss.Count);
				return System.Math.Sqrt(hourtotal);
			}
			catch
			{}
			// Reached only when the loop throws, and the stored value is still 0 at that point.
			return stdDev;
		}
	}
	
	/// <summary>
	/// Clipboard and undo helpers for rich text boxes.
	/// </summary>
	public class ClipboardFunctions
	{

		/// <summary>
		/// Each helper performs its edit on the given box, then gives focus back to the box when it
		/// can take focus.
		/// </summary>
		public static void TextCut(System.Windows.Forms.RichTextBox ctl)
		{
			ctl.Cut();
			if(ctl.CanFocus){ctl.Focus();}
		}

		public static void TextUndo(System.Windows.Forms.RichTextBox ctl)
		{
			// Undo and redo are guarded by CanUndo and CanRedo, so with nothing to undo or redo
			// only the focus step runs.
			if(ctl.CanUndo){ctl.Undo();}
			if(ctl.CanFocus){ctl.Focus();}
		}

		public static void TextCopy(System.Windows.Forms.RichTextBox ctl)
		{
			ctl.Copy();
			if(ctl.CanFocus){ctl.Focus();}
		}

		public static void TextPaste(System.Windows.Forms.RichTextBox ctl)
		{
			ctl.Paste();
			if(ctl.CanFocus){ctl.Focus();}
		}

		public static void TextRedo(System.Windows.Forms.RichTextBox ctl)
		{
			if(ctl.CanRedo){ctl.Redo();}
			if(ctl.CanFocus){ctl.Focus();}
		}
	}

	/// <summary>
	/// Colours used by the forms and grids of the application.
	/// </summary>
	public class ColorFunctions
	{

		/// <summary>
		/// These are public static fields rather than constants, so any code can change a colour
		/// for everything that reads it afterwards.
		/// </summary>
		public static Color Grid_BackGround_Color = Color.White;

		public static Color Grid_Selection_ForeColor = Color.Black;
		public static Color Grid_Selection_BackColor = Color.LightBlue;

		public static Color Grid_Line_Color = Color.LightBlue;
		public static Color Grid_Total_BackColour = Color.LightCyan;

		public static Color Grid_StatusRow_BackColor = Color.Blue;
		public static Color Grid_StatusRow_ForeColor = Color.White;

		public static Color Grid_HighLight_BackColor = Color.MistyRose;
		public static Color Grid_HighLight_ForeColor = Color.Black;

		public static Color Grid_HeaderRow_BackColor = Color.Lavender;
		public static Color Grid_HeaderRow_ForeColor = Color.Black;

		public static Color Grid_DataRow_BackColor0 = Color.WhiteSmoke;
		public static Color Grid_DataRow_ForeColor0 = Color.Black;

		public static Color Grid_DataRow_BackColor1 = Color.White;
		public static Color Grid_DataRow_ForeColor1 = Color.Black;

		public static Color Grid_Cell_ForeColor_Numbers = Color.Blue;
		public static Color Grid_Cell_ForeColor_Negative = Color.Red;
		
			
		/// <summary>
		/// This background is given as RGB components, while the other fields use named colours.
		/// </summary>
		public static Color Form_BackColor = Color.FromArgb(236,233,216);
		public static Color Form_Control_BackReadOnlyColor = Color.Gainsboro;
		public static Color Form_Control_BackEnterColor = Color.White;
		public static Color Form_Control_BackDefaultColor = Color.White;
		public static Color Form_Control_BackColor_Mandatory = Color.LightBlue;

		public static Color FormSearchBackColor = Color.FromArgb(220,220,255);


	}


	/// <summary>
	/// Contains functionality to populate combo boxes on forms.
	/// </summary>
	public static class ComboFunctions
	{
		/// <summary>
		/// Defines the list of products in the application.
		/// </summary>
		public static void LoadLicenceAppName(ComboBox ctl, string defaultValue)
		{

			// Each loader builds DictionaryEntry items whose Key is the text shown and whose Value
			// is returned by SelectedValue, through DisplayMember "Key" and ValueMember "Value".
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			list.Add(new System.Collections.DictionaryEntry(LicenceKey.LICAPP_WINDOWS_STANDARD_NAME,LicenceKey.LICAPP_WINDOWS_STANDARD_ID));
			list.Add(new System.Collections.DictionaryEntry(LicenceKey.LICAPP_WINDOWS_PRO_NAME,LicenceKey.LICAPP_WINDOWS_PRO_ID));
			ctl.DisplayMember="Key"; 
			ctl.ValueMember="Value"; 
			ctl.DataSource=list;
			// Index 0 is selected first, then each index is tried until SelectedValue matches the
			// default; if nothing matches, the loop ends with the last entry selected rather than
			// the first.
			ctl.SelectedIndex = 0;
			for(int i=0;i < ctl.Items.Count;i++)
			{
				// Every assignment here can raise SelectedIndexChanged, so event handlers on the
				// box may run once per entry tried.
				ctl.SelectedIndex = i;
				// Values are compared as strings, so the default must match the ToString form of
				// the stored ID.
				if(ctl.SelectedValue.ToString()==defaultValue){break;}
			}
		}

		/// <summary>
		/// Defines the list of licence types in the application.
		/// </summary>
		public static void LoadLicenceTypes(ComboBox ctl, string defaultValue)
		{

			// load the licence types into the drop down
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			list.Add(new System.Collections.DictionaryEntry(LicenceKey.LICTYPE_DEMO_NAME,LicenceKey.LICTYPE_DEMO_ID));
			list.Add(new System.Collections.DictionaryEntry(LicenceKey.LICTYPE_REGISTERED_NAME,LicenceKey.LICTYPE_REGISTERED_ID));
			ctl.DisplayMember="Key"; 
			ctl.ValueMember="Value"; 
			ctl.DataSource=list;
			// Uses the same selection scan as LoadLicenceAppName.
			ctl.SelectedIndex = 0;
			for(int i=0;i < ctl.Items.Count;i++)
			{
				ctl.SelectedIndex = i;
				if(ctl.SelectedValue.ToString()==defaultValue){break;}
			}
		}

		/// <summary>
		/// Populates the day, month, year list with a list of date formats.
		/// </summary>
		public static void LoadDateFormats(ComboBox ctl, string defaultDt)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			// The values are .NET custom date format strings, and the display texts are labels for
			// them.
			list.Add(new System.Collections.DictionaryEntry("Day, Month ddd Year","dd MMM yyyy"));
			list.Add(new System.Collections.DictionaryEntry("Day, Month Year","dd MMMM yyyy"));
			list.Add(new System.Collections.DictionaryEntry("Day, ddd Year","dd/MM/yyyy"));
			list.Add(new System.Collections.DictionaryEntry("Day of week, Month ddd Year","ddd, dd MMM yyyy"));
			list.Add(new System.Collections.DictionaryEntry("Day of week Month, Year","dddd dd MMMM, yyyy"));
			list.Add(new System.Collections.DictionaryEntry("Day of week, ddd Year","ddd, dd/MM/yyyy"));
			ctl.DisplayMember="Key"; 
			ctl.ValueMember="Value"; 
			ctl.DataSource=list;	
			ctl.SelectedIndex = 0;
			for(int i=0;i < ctl.Items.Count;i++)
			{
				ctl.SelectedIndex = i;
				if(ctl.SelectedValue.ToString()==defaultDt){break;}
			}
		}

		/// <summary>
		/// Returns a list of the reports defined in the application
		/// </summary>
		public static void LoadReportTypes(ComboBox ctl, garreBex.ReportType defaultId)
		{

			System.Collections.ArrayList list = new System.Collections.ArrayList();
			// Only one report type is offered, so the scan below always ends on it.
			list.Add(new System.Collections.DictionaryEntry("Cash Game Report", garreBex.ReportType.Game));
			
			ctl.DisplayMember="Key"; 
			ctl.ValueMember="Value"; 
			ctl.DataSource=list;
			ctl.SelectedIndex = 0;
			for(int i=0;i < ctl.Items.Count;i++)
			{
				ctl.SelectedIndex = i;
				// SelectedValue is unboxed to the enum for the comparison, which works because the
				// stored values are enum members.
				if((garreBex.ReportType)ctl.SelectedValue==defaultId){break;}
			}
		}

		/// <summary>
		/// Returns a list of game types available in the application.
		/// </summary>
		public static void LoadGameTypes(ComboBox ctl, garreBex.GameType defaultId)
		{

			System.Collections.ArrayList list = new System.Collections.ArrayList();
			// Display texts come from Game.GetTypeNameString, and the values are the enum members
			// themselves.
			list.Add(new System.Collections.DictionaryEntry(garreBex.Game.GetTypeNameString(garreBex.GameType.Ring), garreBex.GameType.Ring));
			list.Add(new System.Collections.DictionaryEntry(garreBex.Game.GetTypeNameString(garreBex.GameType.Tournament), garreBex.GameType.Tournament));
			list.Add(new System.Collections.DictionaryEntry(garreBex.Game.GetTypeNameString(garreBex.GameType.Table), garreBex.GameType.Table));
			list.Add(new System.Collections.DictionaryEntry(garreBex.Game.GetTypeNameString(garreBex.GameType.SitAndGo), garreBex.GameType.SitAndGo));
			ctl.DisplayMember="Key"; 
			ctl.ValueMember="Value"; 
			ctl.DataSource=list;
			ctl.SelectedIndex = 0;
			for(int i=0;i < ctl.Items.Count;i++)
			{
				ctl.SelectedIndex = i;
				if((garreBex.GameType)ctl.SelectedValue==defaultId){break;}
			}

		}

		/// <summary>
		/// Returns a list of bankrolls available.
		/// </summary>
		public static void LoadBankRoll(ComboBox ctl, garreBex.BankRolls bankrolls, int defaultId)
		{
					
			// With no bankrolls the binding is removed before Items.Clear, because WinForms does
			// not allow changes to Items while a DataSource is set.
			if(bankrolls.Items.Count > 0)
			{
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				foreach(garreBex.BankRoll bankroll in bankrolls.Items)
				{
					list.Add(new System.Collections.DictionaryEntry(bankroll.Name, bankroll.Id));
				}

				ctl.DisplayMember="Key"; 
				ctl.ValueMember="Value"; 
				ctl.DataSource=list;
				ctl.SelectedIndex = 0;
				for(int i=0;i < ctl.Items.Count;i++)
				{
					ctl.SelectedIndex = i;
					// Ids are compared by their string forms.
					if(ctl.SelectedValue.ToString()==defaultId.ToString()){break;}
				}
			}
			else
			{
				ctl.DataSource = null;
				ctl.Items.Clear();
			}
		}

		/// <summary>
		/// Returns a list of games available.
		/// </summary>
		public static void LoadGames(ComboBox ctl, garreBex.Games games, int defaultId)
		{
					
			if(games.Items.Count > 0)
			{
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				foreach(garreBex.Game game in games.Items)
				{
					list.Add(new System.Collections.DictionaryEntry(game.Name, game.Id));
				}

				ctl.DisplayMember="Key"; 
				ctl.ValueMember="Value"; 
				ctl.DataSource=list;
				ctl.SelectedIndex = 0;
				for(int i=0;i < ctl.Items.Count;i++)
				{
					ctl.SelectedIndex = i;
					if(ctl.SelectedValue.ToString()==defaultId.ToString()){break;}
				}
			}
			else
			{
				ctl.DataSource = null;
				ctl.Items.Clear();
			}
		}



		/// <summary>
		/// Returns a list of expenses.
		/// </summary>
		public static void LoadExpenses(ComboBox ctl, garreBex.Expenses expenses, int defaultId)
		{
				
			if(expenses.Items.Count > 0)
			{
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				foreach(garreBex.Expense expense in expenses.Items)
				{
					list.Add(new System.Collections.DictionaryEntry(expense.Name, expense.Id));
				}

				ctl.DisplayMember="Key"; 
				ctl.ValueMember="Value"; 
				ctl.DataSource=list;
				ctl.SelectedIndex = 0;
				for(int i=0;i < ctl.Items.Count;i++)
				{
					ctl.SelectedIndex = i;
					if(ctl.SelectedValue.ToString()==defaultId.ToString()){break;}
				}
			}
			else
			{
				ctl.DataSource = null;
				ctl.Items.Clear();
			}
		}

		/// <summary>
		/// Returns a list of the poker games defined with an id and name.
		/// </summary>
		public static void LoadUserGames(ComboBox ctl, garreBex.UserGames userGames, int defaultId)
		{
					
			// Unlike LoadBankRoll, this loader still binds a list when the collection is empty.
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			if(userGames.Items.Count > 0)
			{
				foreach(garreBex.UserGame game in userGames.Items)
				{
					list.Add(new System.Collections.DictionaryEntry(game.Name, game.Id));
				}
			}

			ctl.DisplayMember="Key"; 
			ctl.ValueMember="Value"; 
			ctl.DataSource=list;
			// Setting SelectedIndex to 0 on an empty list would throw, so the call is guarded; the
			// scan loop then does not run.
			if(list.Count > 0){ctl.SelectedIndex = 0;}
			for(int i=0;i < ctl.Items.Count;i++)
			{
				ctl.SelectedIndex = i;
				if(ctl.SelectedValue.ToString()==defaultId.ToString()){break;}
			}
			
		}

		/// <summary>
		/// Returns a list of venues setup for playing games.
		/// </summary>
		public static void LoadVenues(ComboBox ctl, garreBex.Venues venues, int defaultId, bool allowNullId)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			if(allowNullId)
			{
				// An optional blank entry with value 0 comes first, so a defaultId of 0 selects
				// it, and with no venues the list still holds that one entry.
				list.Add(new System.Collections.DictionaryEntry(String.Empty,0));
			}

			if(venues.Items.Count > 0)
			{
				foreach(garreBex.Venue venue in venues.Items)
				{
					list.Add(new System.Collections.DictionaryEntry(venue.Name, venue.Id));
				}
			}

			ctl.DisplayMember="Key"; 
			ctl.ValueMember="Value"; 
			ctl.DataSource=list;
			if(list.Count > 0){ctl.SelectedIndex = 0;}
			for(int i=0;i < ctl.Items.Count;i++)
			{
				ctl.SelectedIndex = i;
				if(ctl.SelectedValue.ToString()==defaultId.ToString()){break;}
			}
			
		}

		/// <summary>
		/// Defines which transaction types are in the application to the controls.
		/// </summary>
		public static void LoadTransactionType(ComboBox ctl, int defaultType)
		{

			System.Collections.ArrayList list = new System.Collections.ArrayList();
			// Entries are listed in display order, not numeric order, and the values are the type
			// codes.
			list.Add(new System.Collections.DictionaryEntry("Bankroll Cash Out",1));
			list.Add(new System.Collections.DictionaryEntry("Game Buyin",3));
			list.Add(new System.Collections.DictionaryEntry("Game Cash Out",2));

			ctl.DisplayMember="Key"; 
			ctl.ValueMember="Value"; 
			ctl.DataSource=list;
			ctl.SelectedIndex = 0;
			for(int i=0;i < ctl.Items.Count;i++)
			{
				ctl.SelectedIndex = i;
				// SelectedValue is unboxed as int, which the int values above allow, and
				// defaultType is matched numerically.
				if((int)ctl.SelectedValue==defaultType){break;}
			}
		}

	}

	


}
