// Stand-in for the game's server (ServerCallHandler.CONTROLLER_URL): answers the leaderboard from the scores it holds, refuses every purchase verification.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class GameServer
{
    // ServerConstants.ResponceStatusCodes
    const int Success = 1, FailToupdate = 6;

    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, int> scores = new Dictionary<string, int>();

    public string Url { get; }

    public GameServer(int port = 0)
    {
        if (port == 0)
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
        }
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        Url = "http://127.0.0.1:" + port + "/client/controllerPage.aspx";
    }

    // a gang's kill points this month (the player's own come with each leaderboard request)
    public void SetScore(string name, int killPoints)
    {
        lock (scores) scores[name] = killPoints;
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            try
            {
                HttpListenerContext ctx = listener.GetContext();
                string form = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                string json = Answer(HttpUtility.ParseQueryString(form)["callParams"]);
                byte[] body = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(json)));
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }
    }

    string Answer(string callParams)
    {
        try
        {
            JsonElement req = JsonDocument.Parse(callParams).RootElement;
            switch (req.GetProperty("command").GetString())
            {
                case "LeaderBoard": return LeaderBoard(req.GetProperty("name").GetString(), req.GetProperty("killPoints").GetInt32());
                case "VerifyInApp": return Response(FailToupdate, "Purchase could not be verified.", null);
            }
        }
        catch (Exception) { }
        return Response(FailToupdate, "Request not supported.", null);
    }

    string LeaderBoard(string name, int killPoints)
    {
        List<KeyValuePair<string, int>> board;
        lock (scores)
        {
            scores[name ?? "Guest"] = killPoints;
            board = scores.OrderByDescending(s => s.Value).ToList();
        }
        int Top(int percent) => board[(board.Count * percent + 99) / 100 - 1].Value;
        DateTime now = DateTime.UtcNow, month = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc).AddMonths(1);
        var leaderBoard = new
        {
            count = killPoints, Top1Percent = Top(1), Top5Percent = Top(5), Top20Percent = Top(20), Top50Percent = Top(50),
            MonthlyRemainingSeconds = (int)(month - now).TotalSeconds,
            MonthlyRewardLeaderBoard = board.Select(s => new { name = s.Key, killPoints = s.Value })
        };
        var news = new[] { new { text = board[0].Key + " leads this month with " + board[0].Value + " kill points" } };
        return Response(Success, "Success", new Dictionary<string, string>
        {
            ["LeaderBoard"] = JsonSerializer.Serialize(leaderBoard),
            ["News"] = JsonSerializer.Serialize(news)
        });
    }

    // FinalServerResponse: {"ServerResponse":{"Response":{"ResponseStatus":"{\"info\":{\"1\":\"Success\"}}", ...}}}, each value itself JSON
    static string Response(int code, string message, Dictionary<string, string> response)
    {
        response = response ?? new Dictionary<string, string>();
        response["ResponseStatus"] = JsonSerializer.Serialize(new { info = new Dictionary<int, string> { [code] = message } });
        return JsonSerializer.Serialize(new { ServerResponse = new { Response = response } });
    }
}
