using CYVIREN;
using System;

namespace CYVIREN
{
  public class Static
  {
    public const string TraceFileFolder = "C:\\Temp";
    public const string TraceFilename = "RestartWindowsExplorerPlugin.txt";

    internal static char[] AwkwardCharacters;

    /// <summary>
    /// Always appends one trailing space, so null input returns a single space.
    /// </summary>
    public static string SubstituteAwkwardCharacters(string input) => (input + ' '.ToString()).Replace("Ĩ", "ķ").Replace("■", "⛔");
  }
}
