/*
 * ManagedBase holds a name and description, and ManagedProperty adds a nominal value, type and
 * unit; other exporter code reads these as property data.
 */
namespace dormeTro
{
    public abstract class ManagedBase
    {
        public ManagedBase()
        {

        }

        public ManagedBase(string name, string description)
        {
            this.name = name;
            this.description = description;
        }
        public string name { get; set; }
        public string description { get; set; }
    }
    public class ManagedProperty : ManagedBase
    {
        public ManagedProperty()
        {

        }
        /// <summary>
        /// type and unit default to empty strings, so a property given only name, description and
        /// value has no type or unit.
        /// </summary>
        public ManagedProperty(string name, string description, string nominalValue, string type = "", string unit = "") : base(name, description)
        {
            this.nominalValue = nominalValue;
            this.type = type;
            this.unit = unit;
        }
        public string nominalValue { get; set; }
        public string type { get; set; }
        public string unit { get; set; }
    }
}
