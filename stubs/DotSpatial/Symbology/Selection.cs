// Stand-in for DotSpatial 1.x (DotSpatial.Symbology): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DotSpatial.Data;
using DotSpatial.Topology;

namespace DotSpatial.Symbology
{
    /// <summary>The selected features of a layer; as an attribute source it yields the selected rows.</summary>
    public interface ISelection : IAttributeSource
    {
        int Count { get; }

        /// <summary>Union of the selected features' envelopes; null when nothing is selected.</summary>
        IEnvelope Envelope { get; }

        void SuspendChanges();
        void ResumeChanges();
    }

    public interface IFeatureSelection : ISelection
    {
        IDrawingFilter Filter { get; }
    }

    /// <summary>Selection by feature index, stored in the layer's drawn states.</summary>
    public class IndexSelection : ISelection, IEnumerable<int>
    {
        private readonly IFeatureSet _featureSet;
        private readonly FastDrawnState[] _states;
        private int _count, _suspended;
        private bool _changed;

        /// <summary>
        /// The selection is built from the feature set and the layer's drawn-state array, unlike
        /// DotSpatial's IndexSelection, which is built from the layer. It writes the Selected flags
        /// of that shared array in place, so the layer's DrawnStates and this selection always
        /// agree.
        /// </summary>
        public IndexSelection(IFeatureSet featureSet, FastDrawnState[] states)
        {
            _featureSet = featureSet;
            _states = states;
        }

        public event EventHandler Changed;

        internal IFeatureSet FeatureSet { get { return _featureSet; } }

        public int Count { get { return _count; } }

        public IEnvelope Envelope
        {
            get
            {
                IEnvelope env = null;
                foreach (int i in this)
                {
                    IEnvelope e = _featureSet.Features[i].Envelope;
                    if (e == null || e.IsNull) continue;
                    if (env == null) env = e.Copy();
                    else env.Union(e);
                }
                return env;
            }
        }

        public void AddRange(IEnumerable<int> indices) { SetRange(indices, true); }
        public void RemoveRange(IEnumerable<int> indices) { SetRange(indices, false); }
        public void Clear() { SetRange(this.ToList(), false); }

        /// <summary>Flips every feature's state.</summary>
        public void Invert()
        {
            SuspendChanges();
            for (int i = 0; i < _states.Length; i++) Set(i, !_states[i].Selected);
            ResumeChanges();
        }

        public void SuspendChanges() { _suspended++; }

        public void ResumeChanges()
        {
            if (_suspended > 0) _suspended--;
            if (_suspended == 0 && _changed) OnChanged();
        }

        public IEnumerator<int> GetEnumerator()
        {
            for (int i = 0; i < _states.Length; i++)
                if (_states[i].Selected) yield return i;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public int NumRows() { return _count; }

        private void SetRange(IEnumerable<int> indices, bool selected)
        {
            SuspendChanges();
            foreach (int i in indices) Set(i, selected);
            ResumeChanges();
        }

        private bool Set(int index, bool selected)
        {
            if (_states[index].Selected == selected) return false;
            _states[index].Selected = selected;
            _count += selected ? 1 : -1;
            _changed = true;
            if (_suspended == 0) OnChanged();
            return true;
        }

        private void OnChanged()
        {
            _changed = false;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
