/*
 * Each test runs App.Main afresh with the console redirected, then checks the captured lines for
 * the order the app must keep: identity right after initialization, fifty waveform values two
 * lines after the point count, a zero error code just before the close, and the close before the
 * exit prompt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace CS_Example1.Tests
{
    // One class, since every test swaps the shared Console.
    public class AppTests
    {
        private static List<string> Run()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            // Empty input makes any console read return at once rather than wait.
            Console.SetIn(new StringReader(""));
            App.Main(new string[0]);
            // Trimming '\r' lets lines match whether the writer ended them with "\r\n" or "\n".
            return output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToList();
        }

        [Fact]
        public void PrintsIdentityAfterInitialize()
        {
            var lines = Run();
            int initialized = lines.IndexOf("  Driver Initialized");
            Assert.True(initialized >= 0);
            Assert.StartsWith("Revision:", lines[initialized + 1]);
            Assert.StartsWith("Model:       SIM-SCOPE", lines[initialized + 4]);
        }

        [Fact]
        public void PrintsFirstFiftyWaveformPoints()
        {
            var lines = Run();
            int points = lines.FindIndex(l => l.StartsWith("  Points: "));
            // Substring(10) skips the ten-character "  Points: " prefix, so "  Points: 1000, …"
            // parses as 1000.
            Assert.True(int.Parse(lines[points].Split(',')[0].Substring(10)) > 50);
            Assert.Equal(50, lines[points + 2].Split(", ", StringSplitOptions.RemoveEmptyEntries).Length);
        }

        [Fact]
        public void DrainsErrorQueueUntilCodeZero()
        {
            var lines = Run();
            int query = lines.FindIndex(l => l.StartsWith("ErrorQuery: "));
            Assert.StartsWith("ErrorQuery: 0,", lines[query]);
            Assert.Equal("  Driver Closed", lines[query + 1]);
        }

        [Fact]
        public void ClosesDriverBeforeDone()
        {
            var lines = Run();
            int closed = lines.IndexOf("  Driver Closed");
            Assert.True(closed >= 0 && closed < lines.IndexOf("Done - Press Enter to Exit"));
        }
    }
}
