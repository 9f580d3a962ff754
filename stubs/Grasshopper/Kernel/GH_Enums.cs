// Stand-in for Grasshopper's GH_ParamAccess and GH_Exposure, with the values that the plug-in uses.
namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess
    {
        item,
        list
    }

    public enum GH_Exposure
    {
        primary
    }
}
