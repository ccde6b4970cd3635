// Stand-in for the vendor's Dashboard and licence registration server, written from the add-in's
// calls only (PeriodicTaskGetMetadataTemplate, PeriodicTaskUploadLogMetadata, GeneralTools.registrarLicencia).
// It serves metadata templates, stores uploaded log files and ALWAYS refuses licence registration.
// Usage: mono Dashboard.exe PORT DATAFOLDER   (listens on http://127.0.0.1:PORT/ only, any path)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

static class Program
{
    static string dataDir;
    static int seq;

    static int Main(string[] args)
    {
        if (args.Length != 2 || !int.TryParse(args[0], out int port))
        {
            Console.Error.WriteLine("usage: mono Dashboard.exe PORT DATAFOLDER");
            return 2;
        }
        dataDir = Path.GetFullPath(args[1]);
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("Dashboard stand-in listening on http://127.0.0.1:" + port + "/ (data: " + dataDir + ")");
        while (true)
        {
            var ctx = listener.GetContext();
            ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
        }
    }

    static void Handle(HttpListenerContext c)
    {
        int code;
        try { code = Route(c); }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
            try { code = Send(c, 500, "Error interno"); } catch { code = 500; }
        }
        Console.WriteLine(DateTime.Now.ToString("s") + " " + c.Request.HttpMethod + " " + c.Request.RawUrl + " -> " + code);
    }

    static int Route(HttpListenerContext c)
    {
        var req = c.Request;
        if (req.HttpMethod == "GET" || req.HttpMethod == "HEAD")
        {
            string name = req.QueryString["templateName"];
            if (name == null) return Send(c, 200, "Dashboard stand-in OK");
            // Only plain names: nothing can escape DATAFOLDER/templates.
            if (!Regex.IsMatch(name, @"^[\w\-]{1,100}$")) return Send(c, 404, "Plantilla no encontrada");
            string file = Path.Combine(dataDir, "templates", name + ".json");
            if (!File.Exists(file)) return Send(c, 404, "Plantilla no encontrada");
            return Send(c, 200, File.ReadAllBytes(file), "application/json; charset=utf-8");
        }
        if (req.HttpMethod != "POST") return Send(c, 400, "Peticion no valida");

        string type = req.ContentType ?? "";
        byte[] body;
        using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }

        if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
        {
            var m = Regex.Match(type, @"boundary=(?:""([^""]+)""|([^;\s]+))", RegexOptions.IgnoreCase);
            if (!m.Success) return Send(c, 400, "Falta boundary");
            string boundary = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
            if (!SaveFilePart(body, boundary)) return Send(c, 400, "Falta el campo file");
            return Send(c, 200, "Log procesado correctamente");
        }
        if (type.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
        {
            string form = Encoding.UTF8.GetString(body);
            // The add-in does not URL-encode its values, so split each pair at its first '='.
            foreach (string pair in form.Split('&'))
            {
                if (pair.Split('=')[0] != "metacleanID") continue;
                Console.WriteLine("licence registration refused (stand-in): POST " + req.RawUrl + " " + form);
                return Send(c, 200, "NumeroLicenciasExcedido");
            }
        }
        return Send(c, 400, "Peticion no valida");
    }

    // Finds the part named "file" in a multipart body (binary-safe) and stores it under DATAFOLDER/logs.
    static bool SaveFilePart(byte[] body, string boundary)
    {
        byte[] delim = Encoding.ASCII.GetBytes("--" + boundary);
        byte[] next = Encoding.ASCII.GetBytes("\r\n--" + boundary);
        byte[] headEnd = { 13, 10, 13, 10 };
        int p = Find(body, delim, 0);
        while (p >= 0)
        {
            int s = p + delim.Length;
            if (s + 1 >= body.Length || (body[s] == '-' && body[s + 1] == '-')) break; // closing delimiter
            int he = Find(body, headEnd, s);
            if (he < 0) break;
            string headers = Encoding.UTF8.GetString(body, s, he - s);
            int start = he + 4;
            int end = Find(body, next, start);
            if (end < 0) break;
            var fn = Regex.Match(headers, @"\bfilename=""([^""]*)""", RegexOptions.IgnoreCase);
            if (Regex.IsMatch(headers, @"\bname=""file""", RegexOptions.IgnoreCase) && fn.Success)
            {
                string name = Path.GetFileName(fn.Groups[1].Value.Replace('\\', '/'));
                foreach (char ch in Path.GetInvalidFileNameChars()) name = name.Replace(ch, '_');
                if (name.Trim('.', ' ').Length == 0) name = "upload.log";
                string dir = Path.Combine(dataDir, "logs");
                Directory.CreateDirectory(dir);
                string target = Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Interlocked.Increment(ref seq) + "_" + name);
                using (var f = new FileStream(target, FileMode.CreateNew)) f.Write(body, start, end - start);
                Console.WriteLine("log stored: " + target + " (" + (end - start) + " bytes)");
                return true;
            }
            p = end + 2;
        }
        return false;
    }

    static int Find(byte[] hay, byte[] needle, int from)
    {
        for (int i = from; i <= hay.Length - needle.Length; i++)
        {
            int j = 0;
            while (j < needle.Length && hay[i + j] == needle[j]) j++;
            if (j == needle.Length) return i;
        }
        return -1;
    }

    static int Send(HttpListenerContext c, int code, string text) =>
        Send(c, code, Encoding.UTF8.GetBytes(text), "text/plain; charset=utf-8");

    static int Send(HttpListenerContext c, int code, byte[] data, string type)
    {
        var r = c.Response;
        r.StatusCode = code;
        r.ContentType = type;
        r.ContentLength64 = data.Length;
        if (c.Request.HttpMethod != "HEAD") r.OutputStream.Write(data, 0, data.Length);
        r.Close();
        return code;
    }
}
