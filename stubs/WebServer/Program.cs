// Stand-in for the game's web servers, on 127.0.0.1 only: scores (display.php, addscore.php), the forum's
// user check, the downloads' version files, analytics (recorded in analytics.log and printed) and the
// licence servers, which know no one and always answer empty.
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class SpotterServer
{
	// The secret the game's UIScores hashes its scores with.
	public static string Secret = Environment.GetEnvironmentVariable("SPOTTER_SECRET") ?? "YOUR_SECRET_KEY";

	// Serves http://127.0.0.1:PORT from DATA (scores.txt, users.txt, version.txt, mayorversion.txt).
	public static WebApplication Create(int port, string data)
	{
		var builder = WebApplication.CreateBuilder();
		builder.Logging.ClearProviders();
		builder.WebHost.UseUrls("http://127.0.0.1:" + port);
		var app = builder.Build();
		string Data(string file) => Path.Combine(data, file);
		var gate = new object();

		app.MapGet("/Spotter/display.php", () =>
		{
			lock (gate)
				return string.Concat(File.ReadAllLines(Data("scores.txt")).Select(l => l.Split('\t')).Where(p => p.Length == 2)
					.OrderByDescending(p => int.Parse(p[1])).Take(100).Select((p, i) => $"{i + 1} {p[0]} {p[1]}\n"));
		});
		app.MapGet("/Spotter/addscore.php", (string name, int score, string hash) =>
		{
			if (hash != Md5(name + score + Secret)) return "Invalid hash";
			lock (gate) File.AppendAllText(Data("scores.txt"), name.Replace("\t", " ") + "\t" + score + "\n");
			return "Score added";
		});
		app.MapPost("/forum/validuser.php", (HttpRequest r) =>
			File.ReadAllLines(Data("users.txt")).Contains(r.Form["forum_user"].ToString()) ? "EXISTS" : "CLEAR");
		app.MapGet("/Spotter/downloads/{file}", (string file) =>
			file == "version.txt" || file == "mayorversion.txt" ? Results.Text(File.ReadAllText(Data(file)).Trim()) : Results.NotFound());
		app.MapPost("/analytics/{page}", (string page, HttpRequest r) =>
		{
			string line = page + " " + string.Join("&", r.Form.Select(f => f.Key + "=" + f.Value));
			Console.WriteLine(line);
			lock (gate) File.AppendAllText(Data("analytics.log"), line + "\n");
			return "OK";
		});
		app.MapPost("/Licenses/{page}", () => "");
		return app;
	}

	static string Md5(string s) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(s))).ToLower();

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
		string data = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
		Console.WriteLine("Spotter web stand-in on http://127.0.0.1:" + port + ", data in " + data);
		Create(port, data).Run();
	}
}
