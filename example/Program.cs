using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using Rhino.Geometry;
using TPSR7GH;

namespace Example
{
    /// <summary>
    /// Does Grasshopper's part with this plug-in, through the stand-in in stubs/: loads the library
    /// and its component, gives the component a G-code file's text, a position and, where given, the
    /// tool's radius and length, runs one solve and prints each solid's bounding box in place of
    /// Rhino's viewport.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: example.exe FILE POSITION [RTOOL LTOOL]");
                return 1;
            }

            TPSR7GHInfo info = new TPSR7GHInfo();
            TPS_simulate component = new TPS_simulate();
            Console.WriteLine(info.Name + ": " + info.Description);
            Console.WriteLine(component.Name + " in tab " + component.Category + ", panel " + component.SubCategory + ", icon " + component.Icon_24x24.Width + "x" + component.Icon_24x24.Height);

            List<object> values = new List<object> { File.ReadAllText(args[0]) };
            for (int i = 1; i < args.Length; i++)
            {
                values.Add(double.Parse(args[i], CultureInfo.InvariantCulture));
            }

            List<object> solids = component.Solve(values.ToArray())[0];
            if (solids == null || solids.Count == 0)
            {
                Console.WriteLine("The output is empty.");
            }
            else
            {
                foreach (object solid in solids)
                {
                    BoundingBox box = ((Brep)solid).GetBoundingBox(true);
                    Console.WriteLine(box.Min + " to " + box.Max);
                }
            }
            return 0;
        }
    }
}
