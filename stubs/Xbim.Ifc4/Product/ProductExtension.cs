// Stand-in for the xBIM toolkit (IFC4 ProductExtension entities and their interfaces): written from the calls in 003_dormeTro, not the toolkit's source.
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcElement : IIfcProduct
    {
        IfcIdentifier? Tag { get; set; }
        IEnumerable<IIfcRelFillsElement> FillsVoids { get; }
        IEnumerable<IIfcRelVoidsElement> HasOpenings { get; }
        IEnumerable<IIfcRelConnectsElements> ConnectedTo { get; }
        IEnumerable<IIfcRelConnectsElements> ConnectedFrom { get; }
        IEnumerable<IIfcRelContainedInSpatialStructure> ContainedInStructure { get; }
    }

    public partial interface IIfcBuildingElement : IIfcElement { }
    public partial interface IIfcFurnishingElement : IIfcElement { }

    public partial interface IIfcElementAssembly : IIfcElement
    {
        IfcAssemblyPlaceEnum? AssemblyPlace { get; set; }
        IfcElementAssemblyTypeEnum? PredefinedType { get; set; }
    }

    public partial interface IIfcFeatureElement : IIfcElement { }
    public partial interface IIfcFeatureElementSubtraction : IIfcFeatureElement { IIfcRelVoidsElement VoidsElements { get; } }

    public partial interface IIfcOpeningElement : IIfcFeatureElementSubtraction
    {
        IfcOpeningElementTypeEnum? PredefinedType { get; set; }
        IEnumerable<IIfcRelFillsElement> HasFillings { get; }
    }

    public partial interface IIfcOpeningStandardCase : IIfcOpeningElement { }

    public partial interface IIfcSpatialElement : IIfcProduct
    {
        IfcLabel? LongName { get; set; }
        IEnumerable<IIfcRelContainedInSpatialStructure> ContainsElements { get; }
    }

    public partial interface IIfcSpatialStructureElement : IIfcSpatialElement { IfcElementCompositionEnum? CompositionType { get; set; } }
    public partial interface IIfcSite : IIfcSpatialStructureElement { IEnumerable<IIfcBuilding> Buildings { get; } }

    public partial interface IIfcBuilding : IIfcSpatialStructureElement
    {
        IfcLengthMeasure? ElevationOfRefHeight { get; set; }
        IfcLengthMeasure? ElevationOfTerrain { get; set; }
        IIfcPostalAddress BuildingAddress { get; set; }
        IEnumerable<IIfcBuildingStorey> BuildingStoreys { get; }
    }

    public partial interface IIfcBuildingStorey : IIfcSpatialStructureElement { IfcLengthMeasure? Elevation { get; set; } }
    public partial interface IIfcSpace : IIfcSpatialStructureElement { IfcSpaceTypeEnum? PredefinedType { get; set; } }

    public partial interface IIfcGrid : IIfcProduct
    {
        IItemSet<IIfcGridAxis> UAxes { get; }
        IItemSet<IIfcGridAxis> VAxes { get; }
        IItemSet<IIfcGridAxis> WAxes { get; }
        IfcGridTypeEnum? PredefinedType { get; set; }
    }

    public partial interface IIfcElementType : IIfcTypeProduct { IfcLabel? ElementType { get; set; } }
    public partial interface IIfcBuildingElementType : IIfcElementType { }
    public partial interface IIfcSpatialElementType : IIfcTypeProduct { IfcLabel? ElementType { get; set; } }
    public partial interface IIfcSpatialStructureElementType : IIfcSpatialElementType { }
    public partial interface IIfcSpaceType : IIfcSpatialStructureElementType { IfcSpaceTypeEnum PredefinedType { get; set; } }

    public partial interface IIfcElementQuantity : IIfcPropertySetDefinition
    {
        IfcLabel? MethodOfMeasurement { get; set; }
        IItemSet<IIfcPhysicalQuantity> Quantities { get; }
    }

    public partial interface IIfcRelAssociatesMaterial : IIfcRelAssociates { IIfcMaterialSelect RelatingMaterial { get; set; } }

    public partial interface IIfcRelConnectsElements : IIfcRelConnects
    {
        IIfcConnectionGeometry ConnectionGeometry { get; set; }
        IIfcElement RelatingElement { get; set; }
        IIfcElement RelatedElement { get; set; }
    }

    public partial interface IIfcRelContainedInSpatialStructure : IIfcRelConnects
    {
        IItemSet<IIfcProduct> RelatedElements { get; }
        IIfcSpatialElement RelatingStructure { get; set; }
    }

    public partial interface IIfcRelFillsElement : IIfcRelConnects
    {
        IIfcOpeningElement RelatingOpeningElement { get; set; }
        IIfcElement RelatedBuildingElement { get; set; }
    }

    public partial interface IIfcRelVoidsElement : IIfcRelDecomposes
    {
        IIfcElement RelatingBuildingElement { get; set; }
        IIfcFeatureElementSubtraction RelatedOpeningElement { get; set; }
    }
}

namespace Xbim.Ifc4.ProductExtension
{
    public abstract partial class IfcElement : IfcProduct, IIfcElement
    {
        /// <summary>
        /// As elsewhere in this stub, the setter only stores the value, with no transaction check
        /// and no change notification. xBIM throws when an attribute is set with no transaction
        /// open.
        /// </summary>
        public IfcIdentifier? Tag { get; set; }
        public IEnumerable<IIfcRelFillsElement> FillsVoids => Inverse<IIfcRelFillsElement>(r => r.RelatedBuildingElement == this);
        public IEnumerable<IIfcRelVoidsElement> HasOpenings => Inverse<IIfcRelVoidsElement>(r => r.RelatingBuildingElement == this);
        public IEnumerable<IIfcRelConnectsElements> ConnectedTo => Inverse<IIfcRelConnectsElements>(r => r.RelatingElement == this);
        public IEnumerable<IIfcRelConnectsElements> ConnectedFrom => Inverse<IIfcRelConnectsElements>(r => r.RelatedElement == this);
        public IEnumerable<IIfcRelContainedInSpatialStructure> ContainedInStructure => Inverse<IIfcRelContainedInSpatialStructure>(r => r.RelatedElements.Contains(this));
    }

    public abstract partial class IfcBuildingElement : IfcElement, IIfcBuildingElement { }
    public partial class IfcFurnishingElement : IfcElement, IIfcFurnishingElement { }

    public partial class IfcElementAssembly : IfcElement, IIfcElementAssembly
    {
        public IfcAssemblyPlaceEnum? AssemblyPlace { get; set; }
        public IfcElementAssemblyTypeEnum? PredefinedType { get; set; }
    }

    public abstract partial class IfcFeatureElement : IfcElement, IIfcFeatureElement { }

    public abstract partial class IfcFeatureElementSubtraction : IfcFeatureElement, IIfcFeatureElementSubtraction
    {
        public IIfcRelVoidsElement VoidsElements => Inverse<IIfcRelVoidsElement>(r => r.RelatedOpeningElement == this).FirstOrDefault();
    }

    public partial class IfcOpeningElement : IfcFeatureElementSubtraction, IIfcOpeningElement
    {
        public IfcOpeningElementTypeEnum? PredefinedType { get; set; }
        public IEnumerable<IIfcRelFillsElement> HasFillings => Inverse<IIfcRelFillsElement>(r => r.RelatingOpeningElement == this);
    }

    public partial class IfcOpeningStandardCase : IfcOpeningElement, IIfcOpeningStandardCase { }

    public abstract partial class IfcSpatialElement : IfcProduct, IIfcSpatialElement
    {
        public IfcLabel? LongName { get; set; }
        public IEnumerable<IIfcRelContainedInSpatialStructure> ContainsElements => Inverse<IIfcRelContainedInSpatialStructure>(r => r.RelatingStructure == this);
    }

    public abstract partial class IfcSpatialStructureElement : IfcSpatialElement, IIfcSpatialStructureElement { public IfcElementCompositionEnum? CompositionType { get; set; } }

    public partial class IfcSite : IfcSpatialStructureElement, IIfcSite
    {
        /// <summary>Buildings aggregated directly under the site.</summary>
        public IEnumerable<IIfcBuilding> Buildings => IsDecomposedBy.SelectMany(r => r.RelatedObjects.OfType<IIfcBuilding>());
    }

    public partial class IfcBuilding : IfcSpatialStructureElement, IIfcBuilding
    {
        public IfcLengthMeasure? ElevationOfRefHeight { get; set; }
        public IfcLengthMeasure? ElevationOfTerrain { get; set; }
        public IIfcPostalAddress BuildingAddress { get; set; }
        /// <summary>Storeys aggregated directly under the building.</summary>
        public IEnumerable<IIfcBuildingStorey> BuildingStoreys => IsDecomposedBy.SelectMany(r => r.RelatedObjects.OfType<IIfcBuildingStorey>());
    }

    public partial class IfcBuildingStorey : IfcSpatialStructureElement, IIfcBuildingStorey { public IfcLengthMeasure? Elevation { get; set; } }
    public partial class IfcSpace : IfcSpatialStructureElement, IIfcSpace { public IfcSpaceTypeEnum? PredefinedType { get; set; } }

    public partial class IfcGrid : IfcProduct, IIfcGrid
    {
        public IItemSet<IIfcGridAxis> UAxes { get; } = new ItemSet<IIfcGridAxis>();
        public IItemSet<IIfcGridAxis> VAxes { get; } = new ItemSet<IIfcGridAxis>();
        public IItemSet<IIfcGridAxis> WAxes { get; } = new ItemSet<IIfcGridAxis>();
        public IfcGridTypeEnum? PredefinedType { get; set; }
    }

    public abstract partial class IfcElementType : IfcTypeProduct, IIfcElementType { public IfcLabel? ElementType { get; set; } }
    public abstract partial class IfcBuildingElementType : IfcElementType, IIfcBuildingElementType { }
    public abstract partial class IfcSpatialElementType : IfcTypeProduct, IIfcSpatialElementType { public IfcLabel? ElementType { get; set; } }
    public abstract partial class IfcSpatialStructureElementType : IfcSpatialElementType, IIfcSpatialStructureElementType { }
    public partial class IfcSpaceType : IfcSpatialStructureElementType, IIfcSpaceType { public IfcSpaceTypeEnum PredefinedType { get; set; } }

    public partial class IfcElementQuantity : IfcPropertySetDefinition, IIfcElementQuantity
    {
        public IfcLabel? MethodOfMeasurement { get; set; }
        public IItemSet<IIfcPhysicalQuantity> Quantities { get; } = new ItemSet<IIfcPhysicalQuantity>();
    }

    public partial class IfcRelAssociatesMaterial : IfcRelAssociates, IIfcRelAssociatesMaterial { public IIfcMaterialSelect RelatingMaterial { get; set; } }

    public partial class IfcRelConnectsElements : IfcRelConnects, IIfcRelConnectsElements
    {
        public IIfcConnectionGeometry ConnectionGeometry { get; set; }
        public IIfcElement RelatingElement { get; set; }
        public IIfcElement RelatedElement { get; set; }
    }

    public partial class IfcRelContainedInSpatialStructure : IfcRelConnects, IIfcRelContainedInSpatialStructure
    {
        /// <summary>
        /// Adding products to this set needs no open transaction in this stub. In xBIM, changing an
        /// entity's item set is a model edit that throws outside a transaction.
        /// </summary>
        public IItemSet<IIfcProduct> RelatedElements { get; } = new ItemSet<IIfcProduct>();
        public IIfcSpatialElement RelatingStructure { get; set; }
    }

    public partial class IfcRelFillsElement : IfcRelConnects, IIfcRelFillsElement
    {
        public IIfcOpeningElement RelatingOpeningElement { get; set; }
        public IIfcElement RelatedBuildingElement { get; set; }
    }

    public partial class IfcRelVoidsElement : IfcRelDecomposes, IIfcRelVoidsElement
    {
        public IIfcElement RelatingBuildingElement { get; set; }
        public IIfcFeatureElementSubtraction RelatedOpeningElement { get; set; }
    }
}
