/*
 * Editable wrapper around the diagnostics section of a loaded parameters container, tracking
 * whether anything changed so that the save request includes the section only then. The scalar
 * flags read and write the container's own diag model directly. Node diagnostic defaults and
 * incident lifetimes are held in observable collections whose change events set the modified flag,
 * and SetUnmodified clears it after a save.
 */
using System;
using System.Collections.ObjectModel;

using Rallatro.Diag;
using Rallatro.Interop;

namespace Rallatro.Administration
{
    public class SystemParametersDiag
    {
        /// <summary>
        /// Признак того, что параметры были изменены
        /// </summary>
        public bool IsModified { get; private set; }

        /// <summary>
        /// Replaced in the constructor by the container's diag model, so setters edit that shared
        /// object rather than a private copy.
        /// </summary>
        internal Models.SystemParametersDiag Model { get; private set; } = new Models.SystemParametersDiag();

        internal SystemParametersDiag(SystemParametersContainer param)
        {
            if (param == null)
            {
                throw new ArgumentNullException(nameof(param));
            }

            Model = param.SystemParameters.Diag;

            // Copies the container's node defaults into a new collection; when saving, the manager
            // sends this collection rather than the original array.
            DiagNode = new ObservableCollection<DiagParam>(param.DefaultNodeDiagParameters);
            // Only adding, removing, replacing or moving entries raises CollectionChanged;
            // changing a property inside an existing DiagParam does not mark the section modified.
            DiagNode.CollectionChanged += (sender, e) => SetModified();

            IncidentsLifeTime = new ObservableDictionary<IncidentType, int>(Model.IncidentsLifeTime);
            IncidentsLifeTime.CollectionChanged += (sender, e) => SetModified();
        }

        /// <summary>
        /// Разрешить диагностику
        /// </summary>
        public bool DiagEnabled
        {
            get => Model.DiagEnabled;

            set
            {
                // Marks the section modified on every assignment, even when the value is
                // unchanged.
                SetModified();
                Model.DiagEnabled = value;
            }
        }

        /// <summary>
        /// Поиск инцидентов в опросе суточных данных
        /// </summary>
        public bool DiagDayDataEnabled
        {
            get => Model.DiagDayDataEnabled;

            set
            {
                SetModified();
                Model.DiagDayDataEnabled = value;
            }
        }

        /// <summary>
        /// Поиск инцидентов в опросе часовых данных
        /// </summary>
        public bool DiagHourDataEnabled
        {
            get => Model.DiagHourDataEnabled;

            set
            {
                SetModified();
                Model.DiagHourDataEnabled = value;
            }
        }

        /// <summary>
        /// Поиск инцидентов в опросе текущих данных
        /// </summary>
        public bool DiagCurrentDataEnabled
        {
            get => Model.DiagCurrentDataEnabled;

            set
            {
                SetModified();
                Model.DiagCurrentDataEnabled = value;
            }
        }

        public ObservableCollection<DiagParam> DiagNode { get; private set; }

        public ObservableDictionary<IncidentType, int> IncidentsLifeTime { get; private set; }

        private void SetModified()
        {
            IsModified = true;
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
