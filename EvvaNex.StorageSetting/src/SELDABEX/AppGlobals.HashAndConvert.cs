/*
 * Static helpers for Start Menu path building, MD5 and hex text, a millisecond-style conversion
 * between DateTime and long values, regex splitting and chunked file copying with progress
 * reporting. Each method stands alone and shares no state, except that CopyFile reports through
 * the caller's WebDownUpProgress.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using EvvaNex.Common;

namespace SELDABEX
{
	public static partial class AppGlobals
	{
		public static string GetStartMenuShortcutPath(string RootName, string ChildName)
		{
			string programsPath = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
			// Plain concatenation with resource-supplied separators; nothing checks that the
			// folders exist.
			string rootpath = programsPath + ResourceStrings.Strings.GetString(7754) + RootName;
			string childpath = rootpath + ResourceStrings.Strings.GetString(7680) + ChildName;
			return childpath;
		}

		public static string MD5(byte[] input)
		{
			System.Security.Cryptography.MD5 md = System.Security.Cryptography.MD5.Create();
			byte[] hash = md.ComputeHash(input);
			string strResult = "";
			for (int i = 0; i < hash.Length; i++)
			{
				// Two lowercase hex digits per byte, so a 16-byte MD5 hash gives 32 characters.
				strResult = strResult + hash[i].ToString("x2");
			}
			string md5value = strResult;
			return md5value;
		}

		public static string MD5(string input)
		{
			// Encoding.Default depends on the runtime and system, so the same text can hash
			// differently across machines.
			string md5value = AppGlobals.MD5(Encoding.Default.GetBytes(input));
			return md5value;
		}

		public static long ConvertDataTimeLong(DateTime dt)
		{
			TimeSpan toNow = dt.Subtract(TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)));
			long Result = toNow.Ticks;
			// Dropping the last four digits divides the 100-ns ticks by 10,000, giving
			// milliseconds: 1.5 s gives 15,000,000 ticks, which becomes 1500.
			Result = long.Parse(Result.ToString().Substring(0, Result.ToString().Length - 4));
			return Result;
		}

		public static DateTime ConvertLongDateTime(long d)
		{
			DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			dateTime = dateTime.Add(new TimeSpan(long.Parse(d.ToString() + ResourceStrings.Strings.GetString(7678))));
			return dateTime;
		}

		public static DateTime ConvertLongDateTime(string longDt)
		{
			DateTime dateTime = default(DateTime);
			try
			{
				DateTime dt1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
				// Any parse failure is swallowed and the method returns default(DateTime).
				long Ticks = long.Parse(longDt + ResourceStrings.Strings.GetString(7678));
				TimeSpan sptime = new TimeSpan(Ticks);
				DateTime CurrentTime = dt1.Add(sptime);
				dateTime = CurrentTime;
			}
			catch
			{
			}
			return dateTime;
		}

		public static string[] Split(string Source, string SplitString)
		{
			// SplitString is a regex pattern, so characters such as "." or "|" act as regex
			// metacharacters.
			Regex reg = new Regex(SplitString);
			string[] strs = reg.Split(Source);
			return strs;
		}

		public static string ToHexString(this byte[] bytes)
		{
			string result;
			if (bytes == null)
			{
				result = string.Empty;
			}
			else
			{
				if (bytes.Length < 1)
				{
					result = string.Empty;
				}
				else
				{
					string hex = string.Empty;
					int i = 0;
					while (i < bytes.Length)
					{
						byte b = bytes[i];
						hex = hex + string.Format(ResourceStrings.Strings.GetString(7690), b);
						i++;
					}
					result = hex;
				}
			}
			return result;
		}

		public static void CopyFile(string Sour, string Dest, WebDownUpProgress pgbar)
		{
			FileStream fs = null;
			FileStream fsw = null;
			try
			{
			FileInfo f = new FileInfo(Sour);
			// Size is only filled when still zero, so a caller can preset a total across several
			// files.
			if (pgbar.Size == 0L)
			{
				pgbar.Size = f.Length;
			}
			int syncCacheSize = 128;
			if (f.Length > 10485760L)
			{
				syncCacheSize = 1024;
				if (f.Length > 1073741824L)
				{
					// Buffer sizes are in KB: a 2 GiB file gets 4086 * 1024 = 4,184,064 bytes.
					syncCacheSize = 4086;
				}
			}
				fs = new FileStream(Sour, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				fsw = new FileStream(Dest, FileMode.Create);
				byte[] buf = new byte[syncCacheSize * 1024];
				for (;;)
				{
					int read = fs.Read(buf, 0, buf.Length);
					if (read == 0)
					{
						break;
					}
					fsw.Write(buf, 0, read);
					fsw.Flush();
					pgbar.AddDidSize(read);
				}
			}
			catch (Exception e)
			{
				// Errors are appended to Err rather than rethrown; the finally block still closes
				// both streams.
				pgbar.Err = pgbar.Err + e.Message;
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
					fs.Dispose();
				}
				if (fsw != null)
				{
					fsw.Close();
					fsw.Dispose();
				}
			}
		}
	}
}
