using System;
using System.Reflection;

namespace Tinterr.Tests
{
    /// <summary>
    /// Runs one window scenario of Scenarios in a process of its own. Tinterr reads its command
    /// line (an argument renders forward and exits), so the scenario is named by the environment
    /// variable TINTERR_SCENARIO, and the process gets no argument.
    /// </summary>
    static class Driver
    {
        [STAThread]
        static int Main()
        {
            string name = Environment.GetEnvironmentVariable("TINTERR_SCENARIO");
            try
            {
                typeof(Scenarios).GetMethod(name).Invoke(null, null);
                Console.WriteLine("scenario passed");
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return 1;
            }
        }
    }
}
