/*
 * Receives UDP datagrams from a contest logging program and turns its SUMMARY messages into
 * station, category and per-band QSO, point and multiplier breakdowns. It sends these as an XML
 * score report over HTTP to one of two configured destinations. On load the form reads an INI
 * file, binds a UDP socket and starts a background listener thread. Each datagram is passed to the
 * UI thread, where parsing changes shared form fields. Messages must arrive in order: ID sets
 * category data and the column count, HEADERS maps columns to field codes, ROW messages fill the
 * per-band dictionaries, and SCORE builds and sends the report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;

/// <summary>
/// Main window that holds both the UI and all parsing state, so every field below is read and
/// written only on the UI thread, except the socket and endpoint, which the listener thread also
/// uses.
/// </summary>
public class ScoreForm : Form
{
    private const string appName = "Win-Test Online Score";
    private const string defaultIpAddress = "127.0.0.1";
    private const string defaultPort = "9871";

    /// <summary>
    /// Created in ReadSettings and reused by SaveSettings, so ReadSettings must run before any
    /// save.
    /// </summary>
    private IniFile ini;
    /// <summary>
    /// When true, Log writes trace lines, and ListenerTextBoxAppend timestamps and appends every
    /// line instead of replacing the box once per report.
    /// </summary>
    private bool EnableLog = false;

    /// <summary>
    /// Per-destination credentials: the login and password text boxes show only the active
    /// destination's pair, and these fields hold both pairs so switching destinations can swap them
    /// in and out.
    /// </summary>
    private string CabrilloOnlineScoreBoardLogin = string.Empty;
    private string CabrilloOnlineScoreBoardPassword = string.Empty;

    private string CabrilloScoreDistributorLogin = string.Empty;
    private string CabrilloScoreDistributorPassword = string.Empty;

    private const string serviceUrl = "https://contestonlinescore.com/post/";
    private const string distributorUrl = "http://www.scoredistributor.example/scoredistributor.php";
    /// <summary>
    /// Taken from the INI file, or the matching constant above when the INI value is empty.
    /// </summary>
    private string onlineScoreBoardUrl;
    private string scoreDistributorUrl;
    /// <summary>
    /// Bound address for the socket; ReceiveFrom overwrites it by reference with each sender's
    /// endpoint, which UpdateLocalAddress then reads.
    /// </summary>
    private EndPoint localEndPoint;
    private Socket localSocket;
    private Thread listenerThread;

    private string softwareVersion;
    private string contest;
    private string call;
    private string operatorCategory;
    private string assisted;
    private string mode;
    private string power;
    private string overlay;
    private string maidenhead;

    private string totalScore;

    /// <summary>
    /// Number of breakdown columns announced by the ID message; HEADERS reads exactly this many
    /// field codes.
    /// </summary>
    private int breakdownParts;
    /// <summary>
    /// Column index to field code, filled by HEADERS; ROW parsing is skipped while it is empty, so
    /// ROWs that arrive before any HEADERS are ignored.
    /// </summary>
    private readonly Dictionary<int, int> breakdownFields = new Dictionary<int, int>();
    /// <summary>
    /// Keyed by band token, or "TOTAL" for the summary row; the keys of bandTotalQso decide which
    /// bands PrepareServerXml writes.
    /// </summary>
    private readonly Dictionary<string, int> bandTotalQso = new Dictionary<string, int>();
    private readonly Dictionary<string, int> bandTotalPoints = new Dictionary<string, int>();
    private readonly Dictionary<string, int> bandTotalMults = new Dictionary<string, int>();
    private readonly Dictionary<string, List<QsoEntry>> bandQso = new Dictionary<string, List<QsoEntry>>();
    private readonly Dictionary<string, List<PointEntry>> bandPoints = new Dictionary<string, List<PointEntry>>();
    private readonly Dictionary<string, List<MultEntry>> bandMults = new Dictionary<string, List<MultEntry>>();
    /// <summary>
    /// True means the next non-debug message replaces the text box contents instead of being
    /// appended; it is set again after each upload finishes, so each report cycle starts with a
    /// fresh display.
    /// </summary>
    private bool resetListenerTextBox = true;

    private IContainer components;
    private Panel panelOnline;
    private TextBox tb_Login;
    private TextBox tb_Password;
    private Label labelPassword;
    private Label labelLogin;
    private Label labelOnlineSettings;
    private Panel panelWinTest;
    private TextBox tb_Port;
    private Label labelPort;
    private Label labelLocalAddress;
    private Label labelWinTestSettings;
    private TextBox tb_LocalAddress;
    private TextBox textBoxMessages;
    private ProgressBar progressBar;
    private TextBox tb_Operators;
    private TextBox tb_Club;
    private TextBox tb_CountryPrefix;
    private TextBox tb_ZoneCQ;
    private TextBox tb_ZoneITU;
    private TextBox tb_SectionARRL;
    private ComboBox cb_BandCategory;
    private TextBox tb_StateProvince;
    private Panel pnlContest;
    private Label labelBand;
    private Label labelContestSettings;
    private Label labelClub;
    private Label labelOperators;
    private Panel panelStation;
    private Label labelSection;
    private Label labelStateProvince;
    private Label labelZoneITU;
    private Label labelZoneCQ;
    private Label labelCountry;
    private Label labelStationSettings;
    private CheckBox cb_UseAnyAddress;
    private Button btnSaveSettings;
    private RadioButton radioButtonPostDistributor;
    private RadioButton radioButtonPostScoreBoard;
    private ComboBox cb_Transmitters;
    private Label labelTransmitters;

    public ScoreForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Order matters: settings must be loaded before the socket reads the address and port boxes,
    /// BindCombos must run after ReadSettings so it can fill in missing selections, and the
    /// listener needs the bound socket.
    /// </summary>
    private void ScoreForm_Load(object sender, EventArgs e)
    {
        var version = Assembly.GetExecutingAssembly().GetName().Version;
        this.Text = string.Format("{0} {1}", appName, version);
        ReadSettings();
        BindCombos();
        CreateSocket();
        RunListener();
    }

    /// <summary>
    /// Closing the socket first stops the listener thread before settings are written.
    /// </summary>
    private void ScoreForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        CloseSocket();
        SaveSettings();
    }

    /// <summary>
    /// Advances the bar and wraps back to 1 when the step would pass Maximum. With the default
    /// Maximum of 100, a value of 98 plus a step of 5 gives 103, so the bar resets to 1.
    /// </summary>
    private void StepProgress(int step)
    {
        if ((progressBar.Value + step) <= progressBar.Maximum)
        {
            progressBar.Value += step;
        }
        else
        {
            progressBar.Value = 1;
        }
    }

    /// <summary>
    /// Fills the bar to show that a SCORE message completed a cycle.
    /// </summary>
    private void Finish()
    {
        progressBar.Value = progressBar.Maximum;
    }

    /// <summary>
    /// Parses one datagram and updates the parse state. Only the SCORE fragment returns the posted
    /// XML; every other path returns an empty string.
    /// </summary>
    private string ProcessWinTestMessage(string data)
    {
        Log("ProcessWinTestMessage ...");

        StepProgress(1);

        // Strips "?" followed by a NUL character from the datagram text before it is split.
        data = data.Replace("?\0", "");

        if (EnableLog)
        {
            Log(data);
        }

        // An empty datagram gives the type "", so it returns early like any other message that is
        // not a summary.
        var type = data.Split(':')[0];
        if (type != "SUMMARY")
        {
            return "";
        }

        StepProgress(5);

        if (!EnableLog)
        {
            ListenerTextBoxAppend(data);
        }

        // After collapsing whitespace, every field position is a fixed index into split: split[4]
        // is the fragment name and split[5] onward are its values.
        data = Regex.Replace(data, @"\s+", " "); // replace all blank sequences by one blank
        var split = data.Split(' ');
        // Quotes are stripped from each token that is used as text, so a quoted token such as "ID"
        // matches the plain case label.
        var fragment = split[4].Replace("\"", "");
        switch (fragment)
        {
            case "ID":
                softwareVersion = split[5].Replace("\"", "");
                call = split[7].Replace("\"", "");
                maidenhead = split[8].Replace("\"", "");
                // These lookups use the raw token as a dictionary key, so an unknown code throws
                // KeyNotFoundException and stops processing of this message.
                contest = ContestLookup.ContestNames[split[10]];
                mode = ContestLookup.ModeNames[split[11]];
                // A contest name ending in "-" gets the mode added: the name X- with mode M
                // becomes X-M.
                if (contest.EndsWith("-"))
                {
                    contest += mode;
                }
                operatorCategory = ContestLookup.OperatorClassNames[split[12]];
                // Assisted categories are folded into SINGLE-OP or MULTI-OP with assisted set to
                // ASSISTED, and the multi categories also select the matching transmitter count.
                // Categories not listed here keep the assisted value from an earlier ID message.
                switch (operatorCategory)
                {
                    case "SINGLE-OP":
                        assisted = "NON-ASSISTED";
                        break;
                    case "SINGLE-OP-ASSISTED":
                        operatorCategory = "SINGLE-OP";
                        assisted = "ASSISTED";
                        break;
                    case "MULTI-ONE":
                        operatorCategory = "MULTI-OP";
                        assisted = "ASSISTED";
                        cb_Transmitters.SelectedIndex = cb_Transmitters.FindStringExact("ONE");
                        break;
                    case "MULTI-TWO":
                        operatorCategory = "MULTI-OP";
                        assisted = "ASSISTED";
                        cb_Transmitters.SelectedIndex = cb_Transmitters.FindStringExact("TWO");
                        break;
                    case "MULTI-MULTI":
                        operatorCategory = "MULTI-OP";
                        assisted = "ASSISTED";
                        cb_Transmitters.SelectedIndex = cb_Transmitters.FindStringExact("UNLIMITED");
                        break;
                    case "ROVER-STATION":
                        assisted = "NON-ASSISTED";
                        break;
                    case "MARITIME-MOBILE":
                        assisted = "NON-ASSISTED";
                        break;
                    case "MOBILE-STATION":
                        assisted = "NON-ASSISTED";
                        break;
                    case "SCHOOL-CLUB":
                        assisted = "NON-ASSISTED";
                        break;
                }
                overlay = ContestLookup.StationClassNames[split[13]];
                power = ContestLookup.PowerLevelNames[split[14]];
                // Sets how many HEADERS tokens are read; a non-numeric token throws
                // FormatException.
                breakdownParts = int.Parse(split[15]);
                break;
            case "HEADERS":
                // With breakdownParts = 3, the codes come from split[5], split[6] and split[7] and
                // are stored under column indexes 0, 1 and 2.
                for (var index = 0; index < breakdownParts; ++index)
                {
                    breakdownFields[index] = int.Parse(split[5 + index]);
                }
                break;
            case "ROW":
                if (breakdownFields.Count > 0)
                {
                    // Band token is split[6], and a "0" in split[5] marks the summary row, which
                    // is stored under "TOTAL".
                    var band = split[6].Replace("\"", "");
                    if (split[5].Replace("\"", "") == "0")
                    {
                        band = "TOTAL";
                    }
                    // Each ROW replaces the band's lists, so a repeated ROW for the same band
                    // overwrites its earlier entries instead of adding to them.
                    bandQso[band] = new List<QsoEntry>();
                    bandPoints[band] = new List<PointEntry>();
                    bandMults[band] = new List<MultEntry>();
                    var qsosPerBand = 0;
                    var pointsPerBand = 0;
                    var multsPerBand = 0;
                    // Each column's value is read from split[columnIndex + 6] and sorted into QSO,
                    // point or multiplier totals by its field code. A code that matches none of
                    // the three is skipped.
                    foreach (KeyValuePair<int, int> pair in breakdownFields)
                    {
                        var field = pair.Value;
                        var fieldMode = ContestLookup.ToModeCode(field, mode);
                        var multType = ContestLookup.GetMultType(field);
                        if (ContestLookup.IsQsoField(field))
                        {
                            var qsos = int.Parse(split[pair.Key + 6]);
                            qsosPerBand += qsos;
                            PushQso(band, new QsoEntry { Mode = fieldMode, Quantity = qsos });
                        }
                        else if (ContestLookup.IsPointsField(field))
                        {
                            var points = int.Parse(split[pair.Key + 6]);
                            pointsPerBand += points;
                            PushPoint(band, new PointEntry { Mode = fieldMode, Quantity = points });
                        }
                        else if (ContestLookup.IsMultField(field))
                        {
                            var mults = int.Parse(split[pair.Key + 6]);
                            multsPerBand += mults;
                            PushMult(band, new MultEntry { Mode = fieldMode, MultType = multType, Quantity = mults });
                        }
                    }
                    // Per-band sums are kept apart from the entry lists; their keys drive which
                    // bands the XML reports.
                    bandTotalQso[band] = qsosPerBand;
                    bandTotalPoints[band] = pointsPerBand;
                    bandTotalMults[band] = multsPerBand;
                }
                break;
            case "SCORE":
                // Takes split[7] with any "?" removed as the total score text, then builds and
                // sends the report in this order so the progress bar fills before the upload
                // starts.
                totalScore = split[7].Replace("?", "");
                Finish();
                var outputXml = PrepareServerXml();
                PostToServer(outputXml);
                return outputXml;
            default:
                break;
        }
        Log("... ProcessWinTestMessage");
        return "";
    }

    /// <summary>
    /// Appends to the band's list, or creates it if the band is new. ROW creates the lists first,
    /// so there the Add branch runs.
    /// </summary>
    private void PushQso(string band, QsoEntry qso)
    {
        if (bandQso.ContainsKey(band))
        {
            bandQso[band].Add(qso);
        }
        else
        {
            bandQso[band] = new List<QsoEntry> { qso };
        }
    }

    private void PushPoint(string band, PointEntry point)
    {
        if (bandPoints.ContainsKey(band))
        {
            bandPoints[band].Add(point);
        }
        else
        {
            bandPoints[band] = new List<PointEntry> { point };
        }
    }

    private void PushMult(string band, MultEntry mult)
    {
        if (bandMults.ContainsKey(band))
        {
            bandMults[band].Add(mult);
        }
        else
        {
            bandMults[band] = new List<MultEntry> { mult };
        }
    }

    /// <summary>
    /// Writes the report as one unindented XML string built from parsed fields and the current form
    /// inputs. Values are inserted as they are, without XML escaping.
    /// </summary>
    private string PrepareServerXml()
    {
        Log("PrepareServerXml ...");

        var xml = new StringBuilder();
        xml.Append(@"<?xml version=""1.0"" encoding=""utf-8""?>");
        xml.Append(@"<dynamicresults>");
        xml.AppendFormat(@"<{0}>{1}</{0}>", "soft", "W");
        xml.AppendFormat(@"<{0}>{1}</{0}>", "version", softwareVersion);
        xml.AppendFormat(@"<{0}>{1}</{0}>", "contest", contest);
        xml.AppendFormat(@"<{0}>{1}</{0}>", "call", call);
        xml.AppendFormat(@"<{0}>{1}</{0}>", "ops", tb_Operators.Text);
        // Band category and transmitters come from the combo boxes, which BindCombos ensures have
        // a selection.
        xml.AppendFormat(@"<class ops='{0}' bands='{1}' assisted='{2}' mode='{3}' power='{4}' transmitter='{5}' overlay='{6}' />", operatorCategory, cb_BandCategory.SelectedItem, assisted, mode, power, cb_Transmitters.SelectedItem, overlay);
        xml.AppendFormat(@"<{0}>{1}</{0}>", "club", tb_Club.Text);
        xml.Append(@"<qth>");
        xml.AppendFormat(@"<{0}>{1}</{0}>", "dxcccountry", tb_CountryPrefix.Text);
        xml.AppendFormat(@"<{0}>{1}</{0}>", "cqzone", tb_ZoneCQ.Text);
        xml.AppendFormat(@"<{0}>{1}</{0}>", "iaruzone", tb_ZoneITU.Text);
        xml.AppendFormat(@"<{0}>{1}</{0}>", "arrlsection", tb_SectionARRL.Text);
        xml.AppendFormat(@"<{0}>{1}</{0}>", "stprvoth", tb_StateProvince.Text);
        xml.AppendFormat(@"<{0}>{1}</{0}>", "grid6", maidenhead);
        xml.Append(@"</qth>");
        xml.Append(@"<breakdown>");
        // Iterates bands by bandTotalQso; bandQso, bandPoints and bandMults always hold the same
        // band keys because ROW sets all of them together.
        foreach (var item in bandTotalQso)
        {
            foreach (var qso in bandQso[item.Key].Where(qso => qso != null))
            {
                // Band names are lowercased here, so "TOTAL" is written as band='total'.
                xml.AppendFormat(@"<qso band='{0}' mode='{1}'>{2}</qso>", item.Key.ToLower(), qso.Mode, qso.Quantity);
            }
            foreach (var point in bandPoints[item.Key].Where(point => point != null))
            {
                xml.AppendFormat(@"<point band='{0}' mode='{1}'>{2}</point>", item.Key.ToLower(), point.Mode, point.Quantity);
            }
            foreach (var mult in bandMults[item.Key].Where(mult => mult != null))
            {
                xml.AppendFormat(@"<mult band='{0}' mode='{1}' type='{2}'>{3}</mult>", item.Key.ToLower(), mult.Mode, mult.MultType, mult.Quantity);
            }
            // Lists are emptied after output, but the total dictionaries keep their keys. A later
            // SCORE with no new ROWs therefore writes the same bands with no entries.
            bandQso[item.Key] = new List<QsoEntry>();
            bandPoints[item.Key] = new List<PointEntry>();
            bandMults[item.Key] = new List<MultEntry>();
        }
        xml.Append(@"</breakdown>");
        xml.AppendFormat(@"<{0}>{1}</{0}>", "score", totalScore);
        // UTC time in "yyyy-MM-dd HH:mm:ss" form, also shown in the title bar next to the score.
        var timestamp = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
        xml.AppendFormat(@"<{0}>{1}</{0}>", "timestamp", timestamp);
        xml.Append(@"</dynamicresults>");

        this.Text = appName + " - " + totalScore + " @ " + timestamp;

        var outputXml = xml.ToString();
        Log("xml : " + outputXml);

        Log("... PrepareServerXml");

        return outputXml;
    }

    /// <summary>
    /// Starts an asynchronous upload and returns at once; the result is reported later by
    /// UploadCompleteHandler.
    /// </summary>
    private void PostToServer(string data)
    {
        Log("PostToServer ...");

        if (string.IsNullOrEmpty(data))
        {
            return;
        }

        try
        {
            //Authentication
            var reportingBytes = Encoding.Default.GetBytes(tb_Login.Text + ":" + tb_Password.Text);
            var webClient = new WebClient();
            webClient.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(reportingBytes));
            webClient.UploadStringCompleted += UploadCompleteHandler;
            // ServicePointManager holds this callback for the whole process, so it affects every
            // HTTPS request the program makes, not only this one.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
            // The checked radio button picks the destination URL.
            var destination = (radioButtonPostScoreBoard.Checked) ? onlineScoreBoardUrl : scoreDistributorUrl;
            Log("Destination : " + destination);
            var uriBuilder = new UriBuilder(destination);
            // The whole XML is URL-encoded and sent as the request body, with no form field name.
            var postData = HttpUtility.UrlEncode(data);
            if (string.IsNullOrEmpty(postData))
            {
                return;
            }
            Log("PostToServer.UploadStringAsync ...");
            webClient.UploadStringAsync(uriBuilder.Uri, postData);
            Log("... PostToServer.UploadStringAsync");
        }
        catch (Exception e)
        {
            // Errors raised while setting up the request are shown in the message box; errors
            // during the transfer arrive in UploadCompleteHandler instead.
            ListenerTextBoxAppend("!!! - " + e.Message);
        }

        Log("... PostToServer");
    }

    /// <summary>
    /// Accepts a server certificate only when the SSL policy check found no errors.
    /// </summary>
    private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == SslPolicyErrors.None;
    }

    /// <summary>
    /// Chooses a status line based on whether the upload failed, was cancelled or succeeded. It
    /// then sets resetListenerTextBox so the next cycle's first message clears the display.
    /// </summary>
    private void UploadCompleteHandler(object sender, UploadStringCompletedEventArgs e)
    {
        Log("UploadCompletedHandler ...");

        string messageText;
        if (e.Error != null)
        {
            messageText = "... Score Reporting Failed, Result = " + e.Error.Message;
        }
        else if (e.Cancelled)
        {
            messageText = "... Score Reporting Failed, Result = " + (e.Result ?? "Cancelled");
        }
        else
        {
            messageText = "... Score Reported Sent Successfully, Result = " + e.Result;
        }
        ListenerTextBoxAppend(messageText);

        resetListenerTextBox = true;
    }

    private void Log(string data)
    {
        if (EnableLog)
        {
            ListenerTextBoxAppend(data);
        }
    }

    /// <summary>
    /// Debug mode appends lines with a UTC timestamp such as "20240101 120000.000". Otherwise the
    /// first line after a reset replaces the box, and later lines are appended.
    /// </summary>
    private void ListenerTextBoxAppend(string data)
    {
        if (EnableLog)
        {
            textBoxMessages.AppendText(
                string.Format("\r\n{0:yyyyMMdd HHmmss.fff}  {1}", DateTime.UtcNow, data));
        }
        else if (resetListenerTextBox)
        {
            textBoxMessages.Text = data ?? "";
            resetListenerTextBox = false;
        }
        else
        {
            textBoxMessages.AppendText("\r\n" + data);
        }
    }

    private void ReadSettings()
    {
        // INI path is the current working directory plus the assembly name with ".ini", so it
        // depends on where the program is started from.
        var path = Directory.GetCurrentDirectory() + "\\" + Assembly.GetExecutingAssembly().GetName().Name + ".ini";
        ini = new IniFile(path);

        // A missing or invalid value makes TryParse yield false, which turns logging off.
        bool.TryParse(ini.ReadValue("WinTest", "LogDebug"), out EnableLog);

        var destination = ini.ReadValue("SendScoresTo", "Destination");

        // Setting these radio buttons fires their CheckedChanged handlers, which swap credential
        // fields before the saved credentials are loaded below.
        switch (destination)
        {
            case "OnlineScoreBoard":
                radioButtonPostScoreBoard.Checked = true;
                radioButtonPostDistributor.Checked = false;
                break;
            case "ScoreDistributor":
                radioButtonPostScoreBoard.Checked = false;
                radioButtonPostDistributor.Checked = true;
                break;
            default:
                radioButtonPostScoreBoard.Checked = true;
                radioButtonPostDistributor.Checked = false;
                break;
        }

        // Credentials are read for both destinations, but only the active destination's pair is
        // shown in the text boxes.
        CabrilloOnlineScoreBoardLogin = ini.ReadValue("OnlineScoreBoard", "Login");
        CabrilloOnlineScoreBoardPassword = ini.ReadValue("OnlineScoreBoard", "Password");
        onlineScoreBoardUrl = ini.ReadValue("OnlineScoreBoard", "Url");
        if (onlineScoreBoardUrl == "")
        {
            onlineScoreBoardUrl = serviceUrl;
        }

        CabrilloScoreDistributorLogin = ini.ReadValue("ScoreDistributor", "Login");
        CabrilloScoreDistributorPassword = ini.ReadValue("ScoreDistributor", "Password");
        scoreDistributorUrl = ini.ReadValue("ScoreDistributor", "Url");
        if (scoreDistributorUrl == "")
        {
            scoreDistributorUrl = distributorUrl;
        }
        if (radioButtonPostScoreBoard.Checked)
        {
            tb_Login.Text = CabrilloOnlineScoreBoardLogin;
            tb_Password.Text = CabrilloOnlineScoreBoardPassword;
        }
        else
        {
            tb_Login.Text = CabrilloScoreDistributorLogin;
            tb_Password.Text = CabrilloScoreDistributorPassword;
        }

        // win-test
        tb_LocalAddress.Text = ini.ReadValue("WinTest", "LocalAddress");
        if (tb_LocalAddress.Text == "")
        {
            tb_LocalAddress.Text = defaultIpAddress;
        }
        var useAnyAddress = false;
        bool.TryParse(ini.ReadValue("WinTest", "UseAnyAddress"), out useAnyAddress);
        // Setting Checked fires cb_UseAnyAddress_CheckedChanged, which rebuilds the socket, when
        // the value changes.
        cb_UseAnyAddress.Checked = useAnyAddress;
        tb_Port.Text = ini.ReadValue("WinTest", "Port");
        if (tb_Port.Text == "")
        {
            tb_Port.Text = defaultPort;
        }

        // contest
        cb_BandCategory.SelectedIndex = cb_BandCategory.FindStringExact(ini.ReadValue("Contest", "BandCategory"));
        cb_Transmitters.SelectedIndex = cb_Transmitters.FindStringExact(ini.ReadValue("Contest", "Transmitters"));
        tb_Operators.Text = ini.ReadValue("Contest", "Operators");

        // place
        tb_CountryPrefix.Text = ini.ReadValue("Station", "Country");
        tb_ZoneCQ.Text = ini.ReadValue("Station", "ZoneCQ");
        tb_ZoneITU.Text = ini.ReadValue("Station", "ZoneITU");
        tb_StateProvince.Text = ini.ReadValue("Station", "StateProvince");
        tb_SectionARRL.Text = ini.ReadValue("Station", "Section");
        tb_Club.Text = ini.ReadValue("Station", "Club");
    }

    /// <summary>
    /// Stores the visible credentials under the active destination first, so both pairs are written
    /// with current values.
    /// </summary>
    private void SaveSettings()
    {
        if (radioButtonPostScoreBoard.Checked)
        {
            CabrilloOnlineScoreBoardLogin = tb_Login.Text;
            CabrilloOnlineScoreBoardPassword = tb_Password.Text;
        }
        else
        {
            CabrilloScoreDistributorLogin = tb_Login.Text;
            CabrilloScoreDistributorPassword = tb_Password.Text;
        }
        ini.WriteValue("SendScoresTo", "Destination", (radioButtonPostScoreBoard.Checked) ? "OnlineScoreBoard" : "ScoreDistributor");
        ini.WriteValue("OnlineScoreBoard", "Login", CabrilloOnlineScoreBoardLogin);
        ini.WriteValue("OnlineScoreBoard", "Password", CabrilloOnlineScoreBoardPassword);
        ini.WriteValue("ScoreDistributor", "Login", CabrilloScoreDistributorLogin);
        ini.WriteValue("ScoreDistributor", "Password", CabrilloScoreDistributorPassword);

        // win-test
        ini.WriteValue("WinTest", "LocalAddress", tb_LocalAddress.Text);
        ini.WriteValue("WinTest", "UseAnyAddress", cb_UseAnyAddress.Checked.ToString());
        ini.WriteValue("WinTest", "Port", tb_Port.Text);

        // contest
        ini.WriteValue("Contest", "BandCategory", cb_BandCategory.SelectedItem.ToString());
        ini.WriteValue("Contest", "Transmitters", cb_Transmitters.SelectedItem.ToString());
        ini.WriteValue("Contest", "Operators", tb_Operators.Text);

        // place
        ini.WriteValue("Station", "Country", tb_CountryPrefix.Text);
        ini.WriteValue("Station", "ZoneCQ", tb_ZoneCQ.Text);
        ini.WriteValue("Station", "ZoneITU", tb_ZoneITU.Text);
        ini.WriteValue("Station", "StateProvince", tb_StateProvince.Text);
        ini.WriteValue("Station", "Section", tb_SectionARRL.Text);
        ini.WriteValue("Station", "Club", tb_Club.Text);
    }

    /// <summary>
    /// Fills in defaults, "ALL" for band and "ONE" for transmitters, only when ReadSettings found
    /// no stored selection.
    /// </summary>
    private void BindCombos()
    {
        if (cb_BandCategory.SelectedIndex == -1)
        {
            cb_BandCategory.SelectedIndex = cb_BandCategory.FindStringExact("ALL");
        }
        if (cb_Transmitters.SelectedIndex == -1)
        {
            cb_Transmitters.SelectedIndex = cb_Transmitters.FindStringExact("ONE");
        }
    }

    /// <summary>
    /// Closes any previous socket and binds a new IPv4 UDP socket to the configured port, on all
    /// interfaces or on the typed address. A bad address or port text throws FormatException.
    /// </summary>
    private void CreateSocket()
    {
        localSocket?.Close();
        localEndPoint = (cb_UseAnyAddress.Checked) ? new IPEndPoint(IPAddress.Any, int.Parse(tb_Port.Text))
            : new IPEndPoint(IPAddress.Parse(tb_LocalAddress.Text), int.Parse(tb_Port.Text));
        localSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        // ReuseAddress lets the port be bound while another socket also uses it.
        localSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        localSocket.Bind(localEndPoint);
    }

    /// <summary>
    /// A background thread does not keep the process alive after the form closes.
    /// </summary>
    private void RunListener()
    {
        listenerThread = new Thread(ListenForMessages);

        listenerThread.IsBackground = true;
        listenerThread.Start();
    }

    /// <summary>
    /// Clearing listenerThread before closing the socket matters: the blocked ReceiveFrom fails,
    /// and the loop then sees null and exits instead of reporting the error.
    /// </summary>
    private void CloseSocket()
    {
        listenerThread = null;
        localSocket?.Close();
    }

    /// <summary>
    /// Receive loop on the listener thread: each pass waits for one datagram of up to 1000 bytes,
    /// decodes it as ASCII and hands it to the UI thread. A receive error is passed on as text
    /// instead.
    /// </summary>
    private void ListenForMessages()
    {
        for (; ; )
        {
            var buffer = new byte[1000];
            var length = 0;
            var message = string.Empty;
            try
            {
                // ReceiveFrom replaces localEndPoint with the sender's endpoint by reference.
                length = localSocket.ReceiveFrom(buffer, ref localEndPoint);
            }
            catch (SocketException e)
            {
                // An Interrupted error leaves message empty, so the zero-length buffer decodes to
                // "" and ProcessWinTestMessage ignores it.
                if (e.SocketErrorCode != SocketError.Interrupted)
                {
                    message = e.Message;
                }
            }
            catch (Exception e)
            {
                message = e.Message;
            }
            // Checked after every receive, successful or not, so a closed socket ends the loop
            // only when CloseSocket cleared the thread field. Closing from CreateSocket instead
            // shows the error, and the next pass reads the new socket.
            if (listenerThread == null)
            {
                return;
            }
            if (message.Length > 0)
            {
                InvokeUiDelegate(message);
            }
            else
            {
                var data = Encoding.ASCII.GetString(buffer, 0, length);
                InvokeUiDelegate(data);
            }
        }
    }

    private delegate void MessageHandler(string data);

    /// <summary>
    /// Invoke is synchronous, so the listener thread waits until the UI thread has processed the
    /// message before receiving the next one.
    /// </summary>
    private void InvokeUiDelegate(string data)
    {
        if (textBoxMessages.InvokeRequired)
        {
            textBoxMessages.Invoke(new MessageHandler(UiDelegate), new object[] { data });
        }
        else
        {
            UiDelegate(data);
        }
    }

    private void UiDelegate(string data)
    {
        UpdateLocalAddress();
        ProcessWinTestMessage(data);
    }

    /// <summary>
    /// Copies the address of the last datagram's sender into the local address box, unless the
    /// socket is bound to any address or the box already holds that address.
    /// </summary>
    private void UpdateLocalAddress()
    {
        var localAddress = ((IPEndPoint)localEndPoint).Address;
        if (localAddress.Equals(IPAddress.Any))
        {
            return;
        }
        // IPAddress.Parse throws if the box holds text that is not a valid address.
        if (localAddress.Equals(IPAddress.Parse(tb_LocalAddress.Text)))
        {
            return;
        }
        // update ip address with ip address received
        tb_LocalAddress.Text = localAddress.ToString();
    }

    /// <summary>
    /// Disables the address box while all interfaces are used, and rebinds the socket at once.
    /// </summary>
    private void cb_UseAnyAddress_CheckedChanged(object sender, EventArgs e)
    {
        tb_LocalAddress.Enabled = !cb_UseAnyAddress.Checked;
        CreateSocket();
    }

    private void btnSaveSettings_Click(object sender, EventArgs e)
    {
        SaveSettings();
    }

    /// <summary>
    /// When this button becomes checked, the boxes are saved as the distributor's credentials; when
    /// it is unchecked, they are saved as the score board's. In both cases the boxes are then
    /// filled with the score board's pair.
    /// </summary>
    private void radioButtonPostScoreBoard_CheckedChanged(object sender, EventArgs e)
    {
        if (radioButtonPostScoreBoard.Checked)
        {
            CabrilloScoreDistributorLogin = tb_Login.Text;
            CabrilloScoreDistributorPassword = tb_Password.Text;
        }
        else
        {
            CabrilloOnlineScoreBoardLogin = tb_Login.Text;
            CabrilloOnlineScoreBoardPassword = tb_Password.Text;
        }

        tb_Login.Text = CabrilloOnlineScoreBoardLogin;
        tb_Password.Text = CabrilloOnlineScoreBoardPassword;
    }

    /// <summary>
    /// Mirror of the score board handler: it saves the boxes to the credentials of the destination
    /// being left, then loads the distributor's pair.
    /// </summary>
    private void radioButtonPostDistributor_CheckedChanged(object sender, EventArgs e)
    {
        if (radioButtonPostDistributor.Checked)
        {
            CabrilloOnlineScoreBoardLogin = tb_Login.Text;
            CabrilloOnlineScoreBoardPassword = tb_Password.Text;
        }
        else
        {
            CabrilloScoreDistributorLogin = tb_Login.Text;
            CabrilloScoreDistributorPassword = tb_Password.Text;
        }

        tb_Login.Text = CabrilloScoreDistributorLogin;
        tb_Password.Text = CabrilloScoreDistributorPassword;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the four settings panels, the message box, progress bar and save button, and wires
    /// the Load, FormClosing, radio button, checkbox and button handlers. The address and port
    /// boxes start with the same defaults as the constants above.
    /// </summary>
    private void InitializeComponent()
    {
        this.panelOnline = new Panel();
        this.radioButtonPostDistributor = new RadioButton();
        this.radioButtonPostScoreBoard = new RadioButton();
        this.tb_Password = new TextBox();
        this.labelPassword = new Label();
        this.labelLogin = new Label();
        this.labelOnlineSettings = new Label();
        this.tb_Login = new TextBox();
        this.panelWinTest = new Panel();
        this.cb_UseAnyAddress = new CheckBox();
        this.tb_Port = new TextBox();
        this.labelPort = new Label();
        this.labelLocalAddress = new Label();
        this.labelWinTestSettings = new Label();
        this.tb_LocalAddress = new TextBox();
        this.textBoxMessages = new TextBox();
        this.progressBar = new ProgressBar();
        this.tb_Operators = new TextBox();
        this.tb_Club = new TextBox();
        this.tb_CountryPrefix = new TextBox();
        this.tb_ZoneCQ = new TextBox();
        this.tb_ZoneITU = new TextBox();
        this.tb_SectionARRL = new TextBox();
        this.cb_BandCategory = new ComboBox();
        this.tb_StateProvince = new TextBox();
        this.pnlContest = new Panel();
        this.labelOperators = new Label();
        this.labelBand = new Label();
        this.labelContestSettings = new Label();
        this.labelClub = new Label();
        this.panelStation = new Panel();
        this.labelSection = new Label();
        this.labelStateProvince = new Label();
        this.labelZoneITU = new Label();
        this.labelZoneCQ = new Label();
        this.labelCountry = new Label();
        this.labelStationSettings = new Label();
        this.btnSaveSettings = new Button();
        this.labelTransmitters = new Label();
        this.cb_Transmitters = new ComboBox();
        this.panelOnline.SuspendLayout();
        this.panelWinTest.SuspendLayout();
        this.pnlContest.SuspendLayout();
        this.panelStation.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelOnline
        // 
        this.panelOnline.BorderStyle = BorderStyle.FixedSingle;
        this.panelOnline.Controls.Add(this.radioButtonPostDistributor);
        this.panelOnline.Controls.Add(this.radioButtonPostScoreBoard);
        this.panelOnline.Controls.Add(this.tb_Password);
        this.panelOnline.Controls.Add(this.labelPassword);
        this.panelOnline.Controls.Add(this.labelLogin);
        this.panelOnline.Controls.Add(this.labelOnlineSettings);
        this.panelOnline.Controls.Add(this.tb_Login);
        this.panelOnline.Location = new Point(12, 12);
        this.panelOnline.Name = "panelOnline";
        this.panelOnline.Size = new Size(172, 109);
        this.panelOnline.TabIndex = 0;
        // 
        // radioButtonPostDistributor
        // 
        this.radioButtonPostDistributor.AutoSize = true;
        this.radioButtonPostDistributor.Location = new Point(43, 83);
        this.radioButtonPostDistributor.Name = "rbPostDistributor";
        this.radioButtonPostDistributor.Size = new Size(103, 17);
        this.radioButtonPostDistributor.TabIndex = 8;
        this.radioButtonPostDistributor.TabStop = true;
        this.radioButtonPostDistributor.Text = "Score Distributor";
        this.radioButtonPostDistributor.UseVisualStyleBackColor = true;
        this.radioButtonPostDistributor.CheckedChanged += new EventHandler(this.radioButtonPostDistributor_CheckedChanged);
        // 
        // radioButtonPostScoreBoard
        // 
        this.radioButtonPostScoreBoard.AutoSize = true;
        this.radioButtonPostScoreBoard.Location = new Point(43, 66);
        this.radioButtonPostScoreBoard.Name = "rbPostScoreBoard";
        this.radioButtonPostScoreBoard.Size = new Size(117, 17);
        this.radioButtonPostScoreBoard.TabIndex = 7;
        this.radioButtonPostScoreBoard.TabStop = true;
        this.radioButtonPostScoreBoard.Text = "Online Score Board";
        this.radioButtonPostScoreBoard.UseVisualStyleBackColor = true;
        this.radioButtonPostScoreBoard.CheckedChanged += new EventHandler(this.radioButtonPostScoreBoard_CheckedChanged);
        // 
        // tb_Password
        // 
        this.tb_Password.Location = new Point(62, 43);
        this.tb_Password.Name = "tbPassword";
        this.tb_Password.PasswordChar = '*';
        this.tb_Password.Size = new Size(100, 20);
        this.tb_Password.TabIndex = 5;
        // 
        // labelPassword
        // 
        this.labelPassword.AutoSize = true;
        this.labelPassword.Location = new Point(4, 46);
        this.labelPassword.Name = "label3";
        this.labelPassword.Size = new Size(53, 13);
        this.labelPassword.TabIndex = 4;
        this.labelPassword.Text = "Password";
        // 
        // labelLogin
        // 
        this.labelLogin.AutoSize = true;
        this.labelLogin.Location = new Point(4, 23);
        this.labelLogin.Name = "label2";
        this.labelLogin.Size = new Size(33, 13);
        this.labelLogin.TabIndex = 3;
        this.labelLogin.Text = "Login";
        // 
        // labelOnlineSettings
        // 
        this.labelOnlineSettings.AutoSize = true;
        this.labelOnlineSettings.Location = new Point(4, 4);
        this.labelOnlineSettings.Name = "label1";
        this.labelOnlineSettings.Size = new Size(103, 13);
        this.labelOnlineSettings.TabIndex = 2;
        this.labelOnlineSettings.Text = "online score settings";
        // 
        // tb_Login
        // 
        this.tb_Login.Location = new Point(62, 20);
        this.tb_Login.Name = "tbLogin";
        this.tb_Login.Size = new Size(100, 20);
        this.tb_Login.TabIndex = 0;
        // 
        // panelWinTest
        // 
        this.panelWinTest.BorderStyle = BorderStyle.FixedSingle;
        this.panelWinTest.Controls.Add(this.cb_UseAnyAddress);
        this.panelWinTest.Controls.Add(this.tb_Port);
        this.panelWinTest.Controls.Add(this.labelPort);
        this.panelWinTest.Controls.Add(this.labelLocalAddress);
        this.panelWinTest.Controls.Add(this.labelWinTestSettings);
        this.panelWinTest.Controls.Add(this.tb_LocalAddress);
        this.panelWinTest.Location = new Point(12, 127);
        this.panelWinTest.Name = "panelWinTest";
        this.panelWinTest.Size = new Size(172, 100);
        this.panelWinTest.TabIndex = 7;
        // 
        // cb_UseAnyAddress
        // 
        this.cb_UseAnyAddress.AutoSize = true;
        this.cb_UseAnyAddress.CheckAlign = ContentAlignment.MiddleRight;
        this.cb_UseAnyAddress.Location = new Point(3, 46);
        this.cb_UseAnyAddress.Name = "cbUseAnyAddress";
        this.cb_UseAnyAddress.Size = new Size(149, 17);
        this.cb_UseAnyAddress.TabIndex = 26;
        this.cb_UseAnyAddress.Text = "Use Any Local IP Address";
        this.cb_UseAnyAddress.UseVisualStyleBackColor = true;
        this.cb_UseAnyAddress.CheckedChanged += new EventHandler(this.cb_UseAnyAddress_CheckedChanged);
        // 
        // tb_Port
        // 
        this.tb_Port.Location = new Point(63, 69);
        this.tb_Port.Name = "tbPort";
        this.tb_Port.Size = new Size(100, 20);
        this.tb_Port.TabIndex = 5;
        this.tb_Port.Text = "9871";
        // 
        // labelPort
        // 
        this.labelPort.AutoSize = true;
        this.labelPort.Location = new Point(3, 72);
        this.labelPort.Name = "label4";
        this.labelPort.Size = new Size(26, 13);
        this.labelPort.TabIndex = 4;
        this.labelPort.Text = "Port";
        // 
        // labelLocalAddress
        // 
        this.labelLocalAddress.AutoSize = true;
        this.labelLocalAddress.Location = new Point(4, 23);
        this.labelLocalAddress.Name = "label5";
        this.labelLocalAddress.Size = new Size(46, 13);
        this.labelLocalAddress.TabIndex = 3;
        this.labelLocalAddress.Text = "Local IP";
        // 
        // labelWinTestSettings
        // 
        this.labelWinTestSettings.AutoSize = true;
        this.labelWinTestSettings.Location = new Point(4, 4);
        this.labelWinTestSettings.Name = "label6";
        this.labelWinTestSettings.Size = new Size(160, 13);
        this.labelWinTestSettings.TabIndex = 2;
        this.labelWinTestSettings.Text = "connection settings for Win-Test";
        // 
        // tb_LocalAddress
        // 
        this.tb_LocalAddress.Location = new Point(62, 20);
        this.tb_LocalAddress.Name = "tbLocalAddress";
        this.tb_LocalAddress.Size = new Size(100, 20);
        this.tb_LocalAddress.TabIndex = 0;
        this.tb_LocalAddress.Text = "127.0.0.1";
        // 
        // textBoxMessages
        // 
        this.textBoxMessages.Location = new Point(190, 12);
        this.textBoxMessages.Multiline = true;
        this.textBoxMessages.Name = "tbMessages";
        this.textBoxMessages.ScrollBars = ScrollBars.Vertical;
        this.textBoxMessages.Size = new Size(513, 189);
        this.textBoxMessages.TabIndex = 8;
        this.textBoxMessages.TabStop = false;
        // 
        // progressBar
        // 
        this.progressBar.Location = new Point(190, 207);
        this.progressBar.Name = "listenerProgressBar";
        this.progressBar.Size = new Size(513, 20);
        this.progressBar.TabIndex = 10;
        // 
        // tb_Operators
        // 
        this.tb_Operators.Location = new Point(250, 21);
        this.tb_Operators.Name = "tbOperators";
        this.tb_Operators.Size = new Size(246, 20);
        this.tb_Operators.TabIndex = 17;
        // 
        // tb_Club
        // 
        this.tb_Club.Location = new Point(250, 48);
        this.tb_Club.Name = "tbClub";
        this.tb_Club.Size = new Size(246, 20);
        this.tb_Club.TabIndex = 18;
        // 
        // tb_CountryPrefix
        // 
        this.tb_CountryPrefix.Location = new Point(112, 21);
        this.tb_CountryPrefix.Name = "tbCountryPrefix";
        this.tb_CountryPrefix.Size = new Size(50, 20);
        this.tb_CountryPrefix.TabIndex = 13;
        // 
        // tb_ZoneCQ
        // 
        this.tb_ZoneCQ.Location = new Point(112, 48);
        this.tb_ZoneCQ.Name = "tbZoneCQ";
        this.tb_ZoneCQ.Size = new Size(50, 20);
        this.tb_ZoneCQ.TabIndex = 14;
        // 
        // tb_ZoneITU
        // 
        this.tb_ZoneITU.Location = new Point(112, 74);
        this.tb_ZoneITU.Name = "tbZoneITU";
        this.tb_ZoneITU.Size = new Size(50, 20);
        this.tb_ZoneITU.TabIndex = 15;
        // 
        // tb_SectionARRL
        // 
        this.tb_SectionARRL.Location = new Point(112, 126);
        this.tb_SectionARRL.Name = "tbSectionARRL";
        this.tb_SectionARRL.Size = new Size(50, 20);
        this.tb_SectionARRL.TabIndex = 17;
        // 
        // cb_BandCategory
        // 
        this.cb_BandCategory.FormattingEnabled = true;
        this.cb_BandCategory.Items.AddRange(new object[] { "ALL", "160M", "80M", "40M", "20M", "15M", "10M" });
        this.cb_BandCategory.Location = new Point(112, 21);
        this.cb_BandCategory.Name = "cbBandCategory";
        this.cb_BandCategory.Size = new Size(50, 21);
        this.cb_BandCategory.TabIndex = 11;
        // 
        // tb_StateProvince
        // 
        this.tb_StateProvince.Location = new Point(112, 100);
        this.tb_StateProvince.Name = "tbStateProvince";
        this.tb_StateProvince.Size = new Size(50, 20);
        this.tb_StateProvince.TabIndex = 16;
        // 
        // pnlContest
        // 
        this.pnlContest.BorderStyle = BorderStyle.FixedSingle;
        this.pnlContest.Controls.Add(this.cb_Transmitters);
        this.pnlContest.Controls.Add(this.labelTransmitters);
        this.pnlContest.Controls.Add(this.labelOperators);
        this.pnlContest.Controls.Add(this.tb_Operators);
        this.pnlContest.Controls.Add(this.cb_BandCategory);
        this.pnlContest.Controls.Add(this.labelBand);
        this.pnlContest.Controls.Add(this.labelContestSettings);
        this.pnlContest.Location = new Point(12, 233);
        this.pnlContest.Name = "pnlContest";
        this.pnlContest.Size = new Size(513, 78);
        this.pnlContest.TabIndex = 19;
        // 
        // labelOperators
        // 
        this.labelOperators.AutoSize = true;
        this.labelOperators.Location = new Point(184, 24);
        this.labelOperators.Name = "label14";
        this.labelOperators.Size = new Size(53, 13);
        this.labelOperators.TabIndex = 23;
        this.labelOperators.Text = "Operators";
        // 
        // labelBand
        // 
        this.labelBand.AutoSize = true;
        this.labelBand.Location = new Point(4, 24);
        this.labelBand.Name = "label8";
        this.labelBand.Size = new Size(32, 13);
        this.labelBand.TabIndex = 7;
        this.labelBand.Text = "Band";
        // 
        // labelContestSettings
        // 
        this.labelContestSettings.AutoSize = true;
        this.labelContestSettings.Location = new Point(4, 4);
        this.labelContestSettings.Name = "label7";
        this.labelContestSettings.Size = new Size(81, 13);
        this.labelContestSettings.TabIndex = 6;
        this.labelContestSettings.Text = "contest settings";
        // 
        // labelClub
        // 
        this.labelClub.AutoSize = true;
        this.labelClub.Location = new Point(184, 51);
        this.labelClub.Name = "label15";
        this.labelClub.Size = new Size(28, 13);
        this.labelClub.TabIndex = 24;
        this.labelClub.Text = "Club";
        // 
        // panelStation
        // 
        this.panelStation.BorderStyle = BorderStyle.FixedSingle;
        this.panelStation.Controls.Add(this.labelClub);
        this.panelStation.Controls.Add(this.labelSection);
        this.panelStation.Controls.Add(this.tb_Club);
        this.panelStation.Controls.Add(this.labelStateProvince);
        this.panelStation.Controls.Add(this.labelZoneITU);
        this.panelStation.Controls.Add(this.tb_SectionARRL);
        this.panelStation.Controls.Add(this.tb_StateProvince);
        this.panelStation.Controls.Add(this.labelZoneCQ);
        this.panelStation.Controls.Add(this.labelCountry);
        this.panelStation.Controls.Add(this.labelStationSettings);
        this.panelStation.Controls.Add(this.tb_CountryPrefix);
        this.panelStation.Controls.Add(this.tb_ZoneCQ);
        this.panelStation.Controls.Add(this.tb_ZoneITU);
        this.panelStation.Location = new Point(12, 317);
        this.panelStation.Name = "panel1";
        this.panelStation.Size = new Size(513, 155);
        this.panelStation.TabIndex = 25;
        // 
        // labelSection
        // 
        this.labelSection.AutoSize = true;
        this.labelSection.Location = new Point(5, 129);
        this.labelSection.Name = "label18";
        this.labelSection.Size = new Size(75, 13);
        this.labelSection.TabIndex = 22;
        this.labelSection.Text = "ARRL Section";
        // 
        // labelStateProvince
        // 
        this.labelStateProvince.AutoSize = true;
        this.labelStateProvince.Location = new Point(5, 103);
        this.labelStateProvince.Name = "label19";
        this.labelStateProvince.Size = new Size(85, 13);
        this.labelStateProvince.TabIndex = 21;
        this.labelStateProvince.Text = "State / Province";
        // 
        // labelZoneITU
        // 
        this.labelZoneITU.AutoSize = true;
        this.labelZoneITU.Location = new Point(5, 77);
        this.labelZoneITU.Name = "label20";
        this.labelZoneITU.Size = new Size(53, 13);
        this.labelZoneITU.TabIndex = 20;
        this.labelZoneITU.Text = "ITU Zone";
        // 
        // labelZoneCQ
        // 
        this.labelZoneCQ.AutoSize = true;
        this.labelZoneCQ.Location = new Point(5, 51);
        this.labelZoneCQ.Name = "label21";
        this.labelZoneCQ.Size = new Size(50, 13);
        this.labelZoneCQ.TabIndex = 19;
        this.labelZoneCQ.Text = "CQ Zone";
        // 
        // labelCountry
        // 
        this.labelCountry.AutoSize = true;
        this.labelCountry.Location = new Point(4, 24);
        this.labelCountry.Name = "label22";
        this.labelCountry.Size = new Size(43, 13);
        this.labelCountry.TabIndex = 18;
        this.labelCountry.Text = "Country";
        // 
        // labelStationSettings
        // 
        this.labelStationSettings.AutoSize = true;
        this.labelStationSettings.Location = new Point(4, 4);
        this.labelStationSettings.Name = "label24";
        this.labelStationSettings.Size = new Size(77, 13);
        this.labelStationSettings.TabIndex = 6;
        this.labelStationSettings.Text = "station settings";
        // 
        // btnSaveSettings
        // 
        this.btnSaveSettings.Location = new Point(611, 449);
        this.btnSaveSettings.Name = "btnSaveSettings";
        this.btnSaveSettings.Size = new Size(91, 23);
        this.btnSaveSettings.TabIndex = 26;
        this.btnSaveSettings.Text = "Save Settings";
        this.btnSaveSettings.UseVisualStyleBackColor = true;
        this.btnSaveSettings.Click += new EventHandler(this.btnSaveSettings_Click);
        // 
        // labelTransmitters
        // 
        this.labelTransmitters.AutoSize = true;
        this.labelTransmitters.Location = new Point(4, 51);
        this.labelTransmitters.Name = "label9";
        this.labelTransmitters.Size = new Size(64, 13);
        this.labelTransmitters.TabIndex = 24;
        this.labelTransmitters.Text = "Transmitters";
        // 
        // cb_Transmitters
        // 
        this.cb_Transmitters.FormattingEnabled = true;
        this.cb_Transmitters.Items.AddRange(new object[] { "ONE", "TWO", "UNLIMITED" });
        this.cb_Transmitters.Location = new Point(78, 48);
        this.cb_Transmitters.Name = "cbTransmitters";
        this.cb_Transmitters.Size = new Size(84, 21);
        this.cb_Transmitters.TabIndex = 25;
        // 
        // ScoreForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(714, 482);
        this.Controls.Add(this.btnSaveSettings);
        this.Controls.Add(this.panelStation);
        this.Controls.Add(this.pnlContest);
        this.Controls.Add(this.progressBar);
        this.Controls.Add(this.textBoxMessages);
        this.Controls.Add(this.panelWinTest);
        this.Controls.Add(this.panelOnline);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.Name = "MainForm";
        this.Text = "Win-Test Online Score";
        this.FormClosing += new FormClosingEventHandler(this.ScoreForm_FormClosing);
        this.Load += new EventHandler(this.ScoreForm_Load);
        this.panelOnline.ResumeLayout(false);
        this.panelOnline.PerformLayout();
        this.panelWinTest.ResumeLayout(false);
        this.panelWinTest.PerformLayout();
        this.pnlContest.ResumeLayout(false);
        this.pnlContest.PerformLayout();
        this.panelStation.ResumeLayout(false);
        this.panelStation.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
