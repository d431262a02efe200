// Stand-in for the xBIM toolkit (IFC4 building service, facilities, control, architecture, structural analysis, template and time series entities): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.SharedBldgServiceElements;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcDistributionElement : IIfcElement { }
    public partial interface IIfcDistributionFlowElement : IIfcDistributionElement { }
    public partial interface IIfcDistributionControlElement : IIfcDistributionElement { }
    public partial interface IIfcFlowSegment : IIfcDistributionFlowElement { }
    public partial interface IIfcFlowTerminal : IIfcDistributionFlowElement { }
    public partial interface IIfcDistributionElementType : IIfcElementType { }
    public partial interface IIfcDistributionFlowElementType : IIfcDistributionElementType { }
    public partial interface IIfcFlowSegmentType : IIfcDistributionFlowElementType { }
    public partial interface IIfcCableSegment : IIfcFlowSegment { IfcCableSegmentTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcCableSegmentType : IIfcFlowSegmentType { IfcCableSegmentTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcPipeSegment : IIfcFlowSegment { IfcPipeSegmentTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcPipeSegmentType : IIfcFlowSegmentType { IfcPipeSegmentTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcFurniture : IIfcFurnishingElement { }
    public partial interface IIfcSensor : IIfcDistributionControlElement { }
    public partial interface IIfcDoorStyle : IIfcTypeProduct { }
    public partial interface IIfcStructuralItem : IIfcProduct { }

    public partial interface IIfcRelDefinesByTemplate : IIfcRelDefines
    {
        IItemSet<IIfcPropertySetDefinition> RelatedPropertySets { get; }
        IIfcPropertySetTemplate RelatingTemplate { get; set; }
    }

    public partial interface IIfcTimeSeriesValue : IPersistEntity { IItemSet<IIfcValue> ListValues { get; } }
}

namespace Xbim.Ifc4.SharedBldgServiceElements
{
    public partial class IfcDistributionElement : IfcElement, IIfcDistributionElement { }
    public partial class IfcDistributionFlowElement : IfcDistributionElement, IIfcDistributionFlowElement { }
    public partial class IfcDistributionControlElement : IfcDistributionElement, IIfcDistributionControlElement { }
    public partial class IfcFlowSegment : IfcDistributionFlowElement, IIfcFlowSegment { }
    public partial class IfcFlowTerminal : IfcDistributionFlowElement, IIfcFlowTerminal { }
    public partial class IfcDistributionElementType : IfcElementType, IIfcDistributionElementType { }
    public abstract partial class IfcDistributionFlowElementType : IfcDistributionElementType, IIfcDistributionFlowElementType { }
    public abstract partial class IfcFlowSegmentType : IfcDistributionFlowElementType, IIfcFlowSegmentType { }
}

namespace Xbim.Ifc4.ElectricalDomain
{
    public partial class IfcCableSegment : IfcFlowSegment, IIfcCableSegment { public IfcCableSegmentTypeEnum? PredefinedType { get; set; } }
    public partial class IfcCableSegmentType : IfcFlowSegmentType, IIfcCableSegmentType { public IfcCableSegmentTypeEnum PredefinedType { get; set; } }
}

namespace Xbim.Ifc4.HvacDomain
{
    public partial class IfcPipeSegment : IfcFlowSegment, IIfcPipeSegment { public IfcPipeSegmentTypeEnum? PredefinedType { get; set; } }
    public partial class IfcPipeSegmentType : IfcFlowSegmentType, IIfcPipeSegmentType { public IfcPipeSegmentTypeEnum PredefinedType { get; set; } }
}

namespace Xbim.Ifc4.SharedFacilitiesElements
{
    public partial class IfcFurniture : IfcFurnishingElement, IIfcFurniture { }
}

namespace Xbim.Ifc4.BuildingControlsDomain
{
    public partial class IfcSensor : IfcDistributionControlElement, IIfcSensor { }
}

namespace Xbim.Ifc4.ArchitectureDomain
{
    public partial class IfcDoorStyle : IfcTypeProduct, IIfcDoorStyle { }
}

namespace Xbim.Ifc4.StructuralAnalysisDomain
{
    public abstract partial class IfcStructuralItem : IfcProduct, IIfcStructuralItem { }
}

namespace Xbim.Ifc4.KernelApplicability
{
    /// <summary>Relates property sets to the template they were made from.</summary>
    public partial class IfcRelDefinesByTemplate : IfcRelDefines, IIfcRelDefinesByTemplate
    {
        public IItemSet<IIfcPropertySetDefinition> RelatedPropertySets { get; } = new ItemSet<IIfcPropertySetDefinition>();
        /// <summary>
        /// In this stub the template is a plain auto-property, so assigning it records no model
        /// change and needs no open transaction. In xBIM, entity setters go through the model and
        /// throw when no transaction is open.
        /// </summary>
        public IIfcPropertySetTemplate RelatingTemplate { get; set; }
    }
}

namespace Xbim.Ifc4.TimeSeriesResource
{
    public partial class IfcTimeSeriesValue : PersistEntity, IIfcTimeSeriesValue { public IItemSet<IIfcValue> ListValues { get; } = new ItemSet<IIfcValue>(); }
}
