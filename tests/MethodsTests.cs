/*
 * Drives Methods the way the host does: each call is made twice, first for a length or the dialog
 * and then for the text. Edit runs the modal SelectionForm from a Windows Forms timer and reaches
 * its private controls by reflection. The Methods instances share the stored statement: one test
 * reads back, through a new instance, what OK stored, and another sets Methods.Statement directly.
 * The process test copies /bin/sleep, so it needs a system that has that file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CYVIREN.Forms;
using NUnit.Framework;

namespace CYVIREN
{
    public class MethodsTests
    {
        /// <summary>
        /// Opens SelectionForm through DesignTimeEdit as the host does; a timer types the text,
        /// clicks the button once and closes every message box.
        /// </summary>
        private static int Edit(string text, string button)
        {
            // Keeps the dialog to one click although the timer goes on ticking until the call
            // returns.
            var clicked = false;

            // The Windows Forms timer ticks on the UI thread while the modal dialog's message loop
            // runs, so its handler can reach the open forms.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // ToList takes a copy because closing a form changes Application.OpenForms
                    // during the loop.
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!(form is SelectionForm))
                        {
                            // Any other open form is closed, so nothing else blocks the dialog.
                            form.Close();
                        }
                        else if (!clicked)
                        {
                            clicked = true;
                            if (text != null)
                            {
                                // A null text leaves the textbox as the dialog filled it.
                                Field<TextBox>(form, "variable_textbox").Text = text;
                            }
                            // Clicked after this tick returns, so the timer still ticks while a message box is open.
                            form.BeginInvoke((Action)Field<Button>(form, button).PerformClick);
                        }
                    }
                };
                timer.Start();

                string newStatement = null;

                // Blocks until the dialog closes; its return is what the tests check, the
                // statement length after OK or -1 after cancel.
                return new Methods().DesignTimeEdit(0, null, ref newStatement, true);
            }
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a renamed control makes GetValue throw
        /// NullReferenceException.
        /// </summary>
        private static T Field<T>(Form form, string name) => (T)typeof(SelectionForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Both RunTimeExecute calls: the first returns the length of the text that the second hands back.
        /// </summary>
        private static string Run(string statement, string vars)
        {
            var methods = new Methods();
            int returnValue = 0;
            string updatedVars = null;

            var length = methods.RunTimeExecute(0, vars, statement, 0, ref returnValue, ref updatedVars, true);

            Assert.AreEqual(0, methods.RunTimeExecute(0, vars, statement, 0, ref returnValue, ref updatedVars, false));
            // The second call's text must have exactly the length the first call reported.
            Assert.AreEqual(length, updatedVars.Length);

            return updatedVars;
        }

        [Test]
        public void DesignTimeEdit_OkStoresTheQuotedText_CallWithoutDialogHandsItBack()
        {
            // 35 is the 33 characters of the typed text plus the two quotes wrapped around it.
            Assert.AreEqual(35, Edit("Restart when process name != PROC", "ok_button"));

            string newStatement = null;

            // A fresh instance still returns the quoted text, so the statement outlives the
            // instance that stored it.
            Assert.AreEqual(0, new Methods().DesignTimeEdit(0, null, ref newStatement, false));
            Assert.AreEqual("\"Restart when process name != PROC\"", newStatement);
            // The statement names PROC, so PROC's value "old" becomes NEW_PROCESS/VALUE.
            Assert.AreEqual("PROC,NEW_PROCESS/VALUE", Run(newStatement, "PROC,old"));
        }

        [Test]
        public void DesignTimeEdit_CancelKeepsTheEarlierStatement_BlankOkRefillsTheDefault()
        {
            Methods.Statement = "\"earlier";

            // Cancel returns -1 and leaves the earlier statement untouched.
            Assert.AreEqual(-1, Edit(null, "cancel_button"));
            Assert.AreEqual("\"earlier", Methods.Statement);

            // A blank entry on OK is replaced by this default wrapped in quotes, and the call
            // returns its length.
            var refilled = "\"" + DebugForm.GetString(5L, 6, 91687666) + "\"";

            Assert.AreEqual(refilled.Length, Edit("  ", "ok_button"));
            Assert.AreEqual(refilled, Methods.Statement);
        }

        [Test]
        public void DesignTimeText_EmptyTextAsksForTheLength_FilledTextReceivesTheStatement()
        {
            var methods = new Methods();
            string text = string.Empty;

            // 9 is the length of "statement".
            Assert.AreEqual(9, methods.DesignTimeText("statement", ref text));

            text = new string(' ', 9);

            Assert.AreEqual(0, methods.DesignTimeText("statement", ref text));
            Assert.AreEqual("statement", text);

            // The path is built the same way WriteMessage builds it, so the test reads the file
            // the call appended to.
            var trace = Path.Combine(Static.TraceFileFolder.Replace('\\', Path.DirectorySeparatorChar), Static.TraceFilename);

            StringAssert.Contains("DesignTimeText: statement=statement", File.ReadAllText(trace));
        }

        [Test]
        public void RunTimeExecute_ReportsIntoTheNamedVariable_AndEndsManagerProcesses()
        {
            // A copy of sleep named TestManager.exe runs for 60 seconds; the run must end it
            // within 5 seconds.
            var manager = Path.Combine(Path.GetTempPath(), "TestManager.exe");

            File.Copy("/bin/sleep", manager, true);

            using (var process = Process.Start(manager, "60"))
            {
                var vars = string.Join(Environment.NewLine, "A,1", "PROC,old");

                // Only the PROC line changes; A,1 and the line order stay as given.
                Assert.AreEqual(string.Join(Environment.NewLine, "A,1", "PROC,NEW_PROCESS/VALUE"), Run("\"Restart when process name != PROC\"", vars));
                Assert.IsTrue(process.WaitForExit(5000));
            }
        }

        [Test]
        public void RunTimeExecute_AbsentVariable_HandsVarsBackUnchanged()
        {
            var vars = string.Join(Environment.NewLine, "A,1", "PROC,old");

            // NONE is not among the variables, so the text comes back exactly as it went in.
            Assert.AreEqual(vars, Run("\"Restart when process name != NONE\"", vars));
        }

        [Test]
        public void CompileTimeBuild_CopiesTheModuleFoldersWithTheirSubfolders()
        {
            // Each folder gets sub/file.txt containing its own name, so every copy can be checked,
            // subfolders included.
            var folders = new[] { "accessories/RestartWindowsExplorerAccessory", "AccessoryTemplates", "BIN", "BIN_x64", "BadgeCal", "ETD", "Sym", "DefaultAssets" };
            var module = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var build = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            foreach (var folder in folders)
            {
                Directory.CreateDirectory(Path.Combine(module, folder, "sub"));
                File.WriteAllText(Path.Combine(module, folder, "sub", "file.txt"), folder);
            }

            string fetch = null;

            // A build returns true and sets fetch to "Finished".
            Assert.IsTrue(new Methods().CompileTimeBuild(module, 0, string.Empty, build, true, ref fetch));
            Assert.AreEqual("Finished", fetch);

            foreach (var folder in folders)
            {
                Assert.AreEqual(folder, File.ReadAllText(Path.Combine(build, folder, "sub", "file.txt")));
            }
        }

        [Test]
        public void CompileTimeBuild_WithoutBuildCopiesNothing_MissingModuleFolderThrows()
        {
            var module = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var build = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string fetch = null;

            // With build false the module folder is never read: the call succeeds although it does
            // not exist, and no build folder appears.
            Assert.IsTrue(new Methods().CompileTimeBuild(module, 0, string.Empty, build, false, ref fetch));
            Assert.AreEqual("Finished", fetch);
            Assert.IsFalse(Directory.Exists(build));
            // With build true the same missing module folder throws DirectoryNotFoundException.
            Assert.Throws<DirectoryNotFoundException>(() => new Methods().CompileTimeBuild(module, 0, string.Empty, build, true, ref fetch));
        }
    }
}
