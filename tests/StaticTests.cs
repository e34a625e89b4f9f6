/*
 * Checks the CSV helpers in Static: each line becomes one entry split at its first comma, names
 * match ignoring case, and the dictionary writes back to the same text.
 */
using System;
using NUnit.Framework;

namespace CYVIREN
{
    public class StaticTests
    {
        [Test]
        public void CsvVariables_NameEndsAtTheFirstComma_MatchedIgnoringCase_RoundTrip()
        {
            var csv = string.Join(Environment.NewLine, "First,1", "Second,a,b");
            var variables = Static.ConvertCsvStringToDictionary(csv);
            string actual = null;

            // Only the first comma splits, so "Second,a,b" keeps the value "a,b".
            Assert.AreEqual("a,b", variables["Second"]);
            Assert.AreEqual(csv, Static.ConvertDictionaryToCsvString(variables));
            Assert.IsTrue(Static.VariableNameExists(variables, "second", ref actual));
            Assert.AreEqual("Second", actual);
            Assert.IsFalse(Static.VariableNameExists(variables, "Third", ref actual));

            // "FIRST" finds "First"; the key keeps its spelling and only the value changes.
            Static.ReplaceVariableValue(variables, "FIRST", "2");

            Assert.AreEqual(string.Join(Environment.NewLine, "First,2", "Second,a,b"), Static.ConvertDictionaryToCsvString(variables));
        }
    }
}
