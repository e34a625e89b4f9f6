// Example host: does the part of the program that loads this plug-in (there is no COM here). It
// creates Runtime and Methods and makes the host's calls in its two-call pattern.
using System;
using System.IO;

namespace CYVIREN
{
    public static class Host
    {
        /// <summary>
        /// Each verb but build calls a Methods member twice and prints both results; Runtime is
        /// created but not called. An unknown verb or a wrong argument count prints the usage and
        /// returns 2, otherwise Main returns 0.
        /// </summary>
        public static int Main(string[] args)
        {
            var runtime = new Runtime();
            var methods = new Methods();
            // With no arguments the verb is null, which matches no branch and ends in the usage
            // text.
            var verb = args.Length > 0 ? args[0] : null;

            if (verb == "edit")
            {
                var statement = args.Length > 1 ? args[1] : null;
                string newStatement = null;
                // With displayDialog true the call opens the selection dialog and returns the
                // stored statement's length, or -1 on cancel; the second call, without the dialog,
                // returns 0 and fills newStatement.
                Console.WriteLine("DesignTimeEdit: " + methods.DesignTimeEdit(0, statement, ref newStatement, true) + ", newStatement: " + newStatement);
                Console.WriteLine("DesignTimeEdit: " + methods.DesignTimeEdit(0, statement, ref newStatement, false) + ", newStatement: " + newStatement);
            }
            else if (verb == "text" && args.Length == 2)
            {
                string text = string.Empty;
                // An empty text asks only for the size: the return is the character count the
                // statement needs, 9 for "statement".
                var length = methods.DesignTimeText(args[1], ref text);
                Console.WriteLine("DesignTimeText: " + length + ", text: " + text);
                // The buffer is padded to that length so the second call can fill it and return 0.
                text = new string(' ', length);
                Console.WriteLine("DesignTimeText: " + methods.DesignTimeText(args[1], ref text) + ", text: " + text);
            }
            else if (verb == "run" && args.Length == 3)
            {
                // The vars file holds one "name,value" line per variable.
                var vars = File.ReadAllText(args[2]);
                int returnValue = 0;
                string updatedVars = null;
                // The first call returns the length of updatedVars; the second returns 0 and hands
                // that text back.
                Console.WriteLine("RunTimeExecute: " + methods.RunTimeExecute(0, vars, args[1], 0, ref returnValue, ref updatedVars, true) + ", returnValue: " + returnValue + ", updatedVars: " + updatedVars);
                Console.WriteLine("RunTimeExecute: " + methods.RunTimeExecute(0, vars, args[1], 0, ref returnValue, ref updatedVars, false) + ", returnValue: " + returnValue + ", updatedVars: " + updatedVars);
            }
            else if (verb == "build" && args.Length >= 3)
            {
                string fetch = null;
                // build stays true unless a fourth argument is "nobuild"; msiHandle is 0 and state
                // is empty.
                Console.WriteLine("CompileTimeBuild: " + methods.CompileTimeBuild(args[1], 0, string.Empty, args[2], args.Length < 4 || args[3] != "nobuild", ref fetch) + ", fetch: " + fetch);
            }
            else
            {
                Console.WriteLine("usage: Host.exe edit [statement] | text <statement> | run <statement> <vars file> | build <moduleFolder> <buildPath> [nobuild]");
                return 2;
            }

            return 0;
        }
    }
}
