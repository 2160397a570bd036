/*
 * Static helpers that turn loosely typed values, read through ToString, into strings, booleans and
 * numbers, and that format numbers, durations and fixed-width text. Most converters check for null
 * and catch parse failures, returning zero, false, empty or a caller-given default instead of
 * throwing. Numbers are parsed with the current culture's rules, because Parse is called without a
 * format provider.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Text;

namespace mitaVio
{
	#region StringFunctions class

	/// <summary>
	/// StringFunctions class.
	/// </summary>
	public class StringFunctions
	{
		public StringFunctions()
		{
		}

		/// <summary>
		/// Reads plain text from RTF by loading it into a temporary RichTextBox and reading back
		/// Text; empty input returns an empty string without creating the control.
		/// </summary>
		public static string GetStringFromRTF(string text)
		{
			string myText=string.Empty;
			if (text.Length>0)
			{
				RichTextBox myrtb=new RichTextBox();
				myrtb.Rtf=text;
				myText=myrtb.Text;
			}
			return myText;
		}

		public static bool IsStringEmpty(string str)
		{
			// Whitespace-only strings count as empty, e.g. "  " trims to length 0.
			if (str.Trim().Length==0)
				return true;
			else
				return false;
		}

		public static string GetSubString(string str, int startIndex)
		{
			string mystr=str;

			// When startIndex is at or past the end, the whole string comes back unchanged, e.g.
			// "abc" with 5 gives "abc", while 1 gives "bc".
			if (mystr.Length>startIndex)
				mystr=str.Substring(startIndex, str.Length-startIndex);
						
			return mystr;
		}

		public static bool GetBoolean(string str)
		{
			// Matching is exact and case-sensitive, so "True" or "1" give false.
			if (str=="true")
				return true;
			
			if (str=="false")
				return false;

			return false;
		}

		public static bool GetBoolean(object obj)
		{
			bool returnValue=false;
			if (obj!=null)
			{
				try
				{
					// bool.Parse accepts true or false in any letter case; any other text throws
					// and maps to false.
					returnValue=bool.Parse(obj.ToString());
				}
				catch
				{
					returnValue=false;
				}
			}

			return returnValue;
		}

		public static bool GetBoolean(object obj, bool defaultValue)
		{
			bool returnValue=defaultValue;
			if (obj!=null)
			{
				try
				{
					returnValue=bool.Parse(obj.ToString());
				}
				catch
				{
					returnValue=defaultValue;
				}
			}

			return returnValue;
		}

		public static bool IsInteger(object obj)
		{
			bool returnValue=true;
			if (obj!=null)
			{
				try
				{
					double dbl=double.Parse(obj.ToString());
				}
				catch
				{
					returnValue=false;
				}
			}

			return returnValue;
		}

		public static bool IsDouble(object obj)
		{
			bool returnValue=true;
			if (obj!=null)
			{
				try
				{
					double dbl=double.Parse(obj.ToString());
				}
				catch
				{
					returnValue=false;
				}
			}

			return returnValue;
		}


		public static int GetInteger(object obj)
		{
			int returnValue=0;
			if (obj!=null)
			{
				try
				{
					// An empty string skips parsing and leaves the result at its starting value.
					if (obj.ToString().Length>0)
					{
						double dbl=double.Parse(obj.ToString());
						// The cast truncates toward zero, e.g. "3.9" gives 3 and "-3.9" gives -3.
						returnValue=(int) dbl;
					}
				}
				catch
				{
					returnValue=0;
				}
			}

			return returnValue;
		}

		public static int GetInteger(object obj, int defaultValue)
		{
			int returnValue=defaultValue;
			if (obj!=null)
			{
				try
				{
					if (obj.ToString().Length>0)
					{
						double dbl=double.Parse(obj.ToString());
						returnValue=(int) dbl;
					}
				}
				catch
				{
					returnValue=defaultValue;
				}
			}

			return returnValue;
		}

		public static long GetLong(object obj, int defaultValue)
		{
			// The int default widens to long, and parsed values are truncated the same way as in
			// GetInteger.
			long returnValue=defaultValue;
			if (obj!=null)
			{
				try
				{
					if (obj.ToString().Length>0)
					{
						double dbl=double.Parse(obj.ToString());
						returnValue=(long) dbl;
					}
				}
				catch
				{
					returnValue=defaultValue;
				}
			}

			return returnValue;
		}

		public static decimal GetDecimal(object obj)
		{
			decimal returnValue=new decimal(0);
			if (obj!=null)
			{
				try
				{
					// Parsing goes straight to decimal, so no fractional part is dropped.
					if (obj.ToString().Length>0)
						returnValue=decimal.Parse(obj.ToString());
				}
				catch{}
			}

			return returnValue;
		}

		public static string GetDoubleString(double val)
		{
			// "N" adds group separators and the culture's default decimals, e.g. 1234.5 shows as
			// 1,234.50 under en-US.
			return val.ToString("N");
		}

		public static string GetHoursString(int minutes)
		{
			string returnValue=string.Empty;

			// Less than an hour shows as minutes, otherwise as hours with two decimals, e.g. 45
			// gives "45m" and 90 gives 90/60 = "1.50h"; negative values fall into the minutes
			// branch.
			if (minutes==0)
				return "0";
			else
			{
				if (minutes<60)
					return minutes.ToString()+"m";
				else
				{
					try
					{
						returnValue=decimal.Divide(minutes, 60).ToString("F2")+"h";
					}
					catch{}
				}
			}
			return returnValue;
		}

		public static string GetRatioString(double roi)
		{
			if (roi==0)
				return "hr";

			// The value prints as given, not multiplied by 100, e.g. 12.3 gives "12.30%".
			return roi.ToString("F2")+"%";
		}

		public static double GetDouble(object obj)
		{
			double returnValue=0;
			if (obj!=null)
			{
				try
				{
					if (obj.ToString().Length>0)
						returnValue=double.Parse(obj.ToString());
				}
				catch{}
			}

			return returnValue;
		}


		public static string GetString(object obj, string defaultValue)
		{
			string returnValue=defaultValue;
			if (obj!=null)
			{
				returnValue=obj.ToString();
			}

			return returnValue;
		}
		public static string GetString(object obj)
		{
			string returnValue=string.Empty;
			if (obj!=null)
			{
				returnValue=obj.ToString();
			}

			return returnValue;
		}

		public static int GetCharCount(string text, char charFind)
		{
			int returnValue=0;

			if (text.Length>0)
			{
				// Counts every occurrence, e.g. "a,b,c" with ',' gives 2.
				for (int i=0; i< text.Length; i++)
				{
					if (text[i]==charFind)
						returnValue++;
				}
			}
			return returnValue;
		}

		public static int GetAscii(string aStr) 
		{
			byte[] bytStr; 
 
			try 
			{ 
				//We will use the System Text encoding to get the bytes 
				bytStr = Encoding.ASCII.GetBytes(aStr); 
			} 
			catch 
			{ 
				return 0;
			} 
 
			if (bytStr.Length==0)
				return 0;

			// Only the first character's code is returned, e.g. "AB" gives 65.
			return bytStr[0]; 
		} 

		/// <summary>
		/// Forces an exact width: longer text is cut from the right and shorter text is padded with
		/// spaces, e.g. "abc" at 5 gives "abc  " and "abcdef" at 4 gives "abcd".
		/// </summary>
		public static string GetPadRightString(string text, int length)
		{
			string returnValue=text;
			if (text.Length>length)
				returnValue=text.Substring(0, length);
			else if (text.Length<length)
				returnValue=text.PadRight(length, ' ');

			return returnValue;
		}

		/// <summary>
		/// Pads on the left but still truncates from the right, e.g. "abc" at 5 gives "  abc" and
		/// "abcdef" at 4 gives "abcd".
		/// </summary>
		public static string GetPadLeftString(string text, int length)
		{
			string returnValue=text;
			if (text.Length>length)
				returnValue=text.Substring(0, length);
			else if (text.Length<length)
				returnValue=text.PadLeft(length, ' ');

			return returnValue;
		}

		/// <summary>
		/// Same as the two-argument version, but pads with the given character.
		/// </summary>
		public static string GetPadRightString(string text, int length, char padCharacter)
		{
			string returnValue=text;
			if (text.Length>length)
				returnValue=text.Substring(0, length);
			else if (text.Length<length)
				returnValue=text.PadRight(length, padCharacter);

			return returnValue;
		}


	}
	#endregion

}
