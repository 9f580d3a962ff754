using System;

using System.Drawing;
using Grasshopper.Kernel;

namespace TPSR7GH
{
    /// <summary>
    /// Assembly metadata that Grasshopper reads to describe this library.
    /// </summary>
    public class TPSR7GHInfo : GH_AssemblyInfo
    {
        public override string Name
        {
            get
            {
                return "TPSR7GH Info";
            }
        }
        public override Bitmap Icon
        {
            get
            {
                //Return a 24x24 pixel bitmap to represent this GHA library.
                return null;
            }
        }
        public override string Description
        {
            get
            {
                //Return a short string describing the purpose of this GHA library.
                return "GH Addon for Timber Plate Structures";
            }
        }
        public override Guid Id
        {
            get
            {
                // This ID identifies the plug-in library, so it must stay fixed across builds.
                return new Guid("BA894DC4-653A-4FF5-BBBC-E0F33D8B36A5");
            }
        }

        public override string AuthorName
        {
            get
            {
                //Return a string identifying you or your company.
                return "Sample Author";
            }
        }
        public override string AuthorContact
        {
            get
            {
                //Return a string representing your preferred contact details.
                return "contact@author.example";
            }
        }
    }
}
