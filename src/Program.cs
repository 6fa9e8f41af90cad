/*
 * Starts a Windows Forms app that shows ScoreForm, and adds helpers to read and write INI values
 * through kernel32 and to turn numeric codes into names. IniFile wraps the two Win32
 * profile-string calls around one stored file path. ContestLookup holds static tables from string
 * codes to names, plus switch methods that sort integer field numbers into mode codes, multiplier
 * types and QSO, points or multiplier groups. The classifiers share no state and can be called in
 * any order, but they overlap: field 41, for example, gets "PH" from ToModeCode and "state" from
 * GetMultType.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

internal static class Program
{
    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread; without it, dialogs and
    /// the clipboard can fail.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        // Blocks and pumps messages until the form closes, then Main returns and the process ends.
        Application.Run(new ScoreForm());
    }
}

public class IniFile
{
    /// <summary>
    /// Set once in the constructor, so every read and write on this instance goes to the same INI
    /// file.
    /// </summary>
    private readonly string path;
    /// <summary>
    /// Win32 copies the value into retval, or copies defaultStr when the section or key is missing.
    /// </summary>
    [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
    private static extern int GetPrivateProfileString(string section, string key, string defaultStr, StringBuilder retval, int size, string filePath);
    [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
    private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

    public IniFile(string filePath)
    {
        path = filePath;
    }
    public string ReadValue(string section, string key)
    {
        // Capacity and the size argument are both 255, so longer values come back cut short.
        var buf = new StringBuilder(255);
        // The returned character count is ignored; a missing key and an empty value both give "".
        GetPrivateProfileString(section, key, "", buf, 255, path);
        return buf.ToString();
    }
    public void WriteValue(string section, string key, string val)
    {
        // Hands the section, key and value to Win32, which updates the file at path; the return
        // value is ignored.
        WritePrivateProfileString(section, key, val, path);
    }
}
/// <summary>
/// Holds a mode string with a count; PointEntry below has the same shape.
/// </summary>
public class QsoEntry
{
    public string Mode { get; set; }
    public int Quantity { get; set; }
}
public class PointEntry
{
    public string Mode { get; set; }
    public int Quantity { get; set; }
}
/// <summary>
/// Like QsoEntry, but also carries a multiplier type string next to the mode.
/// </summary>
public class MultEntry
{
    public string Mode { get; set; }
    public string MultType { get; set; }
    public int Quantity { get; set; }
}
internal static class ContestLookup
{
    /// <summary>
    /// Keys are strings, so a lookup must use "10", not the number 10. Codes have gaps, so the
    /// indexer throws KeyNotFoundException on a code that is absent, such as "6", while TryGetValue
    /// returns false. Some values end in a hyphen and are returned exactly as stored.
    /// </summary>
    public readonly static System.Collections.Generic.Dictionary<string, string> ContestNames = new System.Collections.Generic.Dictionary<string, string>()
    {
        { "1", "IARU-VHF" },
        { "2", "IARU-UHF" },
        { "3", "IARU-CW" },
        { "4", "IARU-HF" },
        { "5", "IARU-R1-50MHZ" },
        { "10", "REF-THF" },
        { "11", "REF-DDFM-50MHZ" },
        { "20", "THF-EU" },
        { "21", "THF-EU-50-70" },
        { "30", "THF-EU-GRIDSQUARE" },
        { "31", "THF-EU-GRIDSQUARE-50-70" },
        { "32", "THF-EU-GRIDSQUARE-NO-DIST" },
        { "33", "THF-EU-GRIDSQUARE-NO-DIST-50-70" },
        { "100", "REF-HF" },
        { "101", "ARRL-DX-" },
        { "102", "ARRL-10" },
        { "103", "ARRL-160" },
        { "104", "ARRL-SS-" },
        { "105", "ARRL-FD" },
        { "106", "ARRL-RU" },
        { "130", "ARRL-UHF-AUG" },
        { "131", "ARRL-VHF-JAN" },
        { "132", "ARRL-VHF-JUN" },
        { "133", "ARRL-VHF-SEP" },
        { "150", "REF-160" },
        { "200", "CQ-WW-" },
        { "201", "CQ-WPX-" },
        { "202", "CQ-160-" },
        { "250", "CQ-VHF" },
        { "300", "RDXC" },
        { "301", "RDAC" },
        { "302", "CIS" },
        { "303", "R-160" },
        { "304", "RRTC" },
        { "400", "DXPEDITION-HF" },
        { "410", "DXPEDITION-VHF" },
        { "500", "ALL-ASIAN" },
        { "600", "SPDXC" },
        { "700", "JIDX-" },
        { "701", "KCJ" },
        { "702", "KCJ-TOPBAND" },
        { "800", "YUDXC" },
        { "900", "CQM" },
        { "1000", "ARI" },
        { "1001", "ARI-SEZIONI" },
        { "1002", "ARI-40-80" },
        { "1100", "BALTIC" },
        { "1200", "KING-OF-SPAIN" },
        { "1300", "RSGB-IOTA" },
        { "1301", "RSGB-160" },
        { "1302", "RSGB-80-CC" },
        { "1303", "RSGB-CMW" },
        { "1304", "RSGB-15-10" },
        { "1305", "RSGB-AFS" },
        { "1400", "DARC-WAEDC-" },
        { "1401", "WAG" },
        { "1402", "DARC-XMAS" },
        { "1403", "DARC-10" },
        { "1500", "YODXC" },
        { "1600", "EU-HF" },
        { "1601", "SCC" },
        { "1700", "OCEANIA-DX-" },
        { "1800", "TOECC" },
        { "1900", "SAC" },
        { "1901", "NRAU-BALTIC" },
        { "1902", "NAC" },
        { "1903", "SARTG" },
        { "2000", "QP-TX" },
        { "2100", "EU-SPRINT" },
        { "2200", "UKDXC" },
        { "2300", "OKOMDXC" },
        { "2400", "STEW-PERRY" },
        { "2401", "GACW-DX" },
        { "2402", "NINE-KCC-15" },
        { "2403", "FOC-MARATHON" },
        { "2404", "LOTW" },
        { "2405", "AP-SPRINT" },
        { "2406", "JARTS" },
        { "2407", "MARCONI-HF" },
        { "2500", "LZDX" },
        { "2600", "CROATIAN-CW" },
        { "2700", "UBADX" },
        { "2701", "UBA-SPRING-80M" },
        { "2702", "UBA-SPRING-6M" },
        { "2703", "UBA-SPRING-2M" },
        { "2704", "ON-80M" },
        { "2705", "ON-6M" },
        { "2706", "ON-2M" },
        { "2800", "RAC-DAY" },
        { "2801", "RAC-WINTER" },
        { "2900", "PACC" },
        { "3000", "HELVETIA" },
        { "3001", "HELVETIA-VHF" },
        { "3100", "IARU-FD-R1-GENERIC" },
        { "3101", "IARU-FD-R1-DARC" },
        { "3102", "IARU-FD-R1-RSGB" },
        { "3200", "UFT-HF" },
        { "3300", "AGCW-HNY" },
        { "3400", "HA-DX" },
        { "3500", "NAQP-" },
        { "3501", "NA-SPRINT-" },
        { "3600", "NCCC-SPRINT" },
        { "3700", "CQIR" }
    };
    /// <summary>
    /// Codes run from "1" to "9"; there is no "0" entry.
    /// </summary>
    public readonly static System.Collections.Generic.Dictionary<string, string> OperatorClassNames = new System.Collections.Generic.Dictionary<string, string>()
    {
        { "1", "SINGLE-OP" },
        { "2", "SINGLE-OP-ASSISTED" },
        { "3", "MULTI-ONE" },
        { "4", "MULTI-TWO" },
        { "5", "MULTI-MULTI" },
        { "6", "ROVER-STATION" },
        { "7", "MARITIME-MOBILE" },
        { "8", "MOBILE-STATION" },
        { "9", "SCHOOL-CLUB" }
    };
    /// <summary>
    /// Unlike most tables here, this one starts at "0".
    /// </summary>
    public readonly static System.Collections.Generic.Dictionary<string, string> PowerLevelNames = new System.Collections.Generic.Dictionary<string, string>()
    {
        { "0", "HIGH" },
        { "1", "LOW" },
        { "2", "QRP" }
    };
    /// <summary>
    /// Code "2" gives "MIXED", which ToModeCode's default branch turns into "ALL".
    /// </summary>
    public readonly static System.Collections.Generic.Dictionary<string, string> ModeNames = new System.Collections.Generic.Dictionary<string, string>()
    {
        { "0", "CW" },
        { "1", "SSB" },
        { "2", "MIXED" },
        { "3", "RTTY" },
        { "4", "DIGITAL" },
        { "5", "ALL" }
    };
    /// <summary>
    /// Codes "1" to "12"; "10" maps to "QRP", which also appears as a value in PowerLevelNames.
    /// </summary>
    public readonly static System.Collections.Generic.Dictionary<string, string> StationClassNames = new System.Collections.Generic.Dictionary<string, string>()
    {
        { "1", "NONE" },
        { "2", "CLUB" },
        { "3", "ROOKIE" },
        { "4", "BAND-LIMITED" },
        { "5", "TB-WIRES" },
        { "6", "HQ" },
        { "7", "DXPEDITION" },
        { "8", "OPEN" },
        { "9", "RESTRICTED" },
        { "10", "QRP" },
        { "11", "FIXED" },
        { "12", "WRTC" }
    };
    /// <summary>
    /// The field number wins over modeString: ToModeCode(31, "CW") returns "PH", ignoring the
    /// string. modeString is used only when the field has no case of its own.
    /// </summary>
    public static string ToModeCode(int field, string modeString)
    {
        switch (field)
        {
            case 2:
            case 31:
            case 39:
            case 41:
            case 43:
            case 46:
                return "PH";
            case 3:
            case 32:
            case 40:
            case 42:
            case 44:
            case 47:
                return "CW";
            case 4:
            case 5:
                return "ALL";
            // Worked cases: (99, "MIXED") gives "ALL"; (99, "RTTY") gives "RTTY" unchanged; a null
            // modeString is returned as null.
            default:
                if (modeString == "MIXED")
                {
                    return "ALL";
                }
                return modeString;
        }
    }
    /// <summary>
    /// Returns a lowercase type for most fields, but "QTC", "EEC" and "ALL" are uppercase, so
    /// callers comparing these strings must match case exactly.
    /// </summary>
    public static string GetMultType(int field)
    {
        switch (field)
        {
            case 7:
            case 8:
                return "zone";
            case 9:
                return "hq";
            case 10:
            case 29:
            case 39:
            case 40:
            case 53:
                return "country";
            case 13:
                return "gridsquare";
            case 28:
                return "prefix";
            case 11:
            case 20:
            case 23:
            case 24:
            case 25:
            case 30:
            case 31:
            case 32:
            case 33:
            case 36:
            case 41:
            case 42:
            case 43:
            case 44:
            case 46:
            case 47:
            case 48:
            case 50:
            case 51:
            case 52:
            case 54:
            case 55:
                return "state";
            case 34:
                return "year";
            case 35:
                return "QTC";
            case 45:
                return "EEC";
            case 12:
                return "ALL";
            // Unlisted fields, including the QSO fields 2 to 5 and the points field 14, get an
            // empty type.
            default:
                return "";
        }
    }
    /// <summary>
    /// These are the same four fields ToModeCode maps directly: 2 gives "PH", 3 gives "CW", and 4
    /// and 5 give "ALL".
    /// </summary>
    public static bool IsQsoField(int field)
    {
        if (field == 2 || field == 3 || field == 4 || field == 5)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only field 14 counts as points, and no other method here assigns it a mode or multiplier
    /// type.
    /// </summary>
    public static bool IsPointsField(int field)
    {
        if (field == 14)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Each field accepted here gets a non-empty type from GetMultType. The reverse does not hold:
    /// 13, 31, 32, 35 and 39 to 47 except 45 have a type but return false here, so code that checks
    /// this method first never reaches their types.
    /// </summary>
    public static bool IsMultField(int field)
    {
        switch (field)
        {
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 20:
            case 23:
            case 24:
            case 25:
            case 28:
            case 29:
            case 30:
            case 33:
            case 34:
            case 36:
            case 45:
            case 48:
            case 50:
            case 51:
            case 52:
            case 53:
            case 54:
            case 55:
                return true;
            default:
                return false;
        }
    }
}
