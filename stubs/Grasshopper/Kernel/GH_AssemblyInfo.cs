// Stand-in for Grasshopper's GH_AssemblyInfo, through which the host reads what a library is.
using System;
using System.Drawing;

namespace Grasshopper.Kernel
{
    public abstract class GH_AssemblyInfo
    {
        public abstract string Name { get; }
        public abstract Bitmap Icon { get; }
        public abstract string Description { get; }
        public abstract Guid Id { get; }
        public abstract string AuthorName { get; }
        public abstract string AuthorContact { get; }
    }
}
