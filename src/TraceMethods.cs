/*
 * Formats the parameters of each host call into one line and sends it, like every variable as a
 * "key = value" line, through WriteMessage. WriteMessage passes each message through
 * Static.SubstituteAwkwardCharacters, creates the trace folder if needed and appends the line. Any
 * failure while writing is swallowed, so tracing never changes what a caller returns.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CYVIREN
{
  /// <summary>
  /// The plug-in's trace: each line is appended to Static.TraceFilename in Static.TraceFileFolder.
  /// </summary>
  public static partial class TraceMethods
  {
    /// <summary>
    /// A null string argument shows as nothing after its "=" because interpolation writes null as
    /// empty.
    /// </summary>
    public static void DisplayRuntimeExecuteParameters(string name, int window, string vars, string statement, int callback, int returnValue, string updatedVars, bool firstIteration) =>
      WriteMessage($"{name}: window={window}, vars={vars}, statement={statement}, callback={callback}, returnValue={returnValue}, updatedVars={updatedVars}, firstIteration={firstIteration}");

    public static void DisplayDesignTimeEditParameters(string name, uint window, string statement, string newStatement, bool displayDialog) =>
      WriteMessage($"{name}: window={window}, statement={statement}, newStatement={newStatement}, displayDialog={displayDialog}");

    public static void DisplayDesignTimeTextParameters(string name, string statement, string text) =>
      WriteMessage($"{name}: statement={statement}, text={text}");

    public static void DisplayCompileTimeBuildParameters(string name, string moduleFolder, int msiHandle, string state, string buildPath, bool build, string fetch) =>
      WriteMessage($"{name}: moduleFolder={moduleFolder}, msiHandle={msiHandle}, state={state}, buildPath={buildPath}, build={build}, fetch={fetch}");

    /// <summary>
    /// Writes one line per entry, in the dictionary's enumeration order.
    /// </summary>
    public static void WriteVariablesAndValues(Dictionary<string, string> variables)
    {
      foreach (var variable in variables)
      {
        WriteMessage(variable.Key + " = " + variable.Value);
      }
    }

    /// <summary>
    /// A trace that cannot be written is dropped, so it never fails the calling job.
    /// </summary>
    public static void WriteMessage(string message)
    {
      try
      {
        // Backslashes become the platform separator, so a Windows-style folder still resolves on
        // other systems.
        var folder = Static.TraceFileFolder.Replace('\\', Path.DirectorySeparatorChar);
        // CreateDirectory does nothing when the folder exists, so calling it on every write is
        // harmless.
        Directory.CreateDirectory(folder);
        // Each message ends with Environment.NewLine, so every message stays on its own line.
        File.AppendAllText(Path.Combine(folder, Static.TraceFilename), Static.SubstituteAwkwardCharacters(message) + Environment.NewLine);
      }
      catch
      {
      }
    }
  }
}
