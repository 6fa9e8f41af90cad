/*
 * Runs a real ScoreForm, feeds it Win-Test summary datagrams over UDP, and reads the title,
 * message box and progress bar back through RunningForm. The tests check what a full summary
 * produces, the server XML traced in the debug log, which lines are ignored, and that reception
 * still works when the any-address choice changes.
 */
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

public class ListenTests
{
    // A free port for Win-Test's datagrams, and a score board address where nothing listens.
    private static string Ini(string winTestKeys)
    {
        // The winTestKeys text follows Port, so its keys fall in the [WinTest] section unless it
        // opens a section of its own, as the debug log test does.
        return "[OnlineScoreBoard]\nUrl=http://127.0.0.1:" + RunningForm.FreePort(SocketType.Stream) + "/\n"
            + "[WinTest]\nPort=" + RunningForm.FreePort(SocketType.Dgram) + "\n" + winTestKeys;
    }

    [Fact]
    public void SummaryShowsInTheMessagesAndTheScoreInTheTitle()
    {
        using (var running = new RunningForm(Ini("")))
        {
            running.Send(RunningForm.Summary);
            // The title gains " @ " only once a score has been taken in, so waiting for it proves
            // the SCORE line arrived.
            var title = running.WaitFor(f => f.Text, text => text.Contains(" @ "));
            Assert.Matches(@"^Win-Test Online Score - 2635 @ \d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", title);
            // The first six message lines must be the six summary lines in the order they were
            // sent; the split accepts either line ending.
            Assert.Equal(RunningForm.Summary, Regex.Split(running.Text("tbMessages"), "\r?\n").Take(6));
            Assert.Equal(100, running.Ui(f => RunningForm.Find<ProgressBar>(f, "listenerProgressBar").Value));
        }
    }

    [Fact]
    public void DebugLogTracesTheXmlOfTheSummaryAndTheSettings()
    {
        // The [Contest] and [Station] keys show up in the XML as ops, bands, club and the qth
        // fields.
        var ini = Ini("LogDebug=True\n[Contest]\nBandCategory=20M\nTransmitters=TWO\nOperators=F5AAA F5BBB\n"
            + "[Station]\nCountry=F\nZoneCQ=14\nZoneITU=27\nStateProvince=IDF\nSection=DX\nClub=Test Club\n");
        using (var running = new RunningForm(ini))
        {
            running.Send(RunningForm.Summary);
            var messages = running.WaitFor(RunningForm.Messages, text => text.Contains("... PrepareServerXml"));
            // Each ROW value lands under the HEADERS code in the same position. For ROW 1: "160"
            // fills code 1 and becomes the band, 10 under code 2 becomes qso PH, 20 under 3
            // becomes qso CW, 45 under 14 becomes a point, and 5 under 7 becomes a zone mult. The
            // TOTAL row becomes band 'total', and the grid is taken from the ID line.
            Assert.Matches(@"\d{8} \d{6}\.\d{3}  xml : <\?xml version=""1\.0"" encoding=""utf-8""\?>"
                + "<dynamicresults><soft>W</soft><version>4.43</version><contest>CQ-WW-CW</contest><call>F5XYZ</call>"
                + "<ops>F5AAA F5BBB</ops><class ops='MULTI-OP' bands='20M' assisted='ASSISTED' mode='CW' power='HIGH' "
                + "transmitter='ONE' overlay='NONE' /><club>Test Club</club><qth><dxcccountry>F</dxcccountry>"
                + "<cqzone>14</cqzone><iaruzone>27</iaruzone><arrlsection>DX</arrlsection><stprvoth>IDF</stprvoth>"
                + "<grid6>JN18DQ</grid6></qth><breakdown>"
                + "<qso band='160' mode='PH'>10</qso><qso band='160' mode='CW'>20</qso>"
                + "<point band='160' mode='CW'>45</point><mult band='160' mode='CW' type='zone'>5</mult>"
                + "<qso band='80' mode='PH'>30</qso><qso band='80' mode='CW'>40</qso>"
                + "<point band='80' mode='CW'>110</point><mult band='80' mode='CW' type='zone'>12</mult>"
                + "<qso band='total' mode='PH'>40</qso><qso band='total' mode='CW'>60</qso>"
                + "<point band='total' mode='CW'>155</point><mult band='total' mode='CW' type='zone'>17</mult>"
                + @"</breakdown><score>2635</score><timestamp>\d{4}-\d\d-\d\d \d\d:\d\d:\d\d</timestamp></dynamicresults>",
                messages);
        }
    }

    [Fact]
    public void RowsBeforeHeadersAndOtherMessagesChangeNothing()
    {
        using (var running = new RunningForm(Ini("LogDebug=True\n")))
        {
            var summary = RunningForm.Summary;
            // ROW 1 arrives before HEADERS, and the ROW 2 line is an RCVDPKT message rather than a
            // SUMMARY. Neither adds a breakdown entry, but the SCORE line still sets 2635.
            running.Send(summary[0], summary[2], summary[1], "RCVDPKT: \"STN1\" \"\" 1234 ROW 2 \"80\" 30 40 110 12", summary[5]);
            var messages = running.WaitFor(RunningForm.Messages, text => text.Contains("... PrepareServerXml"));
            Assert.Contains("<breakdown></breakdown><score>2635</score>", messages);
        }
    }

    [Fact]
    public void UseAnyAddressTickedAtStartOrWhileRunningStillReceives()
    {
        using (var running = new RunningForm(Ini("UseAnyAddress=True\n")))
        {
            // Each pass uses a new score, so a matching title can only come from a datagram
            // received after the checkbox changed.
            foreach (var (anyAddress, score) in new[] { (true, "2635"), (false, "2700"), (true, "2800") })
            {
                running.Ui(f => RunningForm.Find<CheckBox>(f, "cbUseAnyAddress").Checked = anyAddress);
                // "2635" appears only in the SCORE line, so the replacement changes nothing but
                // the score.
                running.Send(RunningForm.Summary.Select(line => line.Replace("2635", score)).ToArray());
                Assert.Contains(" - " + score + " @ ", running.WaitFor(f => f.Text, text => text.Contains(" - " + score + " @ ")));
            }
        }
    }
}
