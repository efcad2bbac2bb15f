/*
 * Holds a fixed table of pressure units, each with a display name, an uppercase alias, a label and
 * a coefficient relative to kPa (whose coefficient is 1), and converts values between units by
 * their index in that table.
 */
namespace torlaRia.Main.Instrument.ApcInstrumentation
{
    public class PREsCollection
    {
        public string Name;
        public string Alias;
        public string Official;
        public double Coefficient;

        public PREsCollection(string name, string alias, string official, double coefficient)
        {
            Name = name;
            Alias = alias;
            Official = official;
            Coefficient = coefficient;
        }

        /// <summary>
        /// Divides by the source coefficient to reach kPa, then multiplies by the destination's:
        /// 200 Pa to bar is 200 × (1 / 1000) × 0.01 = 0.002. An index outside the table throws.
        /// </summary>
        public static double Convert(double sourceValue, int sourceUnitIndex, int destUnitIndex)
        {
            return sourceValue * (1 / Items[sourceUnitIndex].Coefficient) * Items[destUnitIndex].Coefficient;
        }

        /// <summary>
        /// Treats the source value as kPa, which is index 1 of Items.
        /// </summary>
        public static double Convert(double sourceValue, int destUnitIndex)
        {
            return Convert(sourceValue, 1, destUnitIndex);
        }

        /// <summary>
        /// Array order defines the indices that both Convert overloads take, so inserting or
        /// reordering entries changes the unit every caller gets.
        /// </summary>
        public static PREsCollection[] Items =
            new[]
            {
                new PREsCollection("Pa",    "PA", "Pa",          1000),
                new PREsCollection("kPa",   "KPA","kPa",         1),
                new PREsCollection("MPa",   "MPA","MPa",         0.001),
                new PREsCollection("psi",   "PSI","psi",         0.1450377),
                new PREsCollection("bar",   "BAR","bar",         0.01),
                new PREsCollection("mbar",  "MBAR","mbar",       10),
                new PREsCollection("inHg",  "INHG","inHg 0℃",    0.2952998),
                new PREsCollection("mmHg",  "HG","mmHg 0℃",      7.500615758),
                new PREsCollection("inH2O", "INH2O","inH20 4℃",  4.01463),
                new PREsCollection("mmH2O", "H2O","mmH2O 4℃",    101.9716213),
                new PREsCollection("kgf/cm2","KGF","kgf/cm2",   0.010197),
                new PREsCollection("hPa",   "HPA", "hPa",        10)
            };
    }
}
