using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
// HOW TO USE
// in the techie commandline:
// first argument must be the .NET regex pattern
// input file passed via stdin
// output file given via stdout
// if you add
// --format "The capturegroup ${groupname0} is important, but so is: ${groupname1}." (or -f instead of --format)
// then the return structure is formatted in the provided pattern
// in order to address the matching part of the regex just use ${0} or any capturegroup as desired



namespace RegExProgram
{
    public class Program
    {
        static readonly Encoding ENCODING_INPUT = Encoding.UTF8;
        /// <summary>
        /// Output is UTF-8 like the input, without a byte order mark.
        /// </summary>
        static readonly Encoding ENCODING_OUTPUT = new UTF8Encoding(false);

        public static void Main(string[] args)
        {
            try
            {
                using (Stream input = Console.OpenStandardInput())
                using (Stream output = Console.OpenStandardOutput())
                {

                    // Any pattern that starts with '-' is taken as a request for help, so such a
                    // pattern must begin with an escape like \- instead.
                    if (args.Length < 1 || args[0].FirstOrDefault() == '-' || args[0] == "--help")
                    {
                        Console.Error.WriteLine(AppDomain.CurrentDomain.FriendlyName);
                        Console.Error.WriteLine(@"RegEx.exe ""the regular expression""");
                        Console.Error.WriteLine(@"All files read from stdin and printed to stdout");
                        Environment.Exit(-1);
                    }
                    else
                    {
                        // The template is used only when there are exactly three arguments; with
                        // any other count the extra arguments are ignored and whole matches are
                        // printed.
                        if (args.Length == 3 && (args[1] == "-f" || args[1] == "--format"))
                        {
                            regex_print(input, output, args[0], args[2]);
                        }
                        else
                        {
                            regex_print(input, output, args[0]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception occurred:");
                Console.Error.WriteLine(e.ToString());
                Environment.Exit(-1);
            }
        }

        public static void regex_print(Stream input, Stream output, string regex, string format = null)
        {
            // leaveOpen is true so that disposing the writer flushes it but leaves stdout to be
            // closed by the caller.
            using (StreamWriter sw = new StreamWriter(output, ENCODING_OUTPUT, 1024, true))
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms, ENCODING_INPUT, true))
                {
                    byte[] buffer = new byte[1024];
                    int count = 0;
                    do
                    {
                        count = input.Read(buffer, 0, buffer.Length);
                        bw.Write(buffer, 0, count);
                    }
                    while (count > 0);
                }

                // Rewind so the reader starts at the first buffered byte.
                ms.Position = 0;

                using (StreamReader sr = new StreamReader(ms, ENCODING_INPUT, false, 1024, true))
                {
                    string data = sr.ReadToEnd();

                    Regex rex = new Regex(regex);

                    foreach (Match match in rex.Matches(data))
                    {
                        // A template that is only whitespace counts as no template.
                        if (string.IsNullOrWhiteSpace(format))
                        {
                            sw.WriteLine(match.Value);
                        }
                        else
                        {
                            string line = format;

                            foreach (var gn in rex.GetGroupNames())
                            {
                                // This is plain text replacement, not Regex.Replace syntax. Groups
                                // are replaced in GetGroupNames order, so a captured value that
                                // itself contains ${name} can be replaced again by a later group.
                                // A group that did not take part in the match inserts an empty
                                // string.
                                line = line.Replace(string.Format(@"${{{0}}}", gn), match.Groups[gn].Value);
                            }

                            sw.WriteLine(line);
                        }
                    }
                }
            }
        }
    }
}
