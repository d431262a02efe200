// Stand-in for the xBIM toolkit (IFC4 SharedBldgElements entities and their interfaces): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProductExtension;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcBeam : IIfcBuildingElement { IfcBeamTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcColumn : IIfcBuildingElement { IfcColumnTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcMember : IIfcBuildingElement { IfcMemberTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcPlate : IIfcBuildingElement { IfcPlateTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcWall : IIfcBuildingElement { IfcWallTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcSlab : IIfcBuildingElement { IfcSlabTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcRailing : IIfcBuildingElement { IfcRailingTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcRoof : IIfcBuildingElement { IfcRoofTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcStair : IIfcBuildingElement { IfcStairTypeEnum? PredefinedType { get; set; } }

    public partial interface IIfcStairFlight : IIfcBuildingElement
    {
        IfcInteger? NumberOfRisers { get; set; }
        IfcInteger? NumberOfTreads { get; set; }
        IfcPositiveLengthMeasure? RiserHeight { get; set; }
        IfcPositiveLengthMeasure? TreadLength { get; set; }
        IfcStairFlightTypeEnum? PredefinedType { get; set; }
    }

    public partial interface IIfcRampFlight : IIfcBuildingElement { IfcRampFlightTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcCovering : IIfcBuildingElement { IfcCoveringTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcBuildingElementProxy : IIfcBuildingElement { IfcBuildingElementProxyTypeEnum? PredefinedType { get; set; } }

    public partial interface IIfcDoor : IIfcBuildingElement
    {
        IfcPositiveLengthMeasure? OverallHeight { get; set; }
        IfcPositiveLengthMeasure? OverallWidth { get; set; }
        IfcDoorTypeEnum? PredefinedType { get; set; }
        IfcDoorTypeOperationEnum? OperationType { get; set; }
    }

    public partial interface IIfcWindow : IIfcBuildingElement
    {
        IfcPositiveLengthMeasure? OverallHeight { get; set; }
        IfcPositiveLengthMeasure? OverallWidth { get; set; }
        IfcWindowTypeEnum? PredefinedType { get; set; }
        IfcWindowTypePartitioningEnum? PartitioningType { get; set; }
    }

    public partial interface IIfcBeamStandardCase : IIfcBeam { }
    public partial interface IIfcColumnStandardCase : IIfcColumn { }
    public partial interface IIfcMemberStandardCase : IIfcMember { }
    public partial interface IIfcPlateStandardCase : IIfcPlate { }
    public partial interface IIfcWallStandardCase : IIfcWall { }
    public partial interface IIfcWallElementedCase : IIfcWall { }
    public partial interface IIfcSlabStandardCase : IIfcSlab { }
    public partial interface IIfcSlabElementedCase : IIfcSlab { }
    public partial interface IIfcBeamType : IIfcBuildingElementType { IfcBeamTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcColumnType : IIfcBuildingElementType { IfcColumnTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcMemberType : IIfcBuildingElementType { IfcMemberTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcPlateType : IIfcBuildingElementType { IfcPlateTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcWallType : IIfcBuildingElementType { IfcWallTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcSlabType : IIfcBuildingElementType { IfcSlabTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcRailingType : IIfcBuildingElementType { IfcRailingTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcRoofType : IIfcBuildingElementType { IfcRoofTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcStairType : IIfcBuildingElementType { IfcStairTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcStairFlightType : IIfcBuildingElementType { IfcStairFlightTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcRampFlightType : IIfcBuildingElementType { IfcRampFlightTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcCoveringType : IIfcBuildingElementType { IfcCoveringTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcBuildingElementProxyType : IIfcBuildingElementType { IfcBuildingElementProxyTypeEnum PredefinedType { get; set; } }

    public partial interface IIfcDoorType : IIfcBuildingElementType
    {
        IfcDoorTypeEnum PredefinedType { get; set; }
        IfcDoorTypeOperationEnum OperationType { get; set; }
        IfcBoolean? ParameterTakesPrecedence { get; set; }
    }

    public partial interface IIfcWindowType : IIfcBuildingElementType
    {
        IfcWindowTypeEnum PredefinedType { get; set; }
        IfcWindowTypePartitioningEnum PartitioningType { get; set; }
        IfcBoolean? ParameterTakesPrecedence { get; set; }
    }
}

namespace Xbim.Ifc4.SharedBldgElements
{
    public partial class IfcBeam : IfcBuildingElement, IIfcBeam { public IfcBeamTypeEnum? PredefinedType { get; set; } }
    public partial class IfcColumn : IfcBuildingElement, IIfcColumn { public IfcColumnTypeEnum? PredefinedType { get; set; } }
    public partial class IfcMember : IfcBuildingElement, IIfcMember { public IfcMemberTypeEnum? PredefinedType { get; set; } }
    public partial class IfcPlate : IfcBuildingElement, IIfcPlate { public IfcPlateTypeEnum? PredefinedType { get; set; } }
    public partial class IfcWall : IfcBuildingElement, IIfcWall { public IfcWallTypeEnum? PredefinedType { get; set; } }
    public partial class IfcSlab : IfcBuildingElement, IIfcSlab { public IfcSlabTypeEnum? PredefinedType { get; set; } }
    public partial class IfcRailing : IfcBuildingElement, IIfcRailing { public IfcRailingTypeEnum? PredefinedType { get; set; } }
    public partial class IfcRoof : IfcBuildingElement, IIfcRoof { public IfcRoofTypeEnum? PredefinedType { get; set; } }
    public partial class IfcStair : IfcBuildingElement, IIfcStair { public IfcStairTypeEnum? PredefinedType { get; set; } }

    public partial class IfcStairFlight : IfcBuildingElement, IIfcStairFlight
    {
        /// <summary>
        /// These properties, like the other entity properties in this namespace, are plain
        /// auto-properties, so a set only stores the value and a get only returns it. In xBIM the
        /// entity setter goes through the model. On a transactional model it needs an open
        /// transaction and throws without one, and it records the change and raises a
        /// property-changed notification. The xBIM getter also loads the entity's data first.
        /// </summary>
        public IfcInteger? NumberOfRisers { get; set; }
        public IfcInteger? NumberOfTreads { get; set; }
        public IfcPositiveLengthMeasure? RiserHeight { get; set; }
        public IfcPositiveLengthMeasure? TreadLength { get; set; }
        public IfcStairFlightTypeEnum? PredefinedType { get; set; }
    }

    public partial class IfcRampFlight : IfcBuildingElement, IIfcRampFlight { public IfcRampFlightTypeEnum? PredefinedType { get; set; } }
    public partial class IfcCovering : IfcBuildingElement, IIfcCovering { public IfcCoveringTypeEnum? PredefinedType { get; set; } }
    public partial class IfcBuildingElementProxy : IfcBuildingElement, IIfcBuildingElementProxy { public IfcBuildingElementProxyTypeEnum? PredefinedType { get; set; } }

    public partial class IfcDoor : IfcBuildingElement, IIfcDoor
    {
        public IfcPositiveLengthMeasure? OverallHeight { get; set; }
        public IfcPositiveLengthMeasure? OverallWidth { get; set; }
        public IfcDoorTypeEnum? PredefinedType { get; set; }
        public IfcDoorTypeOperationEnum? OperationType { get; set; }
    }

    public partial class IfcWindow : IfcBuildingElement, IIfcWindow
    {
        public IfcPositiveLengthMeasure? OverallHeight { get; set; }
        public IfcPositiveLengthMeasure? OverallWidth { get; set; }
        public IfcWindowTypeEnum? PredefinedType { get; set; }
        public IfcWindowTypePartitioningEnum? PartitioningType { get; set; }
    }

    public partial class IfcBeamStandardCase : IfcBeam, IIfcBeamStandardCase { }
    public partial class IfcColumnStandardCase : IfcColumn, IIfcColumnStandardCase { }
    public partial class IfcMemberStandardCase : IfcMember, IIfcMemberStandardCase { }
    public partial class IfcPlateStandardCase : IfcPlate, IIfcPlateStandardCase { }
    public partial class IfcWallStandardCase : IfcWall, IIfcWallStandardCase { }
    public partial class IfcWallElementedCase : IfcWall, IIfcWallElementedCase { }
    public partial class IfcSlabStandardCase : IfcSlab, IIfcSlabStandardCase { }
    public partial class IfcSlabElementedCase : IfcSlab, IIfcSlabElementedCase { }
    public partial class IfcBeamType : IfcBuildingElementType, IIfcBeamType { public IfcBeamTypeEnum PredefinedType { get; set; } }
    public partial class IfcColumnType : IfcBuildingElementType, IIfcColumnType { public IfcColumnTypeEnum PredefinedType { get; set; } }
    public partial class IfcMemberType : IfcBuildingElementType, IIfcMemberType { public IfcMemberTypeEnum PredefinedType { get; set; } }
    public partial class IfcPlateType : IfcBuildingElementType, IIfcPlateType { public IfcPlateTypeEnum PredefinedType { get; set; } }
    public partial class IfcWallType : IfcBuildingElementType, IIfcWallType { public IfcWallTypeEnum PredefinedType { get; set; } }
    public partial class IfcSlabType : IfcBuildingElementType, IIfcSlabType { public IfcSlabTypeEnum PredefinedType { get; set; } }
    public partial class IfcRailingType : IfcBuildingElementType, IIfcRailingType { public IfcRailingTypeEnum PredefinedType { get; set; } }
    public partial class IfcRoofType : IfcBuildingElementType, IIfcRoofType { public IfcRoofTypeEnum PredefinedType { get; set; } }
    public partial class IfcStairType : IfcBuildingElementType, IIfcStairType { public IfcStairTypeEnum PredefinedType { get; set; } }
    public partial class IfcStairFlightType : IfcBuildingElementType, IIfcStairFlightType { public IfcStairFlightTypeEnum PredefinedType { get; set; } }
    public partial class IfcRampFlightType : IfcBuildingElementType, IIfcRampFlightType { public IfcRampFlightTypeEnum PredefinedType { get; set; } }
    public partial class IfcCoveringType : IfcBuildingElementType, IIfcCoveringType { public IfcCoveringTypeEnum PredefinedType { get; set; } }
    public partial class IfcBuildingElementProxyType : IfcBuildingElementType, IIfcBuildingElementProxyType { public IfcBuildingElementProxyTypeEnum PredefinedType { get; set; } }

    public partial class IfcDoorType : IfcBuildingElementType, IIfcDoorType
    {
        public IfcDoorTypeEnum PredefinedType { get; set; }
        public IfcDoorTypeOperationEnum OperationType { get; set; }
        public IfcBoolean? ParameterTakesPrecedence { get; set; }
    }

    public partial class IfcWindowType : IfcBuildingElementType, IIfcWindowType
    {
        public IfcWindowTypeEnum PredefinedType { get; set; }
        public IfcWindowTypePartitioningEnum PartitioningType { get; set; }
        public IfcBoolean? ParameterTakesPrecedence { get; set; }
    }
}
