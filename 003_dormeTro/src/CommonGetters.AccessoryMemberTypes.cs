using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.SharedComponentElements;

namespace dormeTro
{
    public partial class CommonGetters
    {
        internal static IIfcDiscreteAccessoryType GetIfcDiscreteAccessoryType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            IfcLabel name = entityParams.name;
            IfcText description = entityParams.typeDescription;
            IfcLabel tag = entityParams.productMark;

            IIfcDiscreteAccessoryType tempElement = GetEntity<IIfcDiscreteAccessoryType>(model,
                type => type.Name.Equals(name) &&
                type.Description.Equals(description) &&
                type.Tag.Equals(tag) &&
                type.ElementType.Equals(elementType) &&
                (predefinedType != null ? type.PredefinedType == predefinedType : true)
            );

            if (tempElement == null)
            {
                tempElement = CreateNewElement<IIfcDiscreteAccessoryType, IfcDiscreteAccessoryType>(
                    model, ent =>
                    {
                        ent.Name = name;
                        ent.Description = description;
                        ent.Tag = tag;
                        ent.ElementType = elementType;
                        if (predefinedType != null)
                            ent.PredefinedType = predefinedType;
                    });
            }

            return tempElement;
        }

        internal static IIfcMemberType GetIfcMemberType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            IfcLabel name = entityParams.name;
            IfcText description = entityParams.typeDescription;
            IfcLabel tag = entityParams.productMark;

            IIfcMemberType tempElement = GetEntity<IIfcMemberType>(model,
                type => type.Name.Equals(name) &&
                type.Description.Equals(description) &&
                type.Tag.Equals(tag) &&
                type.ElementType.Equals(elementType) &&
                (predefinedType != null ? type.PredefinedType == predefinedType : true)
            );

            if (tempElement == null)
            {
                tempElement = CreateNewElement<IIfcMemberType, IfcMemberType>(
                    model, ent =>
                    {
                        ent.Name = name;
                        ent.Description = description;
                        ent.Tag = tag;
                        ent.ElementType = elementType;
                        if (predefinedType != null)
                            ent.PredefinedType = predefinedType;
                    });
            }

            return tempElement;
        }
    }
}
