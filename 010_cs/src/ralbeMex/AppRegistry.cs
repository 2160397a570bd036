/*
 * Stores and reads string values in the Windows registry under one application key, with every
 * member except the constructor static and all of them sharing a hive name held in a private
 * field. SetupRegistry is the entry point: it creates the application key and then writes four
 * values, taken from a RegistryInfo, a clock-derived number and AppSettings.App_Version, through
 * CreateSubKey and the three-argument SetKeyValue. Every helper except the four-argument
 * SetKeyValue maps that hive name to a Registry root through the same seven-case switch, so a name
 * outside those cases makes the call do nothing. The two GetKeyValue overloads read a value back
 * and, when the key or value is absent, write the caller's default so that later reads find it.
 */
using System;
using Microsoft.Win32;
using garreBex;

namespace ralbeMex
{
	public class AppRegistryEdit
	{
		/// <summary>
		/// Empty; because all other members are static, an instance holds no state and is not
		/// needed to call them.
		/// </summary>
		public AppRegistryEdit()
		{

		}

		/// <summary>
		/// Hive selector read by every switch except the one in the four-argument SetKeyValue; it
		/// is fixed to the current-user hive, so only the HKEY_CURRENT_USER cases run unless this
		/// value changes.
		/// </summary>
		static string _strHive = "HKEY_CURRENT_USER";

        /// <summary>
        /// Path of the application key below the hive; SetupRegistry writes all four of its values
        /// here.
        /// </summary>
        static string _strKeyName =   "Software\\_cbpAssist";

		public static void SetupRegistry(RegistryInfo registryInfo)
		{
			long lngValue;
			DateTime dateTest = DateTime.Now ;

			// Value stored as "ldate": the tick count of dateTest minus the sum of year, day and
			// month read from the clock again. For year Y, month M and day D the result is Ticks −
			// (Y + D + M), so it differs from the raw tick count by a few thousand ticks, well
			// under a millisecond.
			lngValue = dateTest.Ticks  - (DateTime.Now.Year + DateTime.Now.Day + DateTime.Now.Month );

			try
			{
				// Creates the key before any value is written, so a failure to create it surfaces
				// before SetKeyValue runs, although SetKeyValue would also create a missing key
				// itself.
				CreateSubKey(_strKeyName);

				// Values are written one at a time; if a later write throws, the earlier ones stay
				// in the registry.
				SetKeyValue(_strKeyName, "_keyname", registryInfo.LicenceKey);
				SetKeyValue(_strKeyName, "keyvalue", registryInfo.ProcessKey);
				SetKeyValue(_strKeyName, "ldate", lngValue.ToString());
				SetKeyValue(_strKeyName, "schck", AppSettings.App_Version);
			}
			catch (Exception ex)
			{
				// Only the message of the original exception is kept; its type and stack are not
				// attached, so callers receive a plain Exception whose text starts with the
				// namespace and method name.
				throw new Exception("ralbeMex:SetupRegistry() - " + ex.Message);
			}
		}

		/// <summary>
		/// Opens the key read-only and reports whether it exists. A hive name that matches no case
		/// leaves rkTemp null, so the result is then false. The opened key is used only for that
		/// null test.
		/// </summary>
		public static bool CheckSubKeyExists(string subKey)
		{
			RegistryKey rkTemp =null;
			bool boolResult = false;

			switch (_strHive)
			{
				case "HKEY_CLASSES_ROOT":	
					rkTemp = Registry.ClassesRoot.OpenSubKey(subKey);
					break;
				
				case "HKEY_CURRENT_CONFIG":	
					rkTemp = Registry.CurrentConfig.OpenSubKey(subKey);
					break;
				
				case "HKEY_CURRENT_USER":	
					rkTemp = Registry.CurrentUser.OpenSubKey(subKey);
					break;
				
				case "HKEY_DYN_DATA":	
					rkTemp = Registry.DynData.OpenSubKey(subKey);
					break;
				
				case "HKEY_LOCAL_MACHINE":	
					rkTemp = Registry.LocalMachine.OpenSubKey(subKey);
					break;
				
				case "HKEY_PERFORMANCE_DATA":	
					rkTemp = Registry.PerformanceData.OpenSubKey(subKey);
					break;
				
				case "HKEY_USERS":		
					rkTemp = Registry.Users.OpenSubKey(subKey);
					break;
			}
			if (rkTemp == null)
			{
				boolResult = false;
			}
			else
			{
				boolResult = true;
			}
			return boolResult;
		}

		/// <summary>
		/// Creates the key under the hive named in _strHive, or opens it if it already exists; for
		/// a backslash path the intermediate keys are created as well.
		/// </summary>
		public static void CreateSubKey(string subKey)
		{
			try
			{
				switch (_strHive)
				{
					case "HKEY_CLASSES_ROOT":	
						Registry.ClassesRoot.CreateSubKey(subKey);
						break;
				
					case "HKEY_CURRENT_CONFIG":	
						Registry.CurrentConfig.CreateSubKey(subKey);
						break;
				
					case "HKEY_CURRENT_USER":	
						Registry.CurrentUser.CreateSubKey(subKey);
						break;
				
					case "HKEY_DYN_DATA":	
						Registry.DynData.CreateSubKey(subKey);
						break;
				
					case "HKEY_LOCAL_MACHINE":	
						Registry.LocalMachine.CreateSubKey(subKey);
						break;
				
					case "HKEY_PERFORMANCE_DATA":	
						Registry.PerformanceData.CreateSubKey(subKey);
						break;
				
					case "HKEY_USERS":		
						Registry.Users.CreateSubKey(subKey);
						break;
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Passing false as the second argument makes deleting an absent key a no-op rather than an
		/// error; a key that still has subkeys cannot be removed this way and the call throws.
		/// </summary>
		public static void DeleteSubKey(string subKey)
		{
			try
			{
				switch (_strHive)
				{
					case "HKEY_CLASSES_ROOT":	
						Registry.ClassesRoot.DeleteSubKey(subKey,false);
						break;
				
					case "HKEY_CURRENT_CONFIG":	
						Registry.CurrentConfig.DeleteSubKey(subKey,false);
						break;
				
					case "HKEY_CURRENT_USER":	
						Registry.CurrentUser.DeleteSubKey(subKey,false);
						break;
				
					case "HKEY_DYN_DATA":	
						Registry.DynData.DeleteSubKey(subKey,false);
						break;
				
					case "HKEY_LOCAL_MACHINE":	
						Registry.LocalMachine.DeleteSubKey(subKey,false);
						break;
				
					case "HKEY_PERFORMANCE_DATA":	
						Registry.PerformanceData.DeleteSubKey(subKey,false);
						break;
				
					case "HKEY_USERS":		
						Registry.Users.DeleteSubKey(subKey,false);
						break;
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Writes keyValue as a string value named keyName under subKey in the hive named by
		/// regHive instead of _strHive. The key is opened writable and created when absent, and an
		/// existing value of that name is overwritten. An unknown hive name writes nothing and
		/// raises no error.
		/// </summary>
		public static void SetKeyValue(string regHive, string subKey, string keyName, string keyValue)
		{
			RegistryKey rkTemp = null;
			try
			{
				switch (regHive)
				{
					case "HKEY_CLASSES_ROOT":
						rkTemp = Registry.ClassesRoot.OpenSubKey(subKey,true);
						if (rkTemp ==null)
						{
							rkTemp = Registry.ClassesRoot.CreateSubKey(subKey);
						}
						// Second null check keeps SetValue from running when creating the key also
						// yielded no key.
						if (rkTemp ==null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
					break;
				
					case "HKEY_CURRENT_CONFIG":	
						rkTemp = Registry.CurrentConfig.OpenSubKey(subKey,true);
						if (rkTemp ==null)
						{
							rkTemp = Registry.CurrentConfig.CreateSubKey(subKey);
						}
						if (rkTemp ==null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				
					case "HKEY_CURRENT_USER":	
						rkTemp = Registry.CurrentUser.OpenSubKey(subKey,true);
						if (rkTemp ==null)
						{
							rkTemp = Registry.CurrentUser.CreateSubKey(subKey);
						}
						if (rkTemp ==null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				
					case "HKEY_DYN_DATA":	
						rkTemp = Registry.DynData.OpenSubKey(subKey,true);
						if (rkTemp ==null)
						{
							rkTemp = Registry.DynData.CreateSubKey(subKey);
						}
						if (rkTemp ==null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				
					case "HKEY_LOCAL_MACHINE":	
						rkTemp = Registry.LocalMachine.OpenSubKey(subKey,true);
						if (rkTemp ==null)
						{
							rkTemp = Registry.LocalMachine.CreateSubKey(subKey);
						}
						if (rkTemp ==null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				
					case "HKEY_PERFORMANCE_DATA":	
						rkTemp = Registry.PerformanceData.OpenSubKey(subKey,true);
						if (rkTemp ==null)
						{
							rkTemp = Registry.PerformanceData.CreateSubKey(subKey);
						}
						if (rkTemp ==null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				
					case "HKEY_USERS":		
						rkTemp = Registry.Users.OpenSubKey(subKey,true);
						if (rkTemp ==null)
						{
							rkTemp = Registry.Users.CreateSubKey(subKey);
						}
						if (rkTemp ==null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			rkTemp = null;
		}

		/// <summary>
		/// Same open-or-create-then-write sequence as the overload above, but the hive comes from
		/// _strHive; SetupRegistry uses this form for each of its four values.
		/// </summary>
		public static void SetKeyValue(string subKey, string keyName, string keyValue)
		{
			RegistryKey rkTemp = null;
			try
			{
				switch (_strHive)
				{
					case "HKEY_CLASSES_ROOT":	
						rkTemp = Registry.ClassesRoot.OpenSubKey(subKey,true);
						if (rkTemp ==null)
						{
							rkTemp = Registry.ClassesRoot.CreateSubKey(subKey);
						}
						if (rkTemp ==null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				
					case "HKEY_CURRENT_CONFIG":	
						rkTemp = Registry.CurrentConfig.OpenSubKey(subKey,true);
						if (rkTemp ==null)
						{
							rkTemp = Registry.CurrentConfig.CreateSubKey(subKey);
						}
						if (rkTemp ==null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				
					case "HKEY_CURRENT_USER":	
						rkTemp = Registry.CurrentUser.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.CurrentUser.CreateSubKey(subKey);
						}
						if (rkTemp ==null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				
					case "HKEY_DYN_DATA":	
						rkTemp = Registry.DynData.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.DynData.CreateSubKey(subKey);
						}
						if (rkTemp == null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				
					case "HKEY_LOCAL_MACHINE":	
						rkTemp = Registry.LocalMachine.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.LocalMachine.CreateSubKey(subKey);
						}
						if (rkTemp == null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				
					case "HKEY_PERFORMANCE_DATA":	
						rkTemp = Registry.PerformanceData.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.PerformanceData.CreateSubKey(subKey);
						}
						if (rkTemp == null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				
					case "HKEY_USERS":		
						rkTemp = Registry.Users.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.Users.CreateSubKey(subKey);
						}
						if (rkTemp == null)
						{
							break;
						}
						rkTemp.SetValue(keyName, keyValue);
						break;
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			rkTemp = null;
		}


		/// <summary>
		/// Reads keyName as an integer and seeds the registry with defaultValue when it is missing.
		/// Outcomes: missing key or value gives defaultValue, which is also written as text; empty
		/// text gives 0; text that fails IsNumeric, such as "-5" or "12.5", gives defaultValue; any
		/// other text is parsed. The key is opened writable even for a read so the default can be
		/// written back. A stored value that is not a string makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public static int GetKeyValue(string subKey, string keyName, int defaultValue)
		{
			RegistryKey rkTemp = null;
			int intResult = defaultValue;
			string strKeyVal = string.Empty;

			try
			{   
				switch (_strHive)
				{
					case "HKEY_CLASSES_ROOT":	
						rkTemp = Registry.ClassesRoot.OpenSubKey(subKey,true);
						if (rkTemp ==null)
						{
							rkTemp = Registry.ClassesRoot.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue.ToString());
							break;
						}
						// GetValue returns null when the value name is absent, which is the case
						// that writes and returns the default.
						if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue.ToString());
							break;
						}
						strKeyVal = (string)rkTemp.GetValue(keyName);
						if (strKeyVal == string.Empty)
						{
							// Empty text gives 0, not defaultValue.
							intResult = 0;
							break;
						}
						// Values suspected of being numeric
						if (!IsNumeric(strKeyVal))
						{
							break;
						}
						// Int16 conversion, so a digit string above 32767 throws
						// OverflowException, which the catch passes on.
						intResult = Convert.ToInt16(strKeyVal);
						break;
				
					case "HKEY_CURRENT_CONFIG":	
						rkTemp = Registry.CurrentConfig.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.CurrentConfig.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue.ToString());
							break;
						}
						if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue.ToString());
							break;
						}
						strKeyVal = (string)rkTemp.GetValue(keyName);
						if (strKeyVal == string.Empty)
						{
							intResult = 0;
							break;
						}
						// Values suspected of being numeric
						if (!IsNumeric(strKeyVal))
						{
							break;
						}
						intResult = Convert.ToInt16(strKeyVal);
						break;
				
					case "HKEY_CURRENT_USER":	
						rkTemp = Registry.CurrentUser.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.CurrentUser.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue.ToString());
							break;
						}
						if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue.ToString());
							break;
						}
						strKeyVal = (string)rkTemp.GetValue(keyName);
						if (strKeyVal == string.Empty)
						{
							intResult = 0;
							break;
						}
						// Values suspected of being numeric
						if (!IsNumeric(strKeyVal))
						{
							break;
						}
						// Only this case, the one the current _strHive selects, converts to Int32,
						// so values up to 2147483647 parse here while the other cases stop at
						// 32767. For example "40000" returns 40000 here but would throw in an
						// Int16 case.
						intResult = Convert.ToInt32(strKeyVal);
						break;
				
					case "HKEY_DYN_DATA":	
						rkTemp = Registry.DynData.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.DynData.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue.ToString());
							break;
						}
						if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue.ToString());
							break;
						}
						strKeyVal = (string)rkTemp.GetValue(keyName);
						if (strKeyVal == string.Empty)
						{
							intResult = 0;
							break;
						}
						// Values suspected of being numeric
						if (!IsNumeric(strKeyVal))
						{
							break;
						}
						intResult = Convert.ToInt16(strKeyVal);
						break;
				
					case "HKEY_LOCAL_MACHINE":	
						rkTemp = Registry.LocalMachine.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.LocalMachine.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue.ToString());
							break;
						}
						if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue.ToString());
							break;
						}
						strKeyVal = (string)rkTemp.GetValue(keyName);
						if (strKeyVal == string.Empty)
						{
							intResult = 0;
							break;
						}
						// Values suspected of being numeric
						if (!IsNumeric(strKeyVal))
						{
							break;
						}
						intResult = Convert.ToInt16(strKeyVal);
						break;
				
					case "HKEY_PERFORMANCE_DATA":	
						rkTemp = Registry.PerformanceData.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.PerformanceData.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue.ToString());
							break;
						}
						if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue.ToString());
							break;
						}
						strKeyVal = (string)rkTemp.GetValue(keyName);
						if (strKeyVal == string.Empty)
						{
							intResult = 0;
							break;
						}
						// Values suspected of being numeric
						if (!IsNumeric(strKeyVal))
						{
							break;
						}
						intResult = Convert.ToInt16(strKeyVal);
						break;
				
					// Same outcomes as the cases above, written as an if/else chain instead of
					// early breaks.
					case "HKEY_USERS":		
						rkTemp = Registry.Users.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.Users.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue.ToString());
						}
						else if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue.ToString());
						}
						else
						{
							strKeyVal = (string)rkTemp.GetValue(keyName);
							if (strKeyVal == string.Empty)
							{
								intResult = 0;
							}
							// Values suspected of being numeric
							else if (IsNumeric(strKeyVal))
							{
								intResult = Convert.ToInt16(strKeyVal);
							}
						}
						break;
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			rkTemp = null;
			return intResult; 
		}

		/// <summary>
		/// String form of GetKeyValue: returns the stored text, or writes defaultValue and returns
		/// it when the key or value is missing. An empty stored string is returned as it is, unlike
		/// the integer overload, which turns it into 0. A stored value that is not a string makes
		/// the cast throw.
		/// </summary>
		public static string GetKeyValue(string subKey, string keyName, string defaultValue)
		{
			RegistryKey rkTemp = null;
			string strResult = defaultValue;
			string strKeyVal = string.Empty;

			try
			{
				switch (_strHive)
				{
					case "HKEY_CLASSES_ROOT":	
						rkTemp = Registry.ClassesRoot.OpenSubKey(subKey,true);
						if (rkTemp ==null)
						{
							rkTemp = Registry.ClassesRoot.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue);
							break;
						}
						// Written as if/else instead of an early break, with the same result as
						// the other cases.
						if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue);
						}
						else
						{
							strResult = (string)rkTemp.GetValue(keyName);
						}
						break;
				
					case "HKEY_CURRENT_CONFIG":	
						rkTemp = Registry.CurrentConfig.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.CurrentConfig.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue);
							break;
						}
						if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue);
							break;
						}
						strResult = (string)rkTemp.GetValue(keyName);
						break;
				
					case "HKEY_CURRENT_USER":	
						rkTemp = Registry.CurrentUser.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.CurrentUser.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue);
							break;
						}
						if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue);
							break;
						}
						strResult = (string)rkTemp.GetValue(keyName);
						break;
				
					case "HKEY_DYN_DATA":	
						rkTemp = Registry.DynData.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.DynData.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue);
							break;
						}
						if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue);
							break;
						}
						strResult = (string)rkTemp.GetValue(keyName);
						break;
				
					case "HKEY_LOCAL_MACHINE":	
						rkTemp = Registry.LocalMachine.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.LocalMachine.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue);
							break;
						}
						if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue);
							break;
						}
						strResult = (string)rkTemp.GetValue(keyName);
						break;
				
					case "HKEY_PERFORMANCE_DATA":	
						rkTemp = Registry.PerformanceData.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.PerformanceData.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue);
							break;
						}
						if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue);
							break;
						}
						strResult = (string)rkTemp.GetValue(keyName);
						break;
				
					case "HKEY_USERS":		
						rkTemp = Registry.Users.OpenSubKey(subKey,true);
						if (rkTemp == null)
						{
							rkTemp = Registry.Users.CreateSubKey(subKey);
							rkTemp.SetValue(keyName, defaultValue);
						}
						else if (rkTemp.GetValue(keyName) == null)
						{
							rkTemp.SetValue(keyName, defaultValue);
						}
						else
						{
							strResult = (string)rkTemp.GetValue(keyName);
						}
						break;
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			rkTemp = null;
			return strResult; 
		}

		/// <summary>
		/// True only for a non-empty string in which every character passes Char.IsNumber, so
		/// signs, decimal points and spaces all fail: "42" gives true, "-42" false and "" false.
		/// Char.IsNumber also accepts numeric characters outside 0 to 9, such as digits of other
		/// scripts. A null argument throws on Length; the callers in this class only pass text
		/// already read from the registry and checked as non-empty.
		/// </summary>
		static bool IsNumeric(string strToCheck)
		{
			bool boolRetVal = false;

			if (strToCheck.Length == 0)
				return boolRetVal;

			boolRetVal = true;

			for (int intIndex = 0; intIndex < strToCheck.Length; intIndex ++)
			{
				// The loop stops at the first character that is not numeric, so the result needs
				// no further checks.
				if (!Char.IsNumber(strToCheck, intIndex))
				{
					boolRetVal = false;
					break;
				}
			} 

			return boolRetVal;
		}
	}
}
