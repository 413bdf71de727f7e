using System;
using Agilent.AgilentInfiniium.Interop;

//==============================================================================
// Unless otherwise noted, all references to STANDARD refer to the VPP-3.4
// IVI-COM Architecture Specification.  The specification is kept up-to-date
// with errata, this is the latest available version.  It can be found here:
// http://www.ivifoundation.org/specifications/Default.aspx
//==============================================================================

namespace CS_Example1
{
    public class App
    {
        //======================================================================
        //  Entry Point
        //======================================================================
        [STAThread]
        public static void Main(string[] args)
        {
            // Kept outside the try so the finally block can see it; it stays null if construction
            // throws.
            AgilentInfiniium driver = null;

            try
            {
                // Create the IVI driver class
                driver = new AgilentInfiniium();

                // Replace the resource descriptor with the instrument's address.

                string resourceDescriptor = "GPIB0::18::INSTR";

                // For testing without instruments, set simulation = true.

                string optionString = "QueryInstrStatus=true, Simulate=true, DriverSetup= Model=, Trace=false";
                bool idQuery        = true;        // module-specific default from IVI-3.10
                bool reset          = true;        // module-specific default from IVI-3.10

                // Must succeed before any Identity, Measurements or Utility access; if it throws,
                // Initialized stays false and Close is skipped.
                driver.Initialize(resourceDescriptor, idQuery, reset, optionString);

                System.Console.WriteLine("  Driver Initialized");

                // Read Adapter Properties

                string revision = driver.Identity.Revision;
                System.Console.WriteLine("Revision:    {0}", revision);
                string vendor = driver.Identity.Vendor;
                System.Console.WriteLine("Vendor:      {0}", vendor);
                string description = driver.Identity.Description;
                System.Console.WriteLine("Description: {0}", description);
                string model = driver.Identity.InstrumentModel;
                System.Console.WriteLine("Model:       {0}", model);
                string firmRev = driver.Identity.InstrumentFirmwareRevision;
                System.Console.WriteLine("FirmwareRev: {0}\n", firmRev);

                // Read Waveform Data
                AgilentInfiniiumTimeOutEnum maxTimeMilliseconds = (AgilentInfiniiumTimeOutEnum)(-1);
                double[] waveformArray = {0};
                double initialX, xInc;
                int actualPoints;
                
                initialX = 0;
                xInc = 0;

                System.Console.WriteLine("Reading waveform data...");
                // The array and both doubles are passed by ref, so the driver replaces them; the
                // single-element initial array is only a placeholder, and the length must be read
                // back afterwards.
                driver.Measurements["Channel1"].ReadWaveform(maxTimeMilliseconds, ref waveformArray, ref initialX, ref xInc);
                
                // Taken from the returned array, since ReadWaveform reports no separate point
                // count.
                actualPoints = waveformArray.Length;
		            System.Console.Write("  Points: {0},  pInitialX: {1},  pXIncrement: {2}\n  Initial Waveform Data:\n  ", 
		                actualPoints, initialX, xInc);
                
                // Display the points read (limit to 50 points).
                int pointsToDisplay = actualPoints;
                    // Caps console output at 50 values; an empty waveform prints no values at all.
                    if (pointsToDisplay > 50)
                    {
                        pointsToDisplay = 50;
                    }
                for (int i = 0; i < pointsToDisplay; i++)
                {
                    System.Console.Write("{0}, ", waveformArray[i]);
                }
                System.Console.WriteLine();
                
                int errCode = -1;
                string errMessage = null;
                
                System.Console.WriteLine("");
                // Starts at -1 so the loop runs at least once, then stops only when the driver
                // reports code 0, draining every queued error first.
                while (errCode != 0) 
                {
                    driver.Utility.ErrorQuery(ref errCode, ref errMessage);
                    System.Console.WriteLine("ErrorQuery: {0}, {1}", errCode, errMessage);                    
                }
            }
            catch (System.Exception ex)
            {
                //  An error occured, typically this is an IVI error or VISA error
                System.Console.WriteLine(ex.Message);
            }
            finally
            {
                //  Cleanup to assure the driver is closed
                if ((null != driver) && driver.Initialized)
                {
                    // Runs on success and on any caught exception, releasing the instrument
                    // session before the final prompt.
                    driver.Close();
                    System.Console.WriteLine("  Driver Closed");
                }
            }

            System.Console.WriteLine("\nDone - Press Enter to Exit");
            // Holds the console window open until Enter is pressed.
            System.Console.ReadLine();
        }
    }
}
