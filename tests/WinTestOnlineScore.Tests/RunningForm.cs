using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The forms change the working folder, which the whole process shares.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A ScoreForm run as Main runs it, in a working folder of the test's own. Mono's Windows Forms
// hands asynchronous completions to the first thread that ran a form, so every form runs on one.
internal sealed class RunningForm : IDisposable
{
    /// <summary>
    /// One UI thread for the whole run, started on first use and shared by every form.
    /// </summary>
    private static readonly BlockingCollection<Action> uiWork = StartUiThread();
    /// <summary>
    /// Set by an exception left unhandled on any thread. Close asserts it stays null, and it is
    /// never reset.
    /// </summary>
    private static Exception unhandled;

    public readonly string Folder;
    /// <summary>
    /// Read before the constructor changes the working folder, so Dispose can restore it.
    /// </summary>
    private readonly string previousFolder = Directory.GetCurrentDirectory();
    private readonly ManualResetEventSlim closed = new ManualResetEventSlim();
    private ScoreForm form;

    public RunningForm(string ini = null, string folder = null)
    {
        // Each form gets a fresh folder unless a test passes one back to reload its saved
        // settings.
        Folder = folder ?? Path.Combine(Path.GetTempPath(), "wtos-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        // With no ini the form starts from its defaults.
        if (ini != null)
        {
            File.WriteAllText(Path.Combine(Folder, "WinTestOnlineScore.ini"), ini);
        }
        // ScoreForm reads and writes WinTestOnlineScore.ini in the working folder.
        Directory.SetCurrentDirectory(Folder);
        var shown = new ManualResetEventSlim();
        uiWork.Add(() =>
        {
            form = new ScoreForm();
            form.Shown += (sender, e) => shown.Set();
            // Application.Run blocks the UI thread until this form closes, so a form queued after
            // it waits.
            Application.Run(form);
            closed.Set();
        });
        // Waiting for Shown ensures the form's handle exists before any Invoke.
        Assert.True(shown.Wait(30000), "the window did not open");
    }

    private static BlockingCollection<Action> StartUiThread()
    {
        AppDomain.CurrentDomain.UnhandledException += (sender, e) => unhandled = (Exception)e.ExceptionObject;
        var work = new BlockingCollection<Action>();
        var thread = new Thread(() =>
        {
            foreach (var action in work.GetConsumingEnumerable())
            {
                action();
            }
        });
        // As a background thread, a form that never closes cannot keep the test process alive.
        thread.IsBackground = true;
        // Windows Forms needs a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        return work;
    }

    public static int FreePort(SocketType type)
    {
        // Binding to port 0 lets the system choose. The socket is closed on return, so the port is
        // free but not reserved.
        using (var socket = new Socket(AddressFamily.InterNetwork, type, type == SocketType.Dgram ? ProtocolType.Udp : ProtocolType.Tcp))
        {
            socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            return ((IPEndPoint)socket.LocalEndPoint).Port;
        }
    }

    public T Ui<T>(Func<ScoreForm, T> read)
    {
        return (T)form.Invoke(read, form);
    }

    public void Ui(Action<ScoreForm> act)
    {
        form.Invoke(act, form);
    }

    public static T Find<T>(ScoreForm scoreForm, string name) where T : Control
    {
        // Throws if no control has that name.
        return (T)scoreForm.Controls.Find(name, true)[0];
    }

    public static string Messages(ScoreForm scoreForm)
    {
        return Find<TextBox>(scoreForm, "tbMessages").Text;
    }

    public string Text(string name)
    {
        return Ui(f => Find<Control>(f, name).Text);
    }

    // Reads until the condition holds, or for 15 seconds; returns the last reading.
    public string WaitFor(Func<ScoreForm, string> read, Func<string, bool> condition)
    {
        var watch = Stopwatch.StartNew();
        var value = Ui(read);
        // The condition runs on the test thread. The value is read again on the UI thread every 50
        // ms.
        while (!condition(value) && watch.ElapsedMilliseconds < 15000)
        {
            Thread.Sleep(50);
            value = Ui(read);
        }
        return value;
    }

    // The summary of stubs/summary.txt: CQ-WW-CW, MULTI-OP, two bands and a total, score 2635.
    public static readonly string[] Summary =
    {
        "SUMMARY: \"STN1\" \"\" 1234 ID \"4.43\" 1 \"F5XYZ\" \"JN18DQ\" 0 200 0 3 1 0 5",
        "SUMMARY: \"STN1\" \"\" 1234 HEADERS 1 2 3 14 7",
        "SUMMARY: \"STN1\" \"\" 1234 ROW 1 \"160\" 10 20 45 5",
        "SUMMARY: \"STN1\" \"\" 1234 ROW 2 \"80\" 30 40 110 12",
        "SUMMARY: \"STN1\" \"\" 1234 ROW 0 \"TOTAL\" 40 60 155 17",
        "SUMMARY: \"STN1\" \"\" 1234 SCORE 40 17 2635",
    };

    // Sends each line to the form's port as Win-Test frames it: the text, a checksum byte with the
    // high bit set, a NUL.
    public void Send(params string[] lines)
    {
        // The port is read from the form, so the ini value or the default applies.
        var port = int.Parse(Text("tbPort"));
        using (var client = new UdpClient())
        {
            foreach (var line in lines)
            {
                var text = Encoding.ASCII.GetBytes(line);
                var datagram = new byte[text.Length + 2];
                text.CopyTo(datagram, 0);
                var sum = 0;
                foreach (var b in text)
                {
                    sum += b;
                }
                // Only the low byte of the sum is kept, e.g. 0x141 becomes 0x41 | 0x80 = 0xC1. The
                // last byte stays 0 from the allocation.
                datagram[text.Length] = (byte)((sum & 0xFF) | 0x80);
                client.Send(datagram, datagram.Length, "127.0.0.1", port);
            }
        }
    }

    public void Close()
    {
        // Skips the Invoke on a form that has already closed, since Dispose calls Close again.
        if (!closed.IsSet)
        {
            Ui(f => f.Close());
            Assert.True(closed.Wait(15000), "the window did not close");
        }
        // Once the window is closed, its listener must end without touching it.
        Thread.Sleep(200);
        Assert.Null(unhandled);
    }

    public void Dispose()
    {
        Close();
        // Restored only after the form has closed.
        Directory.SetCurrentDirectory(previousFolder);
    }
}
