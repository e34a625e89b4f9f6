using System;
using System.Collections.Generic;
using System.Linq;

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
    public static string SubstituteAwkwardCharacters(string input) => (input + " ").Replace("Ĩ", "ķ").Replace("■", "⛔");

    /// <summary>
    /// One variable a line, "name,value": the name ends at the first comma, the value is the rest of the line.
    /// </summary>
    public static Dictionary<string, string> ConvertCsvStringToDictionary(string vars)
    {
      var variables = new Dictionary<string, string>();
      foreach (var line in vars.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
      {
        var parts = line.Split(new[] { ',' }, 2);
        variables[parts[0]] = parts.Length > 1 ? parts[1] : string.Empty;
      }
      return variables;
    }

    public static string ConvertDictionaryToCsvString(Dictionary<string, string> variables) => string.Join(Environment.NewLine, variables.Select(x => x.Key + "," + x.Value));

    /// <summary>
    /// The name is matched ignoring case; actual receives it as it stands in the variable string.
    /// </summary>
    public static bool VariableNameExists(Dictionary<string, string> variables, string name, ref string actual)
    {
      actual = variables.Keys.FirstOrDefault(x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase));
      return actual != null;
    }

    public static void ReplaceVariableValue(Dictionary<string, string> variables, string name, string value)
    {
      string actual = null;
      if (VariableNameExists(variables, name, ref actual))
      {
        variables[actual] = value;
      }
    }
  }
}
