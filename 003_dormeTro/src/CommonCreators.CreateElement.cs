/*
 * Builds one IFC product in an xbim model from a ManagedEntityParams record and links it into the
 * model's relationships. The entity class is created through reflection on the generic New method
 * of model.Instances. If the requested class cannot be used, entityParams.defaultClassType is
 * tried instead, and the new element is then filled by AttributeFilling.FillAttrAndProps. A switch
 * on ifcTypeDefault finds or makes the matching element type through CommonGetters, supplying a
 * default PredefinedType and, for doors, windows, mechanical fasteners and reinforcing bars, extra
 * attributes. The element is then added to a type relation and a material relation, and given a
 * GlobalId from stored identifiers, a local placement, and fallback name, description and shape.
 */
using System;
using System.Reflection;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.UtilityResource;

namespace dormeTro
{
    public partial class CommonCreators
    {
        /// <summary>
        /// Создание типового элемента с базовыми атрибутами и свойствами
        /// </summary>
    internal static IIfcProduct CreateElement(IfcStore model, ManagedEntityParams entityParams, string typeName, IIfcProductDefinitionShape productShape = null)
        {
            // Stays null, and the method returns null, when no class type is given, the New method
            // is not found, generic instantiation fails with no fallback class, the created entity
            // is not an IIfcProduct, or a door, window, mechanical fastener or reinforcing bar
            // case cannot cast the element.
            IIfcProduct ifcElement = null;

            Type elementType = entityParams.classType;
            if (elementType == null) 
                return null;

            // Looks up the parameterless New overload on IEntityCollection. It is a generic method
            // definition, so it must be closed over a concrete class before it can be invoked.
            MethodInfo newMethod = typeof(IEntityCollection).GetMethod("New", new Type[0]);
            if (newMethod == null) 
                return null;

            MethodInfo newMethodOfType = null;

            try
            {
                // MakeGenericMethod throws when elementType does not satisfy New's generic
                // constraints. That exception sends control to the defaultClassType fallback.
                newMethodOfType = newMethod.MakeGenericMethod(new Type[] { elementType });
            }
            catch (Exception)
            {
                if (entityParams.defaultClassType == null) 
                    return null;
                // This second attempt is outside the try block, so if defaultClassType also fails
                // the constraints, the exception reaches the caller.
                newMethodOfType = newMethod.MakeGenericMethod(new Type[] { entityParams.defaultClassType });
            }

            // Invoking New on model.Instances creates the entity in that model. The as cast leaves
            // null when the created class is not a product.
            ifcElement = newMethodOfType.Invoke(model.Instances, null) as IIfcProduct;

            if (ifcElement == null)
                return null;

            // Runs before anything below reads ObjectType, PredefinedType, Name or Description.
            // Values it assigns therefore feed the type naming and survive the null checks near
            // the end.
            AttributeFilling.FillAttrAndProps(model, ifcElement, entityParams);

            // Название
            if (ifcElement.ObjectType.HasValue)
            {
                // When ObjectType is set, it replaces the caller's typeName but keeps a reflection
                // marker. For example, typeName "WallRefl" with ObjectType "W1" becomes "W1Refl",
                // while typeName "Wall" becomes "W1". The result is passed as the element type
                // name to the getters below.
                typeName = typeName.ToString().Contains("Refl") ? (string)ifcElement.ObjectType.Value + "Refl" : ifcElement.ObjectType.ToString();
            }

            // PredefinedType is read by reflection because its enum type differs per class. pi is
            // null for classes without the property. predefinedType is dynamic so one variable can
            // carry any of those enums into the getters.
            PropertyInfo pi = elementType.GetProperty("PredefinedType");
            dynamic predefinedType = pi?.GetValue(ifcElement, null);

            IIfcElementType ifcElementType = null;

            // Each case fills in a class-specific default PredefinedType only when the class has
            // the property and its value is still null, converting it with ChangeEnumType to the
            // property's own type. It then fetches the element type. An ifcTypeDefault with no
            // case leaves ifcElementType null, so no type relation is made.
            switch (entityParams.ifcTypeDefault)
            {
                case IfcSharedEnums.IfcTypeEnum.IfcBeam:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcBeamTypeEnum.BEAM, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcBeamType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcBuildingElementProxy:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcBuildingElementProxyTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcBuildingElementProxyType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcColumn:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcColumnTypeEnum.COLUMN, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcColumnType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcDiscreteAccessory:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcDiscreteAccessoryTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcDiscreteAccessoryType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcDoor:
                    IIfcDoor ifcDoor = ifcElement as IIfcDoor;
                    if (ifcDoor == null) return null;
                    SetDoorOperationType(ifcDoor, entityParams);
                    // Read after SetDoorOperationType so the type lookup sees whatever operation
                    // type that call leaves. An unset value becomes the enum's default.
                    dynamic operationType = ifcDoor.OperationType.GetValueOrDefault();
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcDoorTypeEnum.DOOR, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcDoorType(model, entityParams, typeName, predefinedType, operationType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcFastener:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcFastenerTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcFastenerType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcFooting:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcFootingTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcFootingType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcMechanicalFastener:
                    {
                        IIfcMechanicalFastener ifcMechanicalFastener = ifcElement as IIfcMechanicalFastener;
                        if (ifcMechanicalFastener == null) return null;

                        // GetValueOrDefault turns an unset diameter into 0, and 0 triggers the
                        // lookup in the KM_BOLT_DIAMETER and DIM_DIAMETER parameters. The current
                        // value and double.TryParse are passed along to that lookup.
                        double nominalDiameter = (double)ifcMechanicalFastener.NominalDiameter.GetValueOrDefault();
                        if (nominalDiameter == 0)
                            nominalDiameter = GetParamValue(entityParams, new string[] {
                                "KM_BOLT_DIAMETER",
                                "DIM_DIAMETER"},
                                nominalDiameter,
                                double.TryParse);

                        // Follows the same zero-means-missing rule as the diameter, using the
                        // KM_BOLT_LENGTH and DIM_LENGTH parameters.
                        double nominalLength = (double)ifcMechanicalFastener.NominalLength.GetValueOrDefault();
                        if (nominalLength == 0)
                            nominalLength = GetParamValue(entityParams, new string[] {
                                "KM_BOLT_LENGTH",
                                "DIM_LENGTH"},
                                nominalLength,
                                double.TryParse);

                        if (pi != null && predefinedType == null)
                        {
                            predefinedType = ChangeEnumType(IfcMechanicalFastenerTypeEnum.BOLT, pi.PropertyType);
                        }
                        ifcElementType = CommonGetters.GetIfcMechanicalFastenerType(model, entityParams, typeName, nominalDiameter, nominalLength, predefinedType);
                    } break;
                case IfcSharedEnums.IfcTypeEnum.IfcMember:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcMemberTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcMemberType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcPile:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcPileTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcPileType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcPlate:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcPlateTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcPlateType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcRailing:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcRailingTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcRailingType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcRampFlight:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcRampFlightTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcRampFlightType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcReinforcingBar:
                    {
                        IIfcReinforcingBar ifcReinforcingBar = ifcElement as IIfcReinforcingBar;
                        if (ifcReinforcingBar == null) return null;

                        // Each bar attribute that comes back as 0 is taken from its own parameter:
                        // REBAR_DIAMETER for the diameter, REBAR_SECAREA for the cross-section
                        // area and DIM_LENGTH for the length.
                        double nominalDiameter = (double)ifcReinforcingBar.NominalDiameter.GetValueOrDefault();
                        if (nominalDiameter == 0)
                            nominalDiameter = GetParamValue(entityParams, "REBAR_DIAMETER", nominalDiameter, double.TryParse);

                        double barArea = (double)ifcReinforcingBar.CrossSectionArea.GetValueOrDefault();
                        if (barArea == 0)
                            barArea = GetParamValue(entityParams, "REBAR_SECAREA", barArea, double.TryParse);

                        double barLength = (double)ifcReinforcingBar.BarLength.GetValueOrDefault();
                        if (barLength == 0)
                            barLength = GetParamValue(entityParams, "DIM_LENGTH", barLength, double.TryParse);

                        if (pi != null && predefinedType == null)
                        {
                            predefinedType = ChangeEnumType(IfcReinforcingBarTypeEnum.USERDEFINED, pi.PropertyType);
                        }
                        ifcElementType = CommonGetters.GetIfcReinforcingBarType(model, entityParams, typeName, nominalDiameter, barArea, barLength, predefinedType);
                    } break;
                case IfcSharedEnums.IfcTypeEnum.IfcReinforcingMesh:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcReinforcingMeshTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcReinforcingMeshType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcRoof:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcRoofTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcRoofType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcSlab:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcSlabTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcSlabType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcStair:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcStairTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcStairType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcStairFlight:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcStairFlightTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcStairFlightType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcTendon:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcTendonTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcTendonType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcTendonAnchor:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcTendonAnchorTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcTendonAnchorType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcWall:
                    if (pi != null && predefinedType == null)
                    {
                        predefinedType = ChangeEnumType(IfcWallTypeEnum.USERDEFINED, pi.PropertyType);
                    }
                    ifcElementType = CommonGetters.GetIfcWallType(model, entityParams, typeName, predefinedType);
                    break;
                case IfcSharedEnums.IfcTypeEnum.IfcWindow:
                    {
                        IIfcWindow ifcWindow = ifcElement as IIfcWindow;
                        if (ifcWindow == null) return null;

                        // An unset partitioning type becomes the enum's default value before being
                        // passed to the window type getter.
                        dynamic partType = ifcWindow.PartitioningType.GetValueOrDefault();

                        if (pi != null && predefinedType == null)
                        {
                            predefinedType = ChangeEnumType(IfcWindowTypeEnum.WINDOW, pi.PropertyType);
                        }
                        ifcElementType = CommonGetters.GetIfcWindowType(model, entityParams, typeName, predefinedType, partType);
                    }
                    break;
            }

            IIfcRelDefinesByType rel = null;
            // With no element type there is no type relation, and the element is left untyped.
            if (ifcElementType != null)
            {
                // The element is added at the end of the method to whichever relation this returns
                // for the type.
                rel = CommonGetters.GetIfcRelDefinesByType(model, ifcElementType);
            }

            IIfcRelAssociatesMaterial relAssMat = null;
            // A null or empty material name means no material association is made. materialNorm
            // and materialMark are ignored in that case.
            if (entityParams.materialName != null && entityParams.materialName.Length > 0)
            {
                IIfcMaterial mat = CommonGetters.GetIfcMaterial(model, entityParams.materialName, entityParams.materialNorm, entityParams.materialMark);
                relAssMat = CommonGetters.GetIfcRelAssociatesMaterial(model, mat);
            }

            // The identity comes from two sources in turn: a DB_GUID advanced property, then an
            // IFCGLOBALID property. When both are usable, the second assignment wins.
            string guid = entityParams.GetValueByAdvancedPropertyName("DB_GUID");

            if (guid != null)
            {
                // An unparsable string maps to Guid.Empty, which is treated like an absent value
                // and leaves the existing GlobalId.
                var dbGuid = Guid.TryParse(guid, out Guid parsedGuid) ? parsedGuid : Guid.Empty;
                if (dbGuid != Guid.Empty)
                {
                    // AsPart21 encodes the Guid as an IFC id string. Trim removes single-quote
                    // characters at either end, so only the bare id is stored.
                    ifcElement.GlobalId = IfcGloballyUniqueId.AsPart21(dbGuid).Trim(new char[] { '\'' });
                }
            }

            ManagedProperty loadedGuid = null;
            if ((loadedGuid = entityParams.propertySets.GetPropertyByName("IFCGLOBALID")) != null && !string.IsNullOrEmpty(loadedGuid.nominalValue))
            {
                try
                {
                    // The IFCGLOBALID value is expected in IFC base64 form. Any exception from the
                    // conversion is swallowed, which leaves GlobalId as set above.
                    var ifcGuid = IfcGloballyUniqueId.ConvertFromBase64(loadedGuid.nominalValue);
                    if (ifcGuid != Guid.Empty)
                    {
                        ifcElement.GlobalId = IfcGloballyUniqueId.AsPart21(ifcGuid).Trim(new char[] { '\'' });
                    }
                }
                catch (Exception) { }
            }

            // Built from the position and the Z and X direction vectors, and assigned to
            // ObjectPlacement just before the method returns.
            IIfcLocalPlacement placement = CommonGetters.NewIfcLocalPlacement(model, entityParams.position, entityParams.vZ, entityParams.vX);

            // ObjectType, Name and Description are set here only when still null. Values written
            // earlier by FillAttrAndProps therefore take precedence over typeName and the params.
            if (ifcElement.ObjectType == null)
                ifcElement.ObjectType = typeName;

            if (ifcElement.Name == null)
                ifcElement.Name = entityParams.name;

            if (ifcElement.Description == null)
                ifcElement.Description = entityParams.description;

            // A null productShape keeps any representation already on the element.
            if (productShape != null)
                ifcElement.Representation = productShape;

            if (rel != null)
                rel.RelatedObjects.Add(ifcElement);

            if (relAssMat != null)
                relAssMat.RelatedObjects.Add(ifcElement);

            ifcElement.ObjectPlacement = placement;

            return ifcElement;
        }
    }
}
