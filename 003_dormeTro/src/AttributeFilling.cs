/*
 * Turns text values from spreadsheet-like input into xBIM IFC4 values and attaches them to
 * products. Values become either direct entity attributes, set by reflection, or properties
 * grouped into property sets and linked through defines-by-properties relations. FillAttrAndProps
 * and FillAttrAndPropsSpatial choose between an "inner" path (name and description, or one fixed
 * set) and a full path that walks nested ManagedPropertySetCollection trees. Values are converted
 * by the two GetValueFromString overloads, and unit strings by ParseUnit with GetUnitExponenta.
 * Entity creation and lookup go through CommonGetters against the same IfcStore.
 */
using System;
using Xbim.Ifc;

using System.Linq;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.ActorResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.PropertyResource;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace dormeTro
{
    class AttributeFilling
    {

        /// <summary>
        /// Guesses the IFC value type from the text alone: null or empty gives null, numbers give
        /// IfcInteger or IfcReal, TRUE/FALSE in any case give IfcBoolean, and anything else gives
        /// IfcText. Numeric parsing is only tried when the first character is a digit, so "-5" or
        /// "+2" come back as IfcText.
        /// </summary>
        internal static IIfcValue GetValueFromString(String value)
        {
            if (value == null || value.Length < 1) return null;
            int iValue;
            double dValue;
            bool bResultDouble = false;
            // special case '0' since it can be result of conversion of empty cell in complex excel files or tampered with certain lib (excelDataReader)
            if (char.IsNumber(value[0]))
            {
                // A lone leading zero is kept as text unless a decimal separator follows: "0" and
                // "007" become IfcText, while "0.5" or "0,5" go on to numeric parsing.
                if (value[0] != ('0') || (value.Length > 1 && (value[1] == '.' || value[1] == ',')))
                {
                    // Integer is tried before double, first in the current culture and then in the
                    // invariant culture, so "12" gives IfcInteger(12) and never IfcReal.
                    bool bResultInteger = int.TryParse(value, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.CurrentCulture, out iValue);
                    bResultInteger = bResultInteger || int.TryParse(value, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out iValue);
                    if (bResultInteger)
                        return new IfcInteger(iValue);
                    // Only a sign and a decimal point are allowed, so "1e3" or "1 000" fail both
                    // parses and end as IfcText. "1,5" parses only in a current culture that uses
                    // a comma as the decimal separator.
                    bResultDouble = double.TryParse(value, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.CurrentCulture, out dValue);
                    bResultDouble = bResultDouble || double.TryParse(value, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out dValue);
                    if (bResultDouble)
                        return new IfcReal(dValue);
                }
            }
            if (value.Equals("TRUE", System.StringComparison.OrdinalIgnoreCase))
            {
                return new IfcBoolean(true);
            }
            if (value.Equals("FALSE", System.StringComparison.OrdinalIgnoreCase))
            {

                return new IfcBoolean(false);
            }
            return new IfcText(value);
        }

        /// <summary>
        /// Builds a value of an IFC type named by its simple class name, looked up among the types
        /// of the assembly that holds IfcInteger. The result is object because a postal address is
        /// returned as an entity, not as an IIfcValue. An unknown type name, a failed parse or a
        /// thrown constructor all fall through to IfcText of the raw string, or to null when it is
        /// null or empty.
        /// </summary>
        internal static Object GetValueFromString(IfcStore model, String value, String type)
        {
            Type valueType = typeof(IfcInteger).Assembly.GetTypes().FirstOrDefault(x => x.Name == type);
            if(valueType != null)
            {
                try
                {
                    // These types take a 64-bit integer, so a timestamp must be given as a whole
                    // number. "3.5" fails both parses and falls through to IfcText.
                    if(valueType == typeof(IfcInteger) || valueType == typeof(IfcTimeStamp) || valueType == typeof(IfcNumericMeasure) || valueType == typeof(IfcCountMeasure))
                    {
                        long iValue = 0;
                        bool bResultInteger = long.TryParse(value, out iValue);
                        bResultInteger = bResultInteger || long.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out iValue);
                        if (bResultInteger)
                            return Activator.CreateInstance(valueType, iValue);
                    }
                    else if (valueType == typeof(IfcReal) || ((valueType.GetInterfaces().Contains(typeof(IfcMeasureValue)) && valueType != typeof(IfcDescriptiveMeasure)) || valueType.GetInterfaces().Contains(typeof(IfcDerivedMeasureValue))))
                    {
                        double dValue = 0;
                        // The first attempt uses the current culture. The invariant fallback with
                        // Float also accepts exponent forms such as "2.5e3".
                        bool bResultDouble = double.TryParse(value, out dValue);
                        bResultDouble = bResultDouble || double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dValue);
                        if (bResultDouble)
                            return Activator.CreateInstance(valueType, dValue);
                    }
                    else
                    {
                        if (valueType == typeof(Xbim.Ifc4.ActorResource.IfcPostalAddress))
                        {
                            return CommonGetters.GetIfcPostalAddress(model, value);
                        }
                        // Any other type is constructed from the string itself. If it has no
                        // single-string constructor, Activator throws MissingMethodException,
                        // which the empty catch absorbs.
                        return Activator.CreateInstance(valueType, value);
                    }
                }
                catch (Exception) { };
            }
            if ((value == null || value.Length < 1))
                return null;
            return new IfcText(value);
        }

        /// <summary>
        /// True only for Nullable&lt;T&gt;, so that FillAttributes can build the underlying value
        /// type.
        /// </summary>
        static bool IsNullableType(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }
        /// <summary>
        /// The inner path sets only Name and Description before the properties. The other path sets
        /// reflected attributes by name. Both paths then run the same property-set handling.
        /// </summary>
        internal static void FillAttrAndProps<T>(IfcStore model, T entity, ManagedEntityParams entityParams) where T : IIfcProduct
        {           
            if (entityParams.isInner)
            {
                FillAttributesInner(model, entity, entityParams);
                FillProperties(model, entity, entityParams.propertySets);
            }
            else
            {
                FillAttributes(model, entity, entityParams.attributes);
                FillProperties(model, entity, entityParams.propertySets);

            }
           
            
        }
        /// <summary>
        /// For spatial elements the inner path writes only the flat property list as one set. Name,
        /// Description and propertySets are left untouched.
        /// </summary>
        internal static void FillAttrAndPropsSpatial<T>(IfcStore model, T entity, ManagedEntityParams entityParams) where T : IIfcProduct
        {
            if (entityParams.isInner)
            {
                FillPropertiesInner(model, entity, entityParams);
            }
            else
            {
                FillAttributes(model, entity, entityParams.attributes);
                FillProperties(model, entity, entityParams.propertySets);

            }


        }
        /// <summary>
        /// Each attribute with a non-empty value is matched, case-sensitively, to a public property
        /// of the entity's runtime type with the same name. The first match is set, and the scan
        /// then breaks.
        /// </summary>
        static void FillAttributes<T>(IfcStore model, T entity, ManagedPropertySet attributes) where T : IIfcProduct
        {
            if (attributes.IsEmpty())
                return;
            var propsInfoT = entity.GetType().GetProperties();
            foreach (ManagedProperty mprop in attributes)
            {
                if (mprop.nominalValue.Length > 0)
                {
                    foreach (System.Reflection.PropertyInfo propInfo in propsInfoT)
                        if (propInfo.Name == mprop.name)
                        {
                            Type itemType = propInfo.PropertyType;
                            // For a Nullable<T> property the value is built as T, so a nullable
                            // IFC measure can be constructed from the string.
                            var baseType = IsNullableType(itemType) ? Nullable.GetUnderlyingType(itemType) : itemType;

                            object instance = null;
                            // Interface-typed properties have no constructors. Of those, only
                            // IIfcPostalAddress is resolved through CommonGetters, and the rest
                            // are skipped by continue. An exception from the single-string
                            // constructor is not caught here and reaches the caller.
                            if (baseType.GetConstructors().Length != 0)
                                instance = (Activator.CreateInstance(baseType, new object[] { mprop.nominalValue }));
                            else if (baseType.Equals(typeof(IIfcPostalAddress)))
                                instance = (CommonGetters.GetIfcPostalAddress(model, mprop.nominalValue));
                            else
                                continue;
                            propInfo.SetValue(entity, instance);
                            break;
                        }
                }
            }
        }

        static void FillAttributesInner<T>(IfcStore model, T entity, ManagedEntityParams entityParams) where T : IIfcProduct
        {
            entity.Name = entityParams.name;
            entity.Description = entityParams.description;
        }


        /// <summary>
        /// Builds one single-value property per entry, with its type guessed by the one-argument
        /// GetValueFromString. All of them are grouped into one set named "NBIMS_Pset" and attached
        /// to the entity through the relationship returned for that set. An empty list writes
        /// nothing.
        /// </summary>
        static void FillPropertiesInner<T>(IfcStore model, T entity, ManagedEntityParams entityParams) where T : IIfcProduct
        {
            int len = entityParams.properties.Count;
            if (len == 0)
                return;
            IIfcPropertySingleValue[] arrIfcProps = new IIfcPropertySingleValue[len];
            for (int cPar = 0; cPar < len; cPar++)
            {
                IIfcValue ifcValue = GetValueFromString(entityParams.properties[cPar].nominalValue);
                arrIfcProps[cPar] = CommonGetters.GetIfcPropertySingleValue(model, entityParams.properties[cPar].name, entityParams.properties[cPar].description, ifcValue);
            }
            IIfcPropertySet propertySet = CommonGetters.GetIfcPropertySet(model, "NBIMS_Pset", "", arrIfcProps, false);
            CommonGetters.GetIfcRelDefinesByProperties(model, propertySet).RelatedObjects.Add(entity);

        }


        /// <summary>
        /// Writes a tree of property-set collections depth first. Child collections run before this
        /// level's sets, and they share arrSupportChildProps, so their nested results can be
        /// gathered into arrChildProperties. A collection whose parent has no parent is written as
        /// its own set with description "MS_CHILD". Deeper collections are added as complex
        /// properties to the list the caller passed in.
        /// </summary>
        static void FillProperties<T>(IfcStore model, T entity, ManagedPropertySetCollection propertySetCollection, List<IIfcProperty> arrChildProps = null) where T : IIfcProduct
        {
            // Returns early only for an empty collection that has no parent and no children. A
            // collection that is empty but nested still runs, so its child properties are written.
            if (propertySetCollection.IsEmpty() && propertySetCollection.m_parent == null && propertySetCollection._children == null)
                return;
            propertySetCollection.CheckSupportSet();
            List<IIfcProperty> arrChildProperties = new List<IIfcProperty>();
            if (propertySetCollection._children != null)
            {
                List<IIfcProperty> arrSupportChildProps = new List<IIfcProperty>();
                foreach (ManagedPropertySetCollection child in propertySetCollection._children)
                {                    
                        FillProperties(model, entity, child, arrSupportChildProps);
                }
                arrChildProperties.AddRange(arrSupportChildProps);
            }
            foreach (ManagedPropertySet mpropSet in propertySetCollection)
            {
                // Empty sets are skipped, except MS_SUPPORT_ATTRIBUTES while child properties are
                // waiting, because that set is where they are appended below.
                if (mpropSet.Count == 0 && (mpropSet.name != "MS_SUPPORT_ATTRIBUTES" || arrChildProperties.Count == 0))
                    continue;
                int len = mpropSet.Count;
                List<IIfcProperty> arrIfcProps = new List<IIfcProperty>();
                for (int cPar = 0; cPar < len; cPar++)
                {
                    // Properties named IfcGlobalId or IfcMaterial, in any case, are never written
                    // as properties.
                    if (mpropSet[cPar].name.ToUpper() == "IFCGLOBALID" || mpropSet[cPar].name.ToUpper() == "IFCMATERIAL")
                        continue;
                    if (mpropSet[cPar] is ManagedPropertyList)
                    {
                        ManagedPropertyList pList = mpropSet[cPar] as ManagedPropertyList;
                        arrIfcProps.Add(CommonGetters.GetIfcPropertyListValue(model, pList.name, pList.description, pList.m_values));
                    }
                    else
                    {
                        // The typed overload returns object, so the value is classified at run
                        // time. An IIfcValue gets a single value with its unit, and an
                        // IfcObjectReferenceSelect such as a postal address gets a reference
                        // value. Null or anything else is stored as IfcText of the raw string. The
                        // unit is resolved before this check, even when it is not used.
                        dynamic value = GetValueFromString(model, mpropSet[cPar].nominalValue, mpropSet[cPar].type);
                        IIfcUnit iFCUnit = ParseUnit(model, mpropSet[cPar].unit);
                        if (value == null || !(value is IIfcValue))
                        {
                            if (value == null || !(value is IfcObjectReferenceSelect))
                                arrIfcProps.Add(CommonGetters.GetIfcPropertySingleValue(model, mpropSet[cPar].name, mpropSet[cPar].description, new IfcText(mpropSet[cPar].nominalValue)));
                            else
                                arrIfcProps.Add(CommonGetters.GetIfcPropertyReferenceValue (model, mpropSet[cPar].name, mpropSet[cPar].description, value));
                            continue;
                        }
                        arrIfcProps.Add(CommonGetters.GetIfcPropertySingleValueWithUnit(model, mpropSet[cPar].name, mpropSet[cPar].description, value, iFCUnit));
                    }

                }
                // A complex set does not become a property set of its own. It becomes one complex
                // property in arrChildProperties, so it only appears inside MS_SUPPORT_ATTRIBUTES
                // if it is enumerated before that set, or else inside the MS_CHILD output at the
                // end.
                if (mpropSet is ManagedComplexPropertySet)
                {
                    ManagedComplexPropertySet complexSet = mpropSet as ManagedComplexPropertySet;
                    arrChildProperties.Add(CommonGetters.GetIfcComplexProperty(model, mpropSet.name, complexSet.m_strUsageName, arrIfcProps.ToArray()));
                }
                else
                {
                    if (mpropSet.name == "MS_SUPPORT_ATTRIBUTES") arrIfcProps.AddRange(arrChildProperties);
                    IIfcPropertySet propertySet = CommonGetters.GetIfcPropertySet(model, mpropSet.name, "", arrIfcProps.ToArray(), false);
                    CommonGetters.GetIfcRelDefinesByProperties(model, propertySet).RelatedObjects.Add(entity);
                }
            }
            // At the top level, with no parent, the gathered child properties are only used by
            // MS_SUPPORT_ATTRIBUTES.
            if (propertySetCollection.m_parent != null)
            {
                if (propertySetCollection.m_parent.m_parent == null)
                {
                    IIfcPropertySet propertySet = CommonGetters.GetIfcPropertySet(model, propertySetCollection.m_strName, "MS_CHILD", arrChildProperties.ToArray(), true);
                    CommonGetters.GetIfcRelDefinesByProperties(model, propertySet).RelatedObjects.Add(entity);
                }
                else if (arrChildProps != null)
                {
                    arrChildProps.Add(CommonGetters.GetIfcComplexProperty(model, propertySetCollection.m_strName, "MS_CHILD", arrChildProperties.ToArray()));
                }
            }
        }

        /// <summary>
        /// Parses unit text such as "kg*m/s2". Dots and brackets are removed, the text is split on
        /// '/' and each part is split on '*'. A single name with neither sign is returned as a
        /// named unit directly, so "m2" is looked up whole. Otherwise each factor becomes a
        /// derived-unit element, and the cleaned string becomes the unit's name. Traced: "kg*m/s2"
        /// gives kg^1, m^1 and s^-2. Empty text gives null.
        /// </summary>
        internal static IIfcUnit ParseUnit(IfcStore model, string sUnit)
        {
            if (sUnit == "") return null;
            List<string> lstBrackets = new List<string>();
            lstBrackets.Add(".");
            lstBrackets.Add("(");
            lstBrackets.Add(")");
            foreach (string br in lstBrackets)
                sUnit = sUnit.Replace(br, "");
            string[] arrDenominatorsDevided = sUnit.Split(new char[] { '/' });
            List<IIfcDerivedUnitElement> lIfcDerivedUE = new List<IIfcDerivedUnitElement>();
            for (int ctrNum = 0; ctrNum < arrDenominatorsDevided.Length; ctrNum++)
            {
                string[] arrNominatorDevided = arrDenominatorsDevided[ctrNum].Split(new char[] { '*' });
                if (arrNominatorDevided.Length == 1 && arrDenominatorsDevided.Length == 1)
                {
                        return CommonGetters.GetNamedIfcUnit(model, sUnit);
                }
                foreach (string sElUnit in arrNominatorDevided)
                {
                    string sLocalUnit = sElUnit;
                    int iExp = GetUnitExponenta(ref sLocalUnit, ctrNum);
                    lIfcDerivedUE.Add(CommonGetters.GetIfcDerivedUnitElement(model, CommonGetters.GetNamedIfcUnit(model, sLocalUnit), iExp));
                }
            }
            if (lIfcDerivedUE.Count == 0) return null;
            return CommonGetters.GetIfcDerivedUnit(model, lIfcDerivedUE, sUnit);
        }

        /// <summary>
        /// Takes trailing digits as the exponent, strips them from sUnit through the ref parameter,
        /// and negates the exponent for level 1, the denominator. Without digits the default is 1,
        /// or -1 at level 1. Traced: "s2" at level 1 leaves "s" and returns -2. "s0", or digits too
        /// large for Int32, leave the name unchanged and return the default.
        /// </summary>
        internal static int GetUnitExponenta(ref string sUnit, int level)
        {
            Regex reg = new Regex(@"[0-9]+$");
            string sExp = "";
            int iExp = 0;
            MatchCollection mc = reg.Matches(sUnit);
            if (mc.Count > 0)
            {
                sExp = mc[0].Value;
                try { iExp = Convert.ToInt32(sExp); } catch { };
                if (iExp != 0)
                {
                    sUnit = sUnit.Substring(0, sUnit.Length - sExp.Length);
                    if (level == 1)
                        iExp *= -1;
                }
            }
            return iExp != 0 ? iExp : (level == 1 ? -1 : 1);
        }
    }
}
