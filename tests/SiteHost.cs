using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

/// <summary>
/// One host for all the tests: a copy of the site with a database made from schema.sql and
/// seed.sql by the sqlcmd stand-in, served by start.sh on a free port.
/// </summary>
public sealed class SiteHost : IDisposable
{
	private readonly string site = Path.Combine(Path.GetTempPath(), "massreport-" + Guid.NewGuid().ToString("N"));
	private readonly Process server;
	private readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };
	private readonly string page;

	public SiteHost()
	{
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "start.sh")))
		{
			root = Path.GetDirectoryName(root)!;
		}
		string source = Path.Combine(root, "src");
		foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(site, Path.GetRelativePath(source, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy)!);
			File.Copy(file, copy);
		}
		string database = Path.Combine(site, "App_Data", "massreport.db");
		File.Delete(database);
		Process sqlcmd = Process.Start("mono", [Path.Combine(site, "bin", "sqlcmd.exe"), "-d", database,
			"-i", Path.Combine(site, "App_Data", "schema.sql"), "-i", Path.Combine(root, "tests", "seed.sql")])!;
		sqlcmd.WaitForExit();
		if (sqlcmd.ExitCode != 0)
		{
			throw new InvalidOperationException("sqlcmd could not create the test database");
		}
		int port = FreePort();
		ProcessStartInfo start = new ProcessStartInfo("bash", [Path.Combine(root, "start.sh")]) { RedirectStandardOutput = true };
		start.Environment["MASSREPORT_SITE"] = site;
		start.Environment["MASSREPORT_PORT"] = port.ToString();
		server = Process.Start(start)!;
		string? line;
		while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("http://"))
		{
		}
		if (line == null)
		{
			throw new InvalidOperationException("start.sh stopped before it served the page");
		}
		_ = server.StandardOutput.ReadToEndAsync();
		page = $"http://127.0.0.1:{port}/MasterForms/MassReport.aspx";
	}

	/// <summary>
	/// The page's address with every filter key, as a caller passes them.
	/// </summary>
	public string Url(string custId = "", string custNm = "", string sampleNo = "", string status = "All", string fromDate = "", string toDate = "")
	{
		return $"{page}?CustID={custId}&CustNm={custNm}&SampleNo={sampleNo}&Status={status}&FromDate={fromDate}&ToDate={toDate}";
	}

	public Task<string> Get(string url)
	{
		return client.GetStringAsync(url);
	}

	/// <summary>
	/// Chooses a report radio button on the page that html shows, as the browser's postback does.
	/// </summary>
	public async Task<string> Choose(string url, string html, string radioButton)
	{
		Dictionary<string, string> fields = Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
			.ToDictionary(match => match.Groups[1].Value, match => WebUtility.HtmlDecode(match.Groups[2].Value));
		fields["__EVENTTARGET"] = radioButton;
		fields["Report"] = radioButton;
		HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(fields));
		response.EnsureSuccessStatusCode();
		return await response.Content.ReadAsStringAsync();
	}

	/// <summary>
	/// The text that the page shows, tags dropped and white space folded.
	/// </summary>
	public static string Text(string html)
	{
		return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " ")), @"\s+", " ");
	}

	private static int FreePort()
	{
		while (true)
		{
			TcpListener first = new TcpListener(IPAddress.Loopback, 0);
			first.Start();
			int port = ((IPEndPoint)first.LocalEndpoint).Port;
			TcpListener second = new TcpListener(IPAddress.Loopback, port + 1);
			try
			{
				second.Start();
				second.Stop();
				return port;
			}
			catch (SocketException)
			{
			}
			finally
			{
				first.Stop();
			}
		}
	}

	public void Dispose()
	{
		// start.sh stops both servers on TERM.
		Process.Start("kill", [server.Id.ToString()])!.WaitForExit();
		if (!server.WaitForExit(10000))
		{
			server.Kill(entireProcessTree: true);
		}
		Directory.Delete(site, true);
	}
}
