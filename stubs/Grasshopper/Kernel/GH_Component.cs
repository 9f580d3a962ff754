// Stand-in for Grasshopper's GH_Component. Grasshopper is the CAD host that loads this plug-in; no
// registry serves it, so only the members that the plug-in calls are here, plus the host's side:
// registering a component's inputs and outputs, running one solve, and reading its name, tab,
// panel and icon.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Grasshopper.Kernel
{
    public abstract class GH_Component
    {
        private readonly string name;
        private readonly string category;
        private readonly string subCategory;
        private readonly List<object> defaults = new List<object>();
        private int outputCount;

        /// <summary>
        /// Registers the inputs and outputs, as Grasshopper does when it creates a component.
        /// </summary>
        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
        {
            this.name = name;
            this.category = category;
            this.subCategory = subCategory;
            RegisterInputParams(new GH_InputParamManager(this));
            RegisterOutputParams(new GH_OutputParamManager(this));
        }

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);
        public abstract GH_Exposure Exposure { get; }
        protected abstract Bitmap Icon { get; }
        public abstract Guid ComponentGuid { get; }

        public string Name
        {
            get
            {
                return name;
            }
        }
        public string Category
        {
            get
            {
                return category;
            }
        }
        public string SubCategory
        {
            get
            {
                return subCategory;
            }
        }
        public Bitmap Icon_24x24
        {
            get
            {
                return Icon;
            }
        }

        /// <summary>
        /// Runs one solve. values[i] is the data that the host gives input i: null gives it no data,
        /// and an input past the end of values takes the default registered for it. Hands back each
        /// output's list, or null for an output that the solve left unset.
        /// </summary>
        public List<object>[] Solve(params object[] values)
        {
            object[] inputs = new object[defaults.Count];
            for (int i = 0; i < inputs.Length; i++)
            {
                inputs[i] = i < values.Length ? values[i] : defaults[i];
            }
            List<object>[] outputs = new List<object>[outputCount];
            SolveInstance(new GH_DataAccess(inputs, outputs));
            return outputs;
        }

        public class GH_InputParamManager
        {
            private readonly GH_Component owner;

            internal GH_InputParamManager(GH_Component owner)
            {
                this.owner = owner;
            }

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string @default)
            {
                owner.defaults.Add(@default);
                return owner.defaults.Count - 1;
            }
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double @default)
            {
                owner.defaults.Add(@default);
                return owner.defaults.Count - 1;
            }
        }

        public class GH_OutputParamManager
        {
            private readonly GH_Component owner;

            internal GH_OutputParamManager(GH_Component owner)
            {
                this.owner = owner;
            }

            public int AddBrepParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return owner.outputCount++;
            }
        }
    }
}
