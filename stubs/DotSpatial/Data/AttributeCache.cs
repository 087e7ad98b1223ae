// Stand-in for DotSpatial 1.x (DotSpatial.Data): only the members LANTEREL ShpViewer calls, reading through NetTopologySuite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DotSpatial.Symbology;

namespace DotSpatial.Data
{
    /// <summary>
    /// Reads a source's attribute rows page by page (virtual-mode grids) and buffers one row's edits.
    /// The source is a feature set (the rows of its DataTable) or a layer's selection (the selected rows, in order).
    /// </summary>
    public class AttributeCache
    {
        private const int MaxPages = 4;
        private readonly DataTable _table;
        private readonly IList<DataRow> _rows;
        private readonly int _rowsPerPage;
        private readonly List<DataPage> _pages = new List<DataPage>();
        private int _editRowIndex = -1;

        /// <summary>Rows <see cref="LowestIndex"/>..<see cref="HighestIndex"/> (inclusive) held in memory.</summary>
        public class DataPage
        {
            internal DataPage(int lowestIndex, object[][] rows)
            {
                LowestIndex = lowestIndex;
                HighestIndex = lowestIndex + rows.Length - 1;
                Rows = rows;
            }

            public int LowestIndex { get; private set; }
            public int HighestIndex { get; private set; }
            internal object[][] Rows { get; private set; }
        }

        public AttributeCache(IAttributeSource source, int rowsPerPage)
        {
            var selection = source as IndexSelection;
            var featureSet = selection != null ? selection.FeatureSet : (IFeatureSet)source;
            _table = featureSet.DataTable;
            _rows = selection != null ? selection.Select(i => _table.Rows[i]).ToList() : (IList<DataRow>)_table.Rows.Cast<DataRow>().ToList();
            _rowsPerPage = Math.Max(1, rowsPerPage);
        }

        /// <summary>The pages now in memory.</summary>
        public IEnumerable<DataPage> Pages { get { return _pages; } }

        /// <summary>The row being edited (-1 = none). Choosing a row starts an empty <see cref="EditRow"/>.</summary>
        public int EditRowIndex
        {
            get { return _editRowIndex; }
            set
            {
                _editRowIndex = value;
                EditRow = value < 0 ? null : new Dictionary<string, object>();
            }
        }

        /// <summary>Pending values of the edit row by column name; null when no row is edited.</summary>
        public Dictionary<string, object> EditRow { get; private set; }

        /// <summary>Writes the pending values into the source row and drops the cached copies.</summary>
        public void SaveChanges()
        {
            if (EditRow == null || _editRowIndex < 0 || _editRowIndex >= _rows.Count) return;
            DataRow row = _rows[_editRowIndex];
            foreach (var kv in EditRow) row[kv.Key] = kv.Value ?? DBNull.Value;
            _pages.RemoveAll(p => p.LowestIndex <= _editRowIndex && _editRowIndex <= p.HighestIndex);
            EditRow = new Dictionary<string, object>();
        }

        /// <summary>The value at (row, column), loading the row's page when needed.</summary>
        public object RetrieveElement(int rowIndex, int columnIndex)
        {
            if (EditRow != null && rowIndex == _editRowIndex)
            {
                object pending;
                if (EditRow.TryGetValue(_table.Columns[columnIndex].ColumnName, out pending)) return pending;
            }
            foreach (var page in _pages)
                if (page.LowestIndex <= rowIndex && rowIndex <= page.HighestIndex)
                    return page.Rows[rowIndex - page.LowestIndex][columnIndex];
            return LoadPage(rowIndex).Rows[rowIndex - (rowIndex / _rowsPerPage) * _rowsPerPage][columnIndex];
        }

        private DataPage LoadPage(int rowIndex)
        {
            int low = (rowIndex / _rowsPerPage) * _rowsPerPage;
            int count = Math.Min(_rowsPerPage, _rows.Count - low);
            var rows = new object[count][];
            for (int i = 0; i < count; i++) rows[i] = _rows[low + i].ItemArray;
            var page = new DataPage(low, rows);
            if (_pages.Count >= MaxPages) _pages.RemoveAt(0);
            _pages.Add(page);
            return page;
        }
    }
}
