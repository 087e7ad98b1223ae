/*
 * Holds one NGI feature: its id, geometry type, optional label, and the counts that divide one
 * flat vertex list into parts. PrimitiveCount is the part or polygon count of the multi types.
 * NumParts holds ring counts, one entry for POLYGON and one per polygon for MULTIPOLYGON.
 * VertexCounts holds one entry per part or ring in file order, and NGIWriter walks Vertices using
 * these counts as offsets.
 */
using System;
using System.Collections.Generic;


namespace LANTEREL.InterConversion.NGIClass
{
    public class NGIRecord
    {
        private int _id = 0;
        private String _spatialType = null;
        private int _primitiveCount = 0;
        private IList<int> _numParts = new List<int>();
        private IList<int> _vertexCounts = new List<int>();
        private IList<NGIPoint> _vertices = new List<NGIPoint>();
        /// <summary>
        /// NGIReader fills this only for TEXT records.
        /// </summary>
        private string _text = null;

        #region Constructors
        public NGIRecord()
        { }

        public NGIRecord(int id)
        {
            _id = id;
        }
        #endregion

        #region Properties
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public String SpatialType
        {
            get { return _spatialType; }
            set { _spatialType = value; }
        }
        public int PrimitiveCount
        {
            get { return _primitiveCount; }
            set { _primitiveCount = value; }
        }
        public IList<int> NumParts
        {
            get { return _numParts; }
            set { _numParts = value; }
        }
        public IList<int> VertexCounts
        {
            get { return _vertexCounts; }
            set { _vertexCounts = value; }
        }
        public IList<NGIPoint> Vertices
        {
            get { return _vertices; }
            set { _vertices = value; }
        }
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        #endregion
    }
}
