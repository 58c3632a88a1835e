using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace PocketRegistry
{
	/// <summary>
	/// Registry Manipulation class.
	/// </summary>
	internal class Registry 
	{
		private Registry() { }

		/// <summary>
		/// Root Key List
		/// </summary>
		/// <remarks>
		/// taken from WinReg.h in Microsoft Windows SDK
		/// </remarks>
		internal enum RootKey : uint
		{
			ClassesRoot		= 0x80000000,
			CurrentUser		= 0x80000001,
			LocalMachine	= 0x80000002,
			Users			= 0x80000003
		}

		/// <summary>
		/// ERROR_NO_MORE_ITEMS (259 from Windows Error Codes)
		/// </summary>
		private const int ERROR_NO_MORE_ITEMS	= 259;
		


		/// <summary>
		/// Set the data for a particular registry value.
		/// </summary>
		/// <param name="rootKey">Root Key</param>
		/// <param name="keyName">Name of the Key to open</param>
		/// <param name="valueName">Name of the value</param>
		/// <param name="valueData">Value to save in the registry</param>
		/// <returns>Operation Successful</returns>
		/// <example>
		/// bool success = Registry.SetString(Registry.RootKey.LocalMachine, "Software\\MyCompany\\MyProduct", "Configuration", configString);
		/// </example>
		internal static bool SetString(RootKey rootKey, string keyName, string valueName, string valueData)
		{
			// The string is stored as UTF-16 without a terminating null. The length written is
			// exactly the encoded byte count, so "ab" is written as 4 bytes.
			byte[] val = System.Text.Encoding.Unicode.GetBytes(valueData);
			return SetValue(rootKey, keyName, valueName, Registry.KeyType.String, val);
		}

		/// <summary>
		/// Get a string value from a particular registry value.
		/// </summary>
		/// <param name="rootKey">Root Key</param>
		/// <param name="keyName">Name of the Key to open</param>
		/// <param name="valueName">Name of the value</param>
		/// <returns>The string value from the registry (empty string if not found)</returns>
		/// <example>
		/// string configString = Registry.GetString(Registry.RootKey.LocalMachine, "Software\\MyCompany\\MyProduct", "Configuration");
		/// </example>
		internal static string GetString(RootKey rootKey, string keyName, string valueName)
		{
			string szData = "";
			try
			{
				byte[] values = GetValue(rootKey, keyName, valueName);
				if (values != null) 
				{
					// Any terminating null characters are trimmed from the decoded text, as in
					// GetValueObject.
					szData = System.Text.Encoding.Unicode.GetString(values, 0, values.Length).TrimEnd(new char[] {'\0'});
				}
			} 
			catch {}
			return szData;
		}

		/// <summary>
		/// Get a int value from a particular registry value.
		/// </summary>
		/// <param name="rootKey">Root Key</param>
		/// <param name="keyName">Name of the Key to open</param>
		/// <param name="valueName">Name of the value</param>
		/// <returns>The int value from the registry (-1 if not found)</returns>
		/// <example>
		/// int configValue = Registry.GetInt(Registry.RootKey.LocalMachine, "Software\\MyCompany\\MyProduct", "Configuration");
		/// </example>
		internal static int GetInt(RootKey rootKey, string keyName, string valueName)
		{
			int val = -1;
			try
			{
				byte[] values = GetValue(rootKey, keyName, valueName);
				if (values != null) 
				{
					// This reads four bytes from the start of the data whatever the stored type
					// is. Data shorter than four bytes throws, the exception is swallowed, and -1
					// is returned. A stored -1 cannot be told apart from a missing value.
					val = BitConverter.ToInt32(values, 0);
				}
			} 
			catch {}
			return val;
		}

		/// <summary>
		///	Get the value of a registry key
		/// </summary>
		/// <param name="rootKey">base key</param>
		/// <param name="keyName">Key Name</param>
		/// <param name="valueName">Value</param>
		/// <param name="defaultValue">Value returned when the value is missing or of an unknown type</param>
		/// <returns>Value as Object or null</returns>
		internal static object GetValueObject(RootKey rootKey, string keyName, string valueName, object defaultValue) 
		{
			// A zero handle marks "never opened", so the finally block closes the key only when
			// the open succeeded.
			uint	hKey = 0;
			object val = null;
			try 
			{
				// The access mask passed is zero, so the Rights enum is not used for this open.
				if (WinApi.RegOpenKeyEx((uint)rootKey, keyName, 0 ,0, ref hKey) == 0)
				{
					byte[] buf;
					int type = 0;
					int dl = 0;
					// A first query with a null buffer only asks for the data size in dl. A return
					// of 87 is taken to mean the value cannot be read, so the caller's default is
					// used and no second read happens.
					int rc = WinApi.RegQueryValueEx(hKey, valueName, 0, out type, null, ref dl); 
					if (rc == 87)
					{
						val = defaultValue;
					}
					else
					{
						// The buffer is sized from the length the first query reported. The second
						// query then fills it and can change dl again. Any other error code from
						// the first query still falls through to here.
						buf = new byte[dl];
						rc = WinApi.RegQueryValueEx(hKey, valueName, 0, out type, buf, ref dl);
						switch((KeyType)type) 
						{
							case KeyType.Binary : 
								val = buf; 
								break;
							case KeyType.DWord :
								// This assumes the DWORD data is at least four bytes long. A
								// shorter buffer would throw here instead of returning the
								// default.
								val = BitConverter.ToUInt32(buf, 0);
								break;
							case KeyType.String :
							case KeyType.ExpandString :
								// The stored string ends in one or more null characters, and they
								// are trimmed so callers get clean text. Only dl bytes are
								// decoded, so "ab" stored as 6 bytes with its terminator comes
								// back as "ab".
								val = System.Text.Encoding.Unicode.GetString(buf, 0, dl).TrimEnd(new char[] {'\0'});
								break;
							case KeyType.MultiString :
								// The list is stored as null-separated strings with a double null
								// at the end. The trailing nulls are trimmed before splitting, so
								// no empty strings are left at the end. If every entry is empty,
								// the result is a single empty string.
								val = System.Text.Encoding.Unicode.GetString(buf, 0, dl).TrimEnd(new char[] {'\0'}).Split(new char[] {'\0'}); 
								break;
							default : 
								val = defaultValue; 
								break;
						}
					}
				}
			} 
			finally 
			{ 
				if (hKey != 0) 
				{
					WinApi.RegCloseKey(hKey);
				}
			}
			return val;
		}

		/// <summary>
		/// Set a key's value
		/// </summary>
		/// <param name="rootKey"></param>
		/// <param name="keyName"></param>
		/// <param name="valueName"></param>
		/// <param name="dataType"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		private static bool SetValue(RootKey rootKey, string keyName, string valueName, KeyType dataType, byte[] data)
		{
			bool ret = false;
			uint hKey = 0;
			try 
			{
				// The key must already exist, because this only opens it and never creates it. If
				// the open fails, false is returned and nothing is written.
				if (WinApi.RegOpenKeyEx((uint)rootKey, keyName, 0 ,0, ref hKey) == 0)  
				{
					// data must not be null, or this line throws before any write is attempted.
					int length = data.Length;
					ret = WinApi.RegSetValueEx(hKey, valueName, 0, dataType, data, length) == 0;
				}
			} 
			finally 
			{ 
				if (hKey != 0) 
				{
					WinApi.RegCloseKey(hKey);
				}
			}
			return ret;
		}

		/// <summary>
		/// Get the data for a particular registry value.
		/// </summary>
		/// <param name="rootKey">Root Key</param>
		/// <param name="keyName">Name of the Key to open</param>
		/// <param name="valueName">Name of the value</param>
		/// <returns>Byte array of the data (null if not found)</returns>
		private static byte[] GetValue(RootKey rootKey, string keyName, string valueName)
		{
			
			byte[] ret = null;
			
			uint hKey = 0;
			try
			{
				if (WinApi.RegOpenKeyEx((uint)rootKey, keyName, 0 ,0, ref hKey) == 0) 
				{
					int type;
					int length = 0;
					WinApi.RegQueryValueEx(hKey, valueName, 0, out type, null, ref length);
					// A length of zero is treated as "value not found", so null is returned. An
					// empty stored value also gives null here, because nothing tells the two cases
					// apart.
					if (length != 0) 
					{
						ret = new byte[length];
						WinApi.RegQueryValueEx(hKey, valueName, 0, out type, ret, ref length);
					}
				}
			}
			finally 
			{ 
				if (hKey != 0) 
				{
					WinApi.RegCloseKey(hKey);
				}
			}
			

			return ret;
		}
		
		/// <summary>
		/// Retrieves an array of strings that contains all the subkey names.
		/// </summary>
		/// <param name="rootKey">Root Key</param>
		/// <param name="keyName">Key Name</param>
		/// <returns>string array of subkey names</returns>
		internal static string[] GetSubKeyNames(RootKey rootKey, string keyName) 
		{
			uint hKey = 0;
			ArrayList	values = new ArrayList();
			
			// Get a handle to the key.
			try 
			{
				if (WinApi.RegOpenKeyEx((uint)rootKey, keyName, 0 ,0, ref hKey) == 0) 
				{
					int rc = 0;
					int i = 0; // Current index

					// Create a char buffer that's 256 chars long.
					char[] keyNameBuffer = new char[256];
					// Create a variable to store how long the string is
					int keyNameBufferSize = keyNameBuffer.Length;

					// Call RegEnumKeyEx now to get the key name.
					rc = WinApi.RegEnumKeyEx(hKey, i, keyNameBuffer, ref keyNameBufferSize,
						0, null, 0, 0);

					// Loop around until we get an error.
					while (rc != ERROR_NO_MORE_ITEMS) 
					{
						// Save the entry in the array list
						values.Add(new string(keyNameBuffer, 0, keyNameBufferSize));

						// Increment the index counter
						i++;

						// Reset the buffer size
						keyNameBufferSize = keyNameBuffer.Length;

						// Get the next key.
						rc = WinApi.RegEnumKeyEx(hKey, i, keyNameBuffer, ref keyNameBufferSize,
							0, null, 0, 0);
					} 

					// Sort the strings
					values.Sort();
				}
			}
			finally 
			{
				if (hKey != 0) 
				{
					WinApi.RegCloseKey(hKey);
				}
			}
			// Convert the ArrayList to an array of string
			return (string[])values.ToArray(typeof(string));
		}

		/// <summary>
		/// Retrieves an array of strings that contains all the value names.
		/// </summary>
		/// <param name="rootKey">Root Key</param>
		/// <param name="keyName">Key Name</param>
		/// <returns>string array of value names</returns>
		internal static string[] GetValueNames(RootKey rootKey, string keyName) 
		{
			uint hKey = 0;
			ArrayList	values = new ArrayList();
			
			try 
			{
				if (WinApi.RegOpenKeyEx((uint)rootKey, keyName, 0 ,0, ref hKey) == 0) 
				{
				
					int rc = 0;
					int i = 0; // Current index

					// Create a char buffer that's 256 chars long.
					char[] keyValueBuffer = new char[256];
					// Create a variable to store how long the string is
					int keyValueBufferSize = keyValueBuffer.Length;

					// Call RegEnumValue now to get the value name.
					rc = WinApi.RegEnumValue(hKey, i, keyValueBuffer, ref keyValueBufferSize,
						0, 0, null, 0);

					// Loop around until we get an error.
					while (rc != ERROR_NO_MORE_ITEMS)  
					{
						// Save the entry in the string array
						values.Add(new string(keyValueBuffer, 0, keyValueBufferSize));

						// Increment the index counter
						i++;

						// Reset the buffer size
						keyValueBufferSize = keyValueBuffer.Length;

						// Get the next value.
						rc = WinApi.RegEnumValue(hKey, i, keyValueBuffer, ref keyValueBufferSize,
							0, 0, null, 0);
					} 

					// Sort the strings
					values.Sort();
				}
			}
			finally 
			{
				if (hKey != 0) 
				{
					WinApi.RegCloseKey(hKey);
				}
			}

			// Convert the ArrayList to an array of string
			return (string[])values.ToArray(typeof(string));
		}

		/// <summary>
		/// Registry Types
		/// </summary>
		private enum KeyType 
		{
			String			= 1,
			ExpandString	= 2,
			Binary			= 3,
			DWord			= 4,
			MultiString		= 7,
		}

		/// <summary>
		/// Taken from WinNT.h using PlatformSDK (which ever one matches WinNT4 at the time)
		/// </summary>
		internal enum Rights : uint 
		{
			SYNCHRONIZE                 = 0x00100000,
			STANDARD_RIGHTS_READ        = 0x00020000,
			STANDARD_RIGHTS_WRITE       = 0x00020000,
			STANDARD_RIGHTS_EXECUTE     = 0x00020000,
			STANDARD_RIGHTS_REQUIRED    = 0x000F0000,
			STANDARD_RIGHTS_ALL         = 0x001F0000,
			KEY_QUERY_VALUE            = 0x0001,
			KEY_SET_VALUE              = 0x0002,
			KEY_CREATE_SUB_KEY         = 0x0004,
			KEY_ENUMERATE_SUB_KEYS     = 0x0008,
			KEY_NOTIFY                 = 0x0010,
			KEY_CREATE_LINK            = 0x0020,
			/// <summary>
			/// The mask combines read rights with query, enumerate and notify access, then clears
			/// SYNCHRONIZE.
			/// </summary>
			KEY_READ                   = ((STANDARD_RIGHTS_READ       |
				KEY_QUERY_VALUE            |
				KEY_ENUMERATE_SUB_KEYS     |
				KEY_NOTIFY)                 &
				(~SYNCHRONIZE)),
		}

		/// <summary>
		/// Coredll interop class
		/// </summary>
		private class WinApi 
		{
			/// <summary>
			/// Opens the specified registry key.
			/// </summary>
			/// <param name="hKey">Handle to a currently open key or a predefined root key.</param>
			/// <param name="lpSubKey">Name of the subkey to open.</param>
			/// <param name="ulOptions">Reserved; set to 0.</param>
			/// <param name="samDesired">Access mask.</param>
			/// <param name="phkResult">Receives the handle to the opened key.</param>
			/// <returns>If the function succeeds, the return value is ERROR_SUCCESS.If the function fails, the return value is a nonzero error code defined in Winerror.h.</returns>
			[DllImport ("coredll.dll", SetLastError=true)]
			public static extern int RegOpenKeyEx(uint hKey, string lpSubKey, int ulOptions, int samDesired, ref uint phkResult);

			[DllImport ("coredll.dll", SetLastError=true)]
			public static extern int RegCloseKey(uint hKey);


			/// <summary>
			/// Retrieves the specified value associated with an open registry key.
			/// </summary>
			/// <param name="hKey">Handle to an open key.</param>
			/// <param name="lpValueName">Address of a null-terminated string containing the name of the value to query. If lpValueName is an empty string, the function retrieves the type and data for the key's first value.</param>
			/// <param name="lpReserved">Reserved; must be NULL.</param>
			/// <param name="lpType">Address of a variable that receives a code indicating the type of data stored in the specified value.</param>
			/// <param name="lpData">Address of a buffer that receives the value's data. This parameter can be NULL if the data is not required.</param>
			/// <param name="lpcbData">Address of a variable that specifies the size of the buffer pointed to by the lpData parameter, in bytes. When the function returns, the variable receives the number of bytes stored in the buffer.</param>
			/// <returns>If the function succeeds, the return value is ERROR_SUCCESS.</returns>
			[DllImport ("coredll.dll", SetLastError=true)]
			public static extern int RegQueryValueEx(uint hKey, string lpValueName, int lpReserved, out int lpType, byte[] lpData, ref int lpcbData);
			
			/// <summary>
			/// Retrieves the name and class of the specified subkey.
			/// </summary>
			/// <param name="hKey">Handle</param>
			/// <param name="iIndex">Index</param>
			/// <param name="sKeyName">Key Name</param>
			/// <param name="iKeyNameLen">Key Name Length</param>
			/// <param name="iReservedZero">Reserved parameter that must be zero</param>
			/// <param name="sClassName">Null pointer if the class name (lpClass) isn't needed - but then see below.</param>
			/// <param name="iClassNameLenZero">Null pointer or zero if all is said in the preceding parameter</param>
			/// <param name="iFiletimeZero">zero or legal pointer to the last write time if you need that</param>
			/// <returns>ERROR_SUCCESS if successful</returns>
			/// <remarks>
			/// Returns 259 (ERROR_NO_MORE_ITEMS) when there are no more subkeys
			/// </remarks>
			[DllImport ("coredll.dll", SetLastError=true)]
			public static extern int RegEnumKeyEx(uint hKey, int iIndex, char[] sKeyName, ref int iKeyNameLen, int iReservedZero, byte[] sClassName, int iClassNameLenZero, int iFiletimeZero);

			/// <summary>
			/// Retrieves the name and value of a registry entry
			/// </summary>
			/// <returns>ERROR_SUCCESS if successful</returns>
			/// <param name="hKey">Handle</param>
			/// <param name="iIndex">Index</param>
			/// <param name="sValueName">Value Name</param>
			/// <param name="iValueNameLen">Value Name length</param>
			/// <param name="iReservedZero">Reserved parameter that must be zero</param>
			/// <param name="iTypeZero">zero or legal pointer to the type</param>
			/// <param name="byData">zero or legal pointer to the value</param>
			/// <param name="iDataLenZero">zero or legal pointer to the value length</param>
			[DllImport ("coredll.dll", SetLastError=true)]
			public static extern int RegEnumValue(uint hKey, int iIndex, char[] sValueName, ref int iValueNameLen, int iReservedZero, int iTypeZero, byte[] byData, int iDataLenZero);

			/// <summary>
			/// Retrieves information about the specified registry key.
			/// </summary>
			/// <param name="hKey">Required parameter - by all means valid</param>
			/// <param name="lpClass">Null pointer if the class name (lpClass) isn't needed - but then see below.</param>
			/// <param name="lpcbClass">Null pointer if the class name (lpClass) or the length (lpcbClass)(check below) isn't needed or if a invalid char count will be passed in the class name buffer (not good).</param>
			/// <param name="reservedZero">Reserved parameter that must be zero</param>
			/// <param name="cSubkey">Optional - fills cSubkey with the number of subkeys.</param>
			/// <param name="iMaxSubkeyLen">Optional - Length of the longest subkey name.</param>
			/// <param name="lpcbMaxSubkeyClassLen">Optional - Length of the longest subkey class name.</param>
			/// <param name="cValueNames">Optional - Returns the number of values associated with the key.</param>
			/// <param name="iMaxValueNameLen">Optional - Length of the longest value name.</param>
			/// <param name="iMaxValueLen">Optional - Length of the longest value data.</param>
			/// <param name="securityDescriptorZero">Optional - a zero value</param>
			/// <param name="lastWriteTimeZero">Optional - a zero value</param>
			/// <returns>ERROR_SUCCESS if successful</returns>
			[DllImport ("coredll.dll", SetLastError=true)]
			public static extern int RegQueryInfoKey(uint hKey, char[] lpClass, ref int lpcbClass, int reservedZero, out int cSubkey, out int iMaxSubkeyLen, out int lpcbMaxSubkeyClassLen, out int cValueNames, out int iMaxValueNameLen, out int iMaxValueLen, int securityDescriptorZero, int lastWriteTimeZero);

			/// <summary>
			/// This is a second overload of RegQueryValueEx that takes the type as a KeyType by
			/// reference.
			/// </summary>
			[DllImport ("coredll.dll", SetLastError=true)]
			public static extern int RegQueryValueEx(uint hKey, string lpValueName, int lpReserved, ref KeyType lpType, byte[] lpData, ref int lpcbData);

			/// <summary>
			/// Sets the data and type of a specified value under a registry key.
			/// </summary>
			/// <param name="hKey">Handle to an open key.</param>
			/// <param name="lpValueName">Address of a string containing the name of the value to set. If a value with this name is not already present in the key, the function adds it to the key.</param>
			/// <param name="lpReserved">Reserved; must be zero.</param>
			/// <param name="lpType">Type of data pointed to by the lpData parameter.</param>
			/// <param name="lpData">Address of a buffer containing the value data.</param>
			/// <param name="lpcbData">Length of the information pointed to by the lpData parameter, in bytes.</param>
			/// <returns>If the function succeeds, the return value is ERROR_SUCCESS.</returns>
			[DllImport ("coredll.dll", EntryPoint="RegSetValueExW", SetLastError=true)]
			public static extern int RegSetValueEx(uint hKey, string lpValueName, int lpReserved, KeyType lpType, byte[] lpData, int lpcbData);

			/// <summary>
			/// Removes a subkey and its values.
			/// </summary>
			/// <param name="hKey">Handle to an open registry key.</param>
			/// <param name="keyName">Address of a null-terminated Unicode string containing the name of the key to be deleted. Key names are not case sensitive.</param>
			/// <returns>If the function succeeds, the return value is ERROR_SUCCESS.</returns>
			[DllImport ("coredll.dll", SetLastError=true)]
			public static extern int RegDeleteKey(uint hKey, string keyName);

			/// <summary>
			/// Removes a named value from the specified registry key. Note that value names are not case sensitive.
			/// </summary>
			/// <param name="hKey">Handle to an open registry key.</param>
			/// <param name="valueName">Address of a null-terminated Unicode string containing the name of the value to delete.</param>
			/// <returns>If the function succeeds, the return value is ERROR_SUCCESS.</returns>
			[DllImport("coredll.dll", SetLastError=true)]
			public static extern int RegDeleteValue(uint hKey, string valueName);
			
			/// <summary>
			/// Writes all attributes of the specified open registry key into the registry.
			/// </summary>
			/// <param name="hKey">Handle to an open registry key.</param>
			/// <returns>If the function succeeds, the return value is ERROR_SUCCESS.</returns>
			[DllImport("coredll.dll", SetLastError=true)]
			public static extern int RegFlushKey(uint hKey);
			
			/// <summary>
			/// Creates the specified registry key.
			/// </summary>
			/// <param name="hKey">Handle to an open key.</param>
			/// <param name="lpSubKey">Address of a null-terminated Unicode string containing the name of the subkey that this function opens or creates. In addition to other predefined strings, the lpSubKey parameter can point to a null string. In this case, the function returns a new handle to the key identified by hKey.</param>
			/// <param name="lpReserved">Reserved; must be NULL.</param>
			/// <param name="lpClass">Address of a null-terminated Unicode string specifying the class of the key. This parameter is ignored if the key already exists.</param>
			/// <param name="dwOptions">Special options for the created key. This parameter can be one of the following values.</param>
			/// <param name="samDesired">Access rights for the newly created key.</param>
			/// <param name="lpSecurityAttributes">Unused; must be NULL.</param>
			/// <param name="phkResult">Address of a variable that receives the handle to key that the function opens or creates.</param>
			/// <param name="lpdwDisposition">Address of a variable that receives either REG_CREATED_NEW_KEY or REG_OPENED_EXISTING_KEY indicating whether the subkey was created or already existed without opening it. If lpdwDisposition is NULL, it is ignored.</param>
			/// <returns></returns>
			[DllImport ("coredll.dll", SetLastError=true)]
			public static extern int RegCreateKeyEx(uint hKey, string lpSubKey, int lpReserved, string lpClass, int dwOptions, int samDesired, IntPtr lpSecurityAttributes, ref uint phkResult, ref uint lpdwDisposition);
		}
	}
}
