/*
 * Exposes a trustee's access lists for node groups, diagrams, reports, nodes and measure points,
 * together with the allow-all flags. The lists are read from and written to the interop model,
 * while the three allow-all flags live on the trustee itself. Every setter sets IsModified, and
 * this class never clears it.
 */
using Rallatro.Administration;
using Rallatro.Models;
using System;
using System.Collections.Generic;
using ModelTAE = Rallatro.Interop.TrusteeAllowedEntities;

namespace Rallatro.Security
{
    public class TrusteeAllowedEntities
    {
        readonly ITrustee _trustee;
        internal ModelTAE Model { get; private set; }

        public bool IsModified { get; internal set; }

        internal TrusteeAllowedEntities(ITrustee trustee, ModelTAE model)
        {
            // Both the trustee and the model are required, since every property reads from one of
            // them.
            _trustee = trustee ?? throw new ArgumentNullException("trustee");
            Model = model ?? throw new ArgumentNullException("model");
        }

        public TrusteeAllowedNodeGroup[] NodeGroups
        {
            get { return Model.NodeGroups; }
            set
            {
                // Arrays and collections are stored by reference, without copying or validation.
                // Changes made later to the same array do not set IsModified.
                Model.NodeGroups = value;
                IsModified = true;
            }
        }

        public int[] Diagrams
        {
            get { return Model.Diagrams; }
            set
            {
                Model.Diagrams = value;
                IsModified = true;
            }
        }
        public bool AllowAllDiagrams
        {
            // Reads and writes go to the trustee, not the model, so a change reaches the trustee
            // at once.
            get { return _trustee.AllowAllDiagrams; }
            set
            {
                _trustee.AllowAllDiagrams = value;
                IsModified = true;
            }
        }

        public int[] Reports
        {
            get { return Model.Reports; }
            set
            {
                Model.Reports = value;
                IsModified = true;
            }
        }

        public bool AllowAllReports
        {
            get { return _trustee.AllowAllReports; }
            set
            {
                _trustee.AllowAllReports = value;
                IsModified = true;
            }
        }

        public bool AllowAllNodes
        {
            get { return _trustee.AllowAllNodes; }
            set
            {
                _trustee.AllowAllNodes = value;
                IsModified = true;
            }
        }

        public ICollection<AccountNode> Nodes
        {
            get { return Model.Nodes; }
            set
            {
                Model.Nodes = value;
                IsModified = true;
            }
        }

        public int[] MeasurePoints
        {
            get { return Model.MeasurePoints; }
            set
            {
                Model.MeasurePoints = value;
                IsModified = true;
            }
        }
    }
}
