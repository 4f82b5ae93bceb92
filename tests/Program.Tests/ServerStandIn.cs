/*
 * Starts Server.dll once per run through Lazy, on a loopback port found by binding port 0 and
 * releasing it, then points WWW_REDIRECT's localhost and services.example URLs at that port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// Starts the server stand-in (stubs/Server) once per test run and points the game's URLs at it.
public static class ServerStandIn
{
	static readonly Lazy<int> port = new Lazy<int>(Start);

	public static void Use()
	{
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "http://localhost/=http://127.0.0.1:" + port.Value + "/;https://services.example=http://127.0.0.1:" + port.Value + "/pullbar");
	}

	static int Start()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int p = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// Picks the build folder name two levels up: ".../bin/Debug/net10.0/" is trimmed, its
		// parent ".../bin/Debug" gives "Debug", so the server of the same configuration runs.
		string config = Path.GetFileName(Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd('/')));
		string dll = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/Server/bin", config, "net10.0/Server.dll"));
		var server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + p) { RedirectStandardOutput = true, WorkingDirectory = Path.GetDirectoryName(dll) });
		// Waits for the server's first output line before returning the port; the process is
		// killed when the test process exits.
		server.StandardOutput.ReadLine();
		AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { server.Kill(); } catch { } };
		return p;
	}
}
