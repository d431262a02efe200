// Stand-in for the xBIM toolkit (IFC4 Kernel entities and their interfaces): written from the calls in 003_dormeTro, not the toolkit's source.
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcDefinitionSelect : IPersistEntity { }
    public partial interface IIfcPropertySetDefinitionSelect { }

    public partial interface IIfcRoot : IPersistEntity
    {
        IfcGloballyUniqueId GlobalId { get; set; }
        IIfcOwnerHistory OwnerHistory { get; set; }
        IfcLabel? Name { get; set; }
        IfcText? Description { get; set; }
    }

    public partial interface IIfcObjectDefinition : IIfcRoot, IIfcDefinitionSelect
    {
        IEnumerable<IIfcRelAggregates> IsDecomposedBy { get; }
        IEnumerable<IIfcRelAggregates> Decomposes { get; }
        IEnumerable<IIfcRelAssociates> HasAssociations { get; }
    }

    public partial interface IIfcObject : IIfcObjectDefinition
    {
        IfcLabel? ObjectType { get; set; }
        IEnumerable<IIfcRelDefinesByProperties> IsDefinedBy { get; }
        IEnumerable<IIfcRelDefinesByType> IsTypedBy { get; }
    }

    public partial interface IIfcProduct : IIfcObject
    {
        IIfcObjectPlacement ObjectPlacement { get; set; }
        IIfcProductRepresentation Representation { get; set; }
    }

    public partial interface IIfcContext : IIfcObjectDefinition
    {
        IfcLabel? ObjectType { get; set; }
        IfcLabel? LongName { get; set; }
        IfcLabel? Phase { get; set; }
        IItemSet<IIfcRepresentationContext> RepresentationContexts { get; }
        IIfcUnitAssignment UnitsInContext { get; set; }
    }

    public partial interface IIfcProject : IIfcContext { }

    public partial interface IIfcTypeObject : IIfcObjectDefinition
    {
        IfcIdentifier? ApplicableOccurrence { get; set; }
        IItemSet<IIfcPropertySetDefinition> HasPropertySets { get; }
    }

    public partial interface IIfcTypeProduct : IIfcTypeObject
    {
        IItemSet<IIfcRepresentationMap> RepresentationMaps { get; }
        IfcLabel? Tag { get; set; }
    }

    public partial interface IIfcPropertyDefinition : IIfcRoot, IIfcDefinitionSelect { }
    public partial interface IIfcPropertySetDefinition : IIfcPropertyDefinition, Xbim.Ifc4.Kernel.IfcPropertySetDefinitionSelect { }
    public partial interface IIfcPreDefinedPropertySet : IIfcPropertySetDefinition { }
    public partial interface IIfcPropertySet : IIfcPropertySetDefinition { IItemSet<IIfcProperty> HasProperties { get; } }
    public partial interface IIfcPropertyTemplateDefinition : IIfcPropertyDefinition { }

    public partial interface IIfcPropertySetTemplate : IIfcPropertyTemplateDefinition
    {
        IfcPropertySetTemplateTypeEnum? TemplateType { get; set; }
        IfcIdentifier? ApplicableEntity { get; set; }
        IItemSet<IIfcPropertyTemplate> HasPropertyTemplates { get; }
    }

    public partial interface IIfcPropertyTemplate : IIfcPropertyTemplateDefinition { }
    public partial interface IIfcSimplePropertyTemplate : IIfcPropertyTemplate { }

    public partial interface IIfcRelationship : IIfcRoot { }
    public partial interface IIfcRelDecomposes : IIfcRelationship { }

    public partial interface IIfcRelAggregates : IIfcRelDecomposes
    {
        IIfcObjectDefinition RelatingObject { get; set; }
        IItemSet<IIfcObjectDefinition> RelatedObjects { get; }
    }

    public partial interface IIfcRelDefines : IIfcRelationship { }

    public partial interface IIfcRelDefinesByProperties : IIfcRelDefines
    {
        IItemSet<IIfcObjectDefinition> RelatedObjects { get; }
        IIfcPropertySetDefinitionSelect RelatingPropertyDefinition { get; set; }
    }

    public partial interface IIfcRelDefinesByType : IIfcRelDefines
    {
        IItemSet<IIfcObject> RelatedObjects { get; }
        IIfcTypeObject RelatingType { get; set; }
    }

    public partial interface IIfcRelAssociates : IIfcRelationship { IItemSet<IIfcDefinitionSelect> RelatedObjects { get; } }
    public partial interface IIfcRelConnects : IIfcRelationship { }
}

namespace Xbim.Ifc4.Kernel
{
    /// <summary>Select of a property set definition (or a set of them) that a relation defines objects by.</summary>
    public partial interface IfcPropertySetDefinitionSelect : IIfcPropertySetDefinitionSelect { }

    public abstract partial class IfcRoot : PersistEntity, IIfcRoot
    {
        /// <summary>
        /// Every attribute in this stub is a plain auto-property. Setting GlobalId, OwnerHistory,
        /// Name or Description neither checks for an open transaction nor raises PropertyChanged,
        /// whereas xBIM entity setters throw outside a transaction and notify listeners of the
        /// change.
        /// </summary>
        public IfcGloballyUniqueId GlobalId { get; set; }
        public IIfcOwnerHistory OwnerHistory { get; set; }
        public IfcLabel? Name { get; set; }
        public IfcText? Description { get; set; }
    }

    public abstract partial class IfcObjectDefinition : IfcRoot, IIfcObjectDefinition
    {
        public IEnumerable<IIfcRelAggregates> IsDecomposedBy => Inverse<IIfcRelAggregates>(r => r.RelatingObject == this);
        public IEnumerable<IIfcRelAggregates> Decomposes => Inverse<IIfcRelAggregates>(r => r.RelatedObjects.Contains(this));
        public IEnumerable<IIfcRelAssociates> HasAssociations => Inverse<IIfcRelAssociates>(r => r.RelatedObjects.Contains(this));
    }

    public abstract partial class IfcObject : IfcObjectDefinition, IIfcObject
    {
        public IfcLabel? ObjectType { get; set; }
        public IEnumerable<IIfcRelDefinesByProperties> IsDefinedBy => Inverse<IIfcRelDefinesByProperties>(r => r.RelatedObjects.Contains(this));
        public IEnumerable<IIfcRelDefinesByType> IsTypedBy => Inverse<IIfcRelDefinesByType>(r => r.RelatedObjects.Contains(this));
    }

    public abstract partial class IfcProduct : IfcObject, IIfcProduct
    {
        public IIfcObjectPlacement ObjectPlacement { get; set; }
        public IIfcProductRepresentation Representation { get; set; }
    }

    public abstract partial class IfcContext : IfcObjectDefinition, IIfcContext
    {
        public IfcLabel? ObjectType { get; set; }
        public IfcLabel? LongName { get; set; }
        public IfcLabel? Phase { get; set; }
        /// <summary>
        /// In this stub item sets start empty and are filled directly. In xBIM, adding to an
        /// entity's item set counts as a model edit and requires an open transaction.
        /// </summary>
        public IItemSet<IIfcRepresentationContext> RepresentationContexts { get; } = new ItemSet<IIfcRepresentationContext>();
        public IIfcUnitAssignment UnitsInContext { get; set; }
    }

    public partial class IfcProject : IfcContext, IIfcProject { }

    public partial class IfcTypeObject : IfcObjectDefinition, IIfcTypeObject
    {
        public IfcIdentifier? ApplicableOccurrence { get; set; }
        public IItemSet<IIfcPropertySetDefinition> HasPropertySets { get; } = new ItemSet<IIfcPropertySetDefinition>();
    }

    public partial class IfcTypeProduct : IfcTypeObject, IIfcTypeProduct
    {
        public IItemSet<IIfcRepresentationMap> RepresentationMaps { get; } = new ItemSet<IIfcRepresentationMap>();
        public IfcLabel? Tag { get; set; }
    }

    public abstract partial class IfcPropertyDefinition : IfcRoot, IIfcPropertyDefinition { }
    public abstract partial class IfcPropertySetDefinition : IfcPropertyDefinition, IIfcPropertySetDefinition { }
    public abstract partial class IfcPreDefinedPropertySet : IfcPropertySetDefinition, IIfcPreDefinedPropertySet { }
    public partial class IfcPropertySet : IfcPropertySetDefinition, IIfcPropertySet { public IItemSet<IIfcProperty> HasProperties { get; } = new ItemSet<IIfcProperty>(); }
    public abstract partial class IfcPropertyTemplateDefinition : IfcPropertyDefinition, IIfcPropertyTemplateDefinition { }

    public partial class IfcPropertySetTemplate : IfcPropertyTemplateDefinition, IIfcPropertySetTemplate
    {
        public IfcPropertySetTemplateTypeEnum? TemplateType { get; set; }
        public IfcIdentifier? ApplicableEntity { get; set; }
        public IItemSet<IIfcPropertyTemplate> HasPropertyTemplates { get; } = new ItemSet<IIfcPropertyTemplate>();
    }

    public abstract partial class IfcPropertyTemplate : IfcPropertyTemplateDefinition, IIfcPropertyTemplate { }
    public partial class IfcSimplePropertyTemplate : IfcPropertyTemplate, IIfcSimplePropertyTemplate { }

    public abstract partial class IfcRelationship : IfcRoot, IIfcRelationship { }
    public abstract partial class IfcRelDecomposes : IfcRelationship, IIfcRelDecomposes { }

    public partial class IfcRelAggregates : IfcRelDecomposes, IIfcRelAggregates
    {
        public IIfcObjectDefinition RelatingObject { get; set; }
        public IItemSet<IIfcObjectDefinition> RelatedObjects { get; } = new ItemSet<IIfcObjectDefinition>();
    }

    public abstract partial class IfcRelDefines : IfcRelationship, IIfcRelDefines { }

    public partial class IfcRelDefinesByProperties : IfcRelDefines, IIfcRelDefinesByProperties
    {
        public IItemSet<IIfcObjectDefinition> RelatedObjects { get; } = new ItemSet<IIfcObjectDefinition>();
        public IIfcPropertySetDefinitionSelect RelatingPropertyDefinition { get; set; }
    }

    public partial class IfcRelDefinesByType : IfcRelDefines, IIfcRelDefinesByType
    {
        public IItemSet<IIfcObject> RelatedObjects { get; } = new ItemSet<IIfcObject>();
        public IIfcTypeObject RelatingType { get; set; }
    }

    public abstract partial class IfcRelAssociates : IfcRelationship, IIfcRelAssociates { public IItemSet<IIfcDefinitionSelect> RelatedObjects { get; } = new ItemSet<IIfcDefinitionSelect>(); }
    public abstract partial class IfcRelConnects : IfcRelationship, IIfcRelConnects { }
}
