// Stand-in for Unity's player: UnityEngine.WWW. Real HTTP(S) through HttpClient, and file://
// reads; the request runs in the background from construction, and isDone turns true when it ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();

        readonly Task m_task;
        readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
        byte[] m_bytes = new byte[0];
        string m_error;
        long m_received;
        long m_total = -1;
        Texture2D m_texture;

        public WWW(string url)
        {
            this.url = url;
            m_task = Task.Run(() => Fetch(url));
        }

        public string url { get; }

        async Task Fetch(string address)
        {
            try
            {
                if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || !address.Contains("://"))
                {
                    string path = address.Contains("://") ? Uri.UnescapeDataString(new Uri(address).LocalPath) : address;
                    m_bytes = File.ReadAllBytes(path);
                    m_received = m_total = m_bytes.Length;
                    return;
                }
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, address);
                using (HttpResponseMessage response = await s_client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, m_cancel.Token))
                {
                    m_total = response.Content.Headers.ContentLength ?? -1;
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    using (MemoryStream buffer = new MemoryStream())
                    {
                        byte[] chunk = new byte[16384];
                        int n;
                        while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, m_cancel.Token)) > 0)
                        {
                            buffer.Write(chunk, 0, n);
                            Interlocked.Add(ref m_received, n);
                        }
                        m_bytes = buffer.ToArray();
                    }
                    if (!response.IsSuccessStatusCode) m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_error = e is OperationCanceledException ? "Request aborted" : e.Message;
            }
        }

        public bool isDone => m_task.IsCompleted;

        public string error => isDone ? m_error : null;

        public float progress
        {
            get
            {
                if (isDone) return 1f;
                long total = Interlocked.Read(ref m_total);
                return total > 0 ? Math.Min(0.99f, (float)Interlocked.Read(ref m_received) / total) : 0f;
            }
        }

        public int bytesDownloaded => (int)Interlocked.Read(ref m_received);

        public byte[] bytes => isDone ? m_bytes : new byte[0];

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        /// <summary>
        /// Built once and kept: if read before the download is done, it stays a blank 2x2 texture.
        /// Unity instead makes a new texture from the data on each read.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (m_texture == null)
                {
                    m_texture = new Texture2D(2, 2);
                    if (isDone) m_texture.LoadImage(m_bytes);
                }
                return m_texture;
            }
        }

        public AssetBundle assetBundle => isDone && m_error == null ? new AssetBundle(url, m_bytes) : null;

        public void Dispose() => m_cancel.Cancel();

        /// <summary>
        /// The version and crc are ignored, and nothing is cached; each call downloads again. Unity
        /// keeps a versioned cache here.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) => new WWW(url);

        public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);

        // Form-style escaping as Unity's: spaces become '+', other unsafe bytes %XX.
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            StringBuilder sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(((int)b).ToString("x2"));
            }
            return sb.ToString();
        }

        public static string UnEscapeURL(string s) => UnEscapeURL(s, Encoding.UTF8);

        public static string UnEscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '+') bytes.Add((byte)' ');
                else if (c == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2]))
                {
                    bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else bytes.AddRange(e.GetBytes(c.ToString()));
            }
            return e.GetString(bytes.ToArray());
        }
    }
}
