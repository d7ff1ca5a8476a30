/*
 * Wraps a server-side division model as an editable record. Property setters write straight into
 * the wrapped model and report the changed property name through SetModified, and saving sends
 * that same model to the client's create or update call. The title-only constructor builds a fresh
 * model with empty id lists and marks the whole record modified, so the division is saved as new.
 */
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using System;
using System.Threading.Tasks;

namespace Rallatro.Divisions
{
    public sealed class Division : EditableRecord
    {
        private readonly Models.Division _model;

        public string Title 
        { 
            get => _model.Title;
            set
            {
                _model.Title = value ?? throw new ArgumentNullException(nameof(value));
                SetModified(nameof(Title));
            }
        }
        /// <summary>
        /// The setter keeps the caller's array reference, so editing its elements afterwards
        /// changes the model without calling SetModified; assigning a new array is what records a
        /// change.
        /// </summary>
        public int[] Nodes 
        { 
            get => _model.NodeIds;
            set
            {
                _model.NodeIds = value;
                SetModified(nameof(Nodes));
            }
        }
        public int[] NodeGroups
        {
            get => _model.NodeGroupIds;
            set
            {
                _model.NodeGroupIds = value;
                SetModified(nameof(NodeGroups));
            }
        }
        public int[] Accounts
        {
            get => _model.AccountIds;
            set
            {
                _model.AccountIds = value;
                SetModified(nameof(Accounts));
            }
        }
        public int[] AccountGroups
        {
            get => _model.AccountGroupIds;
            set
            {
                _model.AccountGroupIds = value;
                SetModified(nameof(AccountGroups));
            }
        }
        /// <summary>
        /// There is no setter: equipment ids come only from a loaded model, and a new division
        /// starts with an empty list.
        /// </summary>
        public int[] Equipment
        {
            get => _model.EquipmentIds;
        }

        internal Division(Models.Division division, RallatroServer server)
            : base(division.Id, server)
        {
            _model = division;
        }

        internal Division(string title, RallatroServer server)
            : base(server)
        {
            _model = new Models.Division
            {
                Id = 0,
                Title = title,
                NodeIds = Array.Empty<int>(),
                AccountGroupIds = Array.Empty<int>(),
                AccountIds = Array.Empty<int>(),
                EquipmentIds = Array.Empty<int>(),
                NodeGroupIds = Array.Empty<int>()
            };
            SetModified();
        }

        protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            // The record's Id is copied into the model before sending, because the model built for
            // a new division carries 0.
            _model.Id = Id;
            return IsNewRecord ? Client.CreateDivision(_model) : Client.UpdateDivision(_model);
        }

        protected override Task DeleteCore(bool force)
        {
            return Client.DeleteDivision(Id, force);
        }

        public override string ToString() => Title;
    }
}
