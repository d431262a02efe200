/*
 * Helpers for building IFC entities in an xBIM store: they read typed parameter values with
 * fallbacks, create entities through reflection against the schema assembly matching the store,
 * link products into aggregation and spatial-containment relationships, convert enum values and
 * set door transform and operation choices from parameters. Entity creation flows CreateNewElement
 * → GetTypeByClassIdentifier → GetReferenceModelType; when the schema is not IFC4, IFC2x3 or
 * IFC4x3, each step returns null or default and nothing is created. The relationship helpers
 * create their relationship through CreateNewElement, so an unsupported schema also leaves the
 * product unlinked.
 */
using System;
using System.Linq;
using Xbim.Common.XbimExtensions;
using Xbim.Ifc;
using Xbim.Ifc4.ProductExtension;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.IO;
using Xbim.Common.Step21;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.MaterialResource;
using Xbim.Ifc4.Measure;
using System.Reflection;
using Xbim.Ifc4x3.MaterialResource;

namespace dormeTro
{
    public partial class CommonCreators
    {
        /// <summary>
        /// Returns defaultValue when the parameter is absent or the handler rejects the string; val
        /// only carries the handler's out result.
        /// </summary>
        internal static T GetParamValue<T>(ManagedEntityParams entityParams, string paramName, T defaultValue, TryParseHandler<T> handler) where T : struct, IConvertible
        {
            T val = default(T);
            var valStr = entityParams.GetValueByPropertyName(paramName);
            if (valStr != null)
            {
                if (handler(valStr, out val))
                {
                    return val;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Tries names in order and returns the first parsed value that differs from defaultValue,
        /// so a value equal to the default counts as missing: with default 0, A="0" and B="5", the
        /// result is 5.
        /// </summary>
        internal static T GetParamValue<T>(ManagedEntityParams entityParams, string[] paramNames, T defaultValue, TryParseHandler<T> handler) where T : struct, IConvertible, IComparable
        {
            foreach (var paramName in paramNames)
            {
                T paramValue = GetParamValue(entityParams, paramName, defaultValue, handler);
                if (paramValue.CompareTo(defaultValue) != 0)
                {
                    return paramValue;
                }
            }
            return defaultValue;
        }

        internal static void AddToDecomposedBy<T, U>(IfcStore model, T entity, U added) where T : IIfcObjectDefinition where U : IIfcProduct
        {
            // Only the first existing aggregation relationship is reused; any further ones are
            // ignored.
            var aggCollection = entity.IsDecomposedBy.FirstOrDefault();

            if (aggCollection == null)
            {
                // The initializer runs only if the entity is actually created, so an unsupported
                // schema silently skips linking.
                CreateNewElement<IIfcRelAggregates, IfcRelAggregates>(model, (IIfcRelAggregates ent) =>
                {
                    ent.RelatingObject = entity;
                    ent.RelatedObjects.Add(added);
                });
            }
            else
            {
                // Skips the add when the product is already listed, keeping calls repeatable
                // without duplicates.
                if (!aggCollection.RelatedObjects.Contains(added))
                {
                    aggCollection.RelatedObjects.Add(added);
                }
            }
        }

        internal static void AddToSpatialStructure<T, U>(IfcStore model, T spatial, U added) where T : IIfcSpatialElement where U : IIfcProduct
        {
            // Like AddToDecomposedBy, only the first containment relationship of the spatial
            // element is reused.
            var containment = spatial.ContainsElements.FirstOrDefault();

            if (containment == null)
            {
                CreateNewElement<IIfcRelContainedInSpatialStructure, IfcRelContainedInSpatialStructure>(model, (IIfcRelContainedInSpatialStructure ent) =>
                {
                    ent.RelatingStructure = spatial;
                    ent.RelatedElements.Add(added);
                });
            }
            else
            {
                // The containment check keeps a repeated call from listing the same element twice.
                if (!containment.RelatedElements.Contains(added))
                {
                    containment.RelatedElements.Add(added);
                }
            }
        }

        /// <summary>
        /// The beam class serves only as a marker for locating the assembly of the store's schema;
        /// other schema versions give null.
        /// </summary>
        internal static Type? GetReferenceModelType(IfcStore model)
        {
            if (model.SchemaVersion == Xbim.Common.Step21.XbimSchemaVersion.Ifc4)
            {
                return typeof(Xbim.Ifc4.SharedBldgElements.IfcBeam);
            }
            if (model.SchemaVersion == Xbim.Common.Step21.XbimSchemaVersion.Ifc2X3)
            {
                return typeof(Xbim.Ifc2x3.SharedBldgElements.IfcBeam);
            }
            if (model.SchemaVersion == Xbim.Common.Step21.XbimSchemaVersion.Ifc4x3)
            {
                return typeof(Xbim.Ifc4x3.SharedBldgElements.IfcBeam);
            }
            return null;
        }

        internal static Type? GetTypeByClassIdentifier<U>(IfcStore model) where U : PersistEntity
        {
            Type? type = CommonCreators.GetReferenceModelType(model);
            if (type == null)
            {
                return null;
            }

            // For IFC4 the full name of U resolves directly in the marker's assembly.
            if (model.SchemaVersion == Xbim.Common.Step21.XbimSchemaVersion.Ifc4)
            {
                string className = typeof(U).FullName;
                return type.Assembly.GetType(className);
            }
            else
            {
                // For other schemas, the first type in the assembly with the same short name is
                // used, so an IFC4 IfcRelAggregates maps to the same-named class of IFC2x3 or
                // IFC4x3.
                string className = typeof(U).Name;
                return type.Assembly.GetTypes().FirstOrDefault(x => x.Name == className);
            }
        }

        internal static Type? GetTypeByClassName(IfcStore model, string className)
        {
            Type? type = CommonCreators.GetReferenceModelType(model);
            if (type == null)
            {
                return null;
            }
            return type.Assembly.GetTypes().FirstOrDefault(x => x.Name == className);
        }

        internal static T? CreateNewElement<T, U>(IfcStore model, Action<T> initPropertiesFunc) where T : IPersistEntity where U : PersistEntity
        {
            T? entity = default(T);

            Type? type = GetTypeByClassIdentifier<U>(model);
            if (type == null)
            {
                return entity;
            }

            // Picks the first generic New overload on IEntityCollection that takes arguments, the
            // one accepting an initializer action.
            var methodNew = typeof(IEntityCollection).GetMethods()
            .Where(method => method.Name == "New" && method.IsGenericMethod && method.GetParameters().Length > 0).FirstOrDefault();
            if (methodNew == null)
            {
                return entity;
            }

            // New is invoked on the store's instances with the resolved concrete type, which runs
            // initPropertiesFunc on the fresh entity before it is returned and cast to T.
            entity = (T)methodNew.MakeGenericMethod(type).Invoke(model.Instances, new object[] { initPropertiesFunc });
            return entity;
        }

        /// <summary>
        /// No reflection here: T must already be a concrete type of the store's schema.
        /// </summary>
        internal static T? CreateNewElementEx<T>(IfcStore model, Action<T> initPropertiesFunc) where T : IInstantiableEntity
        {
            return model.Instances.New(initPropertiesFunc);
        }

        internal static object? ChangeEnumType(object value, Type conversionType)
        {
            try
            {

                // Accepts nullable enum targets by unwrapping to the underlying enum type.
                Type? enumType = Nullable.GetUnderlyingType(conversionType);

                if (enumType == null)
                {
                    enumType = conversionType;
                }

                if (enumType == value.GetType())
                {
                    return value;
                }

                // Converts by member name, e.g. a value whose text is DOUBLE_DOOR_SINGLE_SWING
                // becomes that member of the target enum; parse failures fall to the catch and
                // give null.
                object? newEnum = Enum.Parse(enumType, value.ToString());

                return Enum.IsDefined(enumType, newEnum) ? newEnum : null;

            }
            catch (Exception)
            {
                return null;
            }
        }


        internal static bool isNeedToTransformDoor(ManagedEntityParams entityParams)
        {
            // A name containing "витраж" forces the transform regardless of DoorSide.
            if (entityParams.name.ToLower().Contains("витраж"))
            {
                return true;
            }
            string valueStr = entityParams.GetValueByAdvancedPropertyName("DoorSide");
            if (valueStr != null)
            {
                // Otherwise DoorSide must be present and equal to "0", and either the type
                // description contains "дверь" or the name contains "ворота".
                if (entityParams.typeDescription.ToLower().Contains("дверь") || entityParams.name.ToLower().Contains("ворота"))
                {
                    if (valueStr == "0")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        internal static void SetDoorOperationType(IIfcDoor door, ManagedEntityParams entityParams)
        {
            // This name match takes precedence and returns before HingesSide is read.
            if (entityParams.name.ToLower().Contains("ворота") || entityParams.name.ToLower().Contains("витраж"))
            {
                door.OperationType = IfcDoorTypeOperationEnum.DOUBLE_DOOR_SINGLE_SWING;
                return;
            }
            string valueStr = entityParams.GetValueByAdvancedPropertyName("HingesSide");
            if (valueStr != null)
            {
                // "0" gives right-hand swing and any other value left-hand; an absent parameter
                // leaves OperationType untouched.
                door.OperationType = valueStr == "0" ? IfcDoorTypeOperationEnum.SINGLE_SWING_RIGHT : IfcDoorTypeOperationEnum.SINGLE_SWING_LEFT;
            }
        }
    }
}
