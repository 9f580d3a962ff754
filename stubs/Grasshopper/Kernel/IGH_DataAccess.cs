// Stand-in for Grasshopper's IGH_DataAccess and the host's side of it, which hands a solve its
// input values and keeps the lists that the solve sets on its outputs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Grasshopper.Kernel
{
    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);
        bool SetDataList(int paramIndex, IEnumerable data);
    }

    internal class GH_DataAccess : IGH_DataAccess
    {
        private readonly object[] inputs;
        private readonly List<object>[] outputs;

        internal GH_DataAccess(object[] inputs, List<object>[] outputs)
        {
            this.inputs = inputs;
            this.outputs = outputs;
        }

        /// <summary>
        /// Gives false, and leaves destination as it is, for an input that has no data.
        /// </summary>
        public bool GetData<T>(int index, ref T destination)
        {
            if (inputs[index] == null) return false;
            destination = (T)inputs[index];
            return true;
        }
        public bool SetDataList(int paramIndex, IEnumerable data)
        {
            outputs[paramIndex] = data.Cast<object>().ToList();
            return true;
        }
    }
}
