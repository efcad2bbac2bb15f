namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// 压力单位表: the units the serial instruments name, by display name, alias and official name;
    /// Coefficient is the amount of the unit in one kPa.
    /// </summary>
    public class PRESUnit
    {
        public static PRESUnit[] Items = new PRESUnit[]
        {
            new PRESUnit("Pa", "PA", "Pa", 1000),
            new PRESUnit("kPa", "KPA", "kPa", 1),
            new PRESUnit("MPa", "MPA", "MPa", 0.001),
            new PRESUnit("psi", "PSI", "psi", 0.1450377),
            new PRESUnit("bar", "BAR", "bar", 0.01),
            new PRESUnit("mbar", "MBAR", "mbar", 10),
            new PRESUnit("inHg", "INHG", "inHg", 0.2952998),
            new PRESUnit("mmHg", "HG", "mmHg", 7.500615758),
            new PRESUnit("inH2O", "INH2O", "inH20", 4.01463),
            new PRESUnit("mmH2O", "H2O", "mmH2O", 101.9716213),
            new PRESUnit("kgf/cm2", "KGF", "kgf/cm2", 0.010197),
        };

        public string Name;
        public string Alias;
        public string Official;
        public double Coefficient;

        public PRESUnit(string name, string alias, string official, double coefficient)
        {
            Name = name;
            Alias = alias;
            Official = official;
            Coefficient = coefficient;
        }
    }
}
