/*
 * Finds or creates IFC entities in an IfcStore: swept and primitive solids, single, reference and
 * list properties, property sets and their relations, presentation layers, materials and units.
 * Most getters first ask GetEntity for an existing entity whose attributes match the arguments,
 * and they call CreateNewElement only when none is found, so repeated calls with the same inputs
 * share one entity. The list, complex and derived-unit builders, NewIfcRevolvedAreaSolid,
 * GetIfcUnit, GetNamedIfcUnit and GetIfcContextDependentUnit skip that lookup. Entity-valued
 * attributes on interface types are matched with ==, which compares references, so a solid is
 * reused only when the caller passes the very same profile, placement and direction instances.
 * Unit text is resolved in two steps: GetIfcSIPrefix strips an SI prefix and GetIfcSIUnitName maps
 * the rest, then GetNamedIfcUnit builds an IfcSIUnit or falls back to a context-dependent unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.MaterialResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.PropertyResource;

namespace dormeTro
{
    public partial class CommonGetters
    {
        /// <summary>
        /// Reuses a tapered extrusion only when the swept area, end swept area, position and
        /// direction are the same instances and Depth equals depth exactly as a double. Otherwise
        /// it creates a new solid with those five attributes, so depths of 100.0 and 100.0000001
        /// give two separate solids.
        /// </summary>
        internal static IIfcExtrudedAreaSolidTapered GetIfcExtrudedAreaSolidTapered(IfcStore model, IIfcProfileDef sweptArea, IIfcProfileDef endSweptArea, IIfcAxis2Placement3D position, IIfcDirection extrudeDirection, double depth)
        {
            var entity = GetEntity<IIfcExtrudedAreaSolidTapered>(model,
                (solid) => solid.SweptArea == sweptArea && solid.EndSweptArea == endSweptArea && solid.Position == position && solid.ExtrudedDirection == extrudeDirection && solid.Depth == depth);
            if (entity == null)
            {
                entity = CreateNewElement<IIfcExtrudedAreaSolidTapered, IfcExtrudedAreaSolidTapered>(model, (ent) =>
                {
                    ent.SweptArea = sweptArea; ent.EndSweptArea = endSweptArea; ent.Position = position; ent.ExtrudedDirection = extrudeDirection; ent.Depth = depth;
                });
            }
            return entity;
        }

        /// <summary>
        /// Matching covers SweptArea, Directrix, Position and FixedReference by reference. The
        /// direct argument becomes the FixedReference direction of the new solid.
        /// </summary>
        internal static IIfcFixedReferenceSweptAreaSolid GetIfcFixedReferenceSweptAreaSolid(IfcStore model, IIfcProfileDef sweptArea, IIfcCurve directrix, IIfcAxis2Placement3D position, IIfcDirection direct)
        {
            var entity = GetEntity<IIfcFixedReferenceSweptAreaSolid>(model,
                (solid) => solid.SweptArea == sweptArea && solid.Directrix == directrix && solid.Position == position && solid.FixedReference == direct);
            if (entity == null)
            {
                entity = CreateNewElement<IIfcFixedReferenceSweptAreaSolid, IfcFixedReferenceSweptAreaSolid>(model, (ent) =>
                {
                    ent.SweptArea = sweptArea; ent.Directrix = directrix; ent.Position = position; ent.FixedReference = direct;
                });
            }
            return entity;
        }

        /// <summary>
        /// A sphere is shared only for the same placement instance and an exactly equal radius. For
        /// example, two calls with one placement and radius 50 return one entity, while radius 50
        /// with a different placement object holding equal values creates a second sphere.
        /// </summary>
        internal static IIfcSphere GetIfcSphere(IfcStore model, IIfcAxis2Placement3D position, double radius)
        {
            var entity = GetEntity<IIfcSphere>(model,
                (solid) => solid.Position == position && solid.Radius == radius);
            if (entity == null)
            {
                entity = CreateNewElement<IIfcSphere, IfcSphere>(model, (ent) =>
                {
                    ent.Position = position; ent.Radius = radius;
                });
            }
            return entity;
        }

        /// <summary>
        /// Same find-or-create pattern, keyed on the placement instance and on BottomRadius and
        /// Height, both doubles compared with ==.
        /// </summary>
        internal static IIfcRightCircularCone GetIfcRightCircularCone(IfcStore model, IIfcAxis2Placement3D position, double bottomRadius, double height)
        {
            var entity = GetEntity<IIfcRightCircularCone>(model,
                (solid) => solid.Position == position && solid.BottomRadius == bottomRadius && solid.Height == height);
            if (entity == null)
            {
                entity = CreateNewElement<IIfcRightCircularCone, IfcRightCircularCone>(model, (ent) =>
                {
                    ent.Position = position; ent.BottomRadius = bottomRadius; ent.Height = height;
                });
            }
            return entity;
        }

        /// <summary>
        /// Creates a revolved solid without looking for a match; GetIfcRevolvedAreaSolid calls it
        /// only after its own lookup fails.
        /// </summary>
        private static IIfcRevolvedAreaSolid NewIfcRevolvedAreaSolid(IfcStore model, IIfcProfileDef sweptArea, IIfcAxis2Placement3D position, IIfcAxis1Placement axis, double angle)
        {
            return CreateNewElement<IIfcRevolvedAreaSolid, IfcRevolvedAreaSolid>(model, (ent) =>
            {
                ent.SweptArea = sweptArea; ent.Position = position; ent.Axis = axis; ent.Angle = angle;
            });
        }

        internal static IIfcRevolvedAreaSolid GetIfcRevolvedAreaSolid(IfcStore model, IIfcProfileDef sweptArea, IIfcAxis2Placement3D position, IIfcAxis1Placement axis, double angle)
        {
            // Angle is compared exactly, so two angle values that differ only in the last digits
            // produce two distinct solids.
            var entity = GetEntity<IIfcRevolvedAreaSolid>(model,
                (solid) => solid.SweptArea == sweptArea && solid.Position == position && solid.Axis == axis && solid.Angle == angle);
            if (entity == null)
            {
                return NewIfcRevolvedAreaSolid(model, sweptArea, position, axis, angle);
            }
            return entity;
        }

        /// <summary>
        /// Places the extrusion at the placement returned by GetZeroIfcAxis2Placement3D and
        /// extrudes it along GetPositiveZDir. Matching and creation are then left to the
        /// five-argument overload, with depth passed unchanged.
        /// </summary>
        internal static IIfcExtrudedAreaSolid GetIfcExtrudedAreaSolid(IfcStore model, IIfcProfileDef sweptArea, double depth)
        {
            var position = GetZeroIfcAxis2Placement3D(model);
            var direction = GetPositiveZDir(model);
            return GetIfcExtrudedAreaSolid(model, sweptArea, position, direction, depth);
        }

        /// <summary>
        /// Name, Description and NominalValue are compared with Object.Equals, so a null attribute
        /// matches a null argument and value-typed attributes compare through their Equals. Unit is
        /// not part of this match.
        /// </summary>
        internal static IIfcPropertySingleValue GetIfcPropertySingleValue(IfcStore model, IfcIdentifier name, IfcText description, IIfcValue nominalValue)
        {
            var entity = GetEntity<IIfcPropertySingleValue>(model,
                (property) => Object.Equals(property.Name, name) && Object.Equals(property.Description, description) && Object.Equals(property.NominalValue, nominalValue));
            if (entity == null)
            {
                entity = CreateNewElement<IIfcPropertySingleValue, IfcPropertySingleValue>(model, (ent) =>
                {
                    ent.Name = name; ent.Description = description; ent.NominalValue = nominalValue;
                });
            }
            return entity;
        }

        /// <summary>
        /// A null unit is routed to GetIfcPropertySingleValue; otherwise the unit instance joins
        /// the match and is written to the new property.
        /// </summary>
        internal static IIfcPropertySingleValue GetIfcPropertySingleValueWithUnit(IfcStore model, IfcIdentifier name, IfcText description, IIfcValue nominalValue, IIfcUnit unit)
        {
            if (unit == null)
            {
                return GetIfcPropertySingleValue(model, name, description, nominalValue);
            }
            var entity = GetEntity<IIfcPropertySingleValue>(model,
                (property) => Object.Equals(property.Name, name) && Object.Equals(property.Description, description) && Object.Equals(property.NominalValue, nominalValue) && Object.Equals(property.Unit, unit));
            if (entity == null)
            {
                entity = CreateNewElement<IIfcPropertySingleValue, IfcPropertySingleValue>(model, (ent) =>
                {
                    ent.Name = name; ent.Description = description; ent.NominalValue = nominalValue; ent.Unit = unit;
                });
            }
            return entity;
        }

        /// <summary>
        /// Recognises exactly two symbols: "мм" becomes a length unit with the MILLI prefix on
        /// METRE, and "кг" a mass unit with the KILO prefix on GRAM. Any other text, including
        /// null, returns null. Each recognised call creates a fresh IfcSIUnit and does not look for
        /// an existing one.
        /// </summary>
        internal static IIfcUnit GetIfcUnit(IfcStore model, String sUnit)
        {
            if (sUnit == "мм")
            {
                return CreateNewElement<IIfcSIUnit, IfcSIUnit>(model, (ent) =>
                {
                    ent.UnitType = IfcUnitEnum.LENGTHUNIT;
                    ent.Prefix = IfcSIPrefix.MILLI;
                    ent.Name = IfcSIUnitName.METRE;
                });
            }
            else if (sUnit == "кг")
            {
                return CreateNewElement<IIfcSIUnit, IfcSIUnit>(model, (ent) =>
                {
                    ent.UnitType = IfcUnitEnum.MASSUNIT;
                    ent.Prefix = IfcSIPrefix.KILO;
                    ent.Name = IfcSIUnitName.GRAM;
                });
            }
            return null;
        }

        // Обозначения приставок СИ (русские и латинские), длинные раньше коротких
        private static readonly KeyValuePair<String, IfcSIPrefix>[] _siPrefixes = new KeyValuePair<String, IfcSIPrefix>[]
        {
            new KeyValuePair<String, IfcSIPrefix>("да", IfcSIPrefix.DECA), new KeyValuePair<String, IfcSIPrefix>("da", IfcSIPrefix.DECA),
            new KeyValuePair<String, IfcSIPrefix>("мк", IfcSIPrefix.MICRO), new KeyValuePair<String, IfcSIPrefix>("µ", IfcSIPrefix.MICRO),
            new KeyValuePair<String, IfcSIPrefix>("Э", IfcSIPrefix.EXA), new KeyValuePair<String, IfcSIPrefix>("E", IfcSIPrefix.EXA),
            new KeyValuePair<String, IfcSIPrefix>("П", IfcSIPrefix.PETA), new KeyValuePair<String, IfcSIPrefix>("P", IfcSIPrefix.PETA),
            new KeyValuePair<String, IfcSIPrefix>("Т", IfcSIPrefix.TERA), new KeyValuePair<String, IfcSIPrefix>("T", IfcSIPrefix.TERA),
            new KeyValuePair<String, IfcSIPrefix>("Г", IfcSIPrefix.GIGA), new KeyValuePair<String, IfcSIPrefix>("G", IfcSIPrefix.GIGA),
            new KeyValuePair<String, IfcSIPrefix>("М", IfcSIPrefix.MEGA), new KeyValuePair<String, IfcSIPrefix>("M", IfcSIPrefix.MEGA),
            new KeyValuePair<String, IfcSIPrefix>("к", IfcSIPrefix.KILO), new KeyValuePair<String, IfcSIPrefix>("k", IfcSIPrefix.KILO),
            new KeyValuePair<String, IfcSIPrefix>("г", IfcSIPrefix.HECTO), new KeyValuePair<String, IfcSIPrefix>("h", IfcSIPrefix.HECTO),
            new KeyValuePair<String, IfcSIPrefix>("д", IfcSIPrefix.DECI), new KeyValuePair<String, IfcSIPrefix>("d", IfcSIPrefix.DECI),
            new KeyValuePair<String, IfcSIPrefix>("с", IfcSIPrefix.CENTI), new KeyValuePair<String, IfcSIPrefix>("c", IfcSIPrefix.CENTI),
            new KeyValuePair<String, IfcSIPrefix>("м", IfcSIPrefix.MILLI), new KeyValuePair<String, IfcSIPrefix>("m", IfcSIPrefix.MILLI),
            new KeyValuePair<String, IfcSIPrefix>("н", IfcSIPrefix.NANO), new KeyValuePair<String, IfcSIPrefix>("n", IfcSIPrefix.NANO),
            new KeyValuePair<String, IfcSIPrefix>("п", IfcSIPrefix.PICO), new KeyValuePair<String, IfcSIPrefix>("p", IfcSIPrefix.PICO),
            new KeyValuePair<String, IfcSIPrefix>("ф", IfcSIPrefix.FEMTO), new KeyValuePair<String, IfcSIPrefix>("f", IfcSIPrefix.FEMTO),
            new KeyValuePair<String, IfcSIPrefix>("а", IfcSIPrefix.ATTO), new KeyValuePair<String, IfcSIPrefix>("a", IfcSIPrefix.ATTO)
        };

        // Обозначения единиц СИ (русские и латинские)
        private static readonly Dictionary<String, IfcSIUnitName> _siUnitNames = new Dictionary<String, IfcSIUnitName>
        {
            { "А", IfcSIUnitName.AMPERE }, { "A", IfcSIUnitName.AMPERE }, { "Бк", IfcSIUnitName.BECQUEREL }, { "Bq", IfcSIUnitName.BECQUEREL },
            { "кд", IfcSIUnitName.CANDELA }, { "cd", IfcSIUnitName.CANDELA }, { "Кл", IfcSIUnitName.COULOMB }, { "C", IfcSIUnitName.COULOMB },
            { "м3", IfcSIUnitName.CUBIC_METRE }, { "m3", IfcSIUnitName.CUBIC_METRE }, { "°C", IfcSIUnitName.DEGREE_CELSIUS }, { "℃", IfcSIUnitName.DEGREE_CELSIUS },
            { "Ф", IfcSIUnitName.FARAD }, { "F", IfcSIUnitName.FARAD }, { "г", IfcSIUnitName.GRAM }, { "g", IfcSIUnitName.GRAM },
            { "Гр", IfcSIUnitName.GRAY }, { "Gy", IfcSIUnitName.GRAY }, { "Гн", IfcSIUnitName.HENRY }, { "H", IfcSIUnitName.HENRY },
            { "Гц", IfcSIUnitName.HERTZ }, { "Hz", IfcSIUnitName.HERTZ }, { "Дж", IfcSIUnitName.JOULE }, { "J", IfcSIUnitName.JOULE },
            { "К", IfcSIUnitName.KELVIN }, { "K", IfcSIUnitName.KELVIN }, { "лм", IfcSIUnitName.LUMEN }, { "lm", IfcSIUnitName.LUMEN },
            { "лк", IfcSIUnitName.LUX }, { "lx", IfcSIUnitName.LUX }, { "м", IfcSIUnitName.METRE }, { "m", IfcSIUnitName.METRE },
            { "моль", IfcSIUnitName.MOLE }, { "mol", IfcSIUnitName.MOLE }, { "Н", IfcSIUnitName.NEWTON }, { "N", IfcSIUnitName.NEWTON },
            { "Ом", IfcSIUnitName.OHM }, { "Ω", IfcSIUnitName.OHM }, { "Па", IfcSIUnitName.PASCAL }, { "Pa", IfcSIUnitName.PASCAL },
            { "рад", IfcSIUnitName.RADIAN }, { "rad", IfcSIUnitName.RADIAN }, { "с", IfcSIUnitName.SECOND }, { "s", IfcSIUnitName.SECOND },
            { "См", IfcSIUnitName.SIEMENS }, { "S", IfcSIUnitName.SIEMENS }, { "Зв", IfcSIUnitName.SIEVERT }, { "Sv", IfcSIUnitName.SIEVERT },
            { "м2", IfcSIUnitName.SQUARE_METRE }, { "m2", IfcSIUnitName.SQUARE_METRE }, { "ср", IfcSIUnitName.STERADIAN }, { "sr", IfcSIUnitName.STERADIAN },
            { "Тл", IfcSIUnitName.TESLA }, { "T", IfcSIUnitName.TESLA }, { "В", IfcSIUnitName.VOLT }, { "V", IfcSIUnitName.VOLT },
            { "Вт", IfcSIUnitName.WATT }, { "W", IfcSIUnitName.WATT }, { "Вб", IfcSIUnitName.WEBER }, { "Wb", IfcSIUnitName.WEBER }
        };

        /// <summary>
        /// Отделение приставки СИ от обозначения единицы: приставка снимается, только если остаток - единица СИ
        /// </summary>
        internal static bool GetIfcSIPrefix(ref String sUnit, ref IfcSIPrefix ifcPrefix)
        {
            IfcSIUnitName ifcName = IfcSIUnitName.METRE;
            // sUnit must not be null, since its Length is read for every prefix. The first table
            // entry that passes all three checks wins, and sUnit and ifcPrefix change only on
            // success, so on false both keep the caller's values.
            foreach (var prefix in _siPrefixes)
            {
                // The symbol must be longer than the prefix, so a bare "м" stays METRE instead of
                // becoming milli with nothing after it. The ordinal comparison is case-sensitive,
                // so "М" and "м" stay distinct. The remainder must itself be a unit: "мм2" takes
                // "м" with remainder "м2" (SQUARE_METRE), giving MILLI. "м2" is not split because
                // "2" is no unit, and "кд" stays candela because "д" is no unit.
                if (sUnit.Length > prefix.Key.Length && sUnit.StartsWith(prefix.Key, StringComparison.Ordinal) && GetIfcSIUnitName(sUnit.Substring(prefix.Key.Length), ref ifcName))
                {
                    // sUnit becomes the untrimmed remainder; GetIfcSIUnitName trims it again when
                    // the caller resolves it.
                    sUnit = sUnit.Substring(prefix.Key.Length);
                    ifcPrefix = prefix.Value;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Имя единицы СИ по ее обозначению; false - единица не из СИ
        /// </summary>
        internal static bool GetIfcSIUnitName(String sUnit, ref IfcSIUnitName ifcName)
        {
            // Trim lets surrounding whitespace through, so " Па " maps to PASCAL. The lookup is
            // otherwise exact and case-sensitive, so "ПА" or "pa" are not found. On failure
            // TryGetValue writes the enum's default into ifcName, replacing the caller's value.
            return _siUnitNames.TryGetValue(sUnit.Trim(), out ifcName);
        }

        internal static IIfcNamedUnit GetNamedIfcUnit(IfcStore model, String sUnit)
        {
            // The prefix is applied only when hasPrefix is true, and the name is read only after a
            // successful lookup has written it.
            IfcSIPrefix ifcPrefix = IfcSIPrefix.KILO;
            IfcSIUnitName ifcName = IfcSIUnitName.GRAM;

            // The prefix search works on a copy, so the original text survives for the fallback.
            // For example, "кН" leaves sBaseUnit as "Н" with KILO, while sUnit stays "кН".
            String sBaseUnit = sUnit;
            Boolean hasPrefix = GetIfcSIPrefix(ref sBaseUnit, ref ifcPrefix);

            // Succeeds for a bare symbol such as "Па", or for the remainder left after a prefix
            // was stripped.
            if (GetIfcSIUnitName(sBaseUnit, ref ifcName))
            {
                return CreateNewElement<IIfcSIUnit, IfcSIUnit>(model, (ent) =>
                {
                    // Unlike GetIfcUnit, this method does not derive the measure kind from the
                    // symbol; each SI unit built here is typed USERDEFINED.
                    ent.UnitType = IfcUnitEnum.USERDEFINED;
                    if (hasPrefix)
                        ent.Prefix = ifcPrefix;
                    ent.Name = ifcName;
                });
            }

            // Text that is neither an SI symbol nor a prefix plus an SI symbol, such as "pcs" ("p"
            // is pico but "cs" is no unit), becomes a context-dependent unit named with the full
            // original text.
            return GetIfcContextDependentUnit(model, sUnit);
        }

        /// <summary>
        /// Reuses an element only for the same named-unit instance and an equal exponent, e.g.
        /// (metre, 2) as a square-metre factor.
        /// </summary>
        internal static IIfcDerivedUnitElement GetIfcDerivedUnitElement(IfcStore model, IIfcNamedUnit namedUnit, int exponent)
        {
            var entity = GetEntity<IIfcDerivedUnitElement>(model,
                (ent) => ent.Unit == namedUnit && ent.Exponent == exponent);
            if (entity == null)
            {
                entity = CreateNewElement<IIfcDerivedUnitElement, IfcDerivedUnitElement>(model, (ent) =>
                {
                    ent.Unit = namedUnit;
                    if (exponent != 0)
                        ent.Exponent = exponent;
                });
            }
            return entity;
        }

        /// <summary>
        /// Builds a new USERDEFINED derived unit whose UserDefinedType is the given text. Elements
        /// are appended in list order, so a density such as kg per cubic metre would pass the
        /// kilogram element with exponent 1 and the metre element with exponent -3.
        /// </summary>
        internal static IIfcDerivedUnit GetIfcDerivedUnit(IfcStore model, List<IIfcDerivedUnitElement> elements, String sUnit)
        {
            return CreateNewElement<IIfcDerivedUnit, IfcDerivedUnit>(model, (ent) =>
            {
                ent.UnitType = IfcDerivedUnitEnum.USERDEFINED;
                ent.UserDefinedType = sUnit;
                ent.Elements.AddRange(elements);
            });
        }

        /// <summary>
        /// Creates a new unit each time, using the whole text as its Name with the USERDEFINED
        /// type; GetNamedIfcUnit ends here for text it cannot read as SI.
        /// </summary>
        internal static IIfcContextDependentUnit GetIfcContextDependentUnit(IfcStore model, String sUnit)
        {
            return CreateNewElement<IIfcContextDependentUnit, IfcContextDependentUnit>(model, (ent) =>
            {
                ent.UnitType = IfcUnitEnum.USERDEFINED;
                ent.Name = sUnit;
            });
        }

        internal static IIfcPropertyReferenceValue GetIfcPropertyReferenceValue(IfcStore model, IfcIdentifier name, IfcText description, IfcObjectReferenceSelect propertyReference)
        {
            // PropertyReference is compared with ==, while name and description use Object.Equals
            // as for single values.
            var entity = GetEntity<IIfcPropertyReferenceValue>(model,
                (property) => Object.Equals(property.Name, name) && Object.Equals(property.Description, description) && property.PropertyReference == propertyReference);
            if (entity == null)
            {
                entity = CreateNewElement<IIfcPropertyReferenceValue, IfcPropertyReferenceValue>(model, (ent) =>
                {
                    ent.Name = name; ent.Description = description; ent.PropertyReference = propertyReference;
                });
            }
            return entity;
        }

        /// <summary>
        /// No lookup is made, so every call adds a new list property whose values keep the order of
        /// listValues.
        /// </summary>
        internal static IIfcPropertyListValue GetIfcPropertyListValue(IfcStore model, IfcIdentifier name, IfcText description, List<IIfcValue> listValues)
        {
            return CreateNewElement<IIfcPropertyListValue, IfcPropertyListValue>(model, (ent) =>
            {
                ent.Name = name; ent.Description = description;
                ent.ListValues.AddRange(listValues);
            });
        }

        /// <summary>
        /// Passing bNeedNew = true skips the lookup and forces a fresh set even when an identical
        /// one exists.
        /// </summary>
        internal static IIfcPropertySet GetIfcPropertySet(IfcStore model, IfcLabel name, IfcText description, IIfcProperty[] properties, Boolean bNeedNew = false)
        {
            IIfcPropertySet entity = null;
            if (!bNeedNew)
            {
                // A match needs equal Name and Description and the same properties in the same
                // order (SequenceEqual), so passing {a, b} does not reuse a set that holds {b, a}.
                entity = GetEntity<IIfcPropertySet>(model,
                    (propertySet) => propertySet.Name.Equals(name) && propertySet.Description.Equals(description) && propertySet.HasProperties.SequenceEqual(properties));
            }
            if (entity == null)
            {
                entity = CreateNewElement<IIfcPropertySet, IfcPropertySet>(model, (ent) =>
                {
                    ent.Name = name; ent.Description = description;
                    // Properties are added in array order, which is the order later lookups
                    // compare against.
                    ent.HasProperties.AddRange(properties);
                });
            }
            return entity;
        }

        /// <summary>
        /// Creates a new complex property on every call; only name, usage name and the properties
        /// in array order are set.
        /// </summary>
        internal static IIfcComplexProperty GetIfcComplexProperty(IfcStore model, IfcIdentifier name, IfcIdentifier usageName, IIfcProperty[] properties)
        {
            return CreateNewElement<IIfcComplexProperty, IfcComplexProperty>(model, (ent) =>
            {
                ent.Name = name; ent.UsageName = usageName;
                ent.HasProperties.AddRange(properties);
            });
        }

        internal static IIfcRelDefinesByProperties GetIfcRelDefinesByProperties(IfcStore model, IfcPropertySetDefinitionSelect relatingPropertyDefinition)
        {
            // An existing relation is found only by its RelatingPropertyDefinition, so a call for
            // a property set that already has a relation returns that relation, and its related
            // objects play no part in the match.
            var entity = GetEntity<IIfcRelDefinesByProperties>(model,
                (rel) => rel.RelatingPropertyDefinition == relatingPropertyDefinition);

            if (entity == null)
            {
                entity = CreateNewElement<IIfcRelDefinesByProperties, IfcRelDefinesByProperties>(model, (ent) =>
                {
                    ent.RelatingPropertyDefinition = relatingPropertyDefinition;
                });
            }
            return entity;
        }

        internal static IIfcPresentationLayerAssignment GetIfcPresentationLayerAssignment(IfcStore model, IfcLabel name, IfcText description)
        {
            // Name is compared as a string through the IfcLabel cast and Description with Equals.
            // A new assignment starts with only these two attributes set.
            var entity = GetEntity<IIfcPresentationLayerAssignment>(model,
                (layer) => layer.Name.Equals((string)name) && layer.Description.Equals(description));
            if (entity == null)
            {
                entity = CreateNewElement<IIfcPresentationLayerAssignment, IfcPresentationLayerAssignment>(model, (ent) =>
                {
                    ent.Name = name; ent.Description = description;
                });
            }
            return entity;
        }

        internal static IIfcMaterial GetIfcMaterial(IfcStore model, IfcLabel name, IfcText description, IfcLabel category)
        {
            // Name, Description and Category must all be equal for an existing material to be
            // returned; differing in any one of them creates a new material.
            var entity = GetEntity<IIfcMaterial>(model,
                (material) => material.Name.Equals((string)name) && material.Description.Equals(description) && material.Category.Equals(category));
            if (entity == null)
            {
                entity = CreateNewElement<IIfcMaterial, IfcMaterial>(model, (ent) =>
                {
                    ent.Name = name; ent.Description = description; ent.Category = category;
                });
            }
            return entity;
        }
    }
}
