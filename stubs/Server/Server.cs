// Stand-in for the game's own server (game/interfaces.php) and the more-apps (pull-bar) service.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

static class Server
{
	// Native.TRIPLEDES_KEY; the IV is the same 8 bytes (the mend of Native.PrivateEncrypt/PrivateDecrypt).
	const string Key = "CHANGEME";
	static readonly HashSet<string> Sessions = new HashSet<string>();
	static readonly byte[] Png = MakePng();

	static void Main(string[] args)
	{
		string prefix = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8080") + "/";
		var listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		Console.WriteLine("Server stand-in listening on " + prefix);
		while (true)
		{
			var ctx = listener.GetContext();
			Task.Run(() => Handle(ctx));
		}
	}

	static void Handle(HttpListenerContext ctx)
	{
		var req = ctx.Request;
		var res = ctx.Response;
		string path = req.Url.AbsolutePath, type = "text/plain; charset=utf-8", text = "";
		byte[] body = null;
		try
		{
			var form = new Dictionary<string, string>();
			foreach (var f in new StreamReader(req.InputStream).ReadToEnd().Split('&').Select(f => f.Split('=', 2)).Where(f => f.Length == 2))
				form[WebUtility.UrlDecode(f[0])] = WebUtility.UrlDecode(f[1]);
			form.TryGetValue("data", out string data);
			if (path == "/game/interfaces.php")
				text = Game(req, res, data, ref type);
			else if (path == "/pullbar")
				text = PullBar(data);
			else if (path.EndsWith(".png"))
			{
				body = Png;
				type = "image/png";
			}
			else
				res.StatusCode = 404;
		}
		catch (Exception e)
		{
			Console.WriteLine(e);
			res.StatusCode = 500;
		}
		Console.WriteLine(req.HttpMethod + " " + path + " -> " + res.StatusCode);
		body = body ?? Encoding.UTF8.GetBytes(text);
		res.ContentType = type;
		res.OutputStream.Write(body);
		res.Close();
	}

	static string Game(HttpListenerRequest req, HttpListenerResponse res, string data, ref string type)
	{
		// A PHP-like session: a new cookie unless the request brings back a known one.
		string sid = (req.Headers["Cookie"] ?? "").Split(';').Select(c => c.Trim()).Where(c => c.StartsWith("PHPSESSID=")).Select(c => c.Substring(10)).FirstOrDefault();
		lock (Sessions)
			if (sid == null || !Sessions.Contains(sid))
			{
				Sessions.Add(sid = Guid.NewGuid().ToString("N"));
				res.AppendHeader("Set-Cookie", "PHPSESSID=" + sid + "; path=/");
			}
		JsonNode q = data == null ? null : JsonNode.Parse(data);
		string itf = (string)q?["Interface"], fn = (string)q?["Function"], ps = (string)q?["Params"];
		Console.WriteLine(itf + "." + fn + " " + ps);
		type = "application/json; charset=utf-8";
		switch (itf)
		{
			case "Ranking" when fn == "GetRanking":
				if (!int.TryParse((string)JsonNode.Parse(ps ?? "{}")["Page"], out int page) || page < 0)
					return Model(400, new[] { "BadParams", "Page" }, null);
				var rows = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ranking.json"))).AsArray()
					.OrderByDescending(r => (int)r["Socre"]).Skip(page * 10).Take(10).Select(r => r.DeepClone()).ToArray();
				return Model(0, null, null, "Rankings", new JsonArray(rows));
			case "Echo":
				type = "text/plain; charset=utf-8";
				return ps ?? "";
			case "Maintenance":
				return Model(503, null, new[] { "Maintenance" });
			case "Error":
				// A numeric Function names the HTTP status, so both of RequestBase's error branches can be reached;
				// any other is the reply's one error.
				if (!int.TryParse(fn, out int status))
					return Model(400, new[] { fn }, null);
				res.StatusCode = status;
				return "";
			case "Sleep":
				Thread.Sleep((int)(double.Parse(fn ?? "0") * 1000));
				return Model(0, null, null);
			default:
				return Model(404, new[] { "UnknownFunction", itf + "." + fn }, null);
		}
	}

	static string Model(int code, string[] errors, string[] maintenance, string key = null, JsonNode value = null)
	{
		var m = new JsonObject
		{
			["Code"] = code,
			["Errors"] = new JsonArray((errors ?? new string[0]).Select(e => (JsonNode)e).ToArray()),
			["Message"] = "",
			["Maintenance"] = new JsonArray((maintenance ?? new string[0]).Select(e => (JsonNode)e).ToArray()),
			["Update"] = ""
		};
		if (key != null)
			m[key] = value;
		return m.ToJsonString();
	}

	// "#" for a request it cannot read, "*" when no app fits, else the encrypted element array.
	static string PullBar(string data)
	{
		JsonNode q;
		try { q = JsonNode.Parse(Des(data, false)); } catch { return "#"; }
		string store = (string)q["Store"];
		Console.WriteLine("pullbar " + q.ToJsonString());
		if ((string)q["Service"] != "pullbar" || store != "googleplay" && store != "appstore")
			return "*";
		var apps = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "apps.json"))).AsArray()
			.Where(e => (string)e["type"] != "AppLinkButton" || !string.IsNullOrEmpty((string)e[store])).Select(e => e.DeepClone()).ToArray();
		return apps.Length == 0 ? "*" : Des(new JsonArray(apps).ToJsonString(), true);
	}

	static string Des(string text, bool encrypt)
	{
		var des = DES.Create();
		des.Key = des.IV = Encoding.UTF8.GetBytes(Key);
		des.Mode = CipherMode.CBC;
		des.Padding = PaddingMode.PKCS7;
		if (!encrypt)
		{
			byte[] c = Convert.FromBase64String(text);
			return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(c, 0, c.Length));
		}
		byte[] b = Encoding.UTF8.GetBytes(text);
		return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(b, 0, b.Length));
	}

	// A 1x1 transparent RGBA PNG.
	static byte[] MakePng()
	{
		var z = new MemoryStream();
		using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true))
			zs.Write(new byte[5]);
		var png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		Chunk(png, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0 });
		Chunk(png, "IDAT", z.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(Stream s, string type, byte[] data)
	{
		byte[] td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		uint crc = 0xFFFFFFFF;
		foreach (byte b in td)
		{
			crc ^= b;
			for (int i = 0; i < 8; i++)
				crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
		}
		s.Write(BigEndian((uint)data.Length));
		s.Write(td);
		s.Write(BigEndian(~crc));
	}

	static byte[] BigEndian(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
}
