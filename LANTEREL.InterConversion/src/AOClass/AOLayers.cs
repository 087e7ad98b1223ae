/*
 * Holds a list of AOLayer objects that starts empty; Layers returns that same list instance, so
 * callers add to it and read from it directly.
 */
using System.Collections.Generic;

using LANTEREL.InterConversion.NGIClass;


namespace LANTEREL.InterConversion.AOClass
{
    public class AOLayers
    {
        private IList<AOLayer> _layers = new List<AOLayer>();

        #region Constructors
        public AOLayers()
        { }
        #endregion

        #region Properties
        public IList<AOLayer> Layers
        {
            get { return _layers; }
        }
        #endregion
    }
}
