namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// A display unit of a NumericEntry: its name, and how many base units one display unit holds.
    /// For example, "ms" with 0.001 shows a value of 0.25 seconds as 250 ms.
    /// </summary>
    public class UnitMultiplier
    {
        public UnitMultiplier(string name, double multiplier)
        {
            Name = name;
            Multiplier = multiplier;
        }

        public string Name { get; private set; }

        public double Multiplier { get; private set; }
    }
}
