/*
 * Looks up named service addresses and picks a base host by racing test requests against a list of
 * candidate addresses. It also sends HTTP requests, downloads files and images, and lists local IP
 * addresses and ports in use. All state is static and shared by every caller: dicUrl holds
 * key-to-path entries, csurl the candidates, BestHost the chosen scheme and host, and
 * IsTestRunning and isTesting guard against overlapping tests. GetUrl fills dicUrl through LoadUrl
 * on first use and, for host-relative keys, runs TestResult, which starts one thread per
 * candidate; each thread calls HttpGetText and sets BestHost when the reply holds a marker. The
 * text helpers report failure as returned text with a prefix instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Text;
using System.Net.NetworkInformation;

namespace SELDABEX
{
	/// <summary>
	/// Internet 操作类
	/// </summary>
    public class NetHelper
    {
		public const string ConnectionError = "^connectError^";
		//初始化通讯网址
		private static Dictionary<string, string> dicUrl = new Dictionary <string , string >();
		/// <summary>
		/// Joins key and value in BuildUrlTable and splits them again in LoadUrl, so both sides
		/// always use this one value.
		/// </summary>
		private static string KeyValueSeparator = GetResource(4644);
		/// <summary>
		/// Candidate addresses for the host test. FindBestHost and get_FastUrl fill it with the
		/// defaults only while it is empty, and TestResult uses it when no list is passed.
		/// </summary>
		public static List<string> csurl = new List<string>();

		/// <summary>
		/// 添加默认URL
		/// </summary>
		protected static void AddDefaultTestUrl()
		{			
			// Appends eight entries each time it runs, so callers call it only when csurl is empty
			// to avoid duplicates.
			csurl.Add(GetResource(8600));
			csurl.Add(GetResource(8696));
			csurl.Add(GetResource(8792));
			csurl.Add(GetResource(8888));
			csurl.Add(GetResource(8984));
			csurl.Add(GetResource(9080));
			csurl.Add(GetResource(9176));
			csurl.Add(GetResource(9272));
		}

        #region 返回网址
        /// <summary>
        /// The properties that pass false return the table value unchanged. url_Login and
        /// UpdateUriAddress prefix it with BestHost, so reading them can block while a host test
        /// runs.
        /// </summary>
        public static string url_Reg => GetUrl(GetResource(9368), false);

        public static string url_home => GetUrl(GetResource(9386), false);

		public static string url_Exe => GetUrl(GetResource(9406), false);

		public static string url_Login=>GetUrl(GetResource(9424));

		public static string url_Advice => GetUrl(GetResource(9446), false);

		public static string url_Test => GetUrl(GetResource(9470), false);

		public static string UpdateUriAddress => GetUrl(GetResource(9490));

		/// <summary>
		/// Looks a key up in dicUrl and, when IsBeginWithSpace is true, puts BestHost in front of
		/// the stored value.
		/// </summary>
		private static string GetUrl(string key,bool IsBeginWithSpace=true)
		{
			// The table is filled on first use. A key that is not in the table gives an empty
			// string.
			if (dicUrl.Count < 1) LoadUrl();
			if (!dicUrl.ContainsKey(key) || dicUrl[key] == null) return "";
			if (!IsBeginWithSpace) return dicUrl[key];
			// With no host yet, TestResult runs on this thread. This loop then polls every 50 ms,
			// and timeOut counts down from 100 until it goes below zero, so it waits about 101 ×
			// 50 ms ≈ 5 s at most. If BestHost is still empty, the bare stored value comes back.
			if (BestHost == "") TestResult(null, "");
			int timeOut = 100;    //5秒超时
			while (BestHost == "")
			{
				System.Threading.Thread.Sleep(50);
				timeOut--;
				if (timeOut < 0) break;
			}
			return BestHost + dicUrl[key];
		}

		/// <summary>
		/// 生成系统需要的URL配置
		/// </summary>
		/// <returns></returns>
		private static string BuildUrlTable()
		{
			// Each line adds one key, KeyValueSeparator and one value, with no delimiter between
			// pairs. LoadUrl splits entries on the characters of resource 5422 instead. The first
			// key is the same resource that url_Reg looks up.
			string Url = GetResource(9368) + KeyValueSeparator + GetResource(9526);
			Url = Url + GetResource(9616) + KeyValueSeparator + GetResource(9640);
			Url = Url + GetResource(9684) + KeyValueSeparator + GetResource(9710);
			Url = Url + GetResource(9764) + KeyValueSeparator + GetResource(6844);
			Url = Url + GetResource(9804) + KeyValueSeparator + GetResource(9844);
			Url = Url + GetResource(9896) + KeyValueSeparator + GetResource(9924);
			Url = Url + GetResource(9980) + KeyValueSeparator + GetResource(10004);
			return Url;
		}
		/// <summary>
		/// 加载系统需要的URL
		/// </summary>
		public static void LoadUrl()
		{
			string[] Urls = null;
			string Url;
			// Splits on any character of the resource, not on the whole string, and drops empty
			// pieces.
			Urls = (BuildUrlTable()).Split(GetResource(5422).ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i=0;i<Urls.Length;i++)
			{
				Url = Urls[i];
				// Splits on each separator character, so parts[0] is the key and parts[1] the
				// value. Further parts are ignored, and entries with fewer than two parts are
				// skipped.
				string[] parts = Url.Split(KeyValueSeparator.ToCharArray());
				if(parts.Length>=2)
				{
					// Keeps the first value for a key, so calling LoadUrl again never overwrites
					// entries.
					if (!dicUrl.ContainsKey(parts[0])) dicUrl.Add(parts[0], parts[1]);
				}
			}
		}
		#endregion
		/// <summary>
		/// Set for the whole of one TestResult run, so concurrent callers wait for that run's
		/// result instead of starting a second set of threads.
		/// </summary>
		public static bool IsTestRunning = false;
		/// <summary>
		/// Holds scheme, resource 10070 and host of the winning candidate. It stays empty until
		/// some candidate answers with the marker.
		/// </summary>
		public static string BestHost = "";
		private static bool isTesting = false;
		/// <summary>
		/// 测试网址源
		/// </summary>
		public static void FindBestHost()
        {
			// Re-entry guard: a second caller returns at once while a run is still waiting.
			if (isTesting) return;
			isTesting = true;
			if (csurl.Count<1) AddDefaultTestUrl();
			TestResult(null, "");
			// After TestResult returns, polls every 100 ms for up to 51 rounds and stops as soon
			// as BestHost is set.
			int timeOut = 50;    //5秒超时
			while (BestHost == "")
            {
				System.Threading.Thread.Sleep(100);
				timeOut--;
				if (timeOut < 0) break;
			}
			isTesting = false;
        }
		/// <summary>
		/// tz is the marker text a candidate's reply has to contain, and it defaults to resource
		/// 10048. The method returns BestHost as it stands when the wait ends, possibly empty.
		/// </summary>
		public static string TestResult(List<string> csurla = null,string tz="")
		{
			if (tz == "") tz = GetResource(10048);
			if (csurla == null) csurla = csurl;
			// Best response time so far. It starts at int.MaxValue, so the first measured time
			// always replaces it.
			double tt = 2147483647;	//接受最网站响应时间
			string foundUrl = "";
			int waitCount = 0;
			if (NetHelper.IsTestRunning)
			{
				// Another run is active, so this call waits up to 15 × 300 ms = 4.5 s for its host
				// and returns whatever BestHost holds then.
				while (BestHost == "" && waitCount < 15)
				{
					waitCount++;
					Thread.Sleep(300);
				}
				Console.WriteLine(BestHost);
				return BestHost;
			}
			else
			{
				IsTestRunning = true;
				// Number of threads still running. The loop adds one per thread started, each
				// thread subtracts one when it ends, and the wait below reads it.
				int counts = 0;
				try
				{
					foreach (string atxs in csurla)
					{	//启动N个线程发送测试
						counts++;
						// Each thread tries its own address up to four times. HttpGetText returns
						// error text instead of throwing, so a failed attempt is a reply without
						// the marker. The stopwatch restarts on each attempt, so only the
						// successful attempt is timed.
						Thread thr = new Thread(delegate (object xx) {
							int i = 0;
							try
							{					
								while (true)
								{
									i++;
									Stopwatch stopWatch = new Stopwatch();  //实例化一个计时器
									stopWatch.Start();  //开始计时
									string str1 = HttpGetText(xx.ToString());
									Console.WriteLine(str1);
									if (str1.Contains(tz))
									{
										stopWatch.Stop();   //停止计时
										TimeSpan ts = stopWatch.Elapsed;
										double tt1 = ts.TotalMilliseconds;             //获取响应时间
										// The first success sets foundUrl and BestHost, and a
										// later success replaces BestHost only if faster. Example:
										// A answers in 120 ms, then B in 80 ms; BestHost moves to
										// B's host while foundUrl stays A.
										if (foundUrl == "")
										{
											if (tt > tt1) tt = tt1;
											foundUrl = xx.ToString();
											Uri uri = new Uri(xx.ToString());
											// Keeps only scheme and host, so any path, query or
											// explicit port of the candidate is dropped.
											BestHost = uri.Scheme + GetResource(10070) + uri.Host;
											Console.WriteLine(BestHost + GetResource(4644) + tt.ToString());
											Console.WriteLine("");
										}
										else if (tt > tt1)          //采用最速优先原则
										{
											tt = tt1;
											Uri uri = new Uri(xx.ToString());
											BestHost = uri.Scheme + GetResource(10070) + uri.Host;
											Console.WriteLine(xx.ToString());
											Console.WriteLine("");
										}
										break;
									}
									// Gives up after the fourth attempt without a marker.
									if (i >= 4) break;
								}
							}
							catch
							{

							}
							counts--;
						});
						// Background threads do not keep the process alive if the application
						// exits mid-test.
						thr.IsBackground = true;
						thr.Start(atxs);
					}
				}
				catch { }
				int icout = 0;
				// Waits while threads remain and nothing is found. Sleeps happen only for icout 1
				// to 9, so the wait is at most about 9 × 300 ms = 2.7 s.
				while (counts > 0 && foundUrl=="")
				{
					icout++;
					if (icout < 10)
					{
						System.Threading.Thread.Sleep(300);
					}
					else
						break;
				}
				// Sets BestHost from the first responder. Threads still running may change it
				// again after this method returns.
				if (foundUrl != "")
				{
					try
					{
						Uri ult = new Uri(foundUrl);
						BestHost = ult.Scheme + GetResource(10070) + ult.Host;
					}
					catch { }
				}
				// Cleared before returning, so the next call starts a fresh test even if old
				// threads are still running.
				IsTestRunning = false;
				return BestHost;
			}
		}
		/// <summary>
		/// 是否为IP
		/// </summary>
		/// <param name="ip"></param>
		/// <returns></returns>
		public static bool IsCorrectIP(string ip)
		{
			//IP地址的正则表达式
			bool ret = Regex.IsMatch(ip, GetResource(10080));
			// After the regex from resource 10080 matches, the string must have four or six
			// dot-separated parts. Only the first four are checked to be below 256, so in a
			// six-part string the last two pass unchecked. The non-short-circuit & parses every
			// one of the four.
			if (ret)
			{
				string[] parts = ip.Split('.');
				if (parts.Length != 4 && parts.Length != 6)
				{
					return false;
				}
				//下面检查ip的每个段是否合法
				if ((int.Parse(parts[0]) < 256) && ((int.Parse(parts[1]) < 256) & (int.Parse(parts[2]) < 256) & (int.Parse(parts[3]) < 256)))
				{

					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// 获取选择连接最近的地址
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static string get_FastUrl(int control = 10)
		{
			// Values below 1 become 1, and 1 forces a new speed test. Any other value reuses
			// BestHost if set; for example, 10 with a host already known returns it with no
			// network call.
			if (control < 1) control = 1;
			string tps = "";
			try
			{
				if (csurl.Count < 1) AddDefaultTestUrl();
				tps = BestHost;
				if (control == 1 || tps == "")
				{
					//重新测试连接速度
					TestResult(csurl, "");
					tps = BestHost;
				}
			}
			catch (System.Exception ex)
			{
				// Any failure is logged through AppGlobals.AppendAppLog and reported to the caller
				// as an empty string.
				AppGlobals.AppendAppLog(GetResource(10176) + ex.Message + GetResource(6182), true);
				tps = "";
			}
			return tps;
		}

		/// <summary>
		/// Sends the request with method resource 10510 and returns the decoded body. On failure it
		/// returns resource 10786 followed by the exception message. Connect and response wait is 5
		/// s, each read 10 s.
		/// </summary>
		public static string HttpGetText(string baseUri)
		{
			string retString = "";
			System.String encoding;
			HttpWebRequest myHttpWebRequest = null;
			try
			{
				System.Net.ServicePointManager.DefaultConnectionLimit = int.MaxValue;
				encoding = "";
				// Addresses with the resource 10192 prefix get the certificate callback and
				// version 1.0 here, but the ProtocolVersion assignment further down sets 1.1 for
				// every request.
				if(baseUri.StartsWith(GetResource(10192), StringComparison.OrdinalIgnoreCase))
				{
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
					myHttpWebRequest = WebRequest.Create(baseUri) as HttpWebRequest;
					myHttpWebRequest.ProtocolVersion = HttpVersion.Version10;
				}
				else
				{
					myHttpWebRequest = WebRequest.Create(baseUri) as HttpWebRequest;
				}
				myHttpWebRequest.Headers.Set(GetResource(10206), GetResource(10240));
				myHttpWebRequest.Headers.Set(GetResource(10254), GetResource(10288));
				myHttpWebRequest.Accept = GetResource(10318);
				myHttpWebRequest.ServicePoint.ConnectionLimit = 65536;
				myHttpWebRequest.ServicePoint.Expect100Continue = false;
				myHttpWebRequest.ProtocolVersion = HttpVersion.Version11;
				myHttpWebRequest.Timeout = 5000;
				myHttpWebRequest.ReadWriteTimeout = 10000;
				myHttpWebRequest.Method = GetResource(10510);
				myHttpWebRequest.Proxy = null;
				myHttpWebRequest.KeepAlive = true;
				myHttpWebRequest.UserAgent = GetResource(10520);
				try
				{
					// SecurityProtocol and ServerCertificateValidationCallback are process-wide
					// statics. Setting them here affects every later connection in the process and
					// replaces any callback set elsewhere. Exceptions from the setters are
					// ignored.
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
						SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
				}
				catch (Exception)
				{
				}
				try
				{
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
				}
				catch
				{
				}

				// A non-success HTTP status throws WebException here, and the catch below turns it
				// into returned text.
				HttpWebResponse myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
				retString = "";
				try
				{
					string charSet = myHttpWebResponse.CharacterSet;
					// Maps the response charset onto one of three encoding names. Any unmatched
					// charset falls back to resource 2594.
					if (charSet == GetResource(2594) || charSet == GetResource(6610))
						encoding = GetResource(2594);
					else if (charSet.ToLower() == GetResource(10750))
						encoding = GetResource(10750);
					else if (charSet.ToLower() == GetResource(10764))
						encoding = GetResource(10764);
					else
						encoding = GetResource(2594);
				}
				catch
				{
				}
				// Decompresses only when ContentEncoding matches resource 10774,
				// case-insensitively; otherwise the body is read as is.
				if (myHttpWebResponse.ContentEncoding.ToLower() == GetResource(10774))
				{
					//如果使用了GZip则先解压
					using (Stream responseStream = myHttpWebResponse.GetResponseStream())
					{
						using (System.IO.Compression.GZipStream stream = new System.IO.Compression.GZipStream(responseStream, System.IO.Compression.CompressionMode.Decompress))
						{
							using (StreamReader reader = new StreamReader(stream, Encoding.GetEncoding(encoding)))
							{
								retString = reader.ReadToEnd();
							}
						}
					}
				}
				else
				{
					using (Stream responseStream = myHttpWebResponse.GetResponseStream())
					{
						using (StreamReader reader = new StreamReader(responseStream, Encoding.GetEncoding(encoding)))
						{
							retString = reader.ReadToEnd();
						}
					}
				}
			}
			catch (System.Net.WebException webEx)
			{
				// Callers tell failure from success only by this prefix. TestResult, for instance,
				// just sees a reply without its marker.
				retString = GetResource(10786) + webEx.Message;
			}
			catch (System.Exception Ex)
			{
				retString = GetResource(10786) + Ex.Message;
			}
			finally
			{
                bool ret2 = myHttpWebRequest != null;

                bool ret = ret2;
				if (ret)
				{
					// Aborts the request in every case, success or failure, once the body has been
					// read or the call has failed.
					myHttpWebRequest.Abort();
				}
			}
			return retString;
		}

		/// <summary>
		/// Same flow as HttpGetText, but it writes postDataStr as the body using method resource
		/// 10866 and content type resource 10796. Results and errors come back the same way.
		/// </summary>
		public static string HttpPostText(string baseUri, string postDataStr)
		{
			System.String encoding;
			string retString;
			retString = "";

			HttpWebRequest myHttpWebRequest = null;
			try
			{
				System.Net.ServicePointManager.DefaultConnectionLimit = int.MaxValue;
				encoding = "";
				Encoding postEncoding = Encoding.GetEncoding(GetResource(2594));
				myHttpWebRequest = WebRequest.Create(baseUri) as HttpWebRequest;
				myHttpWebRequest.ContentType = GetResource(10796);
				myHttpWebRequest.ServicePoint.ConnectionLimit = 65536;
				myHttpWebRequest.ServicePoint.Expect100Continue = false;
				myHttpWebRequest.ProtocolVersion = HttpVersion.Version11;
				myHttpWebRequest.Timeout = 5000;
				myHttpWebRequest.ReadWriteTimeout = 10000;
				// ContentLength is taken from the encoded bytes, not the string length; with
				// multi-byte characters the two differ, and the request must send exactly this
				// many bytes.
				byte[] postBytes = postEncoding.GetBytes(postDataStr);
				myHttpWebRequest.Method = GetResource(10866);
				myHttpWebRequest.Proxy = null;
				myHttpWebRequest.KeepAlive = true;
				myHttpWebRequest.ContentLength = postBytes.Length;
				// Headers are set before the body is written, as the request takes none after that.
				myHttpWebRequest.UserAgent = GetResource(10520);
				System.IO.Stream outstream = myHttpWebRequest.GetRequestStream();
				outstream.Write(postBytes, 0, postBytes.Length);
				outstream.Close();
				try
				{
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
						SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
				}
				catch (Exception)
				{
				}
				try
				{
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
				}
				catch
				{
				}
				HttpWebResponse myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
				retString = "";
				try
				{
					string charSet = myHttpWebResponse.CharacterSet;
					if (charSet == GetResource(2594) || charSet == GetResource(6610))
						encoding = GetResource(2594);
					else if (charSet.ToLower() == GetResource(10750))
						encoding = GetResource(10750);
					else if (charSet.ToLower() == GetResource(10764))
						encoding = GetResource(10764);
					else
						encoding = GetResource(2594);
				}
				catch
				{
				}
				if (myHttpWebResponse.ContentEncoding.ToLower() == GetResource(10774))
				{
					//如果使用了GZip则先解压
					using (Stream responseStream = myHttpWebResponse.GetResponseStream())
					{
						using (System.IO.Compression.GZipStream stream = new System.IO.Compression.GZipStream(responseStream, System.IO.Compression.CompressionMode.Decompress))
						{
							using (StreamReader reader = new StreamReader(stream, Encoding.GetEncoding(encoding)))
							{
								retString = reader.ReadToEnd();
							}
						}
					}
				}
				else
				{
					using (Stream responseStream = myHttpWebResponse.GetResponseStream())
					{
						using (StreamReader reader = new StreamReader(responseStream, Encoding.GetEncoding(encoding)))
						{
							retString = reader.ReadToEnd();
						}
					}
				}
			}
			catch (System.Net.WebException webEx)
			{
				retString = GetResource(10786) +  webEx.Message;
			}
			catch (System.Exception Ex)
			{
				retString = GetResource(10786) +  Ex.Message;
			}
			finally
			{
                bool ret2 = myHttpWebRequest != null;

                bool ret = ret2;
				if (ret)
				{
					myHttpWebRequest.Abort();
				}
			}
			return retString;
		}

		/// <summary>  
		/// 获取远程文件的字节流数据  
		/// </summary>  
		/// <param name="FileSourceUrl">远程地址</param>  
		/// <returns>字节流</returns>  
		public static byte[] DownFile(string FileSourceUrl)
		{
			WebRequest webRequest = WebRequest.Create(FileSourceUrl);
			WebResponse webResponse = webRequest.GetResponse();
			Stream stream = webResponse.GetResponseStream();
			MemoryStream ms = new MemoryStream();
			try
			{
				byte[] buffer = new byte[512];
				int read;
				while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					ms.Write(buffer, 0, read);
				}
			}
			catch (Exception)
			{
				return null;
			}
			finally
			{
				if (ms != null)
				{
					ms.Close();
					ms.Dispose();
				}
				if (stream != null)
				{
					stream.Close();
					stream.Dispose();
				}
				if (webResponse != null)
				{
					webResponse.Close();
				}
			}
			// MemoryStream.ToArray still works after Close, so the bytes are read after the
			// finally block has disposed the stream.
			return ms.ToArray();
		}

		/// <summary>  
		/// 下载远程文件  
		/// </summary>  
		/// <param name="FileSourceUrl">远程地址</param>  
		/// <param name="filePath">本地存放地址</param>  
		/// <returns></returns>  
		public static string DownFile(string FileSourceUrl, string filePath)
		{
			Stream stream = HttpGetStream(FileSourceUrl, true);
			string result = "";
			if (stream == null)
			{
				return GetResource(10878);
			}
			FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
			try
			{
				byte[] bArr = new byte[1024];
				int size = 0;
				while ((size = stream.Read(bArr, 0, bArr.Length)) > 0)
				{
					fs.Write(bArr, 0, size);
				}
			}
			catch (System.Exception ex)
			{
				result = ex.Message;
				return result;
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
					fs.Dispose();
				}
				if (stream != null)
				{
					stream.Close();
					stream.Dispose();
				}
			}
			return result;
		}

		/// <summary>  
		/// 异地图片转Stream  
		/// </summary>  
		/// <param name="baseUri">异地图片地址</param>  
		/// <param name="Get">是否是Get方式请求</param>  
		/// <returns>Stream流</returns>  
		public static Stream HttpGetStreamAlt(string baseUri, bool Get = true)
		{
			Stream responseStream = null;
			HttpWebResponse myHttpWebResponse = null;
			StreamReader _stream = null;
			HttpWebRequest myHttpWebRequest = null;
			try
			{
				System.Net.ServicePointManager.DefaultConnectionLimit = int.MaxValue;
				if (baseUri.StartsWith(GetResource(10192), StringComparison.OrdinalIgnoreCase))
				{
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
					myHttpWebRequest = WebRequest.Create(baseUri) as HttpWebRequest;
					myHttpWebRequest.ProtocolVersion = HttpVersion.Version10;
				}
				else
				{
					myHttpWebRequest = WebRequest.Create(baseUri) as HttpWebRequest;
				}
				// Both waits are 180 s, much longer than the 5 s and 10 s used by the text
				// methods.
				myHttpWebRequest.Timeout = 180000;
				myHttpWebRequest.ReadWriteTimeout = 180000;
				myHttpWebRequest.Method = GetResource(10892);
				// Switching to method resource 10866 sends no body, since nothing is written to
				// the request stream.
				if (!Get) myHttpWebRequest.Method = GetResource(10866);
				myHttpWebRequest.Proxy = null;
				myHttpWebRequest.KeepAlive = true;

				try
				{
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
						SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
				}
				catch (Exception)
				{
				}
				try
				{
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
				}
				catch
				{
				}
				myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
				// The reader only serves to reach BaseStream; its encoding has no effect on the
				// raw bytes read from that stream.
				_stream = new StreamReader(myHttpWebResponse.GetResponseStream(), Encoding.GetEncoding(GetResource(10764)));
				responseStream = _stream.BaseStream;
				//[注意！]responseStream 不能关闭	否则图片无法显示
			}
			catch (System.Net.WebException)
			{
			}
			catch (System.Exception)
			{
			}
			return responseStream;
		}
		/// <summary>  
		/// 异地图片转Bitmap  
		/// </summary>  
		/// <param name="baseUri">异地图片地址</param>  
		/// <returns>Image图片文件</returns>  
		public static Image DownPic(string baseUri)
		{
			// The stream is left open because Image.FromStream needs it to stay open for as long
			// as the image is used.
			Stream stream = HttpGetStream(baseUri, true);
			Image img;

            if (stream == null)
                return null;
            else
            {
				img = Image.FromStream(stream);
				return img;
			}
		}
		/// <summary>  
		/// 异地文件转Stream  
		/// </summary>  
		/// <param name="baseUri">异地图片地址</param>  
		/// <param name="Get">是否是Get方式请求</param>  
		/// <returns>Stream流</returns>  
		public static Stream HttpGetStream(string baseUri, bool Get = true)
		{
			Stream responseStream = null;
			HttpWebResponse myHttpWebResponse = null;
			StreamReader _stream = null;
			HttpWebRequest myHttpWebRequest = null;
			try
			{
				if (baseUri.StartsWith(GetResource(10192), StringComparison.OrdinalIgnoreCase))
				{
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
					myHttpWebRequest = WebRequest.Create(baseUri) as HttpWebRequest;
					myHttpWebRequest.ProtocolVersion = HttpVersion.Version10;
				}
				else
				{
					myHttpWebRequest = WebRequest.Create(baseUri) as HttpWebRequest;
				}
				System.Net.ServicePointManager.DefaultConnectionLimit = int.MaxValue;
				myHttpWebRequest.Timeout = 180000;
				myHttpWebRequest.ReadWriteTimeout = 180000;
				myHttpWebRequest.Method = GetResource(10892);
				if (!Get) myHttpWebRequest.Method = GetResource(10866);
				myHttpWebRequest.Proxy = null;
				myHttpWebRequest.KeepAlive = true;

				try
				{
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
						SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
				}
				catch (Exception)
				{
				}
				try
				{
					ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
				}
				catch
				{
				}
				myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
				_stream = new StreamReader(myHttpWebResponse.GetResponseStream(), Encoding.GetEncoding(GetResource(10764)));
				responseStream = _stream.BaseStream;
				//[注意！]responseStream 不能关闭	否则图片无法显示

			}
			catch (System.Net.WebException)
			{
			}
			catch (System.Exception)
			{
			}
			return responseStream;
		}

		/// <summary>
		/// 获取图片列表
		/// </summary>
		public static List<Dictionary<string, Image>> get_Image_List()
		{
			List<Dictionary<string, Image>> imageList = new List<Dictionary<string, Image>>();
			// Uses BestHost, running a host test first if none is known. With no host the method
			// returns null, not an empty list.
			string url = get_FastUrl(10);
			try
			{
				if (url != "")
				{
					string text = HttpGetText(url + GetResource(10902));
					// Splits the listing on resource 5422 and reads the items as name, address
					// pairs. Example: [a, u1, b, u2, c] handles i = 0 and 2, giving two images,
					// and the unpaired trailing c is ignored.
					string[] items = text.Split(new string[] { GetResource(5422) }, StringSplitOptions.RemoveEmptyEntries);
					int i = 0;
					while (i < items.Length - 1)
					{
						try
						{
							string imageUrl = items[i + 1];
							Stream stream = HttpGetStream(imageUrl, true);
							// A null stream or a bad image throws here, and the catch skips just
							// that pair.
							Image img = Image.FromStream(stream);
							Dictionary<string, Image> item = new Dictionary<string, Image>();
							item.Add(items[i], img);
							imageList.Add(item);
						}
						catch
						{
						}
						i++;
						i++;
					}
					// The list is passed through AppGlobals.RandomSortList before it is returned.
					imageList = AppGlobals.RandomSortList<Dictionary<string, Image>>(imageList);
					return imageList;
				}
				return null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// 验证服务器证书
		/// </summary>
		private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			// Accepts a certificate only when there are no SSL policy errors of any kind.
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		/// <summary>
		/// 获取应用程序版本
		/// </summary>
		public static string GetWebAppVersion(string AppName,ref string UpUrl)
        {
			string[] lines = null;
			string line = "",reply="";
			int i;
			reply = HttpGetText(UpdateUriAddress);
			lines = reply.Split(GetResource(5422).ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			if (lines.Length < 2) return "";
			for (i = 0; i < lines.Length; i++)
            {
				line = lines[i].Trim();
				if (line.StartsWith(AppName + GetResource(4590)))
				{
					string[] fields = line.Split(GetResource(4590).ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					if (fields.Length > 2)
					{
						// A null UpUrl means the caller does not want the address, and it stays
						// null.
						if (UpUrl != null) UpUrl = fields[2];
						return fields[1];
					}
				}
            }
			return "";
		}

		//本机内网IP
		public static List<string> LocalIpS
		{
			get
			{
				List<string> IpList = new List<string>();
				string HostName = string.Empty;
				// Each read of the property performs a new DNS lookup of the local host name.
				IPAddress[] AddressList = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList;
				foreach (IPAddress ip in AddressList)
				{
					// Keeps only addresses whose AddressFamily name equals resource 10950. If none
					// match, the list holds resource 7416 alone, so it is never empty.
					if (ip.AddressFamily.ToString() == GetResource(10950))
					{
						IpList.Add(ip.ToString());
					}
				}
				if (IpList.Count < 1) IpList.Add(GetResource(7416));
				return IpList;
			}
		}

		public static void Navigate(string Url)
        {
			System.Diagnostics.Process.Start(Url);
        }
		/// <summary>
		/// 获取本机所有正在被使用TCP监听端口列表
		/// </summary>
		/// <returns></returns>
		public static List<int> GetTcpListenersPortIsUsed()
		{
			IPGlobalProperties ipProperties = IPGlobalProperties.GetIPGlobalProperties();
			IPEndPoint[] ipEndPoints = ipProperties.GetActiveTcpListeners();
			List<int> ports = new List<int>();
			foreach (IPEndPoint endPoint in ipEndPoints)
			{
				if (!ports.Contains(endPoint.Port)) ports.Add(endPoint.Port);
			}
			return ports;
		}
		/// <summary>
		/// 获取所有在使用的TCP连接端口列表列表
		/// </summary>
		/// <returns></returns>
		public static List<int> GetTcpConnectPortIsUsed()
		{
			IPGlobalProperties ipProperties = IPGlobalProperties.GetIPGlobalProperties();
			TcpConnectionInformation[] tcpInfos = ipProperties.GetActiveTcpConnections();
			List<int> ports = new List<int>();
			foreach (var endPoint in tcpInfos)
			{
				if (!ports.Contains(endPoint.RemoteEndPoint.Port)) ports.Add(endPoint.RemoteEndPoint.Port);
			}
			return ports;
		}
		/// <summary>
		/// 所有UDP连接
		/// </summary>
		/// <returns></returns>
		public static List<int> GetUdpPortIsUsed()
		{
			IPGlobalProperties ipProperties = IPGlobalProperties.GetIPGlobalProperties();
			IPEndPoint[] ipEndPoints = ipProperties.GetActiveUdpListeners();
			List<int> ports = new List<int>();
			foreach (IPEndPoint endPoint in ipEndPoints)
			{
				if (!ports.Contains(endPoint.Port)) ports.Add(endPoint.Port);
			}
			return ports;
		}
		
		/// <summary>
		/// 获取本机正在使用的所有端口
		/// </summary>
		/// <returns></returns>
		public static List<int> GetAllPortIsUsed()
		{
			IPGlobalProperties ipProperties = IPGlobalProperties.GetIPGlobalProperties();
			IPEndPoint[] tcpEndPoints = ipProperties.GetActiveTcpListeners();
			IPEndPoint[] udpEndPoints = ipProperties.GetActiveUdpListeners();
			TcpConnectionInformation[] tcpInfos = ipProperties.GetActiveTcpConnections();
			List<int> ports = GetTcpConnectPortIsUsed();
			ports.AddRange(GetTcpListenersPortIsUsed());
			ports.AddRange(GetUdpPortIsUsed());
			return ports;
		}
		/// <summary>
		/// Unlike GetAllPortIsUsed, takes the local port of each TCP connection and never removes
		/// repeats.
		/// </summary>
		public static List<int> PortAllIsUsed()
		{
			IPGlobalProperties ipProperties = IPGlobalProperties.GetIPGlobalProperties();
			IPEndPoint[] tcpEndPoints = ipProperties.GetActiveTcpListeners();
			IPEndPoint[] udpEndPoints = ipProperties.GetActiveUdpListeners();
			TcpConnectionInformation[] tcpInfos = ipProperties.GetActiveTcpConnections();
			List<int> ports = new List<int>();
			foreach (IPEndPoint endPoint1 in tcpEndPoints)
			{
				ports.Add(endPoint1.Port);
			}
			foreach (IPEndPoint endPoint2 in udpEndPoints)
			{
				ports.Add(endPoint2.Port);
			}
			foreach (TcpConnectionInformation endPoint3 in tcpInfos)
			{
				ports.Add(endPoint3.LocalEndPoint.Port);
			}
			return ports;
		}

		/// <summary>
		/// Every text constant in the class is read from ResourceStrings.Strings by its numeric
		/// index.
		/// </summary>
		private static string GetResource(int index)
		{
			return ResourceStrings.Strings.GetString(index);
		}
	}
}
