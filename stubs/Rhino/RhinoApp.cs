// Stand-in for Rhino's RhinoApp: Rhino is the CAD host and cannot run here. Standard output stands
// in for Rhino's command line.
using System;

namespace Rhino
{
    public static class RhinoApp
    {
        public static void WriteLine(string message)
        {
            Console.WriteLine(message);
        }
    }
}
