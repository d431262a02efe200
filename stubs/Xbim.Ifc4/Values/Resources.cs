// Stand-in for the xBIM toolkit (IFC4 Material, Actor, Utility and ExternalReference resources): written from the calls in 003_dormeTro, not the toolkit's source.
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MaterialResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PropertyResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcMaterialDefinition : IPersistEntity, IIfcMaterialSelect, IIfcObjectReferenceSelect { }

    public partial interface IIfcMaterial : IIfcMaterialDefinition
    {
        IfcLabel Name { get; set; }
        IfcText? Description { get; set; }
        IfcLabel? Category { get; set; }
        IEnumerable<IIfcMaterialDefinitionRepresentation> HasRepresentation { get; }
    }

    public partial interface IIfcMaterialConstituentSet : IIfcMaterialDefinition
    {
        IfcLabel? Name { get; set; }
        IfcText? Description { get; set; }
        IItemSet<IIfcMaterialConstituent> MaterialConstituents { get; }
    }

    public partial interface IIfcMaterialConstituent : IIfcMaterialDefinition
    {
        IfcLabel? Name { get; set; }
        IfcText? Description { get; set; }
        IIfcMaterial Material { get; set; }
    }

    public partial interface IIfcAddress : IPersistEntity, IIfcObjectReferenceSelect
    {
        IfcAddressTypeEnum? Purpose { get; set; }
        IfcText? Description { get; set; }
        IfcLabel? UserDefinedPurpose { get; set; }
    }

    public partial interface IIfcPostalAddress : IIfcAddress
    {
        IfcLabel? InternalLocation { get; set; }
        IItemSet<IfcLabel> AddressLines { get; }
    }

    public partial interface IIfcPerson : IPersistEntity, IIfcObjectReferenceSelect
    {
        IfcIdentifier? Identification { get; set; }
        IfcLabel? FamilyName { get; set; }
        IfcLabel? GivenName { get; set; }
    }

    public partial interface IIfcOrganization : IPersistEntity, IIfcObjectReferenceSelect
    {
        IfcIdentifier? Identification { get; set; }
        IfcLabel Name { get; set; }
    }

    public partial interface IIfcPersonAndOrganization : IPersistEntity, IIfcObjectReferenceSelect
    {
        IIfcPerson ThePerson { get; set; }
        IIfcOrganization TheOrganization { get; set; }
    }

    public partial interface IIfcApplication : IPersistEntity
    {
        IIfcOrganization ApplicationDeveloper { get; set; }
        IfcLabel Version { get; set; }
        IfcLabel ApplicationFullName { get; set; }
        IfcIdentifier ApplicationIdentifier { get; set; }
    }

    public partial interface IIfcOwnerHistory : IPersistEntity
    {
        IIfcPersonAndOrganization OwningUser { get; set; }
        IIfcApplication OwningApplication { get; set; }
        IfcStateEnum? State { get; set; }
        IfcChangeActionEnum? ChangeAction { get; set; }
        IfcTimeStamp? LastModifiedDate { get; set; }
        IIfcPersonAndOrganization LastModifyingUser { get; set; }
        IIfcApplication LastModifyingApplication { get; set; }
        IfcTimeStamp CreationDate { get; set; }
    }

    public partial interface IIfcExternalReference : IPersistEntity, IIfcObjectReferenceSelect { }

}

namespace Xbim.Ifc4.MaterialResource
{
    public abstract partial class IfcMaterialDefinition : PersistEntity, IIfcMaterialDefinition, IfcMaterialSelect, IfcObjectReferenceSelect { }

    public partial class IfcMaterial : IfcMaterialDefinition, IIfcMaterial
    {
        /// <summary>
        /// Name, Description and Category, like the other settable attributes in this file, are
        /// bare auto-properties. The real toolkit routes each assignment through the model and
        /// throws outside a transaction on a transactional model, so materials, actors and owner
        /// history can be edited freely here but not there.
        /// </summary>
        public IfcLabel Name { get; set; }
        public IfcText? Description { get; set; }
        public IfcLabel? Category { get; set; }
        public IEnumerable<IIfcMaterialDefinitionRepresentation> HasRepresentation => Inverse<IIfcMaterialDefinitionRepresentation>(r => r.RepresentedMaterial == this);
    }

    public partial class IfcMaterialConstituentSet : IfcMaterialDefinition, IIfcMaterialConstituentSet
    {
        public IfcLabel? Name { get; set; }
        public IfcText? Description { get; set; }
        public IItemSet<IIfcMaterialConstituent> MaterialConstituents { get; } = new ItemSet<IIfcMaterialConstituent>();
    }

    public partial class IfcMaterialConstituent : IfcMaterialDefinition, IIfcMaterialConstituent
    {
        public IfcLabel? Name { get; set; }
        public IfcText? Description { get; set; }
        public IIfcMaterial Material { get; set; }
    }
}

namespace Xbim.Ifc4.ActorResource
{
    public abstract partial class IfcAddress : PersistEntity, IIfcAddress, IfcObjectReferenceSelect
    {
        public IfcAddressTypeEnum? Purpose { get; set; }
        public IfcText? Description { get; set; }
        public IfcLabel? UserDefinedPurpose { get; set; }
    }

    public partial class IfcPostalAddress : IfcAddress, IIfcPostalAddress
    {
        public IfcLabel? InternalLocation { get; set; }
        public IItemSet<IfcLabel> AddressLines { get; } = new ItemSet<IfcLabel>();
    }

    public partial class IfcPerson : PersistEntity, IIfcPerson, IfcObjectReferenceSelect
    {
        public IfcIdentifier? Identification { get; set; }
        public IfcLabel? FamilyName { get; set; }
        public IfcLabel? GivenName { get; set; }
    }

    public partial class IfcOrganization : PersistEntity, IIfcOrganization, IfcObjectReferenceSelect
    {
        public IfcIdentifier? Identification { get; set; }
        public IfcLabel Name { get; set; }
    }

    public partial class IfcPersonAndOrganization : PersistEntity, IIfcPersonAndOrganization, IfcObjectReferenceSelect
    {
        public IIfcPerson ThePerson { get; set; }
        public IIfcOrganization TheOrganization { get; set; }
    }
}

namespace Xbim.Ifc4.UtilityResource
{
    public partial class IfcApplication : PersistEntity, IIfcApplication
    {
        public IIfcOrganization ApplicationDeveloper { get; set; }
        public IfcLabel Version { get; set; }
        public IfcLabel ApplicationFullName { get; set; }
        public IfcIdentifier ApplicationIdentifier { get; set; }
    }

    public partial class IfcOwnerHistory : PersistEntity, IIfcOwnerHistory
    {
        public IIfcPersonAndOrganization OwningUser { get; set; }
        public IIfcApplication OwningApplication { get; set; }
        public IfcStateEnum? State { get; set; }
        public IfcChangeActionEnum? ChangeAction { get; set; }
        public IfcTimeStamp? LastModifiedDate { get; set; }
        public IIfcPersonAndOrganization LastModifyingUser { get; set; }
        public IIfcApplication LastModifyingApplication { get; set; }
        public IfcTimeStamp CreationDate { get; set; }
    }
}

namespace Xbim.Ifc4.ExternalReferenceResource
{
    /// <summary>IfcExternalReference: the namespace's one type; 003 names the namespace only in usings.</summary>
    public abstract partial class IfcExternalReference : PersistEntity, IIfcExternalReference, IfcObjectReferenceSelect { }
}
