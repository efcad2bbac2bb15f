/*
 * Maps integer unit ids to pressure unit names through a fixed table of eleven units.
 */
namespace Selbera.Comm.Devices.APC2.Data
{
    public class UnitCollection
    {
        private static Selbera.Domain.Unit[] units = new Selbera.Domain.Unit[]
        {
             Selbera.Domain.Mechanics.PressureUnit.Pa,
             Selbera.Domain.Mechanics.PressureUnit.kPa,
             Selbera.Domain.Mechanics.PressureUnit.MPa,
             Selbera.Domain.Mechanics.PressureUnit.psi,
             Selbera.Domain.Mechanics.PressureUnit.bar,
             Selbera.Domain.Mechanics.PressureUnit.mbar,
             Selbera.Domain.Mechanics.PressureUnit.inHg,
             Selbera.Domain.Mechanics.PressureUnit.mmHg,
             Selbera.Domain.Mechanics.PressureUnit.inH2O,
             Selbera.Domain.Mechanics.PressureUnit.mmH2O,
             Selbera.Domain.Mechanics.PressureUnit.kg_cm2
        };

        public static string GetUnit(int unitID)
        {
            // Indexes the table directly, so 0 gives the text of Pa, 4 of bar and 10 of kg_cm2. A
            // negative id, or one of 11 or more, throws IndexOutOfRangeException.
            return units[unitID].ToString();
        }
    }
}
