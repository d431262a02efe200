// Stand-in for the xBIM toolkit (IFC4 SharedComponentElements and StructuralElementsDomain entities and their interfaces): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.SharedComponentElements;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcElementComponent : IIfcElement { }
    public partial interface IIfcDiscreteAccessory : IIfcElementComponent { IfcDiscreteAccessoryTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcFastener : IIfcElementComponent { IfcFastenerTypeEnum? PredefinedType { get; set; } }

    public partial interface IIfcMechanicalFastener : IIfcElementComponent
    {
        IfcPositiveLengthMeasure? NominalDiameter { get; set; }
        IfcPositiveLengthMeasure? NominalLength { get; set; }
        IfcMechanicalFastenerTypeEnum? PredefinedType { get; set; }
    }

    public partial interface IIfcElementComponentType : IIfcElementType { }
    public partial interface IIfcDiscreteAccessoryType : IIfcElementComponentType { IfcDiscreteAccessoryTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcFastenerType : IIfcElementComponentType { IfcFastenerTypeEnum PredefinedType { get; set; } }

    public partial interface IIfcMechanicalFastenerType : IIfcElementComponentType
    {
        IfcMechanicalFastenerTypeEnum PredefinedType { get; set; }
        IfcPositiveLengthMeasure? NominalDiameter { get; set; }
        IfcPositiveLengthMeasure? NominalLength { get; set; }
    }

    public partial interface IIfcFooting : IIfcBuildingElement { IfcFootingTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcPile : IIfcBuildingElement { IfcPileTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcVoidingFeature : IIfcFeatureElementSubtraction { IfcVoidingFeatureTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcReinforcingElement : IIfcElementComponent { IfcLabel? SteelGrade { get; set; } }

    public partial interface IIfcReinforcingBar : IIfcReinforcingElement
    {
        IfcPositiveLengthMeasure? NominalDiameter { get; set; }
        IfcAreaMeasure? CrossSectionArea { get; set; }
        IfcPositiveLengthMeasure? BarLength { get; set; }
        IfcReinforcingBarTypeEnum? PredefinedType { get; set; }
    }

    public partial interface IIfcReinforcingMesh : IIfcReinforcingElement
    {
        IfcPositiveLengthMeasure? MeshLength { get; set; }
        IfcPositiveLengthMeasure? MeshWidth { get; set; }
        IfcPositiveLengthMeasure? LongitudinalBarNominalDiameter { get; set; }
        IfcPositiveLengthMeasure? TransverseBarNominalDiameter { get; set; }
        IfcAreaMeasure? LongitudinalBarCrossSectionArea { get; set; }
        IfcAreaMeasure? TransverseBarCrossSectionArea { get; set; }
        IfcPositiveLengthMeasure? LongitudinalBarSpacing { get; set; }
        IfcPositiveLengthMeasure? TransverseBarSpacing { get; set; }
        IfcReinforcingMeshTypeEnum? PredefinedType { get; set; }
    }

    public partial interface IIfcTendon : IIfcReinforcingElement { IfcTendonTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcTendonAnchor : IIfcReinforcingElement { IfcTendonAnchorTypeEnum? PredefinedType { get; set; } }
    public partial interface IIfcFootingType : IIfcBuildingElementType { IfcFootingTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcPileType : IIfcBuildingElementType { IfcPileTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcReinforcingElementType : IIfcElementComponentType { }

    public partial interface IIfcReinforcingBarType : IIfcReinforcingElementType
    {
        IfcReinforcingBarTypeEnum PredefinedType { get; set; }
        IfcPositiveLengthMeasure? NominalDiameter { get; set; }
        IfcAreaMeasure? CrossSectionArea { get; set; }
        IfcPositiveLengthMeasure? BarLength { get; set; }
    }

    public partial interface IIfcReinforcingMeshType : IIfcReinforcingElementType { IfcReinforcingMeshTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcTendonType : IIfcReinforcingElementType { IfcTendonTypeEnum PredefinedType { get; set; } }
    public partial interface IIfcTendonAnchorType : IIfcReinforcingElementType { IfcTendonAnchorTypeEnum PredefinedType { get; set; } }
}

namespace Xbim.Ifc4.SharedComponentElements
{
    public abstract partial class IfcElementComponent : IfcElement, IIfcElementComponent { }
    public partial class IfcDiscreteAccessory : IfcElementComponent, IIfcDiscreteAccessory { public IfcDiscreteAccessoryTypeEnum? PredefinedType { get; set; } }
    public partial class IfcFastener : IfcElementComponent, IIfcFastener { public IfcFastenerTypeEnum? PredefinedType { get; set; } }

    public partial class IfcMechanicalFastener : IfcElementComponent, IIfcMechanicalFastener
    {
        /// <summary>
        /// These are plain auto-properties: setting them needs no open transaction and notifies no
        /// model, whereas xBIM entity setters go through the owning model and throw when a model
        /// that tracks transactions has none open.
        /// </summary>
        public IfcPositiveLengthMeasure? NominalDiameter { get; set; }
        public IfcPositiveLengthMeasure? NominalLength { get; set; }
        public IfcMechanicalFastenerTypeEnum? PredefinedType { get; set; }
    }

    public abstract partial class IfcElementComponentType : IfcElementType, IIfcElementComponentType { }
    public partial class IfcDiscreteAccessoryType : IfcElementComponentType, IIfcDiscreteAccessoryType { public IfcDiscreteAccessoryTypeEnum PredefinedType { get; set; } }
    public partial class IfcFastenerType : IfcElementComponentType, IIfcFastenerType { public IfcFastenerTypeEnum PredefinedType { get; set; } }

    public partial class IfcMechanicalFastenerType : IfcElementComponentType, IIfcMechanicalFastenerType
    {
        public IfcMechanicalFastenerTypeEnum PredefinedType { get; set; }
        public IfcPositiveLengthMeasure? NominalDiameter { get; set; }
        public IfcPositiveLengthMeasure? NominalLength { get; set; }
    }
}

namespace Xbim.Ifc4.StructuralElementsDomain
{
    public partial class IfcFooting : IfcBuildingElement, IIfcFooting { public IfcFootingTypeEnum? PredefinedType { get; set; } }
    public partial class IfcPile : IfcBuildingElement, IIfcPile { public IfcPileTypeEnum? PredefinedType { get; set; } }
    public partial class IfcVoidingFeature : IfcFeatureElementSubtraction, IIfcVoidingFeature { public IfcVoidingFeatureTypeEnum? PredefinedType { get; set; } }
    public abstract partial class IfcReinforcingElement : IfcElementComponent, IIfcReinforcingElement { public IfcLabel? SteelGrade { get; set; } }

    public partial class IfcReinforcingBar : IfcReinforcingElement, IIfcReinforcingBar
    {
        /// <summary>
        /// Setting a bar's values here checks nothing and needs no transaction, unlike xBIM, where
        /// a model that tracks transactions must have one open before any of these setters runs.
        /// </summary>
        public IfcPositiveLengthMeasure? NominalDiameter { get; set; }
        public IfcAreaMeasure? CrossSectionArea { get; set; }
        public IfcPositiveLengthMeasure? BarLength { get; set; }
        public IfcReinforcingBarTypeEnum? PredefinedType { get; set; }
    }

    public partial class IfcReinforcingMesh : IfcReinforcingElement, IIfcReinforcingMesh
    {
        public IfcPositiveLengthMeasure? MeshLength { get; set; }
        public IfcPositiveLengthMeasure? MeshWidth { get; set; }
        public IfcPositiveLengthMeasure? LongitudinalBarNominalDiameter { get; set; }
        public IfcPositiveLengthMeasure? TransverseBarNominalDiameter { get; set; }
        public IfcAreaMeasure? LongitudinalBarCrossSectionArea { get; set; }
        public IfcAreaMeasure? TransverseBarCrossSectionArea { get; set; }
        public IfcPositiveLengthMeasure? LongitudinalBarSpacing { get; set; }
        public IfcPositiveLengthMeasure? TransverseBarSpacing { get; set; }
        public IfcReinforcingMeshTypeEnum? PredefinedType { get; set; }
    }

    public partial class IfcTendon : IfcReinforcingElement, IIfcTendon { public IfcTendonTypeEnum? PredefinedType { get; set; } }
    public partial class IfcTendonAnchor : IfcReinforcingElement, IIfcTendonAnchor { public IfcTendonAnchorTypeEnum? PredefinedType { get; set; } }
    public partial class IfcFootingType : IfcBuildingElementType, IIfcFootingType { public IfcFootingTypeEnum PredefinedType { get; set; } }
    public partial class IfcPileType : IfcBuildingElementType, IIfcPileType { public IfcPileTypeEnum PredefinedType { get; set; } }
    public abstract partial class IfcReinforcingElementType : IfcElementComponentType, IIfcReinforcingElementType { }

    public partial class IfcReinforcingBarType : IfcReinforcingElementType, IIfcReinforcingBarType
    {
        public IfcReinforcingBarTypeEnum PredefinedType { get; set; }
        public IfcPositiveLengthMeasure? NominalDiameter { get; set; }
        public IfcAreaMeasure? CrossSectionArea { get; set; }
        public IfcPositiveLengthMeasure? BarLength { get; set; }
    }

    public partial class IfcReinforcingMeshType : IfcReinforcingElementType, IIfcReinforcingMeshType { public IfcReinforcingMeshTypeEnum PredefinedType { get; set; } }
    public partial class IfcTendonType : IfcReinforcingElementType, IIfcTendonType { public IfcTendonTypeEnum PredefinedType { get; set; } }
    public partial class IfcTendonAnchorType : IfcReinforcingElementType, IIfcTendonAnchorType { public IfcTendonAnchorTypeEnum PredefinedType { get; set; } }
}
