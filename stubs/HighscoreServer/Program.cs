// Stand-in for the game's own high-score web server (http://www.game-site.example/highscores/add.php and
// http://www.norteto.example/highscores/xml.php), which is not rebuilt and cannot be reached from here.
// An ASP.NET minimal app bound to 127.0.0.1; the game's fixed addresses reach it through the standard
// http_proxy setting (the requests arrive in proxy form, which Kestrel takes as they are). Scores are
// kept in memory while it runs.
//   dotnet run --project stubs/HighscoreServer -- --urls http://127.0.0.1:PORT --Secret SECRET
// SECRET is the shared secret the game's code holds (GameOverController).
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

public static class HighscoreServer
{
	const int PageSize = 15;

	public static void Main(string[] args)
	{
		WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
		string secret = builder.Configuration["Secret"];
		if (string.IsNullOrEmpty(secret)) { Console.Error.WriteLine("HighscoreServer: the setting --Secret is required"); Environment.Exit(2); }
		if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:5000");
		Build(builder, secret).Run();
	}

	/// <summary>Builds and starts the stand-in on 127.0.0.1:port, quietly, for a test in the same process.</summary>
	public static WebApplication Start(int port, string secret)
	{
		WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
		builder.Logging.ClearProviders();
		builder.WebHost.UseUrls("http://127.0.0.1:" + port);
		WebApplication app = Build(builder, secret);
		app.Start();
		return app;
	}

	sealed class Entry { public string Name; public int Score; public long Order; }

	static WebApplication Build(WebApplicationBuilder builder, string secret)
	{
		WebApplication app = builder.Build();
		var board = new Dictionary<string, Entry>();
		long order = 0;

		// Keeps the best score of an id with its latest name; 403 unless hash = md5(name + score + id + secret).
		app.MapGet("/highscores/add.php", (HttpRequest r) =>
		{
			string name = r.Query["name"], id = r.Query["id"], score = r.Query["score"], hash = r.Query["hash"];
			string expected = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(name + score + id + secret))).ToLowerInvariant();
			if (hash != expected) return Results.StatusCode(403);
			if (string.IsNullOrEmpty(id) || !int.TryParse(score, out int points)) return Results.BadRequest();
			lock (board)
			{
				if (!board.TryGetValue(id, out Entry e)) board[id] = e = new Entry { Score = int.MinValue };
				e.Name = name ?? "";
				if (points > e.Score) { e.Score = points; e.Order = order++; }
			}
			return Results.Text("OK");
		});

		// One page of 15, best first, with the rank, score and page of the asking id.
		app.MapGet("/highscores/xml.php", (HttpRequest r) =>
		{
			string id = r.Query["id"];
			if (!int.TryParse(r.Query["page"], out int page) || page < 1) page = 1;
			List<KeyValuePair<string, Entry>> ranked;
			lock (board) ranked = board.OrderByDescending(p => p.Value.Score).ThenBy(p => p.Value.Order)
				.Select(p => KeyValuePair.Create(p.Key, new Entry { Name = p.Value.Name, Score = p.Value.Score })).ToList();
			int mine = ranked.FindIndex(p => p.Key == id) + 1;
			var root = new XElement("highscores", new XElement("settings",
				new XAttribute("rank", mine), new XAttribute("score", mine > 0 ? ranked[mine - 1].Value.Score : 0),
				new XAttribute("maxpages", Math.Max(1, (ranked.Count + PageSize - 1) / PageSize)),
				new XAttribute("pagerank", mine > 0 ? (mine - 1) / PageSize + 1 : 1)));
			for (long i = (page - 1L) * PageSize; i < Math.Min(ranked.Count, page * (long)PageSize); i++)
				root.Add(new XElement("score", new XAttribute("rank", i + 1), new XAttribute("name", ranked[(int)i].Value.Name), new XAttribute("score", ranked[(int)i].Value.Score)));
			return Results.Content(root.ToString(SaveOptions.DisableFormatting), "text/xml");
		});
		return app;
	}
}
