/*
 * Grasshopper component that previews a CNC machine at one moment of a G-code program.
 * SolveInstance reads the program text, a position fraction and the tool radius and length, then
 * passes them to cncanim. cncanim picks one program line and parses its X, Y, Z, A and B words. If
 * X, Y and Z all parse, it builds the table, tool, spindle head and frame as a list of Breps
 * around that point, turning the head by A and tilting it by B. Every solve rebuilds all geometry
 * from scratch, and nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Rhino;
using Rhino.Geometry;
using Rhino.Collections;
using Grasshopper.Kernel;
using System.Drawing;

namespace TPSR7GH
{
    public class TPS_simulate : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public TPS_simulate()
          : base("TPS_NCsimulation", "TPS_NCsimulation",
              "Simulation",
              "TPSR7", "CNC")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The default program "0" holds no axis words, so an unconnected component outputs an
            // empty list.
            pManager.AddTextParameter("G-Code", "G-Code", "G-Code", GH_ParamAccess.item, "0");
            // Position is read as a fraction of the whole program: 0 selects the first line and
            // values just under 1 the last, while 1 or more lands past the end and draws nothing.
            pManager.AddNumberParameter("Position", "Position", "Position", GH_ParamAccess.item, 0.0);
            // Rtool is the cutter cylinder's radius and Ltool its length; Ltool also sets how far
            // from the programmed point the spindle parts begin.
            pManager.AddNumberParameter("Rtool", "Rtool", "Rtool", GH_ParamAccess.item, 10.0);
            pManager.AddNumberParameter("Ltool", "Ltool", "Ltool", GH_ParamAccess.item, 150.0);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // A list output keeps the table, tool, head and frame solids as separate Breps in a
            // fixed order.
            pManager.AddBrepParameter("tool", "tool", "tool", GH_ParamAccess.list);
        }

        
        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">
        /// The DA object is used to retrieve from inputs and store in outputs.
        /// </param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // GetData overwrites these starting values, so the early returns below only fire when
            // an input supplies no usable item.
            string gcode = null;
            double pos = 0.5;
            double length = 150.0;
            double rtool = 10.0;

            if (!DA.GetData(0, ref gcode)) return;
            if (!DA.GetData(1, ref pos)) return;
            if (!DA.GetData(2, ref rtool)) return;
            if (!DA.GetData(3, ref length)) return;

            // cncanim always returns a list, so when the selected line has no complete X, Y, Z
            // position an empty list reaches the output.
            List<Brep> resultbreps = cncanim(gcode, pos, rtool, length);

            if (resultbreps != null)
            {
                DA.SetDataList(0, resultbreps);
            }
        }
        /// <summary>
        /// Builds the machine snapshot for one program line. Null text, an out-of-range line, a
        /// missing or unparsable X, Y or Z, or an invalid point each leave the list empty rather
        /// than throwing.
        /// </summary>
        private List<Brep> cncanim(string gcode, double pos, double Rtool, double Ltool)
        {
            List<Brep> result = new List<Brep>();

            if (gcode != null)
            {
                // Only '\n' splits lines, so a '\r' from CRLF endings stays on the last word. The
                // Float style's trailing-whitespace allowance still lets that number parse.
                string[] lines = gcode.Split(new[] { '\n' });

                int line = 0;

                if (pos >= 0.0)
                {
                    double posperline = pos / (1.0 / lines.Length);

                    line = (int)posperline;
                }

                // Axis values are not carried over from earlier lines, so a line that omits any of
                // X, Y or Z draws nothing.
                bool setx = false, sety = false, setz = false, setb = false, seta = false;
                double x = 0.0, y = 0.0, z = 0.0, b = 0.0, a = 0.0;

                if (line >= 0 && line <= lines.Length-1)
                {
                    // Words split only on single spaces and letters match case-sensitively. A word
                    // like "X10Y20" counts as X with the unparsable number "10Y20".
                    string[] words = lines[line].Split(new[] { ' ' });
                    foreach (string word in words)
                    {
                        // One-character words carry no number and are skipped, and letters such as
                        // G or F fall through all five tests.
                        if (word.Length > 1)
                        {
                            if (word[0] == 'X')
                            {
                                string number = word.Remove(0, 1);
                                // An axis counts as set only when its number parses, with a decimal point whatever the culture.
                                if (Double.TryParse(number, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x)) setx = true;
                            }
                            if (word[0] == 'Y')
                            {
                                string number = word.Remove(0, 1);
                                if (Double.TryParse(number, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out y)) sety = true;
                            }
                            if (word[0] == 'Z')
                            {
                                string number = word.Remove(0, 1);
                                if (Double.TryParse(number, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out z)) setz = true;
                            }
                            if (word[0] == 'B')
                            {
                                string number = word.Remove(0, 1);
                                if (Double.TryParse(number, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out b)) setb = true;
                            }
                            if (word[0] == 'A')
                            {
                                string number = word.Remove(0, 1);
                                if (Double.TryParse(number, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out a)) seta = true;
                            }
                        }
                    }
                    if (setx && sety && setz)
                    {
                        Point3d point = new Point3d(x, y, z);
                        if (point.IsValid)
                        {

                            {
                                //range mechanical
                                Point3d c = new Point3d(750, 1250, -25);

                                // This Plane overload takes world Z as its X axis and world X as
                                // its Y axis, making its normal world Y. The box is therefore a
                                // 50-thick slab from z -50 to 0, spanning x 0 to 1500 and y 0 to
                                // 2500, fixed whatever the tool position.
                                Box b1 = new Box(new Plane(c, Plane.WorldXY.Normal, Plane.WorldXY.XAxis), new Interval(-25, 25), new Interval(-750, 750), new Interval(-1250, 1250));
                                result.Add(b1.ToBrep());
                            }
                            {
                                //tool center pount definition
                                Plane ntcp = new Plane(point, point + new Vector3d(-1.0, 0.0, 0.0), point + new Vector3d(0.0, -1.0, 0.0));
                                
                                //pseudo tcp point default orientation z up
                                Plane ptcp = new Plane(point, point + new Vector3d(-1.0, 0.0, 0.0), point + new Vector3d(0.0, -1.0, 0.0));
                                
                                
                                // Both frames start identical: built from three points, their X
                                // axis is world -X, Y is world -Y and the normal is world +Z. The
                                // head only rotates when both A and B parsed, so either one alone
                                // is ignored.
                                if (setb && seta) {
                                    RhinoApp.WriteLine("Line " + line.ToString() + " A=" + a.ToString() + ", B=" + b.ToString());
                                    // ntcp only turns by A about the vertical, so its Z axis stays
                                    // world up; parts hung on it follow A but not B.
                                    ntcp.Rotate((Math.PI / 180.0) * a, ptcp.ZAxis);
                                    
                                    ptcp.Rotate((Math.PI / 180.0) * a, ptcp.ZAxis);
                                    
                                    // The tilt is about ptcp's X axis after the A turn, so the
                                    // order of these two rotations decides the final tool
                                    // direction.
                                    ptcp.Rotate((Math.PI / 180.0) * (b * -1.0), ptcp.XAxis);
                                    
                                }
                                {
                                    // The capped cutter stands Ltool along ptcp's normal from the
                                    // programmed point, which makes that point the tool tip.
                                    Circle c = new Circle(ptcp, Rtool);
                                    Cylinder cy = new Cylinder(c, Ltool);
                                    result.Add(cy.ToBrep(true, true));
                                }
                                {
                                    // Moving the origin to the tool's upper end makes the spindle
                                    // offsets below relative to the spindle nose.
                                    ptcp.Origin = ptcp.Origin + ptcp.Normal * Ltool;

                                     Circle c = new Circle(ptcp, 55.0);
                                    Cylinder cy = new Cylinder(c, 106.0);
                                    result.Add(cy.ToBrep(true, true));

                                     Circle c2 = new Circle(ptcp, 31.5);
                                     // The negative height runs this cylinder 50 back toward the
                                     // tip, overlapping the tool.
                                     Cylinder cy2 = new Cylinder(c2, -50.0);
                                     result.Add(cy2.ToBrep(true, true));

                                    // Centred 266.3 up the normal with half-height 160.3, the box
                                    // spans 106 to 426.6, starting where the 106-tall cylinder
                                    // ends.
                                    Box b1 = new Box(new Plane(ptcp.Origin + (ptcp.Normal * +266.3), ptcp.XAxis, ptcp.YAxis), new Interval(-71.25, 71.25), new Interval(-70.5, 70.5), new Interval(-160.3, 160.3));
                                    result.Add(b1.ToBrep());
                                }
                                {
                                    // The 92-radius cylinder on p2 runs 268.85 along the tilted
                                    // frame's -X, so it follows the B tilt.
                                    Point3d p2 = new Point3d(ptcp.Origin + (ptcp.Normal * 190.0) + (ptcp.XAxis * (-121)));

                                    Circle c = new Circle(new Plane(p2, ptcp.XAxis), 92.0);
                                    Cylinder cy = new Cylinder(c, -268.85);
                                    result.Add(cy.ToBrep(true, true));


                                    // The -134.42 offset puts the box centre halfway along that
                                    // 268.85 cylinder. Lifting it by its half-height 199.5 puts
                                    // its lower face at p2's height when B is zero.
                                    Point3d p3 = new Point3d(p2 + (ptcp.XAxis * -134.42) + (ntcp.ZAxis * (196.3 + 3.2)));
                                    Box b1 = new Box(new Plane(p3, ntcp.XAxis, ntcp.YAxis), new Interval(-134.425, +134.425), new Interval(-92, 92), new Interval(-196.3 - 3.2, 196.3 + 3.2));
                                    result.Add(b1.ToBrep());




                                    // Subtracting X times -215.92 moves p4 215.92 along ntcp's +X
                                    // and then 120.5 up, and the 90-radius cylinder stands
                                    // vertically from there.
                                    Point3d p4 = new Point3d(p3 + ntcp.ZAxis * 120.5 - ntcp.XAxis * +(-106.1 - 109.82));
                                    Circle c2 = new Circle(new Plane(p4, ntcp.ZAxis), 90.0);
                                    Cylinder cy2 = new Cylinder(c2, 105);
                                    result.Add(cy2.ToBrep(true, true));

                                    // From here on the boxes use world axes and ignore A and B.
                                    // Centred 855 above p4 with half-height 750, this column
                                    // starts 105 above p4, where the cylinder ends.
                                    Point3d p5 = new Point3d(p4 + ntcp.ZAxis * 855);
                                    Box b5 = new Box(new Plane(p5, Plane.WorldXY.XAxis, Plane.WorldXY.YAxis), new Interval(-150, 150), new Interval(-125, 125), new Interval(-750, 750));
                                    result.Add(b5.ToBrep());

                                    Point3d p6 = new Point3d(p4 - ntcp.ZAxis * (99.5 + 8.7) - Plane.WorldXY.YAxis * 300 );
                                    // Overwriting X and Z fixes the beam centre at x 750.919 and z
                                    // 1286, so only its Y, the head's Y less 300, follows the
                                    // tool.
                                    p6.X = 750.919;
                                    p6.Z = 1286;
                                    Box b6 = new Box(new Plane(p6, Plane.WorldXY.XAxis, Plane.WorldXY.YAxis), new Interval(-1700, 1700), new Interval(-175, 175), new Interval(-300, 300));
                                    result.Add(b6.ToBrep());

                                    // With ntcp's Z always world up, p7 lands at x -649.081 and z
                                    // 206, and p8 sits 2800 further at x 2150.919. The uprights'
                                    // outer faces meet the beam ends at x -949.081 and 2450.919,
                                    // and their tops meet the beam's underside at z 986.
                                    Point3d p7 = new Point3d(p6 - ntcp.ZAxis * 1080 - Plane.WorldXY.XAxis * 1400);
                                    Box b7 = new Box(new Plane(p7, Plane.WorldXY.XAxis, Plane.WorldXY.YAxis), new Interval(-300, 300), new Interval(-175, 175), new Interval(-780, 780));
                                    result.Add(b7.ToBrep());

                                    Point3d p8 = new Point3d(p7 + Plane.WorldXY.XAxis * (2800));
                                    Box b8 = new Box(new Plane(p8, Plane.WorldXY.XAxis, Plane.WorldXY.YAxis), new Interval(-300, 300), new Interval(-175, 175), new Interval(-780, 780));
                                    result.Add(b8.ToBrep());

                                    // p9 returns to x 750.919 at z -362, so the 424-thick base
                                    // spans z -574 to -150, flush with the uprights' feet. It
                                    // shares the beam's Y, so it also moves with the head in Y.
                                    Point3d p9 = new Point3d(p8 - Plane.WorldXY.ZAxis *(568) - Plane.WorldXY.XAxis * 1400);
                                    Box b9 = new Box(new Plane(p9, Plane.WorldXY.XAxis, Plane.WorldXY.YAxis), new Interval(-350, 350), new Interval(-3400, 3400), new Interval(-212, 212));
                                    result.Add(b9.ToBrep());
                                    
                                }
                            }

                        }

                    }
                }
            }
            
            
            // The result is either empty or ordered as table, tool, spindle parts, then head and
            // frame.
            return result;
        }
        /// <summary>
        /// The Exposure property controls where in the panel a component icon 
        /// will appear. There are seven possible locations (primary to septenary), 
        /// each of which can be combined with the GH_Exposure.obscure flag, which 
        /// ensures the component will only be visible on panel dropdowns.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.primary; }
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// You can add image files to your project resources and access them like this:
        /// return Resources.IconForThisComponent;
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return TPSR7GH.Properties.Resources.play;
            }
        }

        /// <summary>
        /// Each component must have a unique Guid to identify it. 
        /// It is vital this Guid doesn't change otherwise old ghx files 
        /// that use the old ID will partially fail during loading.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{c26d6638-e448-4a0e-9124-ce1d4c64c15c}"); }
        }

        public  object Resources { get; private set; }
    }
}
