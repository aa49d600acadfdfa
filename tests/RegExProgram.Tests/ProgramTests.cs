/*
 * Tests a regex-printing command-line program by launching its built assembly through dotnet,
 * feeding text on standard input and checking the exit code, standard output and standard error.
 * Run handles the process launch and returns all three results. One test instead calls regex_print
 * directly on memory streams to check UTF-8 reading and writing.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using RegExProgram;
using Xunit;

namespace RegExProgram.Tests
{
    public class ProgramTests
    {
        // Main calls Environment.Exit, so it runs in a process of its own: the built RegEx.dll.
        static (int Code, string Out, string Err) Run(string input, params string[] args)
        {
            var psi = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.ArgumentList.Add(typeof(Program).Assembly.Location);
            foreach (var a in args) psi.ArgumentList.Add(a);
            using var p = Process.Start(psi);
            p.StandardInput.Write(input);
            p.StandardInput.Close();
            // Standard error is read asynchronously while standard output is read synchronously,
            // so neither redirected pipe can fill up and block the child process.
            var err = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // Output line endings are turned into "\n" so the expected strings hold on platforms
            // that write "\r\n".
            return (p.ExitCode, output.Replace("\r\n", "\n"), err.Result);
        }

        [Fact]
        public void PrintsEveryMatchOnItsOwnLine()
        {
            Assert.Equal((0, "1\n22\n333\n", ""), Run("a1 b22 c333 d", @"\d+"));
        }

        [Fact]
        public void FormatFillsNamedNumberedAndWholeGroups()
        {
            // Group 2, "(x)?", never takes part in a match, so ${2} prints as empty and each line
            // ends with "|".
            Assert.Equal("a|1|a1|\nb|22|b22|\n", Run("a1 b22", @"(?<l>\w)(\d+)(x)?", "-f", "${l}|${1}|${0}|${2}").Out);
            Assert.Equal("a\nb\n", Run("a1 b2", @"(?<l>\w)\d", "--format", "${l}").Out);
            // A whitespace-only format prints the whole match, as the expected "a1" and "b2" show.
            Assert.Equal("a1\nb2\n", Run("a1 b2", @"\w\d", "--format", "  ").Out);
        }

        [Theory]
        [InlineData()]
        [InlineData("-x")]
        public void UsageOnStandardErrorWithExitCode255(params string[] args)
        {
            var r = Run("a1", args);
            Assert.Equal(255, r.Code);
            Assert.Equal("", r.Out);
            Assert.Contains("the regular expression", r.Err);
        }

        [Fact]
        public void InvalidPatternReportsExceptionWithExitCode255()
        {
            var r = Run("a1", "(");
            Assert.Equal(255, r.Code);
            Assert.StartsWith("Exception occurred:", r.Err);
        }

        [Fact]
        public void RegexPrintReadsAndWritesUtf8()
        {
            var output = new MemoryStream();
            Program.regex_print(new MemoryStream(Encoding.UTF8.GetBytes("caf\u00e9 ok")), output, @"\S+", "<${0}>");
            Assert.Equal("<caf\u00e9>\n<ok>\n", Encoding.UTF8.GetString(output.ToArray()).Replace("\r\n", "\n"));
        }
    }
}
