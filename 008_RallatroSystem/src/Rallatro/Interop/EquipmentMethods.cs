/*
 * Defines data-only shapes for equipment models: one record of public fields plus small wrappers
 * that pair it with an identifier, a list or an edit action. None of these classes holds logic, so
 * renaming or retyping a field changes what every producer and reader of these shapes must agree
 * on.
 */
using Rallatro.Core;
using Rallatro.Serialization;

using System;

namespace Rallatro.Interop {
    [RallatroSerializable]
    public class EquipmentModelObject {
        public int Id;
        public string Title;
        /// <summary>
        /// As a byte, the calibration interval can only hold values from 0 through 255.
        /// </summary>
        public byte CalibrationInterval;
        public EquipmentType Type;
        public SystemType SystemTypeMask;
    };

    [RallatroSerializable]
    public class GetEquipmentModelRequestParameters {
        public int Id;
    };

    [RallatroSerializable]
    public class GetEquipmentModelResponseParameters {
        public EquipmentModelObject EquipmentModel;
    };

    [RallatroSerializable]
    public class GetEquipmentModelListResponseParameters {
        public EquipmentModelObject[] List;
    };

    [RallatroSerializable]
    public class EditEquipmentModelRequestParameters {
        public EditAction Action;
        public EquipmentModelObject EquipmentModel;
    };

    [RallatroSerializable]
    public class DeleteEquipmentModelRequestParameters {
        public int Id;
    };
}
