/*
 * Builds and sends HttpWebRequest GET and form-encoded POST requests, and adds blocking helpers
 * that fetch a whole body as text and retry on timeouts. The two core builders set the user agent,
 * an optional millisecond timeout and optional cookies, then call GetResponse and hand the
 * response to the caller to read and close. The dictionary GET overload turns its parameters into
 * a query string and passes an empty cookie collection to the core GET builder.
 * GetPHPRequestResponse and both TryGetPHPRequestResponse overloads call the core GET builder with
 * a ten-second timeout, read the body into a string and close the response.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace CyviDor
{
    /// <summary>
    /// HttpWebResponse帮助类
    /// </summary>
    public class HttpWebResponseUtility
    {
        /// <summary>
        /// Used by both the GET and POST builders whenever the caller passes a null or empty user
        /// agent.
        /// </summary>
        private static readonly string DefaultUserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";

        /// <summary>
        /// 创建GET方式的HTTP请求
        /// </summary>
        /// <param name="url">请求的URL</param>
        /// <param name="timeout">请求的超时时间</param>
        /// <param name="userAgent">请求的客户端浏览器信息，可以为空</param>
        /// <param name="cookies">随同HTTP请求发送的Cookie信息，如果不需要身份验证可以为空</param>
        /// <returns></returns>
        public static HttpWebResponse CreateGetHttpResponse(string url, int? timeout, string userAgent, CookieCollection cookies)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("url");
            }
            // The URL goes to WebRequest.Create unchanged, so any query parameters must already be
            // in it; the dictionary overload builds them in before calling here.
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "GET";
            // The default is set first and then overwritten, so any non-empty userAgent wins.
            request.UserAgent = DefaultUserAgent;
            if (!string.IsNullOrEmpty(userAgent))
            {
                request.UserAgent = userAgent;
            }
            if (timeout.HasValue)
            {
                // HttpWebRequest.Timeout is in milliseconds; without a value the request keeps the
                // framework default.
                request.Timeout = timeout.Value;
            }
            if (cookies != null)
            {
                // A new container is made for each request, so no cookies are shared between
                // calls.
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(cookies);
            }
            // GetResponse throws WebException on timeouts, connection failures and 4xx/5xx
            // statuses; the caller owns the returned response and must close or dispose it.
            return request.GetResponse() as HttpWebResponse;
        }

        /// <summary>
        /// 创建GET方式的HTTP请求
        /// </summary>
        /// <param name="url">请求的URL</param>
        /// <param name="parameters">附加到URL的参数名称及参数值字典</param>
        /// <param name="timeout">请求的超时时间</param>
        /// <returns></returns>
        public static HttpWebResponse CreateGetHttpResponse(string url, IDictionary<string, string> parameters, int? timeout)
        {
            // Null or empty parameters leave url untouched. Example: url "/p" with {"a":"1","b":"x
            // y"} becomes "/p?a=1&b=x+y"; values are URL-encoded, keys are appended as given, and
            // order follows the dictionary's key enumeration.
            if (parameters != null && parameters.Count > 0)
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append(url);
                int i = 0;
                foreach (string key in parameters.Keys)
                {
                    // The first pair opens the query with '?' and later pairs are joined with '&'.
                    if (i > 0)
                    {
                        buffer.AppendFormat("&{0}={1}", key, WebUtility.UrlEncode(parameters[key]));
                    }
                    else
                    {
                        buffer.AppendFormat("?{0}={1}", key, WebUtility.UrlEncode(parameters[key]));
                    }
                    i++;
                }
                url = buffer.ToString();
            }
            // An empty but non-null collection makes the core builder attach a new
            // CookieContainer.
            CookieCollection cookies = new CookieCollection();
            return CreateGetHttpResponse(url, timeout, null, cookies);
        }

        /// <summary>
        /// 创建POST方式的HTTP请求
        /// </summary>
        /// <param name="url">请求的URL</param>
        /// <param name="parameters">随同请求POST的参数名称及参数值字典</param>
        /// <param name="timeout">请求的超时时间</param>
        /// <param name="userAgent">请求的客户端浏览器信息，可以为空</param>
        /// <param name="requestEncoding">发送HTTP请求时所用的编码</param>
        /// <param name="cookies">随同HTTP请求发送的Cookie信息，如果不需要身份验证可以为空</param>
        /// <returns></returns>
        public static HttpWebResponse CreatePostHttpResponse(string url, IDictionary<string, string> parameters, int? timeout, string userAgent, Encoding requestEncoding,CookieCollection cookies)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("url");
            }
            // Both checks run before any request is created; requestEncoding is required even when
            // there are no parameters to encode.
            if (requestEncoding == null)
            {
                throw new ArgumentNullException("requestEncoding");
            }

            HttpWebRequest request = null;
            //如果是发送HTTPS请求
            if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                // This sets a process-wide callback on ServicePointManager, so it governs every
                // later HTTPS request in the process, not only this one.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
                request = WebRequest.Create(url) as HttpWebRequest;
                // HTTPS POSTs are sent as HTTP/1.0; plain HTTP ones keep the default version.
                request.ProtocolVersion = HttpVersion.Version10;
            }
            else
            {
                request = WebRequest.Create(url) as HttpWebRequest;
            }

            request.Method = "POST";
            // Matches the k=v&k=v body built below.
            request.ContentType = "application/x-www-form-urlencoded";

            // Same user-agent rule as the GET builder, written the other way round.
            if (!string.IsNullOrEmpty(userAgent))
            {
                request.UserAgent = userAgent;
            }
            else
            {
                request.UserAgent = DefaultUserAgent;
            }
            
            if (timeout.HasValue)
            {
                request.Timeout = timeout.Value;
            }
            if (cookies != null)
            {
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(cookies);
            }
            //如果需要POST数据
            if (!(parameters == null || parameters.Count == 0))
            {
                // Body has the form "k1=v1&k2=v2", in dictionary order with each value URL-encoded,
                // and is then turned into bytes with requestEncoding.
                StringBuilder buffer = new StringBuilder();
                int i = 0;
                foreach (string key in parameters.Keys)
                {
                    if (i > 0)
                    {
                        buffer.AppendFormat("&{0}={1}", key, WebUtility.UrlEncode(parameters[key]));
                    }
                    else
                    {
                        buffer.AppendFormat("{0}={1}", key, WebUtility.UrlEncode(parameters[key]));
                    }
                    i++;
                }
                // Every header and cookie is set before the request stream is opened, because
                // HttpWebRequest does not allow header changes once the stream has been obtained.
                byte[] data = requestEncoding.GetBytes(buffer.ToString());
                // Disposing the stream ends the body before GetResponse is called; with no
                // parameters no body is written at all.
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            // Same ownership and exception rules as the GET builder's return.
            return request.GetResponse() as HttpWebResponse;
        }

        /// <summary>
        /// Returns true only when the platform reports no SSL policy errors; a name mismatch or an
        /// untrusted chain makes it false, and the connection fails.
        /// </summary>
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }  
        
        /// <summary>
        /// Performs one blocking GET through TestGetPHPResponse.
        /// </summary>
        public void Test()
        {
            TestGetPHPResponse();
        }
        private void TestGetPHPResponse()
        {
            string UserName = "userName";
            string url = "http://192.168.10.10/test.php?oid=02";
            CookieCollection Cookies = new CookieCollection();
            // An empty cookie collection is passed, so the core builder attaches a new container.
            HttpWebResponse response = CreateGetHttpResponse(url, null, null, Cookies);
            //得到返回的HttpWebResponse
            StreamReader sr = new StreamReader(response.GetResponseStream());
            string strRet = sr.ReadToEnd(); ;
            int k = 0;
             k = 3;
        }

        private void TestHttpGetXml()
        {
            string UserName = "userName";
            string url = "http://192.168.10.10/VersionMD5.xml";
            CookieCollection Cookies = new CookieCollection();
            HttpWebResponse response = CreateGetHttpResponse(url, null, null, Cookies);
            //得到返回的HttpWebResponse
            StreamReader sr = new StreamReader(response.GetResponseStream());
            string strRet = sr.ReadToEnd();

            XmlDocument xmlDoc = new XmlDocument();
            // With XmlResolver set to null, external DTDs and entities are not fetched while the
            // downloaded text is parsed.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(strRet);

            XmlElement root = xmlDoc.DocumentElement;

            // The path is relative to the document node, so it matches download elements under a
            // root named config that has a downloads child.
            XmlNodeList nodeList = xmlDoc.SelectNodes("config/downloads/download");
            foreach (XmlNode fileNode in nodeList)
            {
                // Each attribute is read through the indexer, so a download element missing
                // filepath, force_down, version or md5sum throws NullReferenceException;
                // XmlConvert.ToInt32 throws FormatException if force_down is not an integer.
                String filepath = fileNode.Attributes["filepath"].Value;
                int force_down = XmlConvert.ToInt32(fileNode.Attributes["force_down"].Value);
                String version = fileNode.Attributes["version"].Value;
                String md5sum = fileNode.Attributes["md5sum"].Value;
            }
            root = null;
            xmlDoc = null;
        }

        //返回具体数据
        public string GetPHPRequestResponse(string url)
        {
            CookieCollection Cookies = new CookieCollection();            
            
            if (DebugInfo.DEBUG)
            {
                UnityEngine.Debug.Log(string.Format("http for {0}", url));
            }

            HttpWebResponse response;
            try
            {
                // The response and the reader are both disposed before the body string is
                // returned.
                response = CreateGetHttpResponse(url, 10 * 1000, null, Cookies);
                using (response)
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (WebException webexecption)
            {
                // Only a timeout gets one more attempt with the same settings. Any other
                // WebException, including an error HTTP status, falls through to the empty-string
                // return. An exception from the retry is not caught here and reaches the caller.
                if (webexecption.Status == WebExceptionStatus.Timeout)
                {
                    if (DebugInfo.DEBUG)
                    {
                        UnityEngine.Debug.Log("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&request timeout");
                    }
                    response = CreateGetHttpResponse(url, 10 * 1000, null, Cookies);
                    using (response)
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns true with the body in result on success; on a WebException, result is set to
        /// empty. Other exceptions are not caught. With retry 5 the URL is tried up to six times:
        /// this first attempt, then the protected overload with retry 4, 3, 2, 1 and 0, and the
        /// last of these returns false after failing.
        /// </summary>
        public bool TryGetPHPRequestResponse(string url, ref string result, int retry = 5)
        {
            CookieCollection cookies = new CookieCollection();

            if (DebugInfo.DEBUG)
            {
                UnityEngine.Debug.Log(string.Format("http for {0}", url));
            }

            HttpWebResponse response = null;
            try
            {
                response = CreateGetHttpResponse(url, 10 * 1000, null, cookies);
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    result = sr.ReadToEnd();
                }
                response.Close();
                return true;
            }
            catch (WebException webexecption)
            {
                result = string.Empty;
                // response is non-null only when the failure came after the headers arrived, for
                // example while the body was being read.
                if (response != null)
                {
                    response.Close();
                }
                if (webexecption.Status == WebExceptionStatus.Timeout && retry > 0)
                {
                    retry--;
                    // The cookie collection is passed by ref, so every attempt uses the same one.
                    return TryGetPHPRequestResponse(ref response, url, ref cookies, ref result, retry);
                }
            }
            return false;
        }
        /// <summary>
        /// Runs one attempt per call and recurses with retry one lower on each timeout until retry
        /// reaches zero. Because response is a ref parameter, after a failed connect it still
        /// refers to an earlier response that has already been closed.
        /// </summary>
        protected bool TryGetPHPRequestResponse(ref HttpWebResponse response, string url, ref CookieCollection cookies, ref string result, int retry = 5)
        {
            try
            {
                response = CreateGetHttpResponse(url, 10 * 1000, null, cookies);
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    result = sr.ReadToEnd();
                }
                response.Close();
                return true;
            }
            catch (WebException webexecption)
            {
                result = string.Empty;
                if (response != null)
                {
                    response.Close();
                }
                if (webexecption.Status == WebExceptionStatus.Timeout && retry > 0)
                {
                    retry--;
                    return TryGetPHPRequestResponse(ref response, url, ref cookies, ref result, retry);
                }
            }
            return false;
        }
    }
}
