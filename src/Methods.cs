/*
 * Acts as a plugin with three entry points: run time, design time and build time. At run time it
 * kills running processes whose trimmed name ends in "Manager" and reports the outcome in a
 * variable named by the statement. At design time a selection dialog turns a picked process name
 * into a quoted statement. At build time it copies a fixed set of module folders into the build
 * path. Run time and design-time edit each use two calls: the first stores a result in a static
 * field and returns its length, and the next call hands the stored string back.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace CYVIREN
{
    public class Methods
    {
        /// <summary>
        /// Shared by all instances: set by a DesignTimeEdit call that shows the dialog, and
        /// returned by the next call that doesn't.
        /// </summary>
        public static string Statement;
        /// <summary>
        /// Shared by all instances: filled by the first-iteration RunTimeExecute call and copied
        /// into updatedVars by the following call.
        /// </summary>
        public static string Variables;

        /// <summary>
        /// On the first iteration it does the work and returns the length of the updated CSV, so
        /// the caller can size a buffer; any later call copies that stored CSV into updatedVars and
        /// returns 0.
        /// </summary>
        public int RunTimeExecute(int window, string vars, string statement, int callback, ref int returnValue, ref string updatedVars, bool firstIteration)
        {
            TraceMethods.DisplayRuntimeExecuteParameters("RunTimeExecute", window, vars, statement, callback, returnValue, updatedVars, firstIteration);

            // ### execute ###

            if (firstIteration)
            {
                string processName;

                ParseStatement(statement, out processName);

                TraceMethods.WriteMessage("Process: " + processName);

                var variables = Static.ConvertCsvStringToDictionary(vars);

                TraceMethods.WriteMessage("After ConvertCsvStringToDictionary");

                TraceMethods.WriteVariablesAndValues(variables);

                string actual = null;

                // If the statement names no existing variable, the input CSV is stored unchanged
                // and no process is touched.
                if (!Static.VariableNameExists(variables, processName, ref actual))
                {
                    Variables = vars;

                    return Variables.Length;
                }

                try
                {
                    // ### GET ALL RUNNING INSTANCES OF PROGRAM ###
                    // ProcessName never carries the ".exe" of the file name.
                    foreach (var process in Process.GetProcesses().Where(x => x.ProcessName.Trim().EndsWith("Manager")))
                    {
                        process.Kill();
                    }

                    // ### REPLACE VALUE WITH PROCESS NAME OR RESULT
                    TraceMethods.WriteMessage("Report Result to new process value");
                    Static.ReplaceVariableValue(variables, processName, "NEW_PROCESS/VALUE");
                }
                catch (Exception ex)
                {
                    // Newlines are flattened so the error text stays on one line inside the CSV
                    // value.
                    var errorMessage = ex.Message.Replace(Environment.NewLine, " ");

                    Static.ReplaceVariableValue(variables, processName, "ERROR: " + errorMessage);
                }

                TraceMethods.WriteMessage("After Report");

                TraceMethods.WriteVariablesAndValues(variables);

                Variables = Static.ConvertDictionaryToCsvString(variables);

                TraceMethods.WriteMessage("Updated Variables: ");

                TraceMethods.WriteMessage(Variables);

                return Variables.Length;
            }

            TraceMethods.WriteMessage("Updated Variables: ");

            TraceMethods.WriteMessage(Variables);

            updatedVars = Variables;

            return 0;
        }
        public int DesignTimeEdit(uint window, string statement, ref string newStatement, bool displayDialog)
        {
            TraceMethods.DisplayDesignTimeEditParameters("DesignTimeEdit", window, statement, newStatement, displayDialog);

            // Without a dialog, this call returns the statement saved by an earlier dialog call.
            if (!displayDialog)
            {
                newStatement = Statement;

                return 0;
            }

            // Used as the dialog's starting value only when no statement exists yet.
            string processName = "MonitorProcessName != NOT_REQUIRED";

            if (!string.IsNullOrEmpty(statement))
            {
                ParseStatement(statement, out processName);
            }

            var selectedData = SelectData(processName);

            if (selectedData.Cancelled)
            {
                // Cancelling returns -1 and leaves the saved statement as it was.
                return -1;
            }

            Statement = GetString(selectedData.Result);

            return Statement.Length;
        }
        public int DesignTimeText(string statement, ref string text)
        {
            TraceMethods.DisplayDesignTimeTextParameters("DesignTimeText", statement, text);

            if (string.IsNullOrEmpty(text))
            {
                // An empty text asks only for the length; a non-empty text receives the statement
                // and gets 0.
                return statement.Length;
            }

            text = statement;

            return 0;
        }
        public bool CompileTimeBuild(string moduleFolder, int msiHandle, string state, string buildPath, bool build, ref string fetch)
        {
            TraceMethods.DisplayCompileTimeBuildParameters("CompileTimeBuild", moduleFolder, msiHandle, state, buildPath, build, fetch);

            // Set before the build check, so fetch reads "Finished" on both paths, and true is
            // returned either way.
            fetch = "Finished";

            if (!build)
            {
                return true;
            }

            // Each entry starts with a backslash, so it is joined directly onto both root paths.
            var folders = new[] { "\\accessories\\RestartWindowsExplorerAccessory", "\\AccessoryTemplates\\", "\\BIN\\", "\\BIN_x64\\",
                "\\BadgeCal\\", "\\ETD\\", "\\Sym\\", "\\DefaultAssets\\" };

            foreach (var folder in folders)
            {
                var source = moduleFolder + folder;

                var destination = buildPath + folder;

                Forms.DebugForm.DirectoryCopy(source, destination, true);
            }

            return true;
        }
        // #### DIALOG ####
        private static SelectedData SelectData(string processName)
        {
            var frmSelect = new SelectionForm(processName);

            frmSelect.ShowDialog();

            var data = frmSelect.GetSelectedData();

            // The selection is read before Dispose, while the form still holds it.
            frmSelect.Dispose();

            return data;
        }
        /// <summary>
        /// Drops the first character when the statement contains "!=" and the last character when
        /// it contains a space, then takes the sixth space-separated token. For "!= a b c d Name
        /// x": "= a b c d Name x", then "= a b c d Name ", so the token is "Name". Fewer than six
        /// tokens throws, is swallowed, and leaves an empty name.
        /// </summary>
        private static void ParseStatement(string statement, out string processName)
        {
            processName = string.Empty;

            try
            {
                var literalStatement = statement.Trim();
                if (literalStatement.Contains("!="))
                {
                    literalStatement = literalStatement.Substring(1);
                }

                if (literalStatement.Contains(" "))
                {
                    literalStatement = literalStatement.Substring(0, literalStatement.Length - 1);
                }

                var parameters = literalStatement.Split(' ');

                processName = parameters[5];
            }
            catch
            {
            }
        }
        /// <summary>
        /// Wraps the selection in quotes: "explorer" becomes "\"explorer\"", whose length of 10 is
        /// what DesignTimeEdit returns.
        /// </summary>
        private static string GetString(string selectedText)
        {
            try
            {
                var statement = new System.Text.StringBuilder();

                // The selected text is enclosed in double quotes.
                statement.Append("\"");

                statement.Append(selectedText);

                statement.Append("\"");

                return statement.ToString();
            }
            catch (Exception)
            {
            }

            // Reached only when building the string throws.
            return "ProcessName";
        }

        public class SelectedData
        {
            public bool Cancelled;
            public string Result;
        }
    }
}
