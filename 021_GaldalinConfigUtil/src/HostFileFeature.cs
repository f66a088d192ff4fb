/*
 * Edits the system hosts file, or the file named by the HostsFile setting, by reading it fully
 * into memory and then rewriting it. Lines this tool owns carry SiteLabel as a trailing comment.
 * PurgeHostHostsFile drops every line that contains the label. UpdateHostFile swaps the lines that
 * match a server name and IP for one labelled entry at the end.
 */
using System;
using System.IO;
using System.Text;
using GaldalinConfigUtil.Properties;

namespace GaldalinConfigUtil
{
  public static class HostFileFeature
  {
    private const string SiteLabel = "#--MELRILIX--";
    /// <summary>
    /// An empty HostsFile setting falls back to DRIVERS\ETC\HOSTS under the system directory.
    /// </summary>
    private static string HostsFileName => Settings.Default.HostsFile.Length > 0 ? Settings.Default.HostsFile : Path.Combine(Environment.SystemDirectory, @"DRIVERS\ETC\HOSTS");

    public static void PurgeHostHostsFile()
    {
      var sbNewHostLines = new StringBuilder();
      var strFileName = HostsFileName;
      // With OpenOrCreate, a missing file is created and read as empty, so the method rewrites an
      // empty file instead of failing.
      using (var fileStreamFrom = new FileStream(strFileName, FileMode.OpenOrCreate))
      using (var sRdr = new StreamReader(fileStreamFrom)) // readonly
      {
        while (!sRdr.EndOfStream)
        {
          var strLine = sRdr.ReadLine() ?? string.Empty;
          // The match ignores case and can fall anywhere in the line.
          if (!strLine.ToLower().Contains(SiteLabel.ToLower()))
          {
            sbNewHostLines.AppendLine(strLine);
          }
        }
        sRdr.Close();
      }

      // The reader is disposed before this writer truncates the file, and lines are written back
      // with Environment.NewLine endings.
      using (var sWriter = new StreamWriter(strFileName, false))
      {
        sWriter.Write(sbNewHostLines);
        sWriter.Flush();
        sWriter.Close();
      }

    }

    public static void UpdateHostFile(string serverName, string ipAddress)
    {
      var sbNewHostLines = new StringBuilder();
      var strEntryToAdd = string.Empty;
      var strFileName = HostsFileName;

      using (var fileStreamFrom = new FileStream(strFileName, FileMode.OpenOrCreate))
      using (var sRdr = new StreamReader(fileStreamFrom)) // readonly
      {
        while (!sRdr.EndOfStream)
        {
          var strLine = sRdr.ReadLine();
          if (IsMatchingEntry(serverName, ipAddress, strLine))
          {
            strEntryToAdd = FixedUpMatchingEntry(ipAddress, strLine);
          }
          else
          {
            sbNewHostLines.AppendLine(strLine);
          }
        } // while

        if (string.IsNullOrWhiteSpace(strEntryToAdd))
        {
          // If there is no previous entry for this host, add one.
          strEntryToAdd = ipAddress + "\t" + serverName + "\t" + SiteLabel;
        }

        // The entry is always appended, so an updated host moves to the end of the file.
        sbNewHostLines.AppendLine(strEntryToAdd);
        sRdr.Close();
      }  // using

      using (var sWriter = new StreamWriter(strFileName, false))
      {
        sWriter.Write(sbNewHostLines);
        sWriter.Flush();
        sWriter.Close();
      }
    }

    /// <summary>
    /// Commented-out matching lines are re-enabled; other lines only get the label.
    /// </summary>
    private static string FixedUpMatchingEntry(string ipAddress, string line)
    {
      if (line.TrimStart().ToCharArray()[0] == '#')
      {
        // /If line begins with # then it was previously disabled
        return MatchingEntryCommentLine(ipAddress, line);
      }

      return MatchingEntryFromRegularLine(line);
    }

    private static bool IsMatchingEntry(string strServerName, string strIpAddress, string line)
    {
      return line.ToLower().Contains(strIpAddress.ToLower()) &&
             line.ToLower().Contains(strServerName.ToLower());
    }

    private static string MatchingEntryCommentLine(string ipAddress, string line)
    {
      var pndLoc = line.IndexOf('#');
      var lz = line.ToLower();
      var li = ipAddress.ToLower();
      var li2 = lz.IndexOf(li, StringComparison.Ordinal);

      if (pndLoc >= li2)
        return line;

      var s = line.Substring(li2);
      // This label check is case-sensitive, unlike the one in PurgeHostHostsFile.
      return s.Contains(SiteLabel) ? s : s + "\t" + SiteLabel;
    }

    private static string MatchingEntryFromRegularLine(string line)
    {
      return line.Contains(SiteLabel) ? line : line + "\t" + SiteLabel;
    }
  }
}
