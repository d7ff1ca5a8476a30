/*
 * Maps a data parameter to the units of measure allowed for it, grouping the parameters by
 * quantity: temperature, mass, volume, heat, pressure, operating time and the two energy families.
 * Each call builds a new array, so a caller may change the result without affecting later calls.
 */
using System;

namespace Rallatro.Data
{
   public static class MeasureUnitHelper
   {
      public static Unit[] GetValidUnitsForDataParameter (DataParameter dataParameter)
      {
         // None is rejected before the switch rather than falling into the default branch, so an
         // unset parameter throws while an unlisted one returns an empty array.
         if (dataParameter == DataParameter.None)
         {
            throw new ArgumentException ("Параметр данных должен быть задан.", "dataParameter");
         }

         switch (dataParameter)
         {
            case DataParameter.T_in:
            case DataParameter.T_out:
            case DataParameter.T_cw:
            case DataParameter.T_outdoor:
            case DataParameter.T:
               // All five temperature parameters allow only degrees Celsius, giving a one-element
               // array.
               return new Unit[] { Unit.CelsiusDegree };

            case DataParameter.M_in:
            case DataParameter.M_out:
               return new Unit[] { Unit.Ton, Unit.Kilogram, Unit.Kiloton };

            case DataParameter.V_in:
            case DataParameter.V_out:
            case DataParameter.V:
            case DataParameter.V_std:
               return new Unit[] { Unit.CubicMeter, Unit.Litre };

            case DataParameter.Q_in:
            case DataParameter.Q_out:
            case DataParameter.Q_delta:
               // The three heat parameters share the same six energy units.
               return new Unit[] { Unit.GigaCalorie, Unit.GigaJoule, Unit.KilowattHourHeat, Unit.MegawattHour, Unit.MegaJoule, Unit.TeraJoule };

            case DataParameter.P_in:
            case DataParameter.P_out:
            case DataParameter.P_cw:
            case DataParameter.P:
               // The four pressure parameters share five units.
               return new Unit[] { Unit.TechnicalAt, Unit.MegaPascal, Unit.KiloPascal, Unit.KilogramSquareMeter, Unit.Bar };

            case DataParameter.NormalOperationDuration:
               return new Unit[] { Unit.Hour };

            case DataParameter.Ap1:
            case DataParameter.An1:
            case DataParameter.Ap2:
            case DataParameter.An2:
            case DataParameter.Ap3:
            case DataParameter.An3:
            case DataParameter.Ap4:
            case DataParameter.An4:
            case DataParameter.Ap:
            case DataParameter.An:
               // All ten Ap and An parameters share watt-hour and kilowatt-hour.
               return new Unit[] { Unit.WattHour, Unit.KilowattHour };

            case DataParameter.Rp1:
            case DataParameter.Rn1:
            case DataParameter.Rp2:
            case DataParameter.Rn2:
            case DataParameter.Rp3:
            case DataParameter.Rn3:
            case DataParameter.Rp4:
            case DataParameter.Rn4:
            case DataParameter.Rp:
            case DataParameter.Rn:
               // All ten Rp and Rn parameters share var-hour and kilovar-hour.
               return new Unit[] { Unit.VarHour, Unit.KilovarHour };

            default:
               // Any other parameter gets an empty, non-null array, so callers can iterate over
               // the result without a null check.
               return new Unit[] { };
         }
      }
   }
}
