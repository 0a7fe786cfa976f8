// Serves the ASP.NET site on Mono with HttpListener and System.Web's own runtime, in place of xsp4
// (Debian's mono-xsp4 4.2 stops at start on Mono 6.8: it asks Mono.Security for TLS types Mono no
// longer has). Takes xsp4's arguments:
//   mono 010_GalsanexPlatformWeb/bin/SiteHost.exe --address 127.0.0.1 --port 8080 --root 010_GalsanexPlatformWeb --nonstop
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Hosting;

public class ListenerWorkerRequest : HttpWorkerRequest
{
    readonly HttpListenerContext ctx; readonly string appPath, physDir, path, query;
    readonly MemoryStream body = new MemoryStream();
    public ListenerWorkerRequest(HttpListenerContext ctx, string appPath, string physDir)
    {
        this.ctx = ctx; this.appPath = appPath; this.physDir = physDir;
        path = ctx.Request.Url.AbsolutePath; query = ctx.Request.Url.Query.TrimStart('?');
        // A folder is served by its Default.aspx, as xsp does.
        if (path.EndsWith("/") && File.Exists(GetFilePathTranslated() + "Default.aspx")) path += "Default.aspx";
        ctx.Request.InputStream.CopyTo(body); body.Position = 0;
    }
    public override string GetUriPath() { return path; }
    public override string GetQueryString() { return query; }
    public override string GetRawUrl() { return ctx.Request.RawUrl; }
    public override string GetHttpVerbName() { return ctx.Request.HttpMethod; }
    public override string GetHttpVersion() { return "HTTP/" + ctx.Request.ProtocolVersion; }
    public override string GetRemoteAddress() { return ctx.Request.RemoteEndPoint.Address.ToString(); }
    public override int GetRemotePort() { return ctx.Request.RemoteEndPoint.Port; }
    public override string GetLocalAddress() { return ctx.Request.LocalEndPoint.Address.ToString(); }
    public override int GetLocalPort() { return ctx.Request.LocalEndPoint.Port; }
    public override string GetServerName() { return ctx.Request.Url.Host; }
    public override string GetAppPath() { return appPath; }
    public override string GetAppPathTranslated() { return physDir; }
    public override string GetFilePath() { return path; }
    public override string GetPathInfo() { return ""; }
    public override string GetFilePathTranslated() { return Path.Combine(physDir, path.TrimStart('/').Replace('/', Path.DirectorySeparatorChar)); }
    public override string MapPath(string virtualPath) { return Path.Combine(physDir, virtualPath.TrimStart('~', '/').Replace('/', Path.DirectorySeparatorChar)); }
    public override string GetKnownRequestHeader(int index) { return ctx.Request.Headers[GetKnownRequestHeaderName(index)]; }
    public override string GetUnknownRequestHeader(string name) { return ctx.Request.Headers[name]; }
    public override string[][] GetUnknownRequestHeaders()
    {
        var list = new List<string[]>();
        foreach (string k in ctx.Request.Headers.AllKeys)
            if (GetKnownRequestHeaderIndex(k) < 0) list.Add(new[] { k, ctx.Request.Headers[k] });
        return list.ToArray();
    }
    public override byte[] GetPreloadedEntityBody() { return body.ToArray(); }
    public override bool IsEntireEntityBodyIsPreloaded() { return true; }
    public override int ReadEntityBody(byte[] buffer, int size) { return 0; }
    public override void SendStatus(int statusCode, string statusDescription) { ctx.Response.StatusCode = statusCode; ctx.Response.StatusDescription = statusDescription; }
    public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }
    public override void SendUnknownResponseHeader(string name, string value)
    {
        if (name == "Content-Length") return;
        if (name == "Content-Type") ctx.Response.ContentType = value;
        else if (name == "Location") ctx.Response.RedirectLocation = value;
        else ctx.Response.AddHeader(name, value);
    }
    public override void SendResponseFromMemory(byte[] data, int length) { if (length > 0) ctx.Response.OutputStream.Write(data, 0, length); }
    public override void SendResponseFromFile(string filename, long offset, long length) { using (var f = File.OpenRead(filename)) { f.Position = offset; var b = new byte[length]; f.Read(b, 0, (int)length); SendResponseFromMemory(b, (int)length); } }
    public override void SendResponseFromFile(IntPtr handle, long offset, long length) { throw new NotSupportedException(); }
    public override void FlushResponse(bool finalFlush) { ctx.Response.OutputStream.Flush(); }
    public override void EndOfRequest() { ctx.Response.OutputStream.Close(); }
}

public class SiteHost : MarshalByRefObject
{
    public override object InitializeLifetimeService() { return null; }
    public void Serve(string prefix, string physDir)
    {
        var listener = new HttpListener(); listener.Prefixes.Add(prefix); listener.Start();
        Console.WriteLine("Listening on " + prefix + " for " + physDir);
        while (true)
        {
            var ctx = listener.GetContext();
            System.Threading.ThreadPool.QueueUserWorkItem(_ => {
                try {
                    // A folder asked for without its closing slash is sent to it, as xsp does.
                    var p = ctx.Request.Url.AbsolutePath;
                    if (!p.EndsWith("/") && Directory.Exists(Path.Combine(physDir, p.TrimStart('/'))))
                    { ctx.Response.Redirect(p + "/" + ctx.Request.Url.Query); ctx.Response.Close(); return; }
                    HttpRuntime.ProcessRequest(new ListenerWorkerRequest(ctx, "/", physDir)); }
                catch (Exception ex) { Console.Error.WriteLine(ex); try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch { } }
            });
        }
    }

    static void Main(string[] args)
    {
        string root = ".", address = "127.0.0.1", port = "8080";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--root") root = args[++i];
            else if (args[i] == "--address") address = args[++i];
            else if (args[i] == "--port") port = args[++i];
        }
        root = Path.GetFullPath(root).TrimEnd('/') + "/";
        var host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", root);
        host.Serve("http://" + address + ":" + port + "/", root);
    }
}
