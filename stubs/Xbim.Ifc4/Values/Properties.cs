// Stand-in for the xBIM toolkit (IFC4 PropertyResource and QuantityResource entities): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcPropertyAbstraction : IPersistEntity { }

    public partial interface IIfcProperty : IIfcPropertyAbstraction
    {
        IfcIdentifier Name { get; set; }
        IfcText? Description { get; set; }
    }

    public partial interface IIfcSimpleProperty : IIfcProperty { }

    public partial interface IIfcPropertySingleValue : IIfcSimpleProperty
    {
        IIfcValue NominalValue { get; set; }
        IIfcUnit Unit { get; set; }
    }

    public partial interface IIfcPropertyEnumeratedValue : IIfcSimpleProperty { IItemSet<IIfcValue> EnumerationValues { get; } }

    public partial interface IIfcPropertyListValue : IIfcSimpleProperty { IItemSet<IIfcValue> ListValues { get; } }

    public partial interface IIfcPropertyReferenceValue : IIfcSimpleProperty
    {
        IfcText? UsageName { get; set; }
        IIfcObjectReferenceSelect PropertyReference { get; set; }
    }

    public partial interface IIfcComplexProperty : IIfcProperty
    {
        IfcIdentifier UsageName { get; set; }
        IItemSet<IIfcProperty> HasProperties { get; }
    }

    public partial interface IIfcPhysicalQuantity : IPersistEntity
    {
        IfcLabel Name { get; set; }
        IfcText? Description { get; set; }
    }

    public partial interface IIfcPhysicalSimpleQuantity : IIfcPhysicalQuantity { IIfcNamedUnit Unit { get; set; } }
    public partial interface IIfcQuantityLength : IIfcPhysicalSimpleQuantity { IfcLengthMeasure LengthValue { get; set; } }
    public partial interface IIfcQuantityArea : IIfcPhysicalSimpleQuantity { IfcAreaMeasure AreaValue { get; set; } }
    public partial interface IIfcQuantityVolume : IIfcPhysicalSimpleQuantity { IfcVolumeMeasure VolumeValue { get; set; } }
    public partial interface IIfcQuantityCount : IIfcPhysicalSimpleQuantity { IfcCountMeasure CountValue { get; set; } }
    public partial interface IIfcQuantityWeight : IIfcPhysicalSimpleQuantity { IfcMassMeasure WeightValue { get; set; } }
    public partial interface IIfcQuantityTime : IIfcPhysicalSimpleQuantity { IfcTimeMeasure TimeValue { get; set; } }
}

namespace Xbim.Ifc4.PropertyResource
{
    public abstract partial class IfcPropertyAbstraction : PersistEntity, IIfcPropertyAbstraction { }

    public abstract partial class IfcProperty : IfcPropertyAbstraction, IIfcProperty
    {
        /// <summary>
        /// Name and Description, like every attribute in this file, are bare auto-properties with
        /// no transaction check. In xBIM, changing a property or quantity attribute on a
        /// transactional model without an open transaction throws.
        /// </summary>
        public IfcIdentifier Name { get; set; }
        public IfcText? Description { get; set; }
    }

    public abstract partial class IfcSimpleProperty : IfcProperty, IIfcSimpleProperty { }

    public partial class IfcPropertySingleValue : IfcSimpleProperty, IIfcPropertySingleValue
    {
        public IIfcValue NominalValue { get; set; }
        public IIfcUnit Unit { get; set; }
    }

    public partial class IfcPropertyEnumeratedValue : IfcSimpleProperty, IIfcPropertyEnumeratedValue
    {
        public IItemSet<IIfcValue> EnumerationValues { get; } = new ItemSet<IIfcValue>();
    }

    public partial class IfcPropertyListValue : IfcSimpleProperty, IIfcPropertyListValue
    {
        public IItemSet<IIfcValue> ListValues { get; } = new ItemSet<IIfcValue>();
    }

    public partial class IfcPropertyReferenceValue : IfcSimpleProperty, IIfcPropertyReferenceValue
    {
        public IfcText? UsageName { get; set; }
        public IIfcObjectReferenceSelect PropertyReference { get; set; }
    }

    public partial class IfcComplexProperty : IfcProperty, IIfcComplexProperty
    {
        public IfcIdentifier UsageName { get; set; }
        public IItemSet<IIfcProperty> HasProperties { get; } = new ItemSet<IIfcProperty>();
    }
}

namespace Xbim.Ifc4.QuantityResource
{
    public abstract partial class IfcPhysicalQuantity : PersistEntity, IIfcPhysicalQuantity
    {
        public IfcLabel Name { get; set; }
        public IfcText? Description { get; set; }
    }

    public abstract partial class IfcPhysicalSimpleQuantity : IfcPhysicalQuantity, IIfcPhysicalSimpleQuantity { public IIfcNamedUnit Unit { get; set; } }
    public partial class IfcQuantityLength : IfcPhysicalSimpleQuantity, IIfcQuantityLength { public IfcLengthMeasure LengthValue { get; set; } }
    public partial class IfcQuantityArea : IfcPhysicalSimpleQuantity, IIfcQuantityArea { public IfcAreaMeasure AreaValue { get; set; } }
    public partial class IfcQuantityVolume : IfcPhysicalSimpleQuantity, IIfcQuantityVolume { public IfcVolumeMeasure VolumeValue { get; set; } }
    public partial class IfcQuantityCount : IfcPhysicalSimpleQuantity, IIfcQuantityCount { public IfcCountMeasure CountValue { get; set; } }
    public partial class IfcQuantityWeight : IfcPhysicalSimpleQuantity, IIfcQuantityWeight { public IfcMassMeasure WeightValue { get; set; } }
    public partial class IfcQuantityTime : IfcPhysicalSimpleQuantity, IIfcQuantityTime { public IfcTimeMeasure TimeValue { get; set; } }
}
