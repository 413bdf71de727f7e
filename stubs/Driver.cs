// Stand-in for the oscilloscope's IVI-COM driver interop, which can't be had here: it simulates the
// driver and the instrument, with only the members that src/App.cs calls.
using System;
using System.Linq;

namespace Agilent.AgilentInfiniium.Interop
{
    public enum AgilentInfiniiumTimeOutEnum { }

    public class AgilentInfiniium
    {
        private Identity identity;

        public bool Initialized { get; private set; }
        public Identity Identity => Session(identity);
        public Measurements Measurements => Session(new Measurements());
        public Utility Utility => Session(new Utility());

        private T Session<T>(T part) =>
            Initialized ? part : throw new InvalidOperationException("The driver is not initialized.");

        // The option string holds comma-separated name=value pairs; DriverSetup holds "Model=X".
        public void Initialize(string resourceDescriptor, bool idQuery, bool reset, string optionString)
        {
            var options = optionString.Split(',').Select(o => o.Split('=', 2))
                .ToDictionary(o => o[0].Trim(), o => o.Length > 1 ? o[1].Trim() : "", StringComparer.OrdinalIgnoreCase);
            if (!(options.TryGetValue("Simulate", out string simulate) && bool.TryParse(simulate, out bool on) && on))
                throw new InvalidOperationException(
                    "No instrument can be reached at " + resourceDescriptor + "; only Simulate=true runs here.");
            options.TryGetValue("DriverSetup", out string setup);
            string model = setup != null && setup.StartsWith("Model=") ? setup.Substring(6).Trim() : "";
            identity = new Identity { InstrumentModel = model == "" ? "SIM-SCOPE" : model };
            Initialized = true;
        }

        public void Close() => Initialized = false;
    }

    public class Identity
    {
        public string Revision => "1.0.0";
        public string Vendor => "Simulated stand-in";
        public string Description => "Simulated stand-in for the oscilloscope's IVI-COM driver";
        public string InstrumentModel { get; internal set; }
        public string InstrumentFirmwareRevision => "SIM-1.0";
    }

    public class Measurements
    {
        public Measurement this[string channel] => new Measurement();
    }

    public class Measurement
    {
        // A 1 kHz sine of 1000 samples, 1 us apart, centred on the trigger at X = 0.
        public void ReadWaveform(AgilentInfiniiumTimeOutEnum maxTimeMilliseconds, ref double[] waveformArray,
            ref double initialX, ref double xIncrement)
        {
            double x0 = -500e-6, dx = 1e-6;
            waveformArray = Enumerable.Range(0, 1000).Select(i => Math.Sin(2 * Math.PI * 1000 * (x0 + i * dx))).ToArray();
            initialX = x0;
            xIncrement = dx;
        }
    }

    public class Utility
    {
        // The simulated instrument's error queue is empty after the reset.
        public void ErrorQuery(ref int errorCode, ref string errorMessage)
        {
            errorCode = 0;
            errorMessage = "No error";
        }
    }
}
