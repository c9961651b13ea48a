// Part of the game server stand-in: the HTTP addresses of the shipped gameurl row, on 127.0.0.1 - the server list XML
// the updater parses (this one server, open, pointing at TcpSide), the role query JSON it reads (the roles the
// stand-in holds for the account), the maintenance notice (there is none: an empty answer) and the statistics POST
// (accepted, its form kept: Server.Statistics), and the files of the folder Server.Files by their URL path (the
// updater's version file and resources, put there by a run or a test). Any other address is logged and answered 404.
// The server list also carries the relay connection's sync settings, which the updater reads into GlobalTimer.
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using CyviDor;
using LitJson;

namespace GameServer
{
    internal static class HttpSide
    {
        private static HttpListener s_listener;

        public static void Start(int port)
        {
            s_listener = new HttpListener();
            s_listener.Prefixes.Add(string.Format("http://{0}:{1}/", Server.Host, port));
            s_listener.Start();
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = "GameServer HTTP";
            thread.Start();
        }

        private static void Run()
        {
            while (true)
            {
                HttpListenerContext context = s_listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Server.Log("http " + context.Request.Url + ": " + e.Message);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            // A POST's form is read whole before answering, as a server does.
            string form = new StreamReader(request.InputStream).ReadToEnd();

            if (path == PathOf(Server.Urls.sServerList) || path == PathOf(Server.Urls.sServerListTS))
            {
                Reply(context, ServerList());
            }
            else if (path == PathOf(Server.Urls.sCharZone))
            {
                Reply(context, CharZone(request.QueryString["oid"]));
            }
            else if (path == PathOf(Server.Urls.sStatistics))
            {
                Server.AddStatistics(form);
                Reply(context, string.Empty);
            }
            else if (path == PathOf(Server.Urls.sMainNotice))
            {
                Reply(context, string.Empty);
            }
            else if (Server.Files != null && File.Exists(Path.Combine(Server.Files, path.TrimStart('/'))))
            {
                Reply(context, File.ReadAllBytes(Path.Combine(Server.Files, path.TrimStart('/'))));
            }
            else
            {
                Server.Log(string.Format("http {0} {1}: not served", request.HttpMethod, request.Url));
                context.Response.StatusCode = 404;
            }
        }

        private static string PathOf(string url)
        {
            return string.IsNullOrEmpty(url) ? null : new Uri(url).AbsolutePath;
        }

        private static void Reply(HttpListenerContext context, string text)
        {
            Reply(context, Encoding.UTF8.GetBytes(text));
        }

        private static void Reply(HttpListenerContext context, byte[] bytes)
        {
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>The form updater.OnParseServerListXML reads: one open server at TcpSide's address, and the relay's sync settings.</summary>
        private static string ServerList()
        {
            SecurityElement server = new SecurityElement("server");
            server.AddAttribute("uniqueid", Server.ZoneId.ToString());
            server.AddAttribute("zoneid", Server.ZoneId.ToString());
            server.AddAttribute("zonename", string.Format("{0}:{1}", Server.Host, Server.TcpPort));
            server.AddAttribute("ip", Server.Host);
            server.AddAttribute("port", Server.TcpPort.ToString());
            server.AddAttribute("state", ServerItemData.STATE_OPEN.ToString());
            // The server's tab: 0 would be "in maintenance" (open to the white list only), 1 is open to everyone.
            server.AddAttribute("tap", "1");
            // The relay connection's settings (updater: GlobalTimer's): ping the relay every 5 s, give up a connect after
            // 5 s, retry a failed one 3 times at the socket and once more without asking before the retry prompt.
            SecurityElement sync = new SecurityElement("sync");
            sync.AddAttribute("ping_delta", "5");
            sync.AddAttribute("conn_cd", "5");
            sync.AddAttribute("conn_base_retry", "3");
            sync.AddAttribute("conn_app_retry", "1");
            SecurityElement list = new SecurityElement("serverlists");
            list.AddChild(server);
            list.AddChild(sync);
            return list.ToString();
        }

        /// <summary>The JSON updater.PHPRequestCharZoneInfo reads: the account's roles in this zone, if it has any.</summary>
        private static string CharZone(string account)
        {
            JsonData zones = new JsonData();
            zones.SetJsonType(JsonType.Array);
            JsonData chars = new JsonData();
            chars.SetJsonType(JsonType.Array);
            foreach (Server.Role role in Server.RolesOf(account))
            {
                JsonData one = new JsonData();
                one["charid"] = role.id;
                one["level"] = Server.StartLevel;
                one["race"] = role.career;
                one["disable"] = 0;
                one["rolename"] = role.name;
                one["lastlogouttime"] = 0;
                chars.Add(one);
            }
            if (chars.Count > 0)
            {
                JsonData zone = new JsonData();
                zone["zoneid"] = Server.ZoneId;
                zone["oid"] = account;
                zone["chars"] = chars;
                zones.Add(zone);
            }
            return zones.ToJson();
        }
    }
}
