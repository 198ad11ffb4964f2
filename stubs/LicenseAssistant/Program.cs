// Plain stand-in for the maker's licence assistant (EvdaniaLizenzAssistent.exe): 012's
// HeMultilocationLicenseChecker.ShowLicenseFileActivationDialog starts it with the licence reading key as its argument
// and the licence folder as its working directory, waits for it and then re-reads the licence location (a
// liclocation.dat the assistant would leave there). This one activates nothing, writes no file, says so and ends as
// a refused activation: the licence stays as it was.
using System;

namespace LicenseAssistant
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            Console.Error.WriteLine("EvdaniaLizenzAssistent (stand-in): no licence is activated, the licence stays as it is");
            return 1;
        }
    }
}
