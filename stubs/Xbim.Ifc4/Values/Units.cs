// Stand-in for the xBIM toolkit (IFC4 MeasureResource entities: units): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcDimensionalExponents : IPersistEntity
    {
        long LengthExponent { get; set; }
        long MassExponent { get; set; }
        long TimeExponent { get; set; }
        long ElectricCurrentExponent { get; set; }
        long ThermodynamicTemperatureExponent { get; set; }
        long AmountOfSubstanceExponent { get; set; }
        long LuminousIntensityExponent { get; set; }
    }

    public partial interface IIfcNamedUnit : IPersistEntity, IIfcUnit
    {
        IIfcDimensionalExponents Dimensions { get; set; }
        IfcUnitEnum UnitType { get; set; }
    }

    public partial interface IIfcSIUnit : IIfcNamedUnit
    {
        IfcSIPrefix? Prefix { get; set; }
        IfcSIUnitName Name { get; set; }
    }

    public partial interface IIfcContextDependentUnit : IIfcNamedUnit { IfcLabel Name { get; set; } }

    public partial interface IIfcConversionBasedUnit : IIfcNamedUnit
    {
        IfcLabel Name { get; set; }
        IIfcMeasureWithUnit ConversionFactor { get; set; }
    }

    public partial interface IIfcMeasureWithUnit : IPersistEntity
    {
        IIfcValue ValueComponent { get; set; }
        IIfcUnit UnitComponent { get; set; }
    }

    public partial interface IIfcDerivedUnitElement : IPersistEntity
    {
        IIfcNamedUnit Unit { get; set; }
        long Exponent { get; set; }
    }

    public partial interface IIfcDerivedUnit : IPersistEntity, IIfcUnit
    {
        IItemSet<IIfcDerivedUnitElement> Elements { get; }
        IfcDerivedUnitEnum UnitType { get; set; }
        IfcLabel? UserDefinedType { get; set; }
    }

    public partial interface IIfcMonetaryUnit : IPersistEntity, IIfcUnit { IfcLabel Currency { get; set; } }

    public partial interface IIfcUnitAssignment : IPersistEntity { IItemSet<IIfcUnit> Units { get; } }
}

namespace Xbim.Ifc4.MeasureResource
{
    public partial class IfcDimensionalExponents : PersistEntity, IIfcDimensionalExponents
    {
        /// <summary>
        /// Each exponent here is a plain stored value with no transaction check, unlike xBIM, whose
        /// setters throw on a transactional model when no transaction is open.
        /// </summary>
        public long LengthExponent { get; set; }
        public long MassExponent { get; set; }
        public long TimeExponent { get; set; }
        public long ElectricCurrentExponent { get; set; }
        public long ThermodynamicTemperatureExponent { get; set; }
        public long AmountOfSubstanceExponent { get; set; }
        public long LuminousIntensityExponent { get; set; }
    }

    public abstract partial class IfcNamedUnit : PersistEntity, IIfcNamedUnit
    {
        public IIfcDimensionalExponents Dimensions { get; set; }
        public IfcUnitEnum UnitType { get; set; }
    }

    public partial class IfcSIUnit : IfcNamedUnit, IIfcSIUnit
    {
        public IfcSIPrefix? Prefix { get; set; }
        public IfcSIUnitName Name { get; set; }
    }

    public partial class IfcContextDependentUnit : IfcNamedUnit, IIfcContextDependentUnit { public IfcLabel Name { get; set; } }

    public partial class IfcConversionBasedUnit : IfcNamedUnit, IIfcConversionBasedUnit
    {
        public IfcLabel Name { get; set; }
        public IIfcMeasureWithUnit ConversionFactor { get; set; }
    }

    public partial class IfcMeasureWithUnit : PersistEntity, IIfcMeasureWithUnit
    {
        public IIfcValue ValueComponent { get; set; }
        public IIfcUnit UnitComponent { get; set; }
    }

    public partial class IfcDerivedUnitElement : PersistEntity, IIfcDerivedUnitElement
    {
        public IIfcNamedUnit Unit { get; set; }
        public long Exponent { get; set; }
    }

    public partial class IfcDerivedUnit : PersistEntity, IIfcDerivedUnit
    {
        public IItemSet<IIfcDerivedUnitElement> Elements { get; } = new ItemSet<IIfcDerivedUnitElement>();
        public IfcDerivedUnitEnum UnitType { get; set; }
        public IfcLabel? UserDefinedType { get; set; }
    }

    public partial class IfcMonetaryUnit : PersistEntity, IIfcMonetaryUnit { public IfcLabel Currency { get; set; } }

    public partial class IfcUnitAssignment : PersistEntity, IIfcUnitAssignment
    {
        public IItemSet<IIfcUnit> Units { get; } = new ItemSet<IIfcUnit>();
    }
}
