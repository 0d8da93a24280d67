// Stand-in for the maker's registration and upgrade server (ClientService.ashx), which cannot be had:
// it checks school names, always refuses registration codes and offers the files of a folder as an
// upgrade, serving them itself. It listens on 127.0.0.1 only.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Wish.Utility;

namespace ClientService
{
    public class ClientServer : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();
        private readonly string mPrefix;
        private readonly string mUpgradeFolder;

        public ClientServer(int port, string upgradeFolder)
        {
            mPrefix = string.Format("http://127.0.0.1:{0}/", port);
            mUpgradeFolder = upgradeFolder;
            mListener.Prefixes.Add(mPrefix);
        }

        public void Start()
        {
            mListener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private void Listen()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = mListener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                using (HttpListenerResponse response = context.Response)
                {
                    string path = context.Request.Url.AbsolutePath.TrimStart('/');
                    if (path.Equals("ClientService.ashx", StringComparison.OrdinalIgnoreCase))
                    {
                        byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Answer(context.Request.QueryString["action"], context.Request)));
                        response.ContentType = "application/json;charset=UTF-8";
                        response.OutputStream.Write(body, 0, body.Length);
                        continue;
                    }
                    string file = mUpgradeFolder == null ? null : Path.Combine(mUpgradeFolder, Path.GetFileName(Uri.UnescapeDataString(path)));
                    if (file == null || !File.Exists(file))
                    {
                        response.StatusCode = 404;
                        continue;
                    }
                    byte[] data = File.ReadAllBytes(file);
                    response.OutputStream.Write(data, 0, data.Length);
                }
            }
        }

        private object Answer(string action, HttpListenerRequest request)
        {
            switch (action)
            {
                case "checkschool":
                    if (string.IsNullOrEmpty(HttpClientUtils.CustomDecrypt(request.QueryString["sl"]).Trim()))
                        return new { Code = -1, Msg = "学校名称不能为空" };
                    return new { Code = 0 };
                case "inputregiste":
                    return new { Code = -1, PD = 0, Msg = "注册码无效，无法注册" };
                case "checkupgrade":
                    string[] files = mUpgradeFolder != null && Directory.Exists(mUpgradeFolder) ? Directory.GetFiles(mUpgradeFolder) : new string[0];
                    if (files.Length == 0)
                        return new { Code = 0 };
                    return new
                    {
                        Code = 1,
                        Rows = files.Select(f => new { Name = Path.GetFileName(f), Url = mPrefix + Uri.EscapeDataString(Path.GetFileName(f)), Folder = "." }).ToArray()
                    };
                default:
                    return new { Code = -1, Msg = "未知的请求" };
            }
        }

        public void Dispose()
        {
            mListener.Close();
        }
    }
}
