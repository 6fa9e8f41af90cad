/*
 * Checks the HTTP post of the score. A one-shot ScoreServer records the path, the Authorization
 * header and the body of the request it receives and answers with a chosen status and text. The
 * form's message box is then read for the report line. The tests cover the score board target, the
 * distributor target with its own login, and a refused post.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Xunit;

public class PostTests
{
    // The test's own HTTP listener on a free 127.0.0.1 port: takes one request and answers it.
    private sealed class ScoreServer : IDisposable
    {
        /// <summary>
        /// A free TCP port, so parallel runs or earlier tests do not collide with the prefix.
        /// </summary>
        public readonly string Url = "http://127.0.0.1:" + RunningForm.FreePort(SocketType.Stream) + "/";
        /// <summary>
        /// Completes once one request has been answered, holding its path, Authorization header and
        /// body.
        /// </summary>
        public readonly Task<(string Path, string Authorization, string Body)> Request;
        private readonly HttpListener listener = new HttpListener();

        public ScoreServer(int status, string answer)
        {
            listener.Prefixes.Add(Url);
            listener.Start();
            // The wait runs on a pool thread, so the constructor returns with the listener already
            // started before the form can post.
            Request = Task.Run(() =>
            {
                var context = listener.GetContext();
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var bytes = Encoding.ASCII.GetBytes(answer);
                // The status is set before any body bytes are written, because the headers go out
                // with the first write.
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                return (context.Request.Url.AbsolutePath, context.Request.Headers["Authorization"], body);
            });
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    private static string Ini(string url)
    {
        // Each target has its own login, password and path, so a request shows which target the
        // form chose.
        return "[OnlineScoreBoard]\nLogin=board-login\nPassword=board-secret\nUrl=" + url + "board/\n"
            + "[ScoreDistributor]\nLogin=distributor-login\nPassword=distributor-secret\nUrl=" + url + "distributor/\n"
            + "[WinTest]\nPort=" + RunningForm.FreePort(SocketType.Dgram) + "\n";
    }

    private static string Basic(string credentials)
    {
        // Builds the header a client sends for Basic authentication: "Basic " and the Base64 of
        // the ASCII "login:password", for example Basic("board-login:board-secret").
        return "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(credentials));
    }

    private static string Report(RunningForm running)
    {
        return running.WaitFor(RunningForm.Messages, text => text.Contains("... Score Report"));
    }

    [Fact]
    public void ScoreIsPostedToTheScoreBoardWithItsLogin()
    {
        using (var server = new ScoreServer(200, "F5XYZ 2635 received"))
        using (var running = new RunningForm(Ini(server.Url)))
        {
            running.Send(RunningForm.Summary);
            Assert.True(server.Request.Wait(15000), "nothing was posted");
            var (path, authorization, body) = server.Request.Result;
            Assert.Equal("/board/", path);
            Assert.Equal(Basic("board-login:board-secret"), authorization);
            // A body with no '<' shows that the XML was URL-encoded; it is decoded on the next
            // line.
            Assert.DoesNotContain("<", body);
            var xml = HttpUtility.UrlDecode(body);
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?><dynamicresults>", xml);
            Assert.Contains("<call>F5XYZ</call>", xml);
            Assert.Contains("<score>2635</score>", xml);
            Assert.Contains("... Score Reported Sent Successfully, Result = F5XYZ 2635 received", Report(running));
        }
    }

    [Fact]
    public void DistributorGetsTheScoreWithItsOwnLoginAndTheButtonsSwapTheLogins()
    {
        using (var server = new ScoreServer(200, "taken"))
        using (var running = new RunningForm(Ini(server.Url)))
        {
            // Clicks a target button and reads back the login and password fields it leaves on
            // screen.
            Func<string, string> choose = button =>
            {
                running.Ui(f => RunningForm.Find<RadioButton>(f, button).PerformClick());
                return running.Text("tbLogin") + ":" + running.Text("tbPassword");
            };
            // Going distributor, board, then distributor again shows that each button brings back
            // its own saved pair in both directions.
            Assert.Equal("distributor-login:distributor-secret", choose("rbPostDistributor"));
            Assert.Equal("board-login:board-secret", choose("rbPostScoreBoard"));
            Assert.Equal("distributor-login:distributor-secret", choose("rbPostDistributor"));
            running.Send(RunningForm.Summary);
            Assert.True(server.Request.Wait(15000), "nothing was posted");
            // The post follows the last choice, which is the distributor path with the
            // distributor's credentials.
            Assert.Equal("/distributor/", server.Request.Result.Path);
            Assert.Equal(Basic("distributor-login:distributor-secret"), server.Request.Result.Authorization);
            Assert.Contains("... Score Reported Sent Successfully, Result = taken", Report(running));
        }
    }

    [Fact]
    public void RefusedPostShowsTheFailure()
    {
        using (var server = new ScoreServer(401, "Login required"))
        using (var running = new RunningForm(Ini(server.Url)))
        {
            running.Send(RunningForm.Summary);
            // A 401 answer must appear as a failure line carrying the error text, not as a
            // success.
            Assert.Contains("... Score Reporting Failed, Result = The remote server returned an error: (401) Unauthorized.", Report(running));
        }
    }
}
