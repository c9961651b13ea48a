// Part of the engine stand-in (UnityEngine): WWW, a download through System.Net.Http (file:// reads the file) that runs in the background.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient();

        private readonly string m_Url;
        private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        private readonly Task m_Task;
        private volatile bool m_Done;
        private byte[] m_Bytes;
        private string m_Error;
        private string m_Text;
        private Texture2D m_Texture;
        private AssetBundle m_AssetBundle;
        private Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                Download(url, postData, headers);
            else
                m_Task = Task.Run(() => Download(url, postData, headers));
        }

        private void Download(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                    while (path.StartsWith("//"))
                        path = path.Substring(1);
                    if (File.Exists(path))
                        m_Bytes = File.ReadAllBytes(path);
                    else
                        m_Error = "Couldn't open file " + path;
                    return;
                }
                Uri uri;
                if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
                {
                    m_Error = "<url> malformed";
                    return;
                }
                using (HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri))
                {
                    if (postData != null)
                        request.Content = new ByteArrayContent(postData);
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                                request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                    using (HttpResponseMessage response = s_Client.SendAsync(request, m_Cancel.Token).GetAwaiter().GetResult())
                    {
                        Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
                        responseHeaders["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
                            responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
                            responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        m_ResponseHeaders = responseHeaders;
                        m_Bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        if (!response.IsSuccessStatusCode)
                            m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e is OperationCanceledException ? "aborted" : e.Message;
            }
            finally
            {
                m_Done = true;
            }
        }

        public override bool keepWaiting
        {
            get { return !m_Done; }
        }

        public string url
        {
            get { return m_Url; }
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        public float progress
        {
            // Progress jumps straight from 0 to 1 here, while Unity's WWW reports fractional
            // progress as data arrives.
            get { return m_Done ? 1f : 0f; }
        }

        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get
            {
                if (!m_Done || m_Bytes == null)
                    return "";
                if (m_Text == null)
                    m_Text = TextAsset.DecodeText(m_Bytes);
                return m_Text;
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return m_Done ? m_ResponseHeaders : new Dictionary<string, string>(); }
        }

        public Texture2D texture
        {
            get
            {
                if (m_Texture == null && m_Done)
                {
                    m_Texture = new Texture2D(2, 2);
                    if (m_Bytes != null)
                        m_Texture.LoadImage(m_Bytes);
                }
                return m_Texture;
            }
        }

        /// <summary>A bundle made from the downloaded data (this stand-in cannot read the assets in it); null if the download failed.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Done || m_Error != null || m_Bytes == null)
                    return null;
                if (m_AssetBundle == null)
                {
                    m_AssetBundle = new AssetBundle();
                    m_AssetBundle.name = m_Url;
                }
                return m_AssetBundle;
            }
        }

        public void Dispose()
        {
            if (!m_Done)
                m_Cancel.Cancel();
        }

    }
}
