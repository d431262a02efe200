/*
 * Collects everything known about one IFC product while it is imported or exported: its name,
 * material, colour, placement, two flat property lists and a grouped collection of property sets.
 * On import, GetEntProperties walks the instance's property sets and then its type's, and
 * GetSetDefinition routes each one into a plain set, a quantity set or a nested child collection
 * marked MS_CHILD. GetEntMaterial and GetEntPlacement also write static state in CommonImporters
 * (current colour, transparency and placement matrix) unless the call is for an assembly, so they
 * need to run for the current entity before anything reads that state. SetClassType resolves the
 * IFC class to instantiate on export, and the cable helpers read the importer's current entity and
 * its wire-node map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc;
using Xbim.Ifc.Extensions;
using Xbim.Ifc4.ActorResource;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MaterialResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.QuantityResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.StructuralElementsDomain;
using Xbim.Ifc4.ExternalReferenceResource;
using Xbim.Common;
using Xbim.Common.Geometry;

namespace dormeTro
{
    /// <summary>
    /// One instance describes a single entity; the constructor that is used decides which of the
    /// exporter or importer links is set, and the other stays null.
    /// </summary>
    public class ManagedEntityParams
    {
        /// <summary>
        /// Public field, not a property, and no constructor or method here assigns it.
        /// </summary>
        public string globalId;

        /// <summary>
        /// Set by the exporter constructor or by SetManagedExporter; the exporter overload of
        /// SetClassType reads its Model.
        /// </summary>
        internal IfcManagedExporter ifcManagedExporter { get; set; }
        /// <summary>
        /// Set only by the importer constructor; IsTheMsCable and GetCableNodesIds read its current
        /// entity and wire nodes through it.
        /// </summary>
        internal IfcManagedImporter ifcManagedImporter { get; set; }

        /// <summary>
        /// The three constructors share the same setup: empty lists, an empty attribute set, an
        /// empty property-set collection and both flags cleared. They differ only in which link
        /// they store.
        /// </summary>
        public ManagedEntityParams(IfcManagedExporter exporter)
        {
            ifcManagedExporter = exporter;
            properties = new List<ManagedProperty>();
            advProperties = new List<ManagedProperty>();
            attributes = new ManagedPropertySet();
            // The collection is created with an empty name; every Get* method below adds to it, so
            // it must exist before any import call.
            propertySets = new ManagedPropertySetCollection("");

            isAssembly = false;
            isInner = false;

        }

        public ManagedEntityParams(IfcManagedImporter importer)
        {
            ifcManagedImporter = importer;
            properties = new List<ManagedProperty>();
            advProperties = new List<ManagedProperty>();
            attributes = new ManagedPropertySet();
            propertySets = new ManagedPropertySetCollection("");

            isAssembly = false;
            isInner = false;
        }

        //Объект для хранения шаблонов параметров
        public ManagedEntityParams()
        {
            // Leaves both the exporter and importer links null, so the exporter overload of
            // SetClassType cannot be used on an object built this way; the overload that takes a
            // model works instead.
            properties = new List<ManagedProperty>();
            advProperties = new List<ManagedProperty>();
            attributes = new ManagedPropertySet();
            propertySets = new ManagedPropertySetCollection("");

            isAssembly = false;
            isInner = false;
            isCuttingProfile = false;
        }

        public string name { get; set; }

        public string description { get; set; }

        public string productMark { get; set; }

        public string normDoc { get; set; }

        public string typeDescription { get; set; }

        public string materialName { get; set; }

        public string materialNorm { get; set; }

        public string materialMark { get; set; }

        /// <summary>
        /// Filled by GetEntColor: either the first surface rendering colour found, or a mid-grey
        /// default.
        /// </summary>
        public XbimColour color { get; set; }

        /// <summary>
        /// position, vX and vZ are filled together by GetEntPlacement or SetIdentityPlacement: the
        /// placement origin and the transformed X and Z axes.
        /// </summary>
        public XbimPoint3D position { get; set; }

        public XbimVector3D vZ { get; set; }

        public XbimVector3D vX { get; set; }

        public XbimVector3D scaleFactors { get; set; }

        public bool reflection { get; set; }

        /// <summary>
        /// Flat name/value lists kept apart from propertySets; AddProperty and AddAdvancedProperty
        /// append to them, and the GetValueBy* lookups search them.
        /// </summary>
        public List<ManagedProperty> properties { get; set; }

        public List<ManagedProperty> advProperties { get; set; }

        public ManagedPropertySet attributes { get; set; }
        
        /// <summary>
        /// Grouped sets built during import; material names also go into an "IfcParameters" set
        /// here.
        /// </summary>
        public ManagedPropertySetCollection propertySets { get; set; }

        public long gridId { get; set; }

        public string levelName { get; set; }

        public string layerName { get; set; }
        
        public string buildingName { get; set; }

        public string siteName { get; set; }

        public long blockReferenceId { get; set; }

        public bool isAssembly { get; set; }

        public bool isCuttingProfile { get; set; }

        /// <summary>
        /// Written by SetClassType from the resolved class name, or Unknown when that name is not a
        /// member of the enum.
        /// </summary>
        public IfcSharedEnums.IfcTypeEnum ifcTypeDefault { get; set; }

        public string parSolidType { get; set; }

        /// <summary>
        /// classType is the resolved IFC class to create. defaultClassType is set only by the
        /// exporter overload of SetClassType, always to IfcBuildingElementProxy.
        /// </summary>
        public Type classType { get; set; }

        public Type defaultClassType { get; set; }

        public string ifcType { get; set; }

        public bool isInner { get; set; }

        /// <summary>
        /// Resolves ifcTypeStr against the exporter's model. If that fails, it retries with the
        /// name of defaultValue. If both fail, it returns "" with classType null and ifcTypeDefault
        /// unchanged. On success it returns the name that resolved. For example, an unknown name
        /// with defaultValue X returns "X" and sets ifcTypeDefault to X.
        /// </summary>
        public string SetClassType(string ifcTypeStr, IfcSharedEnums.IfcTypeEnum defaultValue)
        {
            string ifcValidName = ifcTypeStr;

            //Тип устанавливается из базы
            //Заполняются параметры из шаблона
            classType = CommonCreators.GetTypeByClassName(ifcManagedExporter.Model, ifcValidName);
            // Resolved on every call, whether or not the requested class is found.
            defaultClassType = CommonCreators.GetTypeByClassName(ifcManagedExporter.Model, "IfcBuildingElementProxy");

            if (classType == null)
            {
                ifcValidName = defaultValue.ToString();
                classType = CommonCreators.GetTypeByClassName(ifcManagedExporter.Model, ifcValidName);
            }
            if (classType == null)
            {
                return "";
            }

            IfcSharedEnums.IfcTypeEnum enumType;
            // This TryParse overload is case-sensitive, so a class name that resolves but differs
            // in case from the enum member ends up as Unknown.
            if (!Enum.TryParse(ifcValidName, out enumType))
            {
                enumType = IfcSharedEnums.IfcTypeEnum.Unknown;
            }
            ifcTypeDefault = enumType;
            return ifcValidName;
        }

        //Для создания стандартного объекта из шаблона
        public string SetClassType(IfcStore Model, string ifcTypeStr, IfcSharedEnums.IfcTypeEnum defaultValue)
        {
            // Same fallback logic as the exporter overload, but it reads the model passed in and
            // leaves defaultClassType untouched, so it works on objects made with the
            // parameterless constructor.
            string ifcValidName = ifcTypeStr;

            //Тип устанавливается из базы
            //Заполняются параметры из шаблона
            classType = CommonCreators.GetTypeByClassName(Model, ifcValidName);

            if (classType == null)
            {
                ifcValidName = defaultValue.ToString();
                classType = CommonCreators.GetTypeByClassName(Model, ifcValidName);
            }
            if (classType == null)
            {
                return "";
            }

            IfcSharedEnums.IfcTypeEnum enumType;
            if (!Enum.TryParse(ifcValidName, out enumType))
            {
                enumType = IfcSharedEnums.IfcTypeEnum.Unknown;
            }
            ifcTypeDefault = enumType;
            return ifcValidName;
        }

        /// <summary>
        /// Lets a template object, built without an exporter, be attached to one later.
        /// </summary>
        public void SetManagedExporter(IfcManagedExporter managedExporter)
        {
            ifcManagedExporter = managedExporter;
        }

/// Методы получения геометрических параметров сущностей ////////////////////////////////////////////////////////////

        ///<summary>
        //Метод получения параметров сущности с явным указанием необходимости заполнения свойств (в том числе пустых)
        //Помещает свойства IFC объекта в данный в recEntityParams. По умолчанию заполняем пустые параметры емкости,
        //чтобы не пропустить параметры, которые не будут получать значение после чтения из базы
        /// </summary>
        public void GetEntProperties(IIfcProduct entity, bool bNeedEmptyParams = true)
        {
            // Falls back to the runtime class name when the IFC Name is null, for example a
            // concrete type name such as "IfcWallStandardCase".
            name = CommonImporters.CheckAndGetString(entity.Name ?? entity.GetType().Name);
            ///<summary>
            //Читаем свойства стандартного набора параметров объекта IFC - вытаскиваем все
            /// </summary>
            List<IIfcRelDefinesByProperties> propertyRels = entity.IsDefinedBy.ToList();
            for (int i = 0; i < propertyRels.Count; i++)
            {
                IIfcPropertySetDefinition propSetDef = propertyRels[i].RelatingPropertyDefinition as IIfcPropertySetDefinition;
                if (propSetDef != null)
                    GetSetDefinition(propSetDef, bNeedEmptyParams);
            }

            ///<summary>
            //Читаем свойства стандартного набора параметров типа- вытаскиваем все
            /// </summary>
            var types = entity.IsTypedBy.ToList();
            foreach (IIfcRelDefinesByType rel in types)
            {
                // A relation without a RelatingType is skipped through the null-conditional
                // operator instead of throwing.
                var typeProps = rel.RelatingType?.HasPropertySets.ToList();
                if (typeProps != null)
                    foreach (IIfcPropertySetDefinition propSetDef in typeProps)
                    {
                        GetSetDefinition(propSetDef, bNeedEmptyParams);
                    }
            }
        }

        /// <summary>
        /// Accepts only property sets and element quantity sets. Any other definition, for example
        /// a predefined set, returns without adding anything.
        /// </summary>
        internal void GetSetDefinition(IIfcPropertySetDefinition propSetDef, bool bNeedEmptyParams)
        {
            IIfcPropertySet propSet = propSetDef as IIfcPropertySet;
            IIfcElementQuantity elementQuantity = propSetDef as IIfcElementQuantity;
            if (propSet == null && elementQuantity == null)
                return;

            // A set with no Name is stored under a fixed default set name.
            string propSetName = (string)(propSetDef.Name ?? "Общие");

            //Контроль родитель-наследник
            if ((string)(propSetDef.Description ?? string.Empty) == "MS_CHILD" && propSet != null)
            {
                // When the set's Description is exactly "MS_CHILD", its properties become a child
                // collection handled by GetCollectiontProperties instead of a flat set. Quantity
                // sets never take this path.
                GetCollectiontProperties(propertySets.AddChildPropSet(propSetName), propSet.HasProperties.ToList(), bNeedEmptyParams);
                return;
            }

            // Registered before its contents are read, so a property set or quantity set with no
            // usable items still appears as an empty set.
            ManagedPropertySet managedPropSet = propertySets.AddPropertySet2(propSetName, "");
            ///<summary>
            //Обработка данных для PropertySet, который является набором свойств
            /// </summary>
            if (propSet != null)
            {
                GetSetProperties(managedPropSet, propSet.HasProperties.ToList(), bNeedEmptyParams);
                return;
            }

            ///<summary>
            //Обработка данных для PropertySet, который является набором количеств
            /// </summary>
            if (elementQuantity != null)
            {
                // Reached only for quantity sets, because property sets returned on the branch
                // above.
                GetSetQuantities(managedPropSet, elementQuantity.Quantities.ToList(), bNeedEmptyParams);
            }
        }

        /// <summary>
        /// Converts IFC properties into string entries of the set. The `if` blocks are independent,
        /// so each property is checked against all four kinds, and kinds not listed here are
        /// ignored.
        /// </summary>
        internal void GetSetProperties(ManagedPropertySet propSet, List<IIfcProperty> props, bool bNeedEmptyParams)
        {
            if (propSet == null || props.Count == 0)
                return;

            //Для всех свойств набора
            foreach (IIfcProperty property in props)
            {
                if (property is IIfcPropertySingleValue)
                {
                    IIfcPropertySingleValue pSingleValue = property as IIfcPropertySingleValue;

                    // A null Name or Description becomes "". A null NominalValue also becomes "",
                    // which the next check may drop.
                    string name = pSingleValue.Name != (IfcIdentifier)(string)null ? (pSingleValue.Name).ToString() : "";
                    string description = pSingleValue.Description.HasValue ? (pSingleValue.Description).ToString() : "";
                    string nominalValue = pSingleValue.NominalValue != null ? pSingleValue.NominalValue.ToString() : "";
                    // Empty values are dropped only when bNeedEmptyParams is false. For example, a
                    // property with a null NominalValue is skipped in that case, and with the
                    // default true it is added with an empty value.
                    if (string.IsNullOrEmpty(nominalValue) && !bNeedEmptyParams)
                        continue;
                    propSet.AddProperty(name, description, nominalValue, "", "");
                }

                if (property is IIfcPropertyEnumeratedValue)
                {
                    IIfcPropertyEnumeratedValue pEnumeratedValue = property as IIfcPropertyEnumeratedValue;

                    string name = pEnumeratedValue.Name != (IfcIdentifier)(string)null ? (pEnumeratedValue.Name).ToString() : "";
                    string description = pEnumeratedValue.Description.HasValue ? (pEnumeratedValue.Description).ToString() : "";
                    // All enumeration values are joined into one string, for example three values
                    // A, B, C become "A; B; C". An empty enumeration gives "" and follows the same
                    // empty-value rule.
                    string nominalValue = string.Join("; ", pEnumeratedValue.EnumerationValues);
                    if (string.IsNullOrEmpty(nominalValue) && !bNeedEmptyParams)
                        continue;
                    propSet.AddProperty(name, description, nominalValue, "", "");
                }

                if (property is IIfcPropertyListValue)
                {
                    // List properties are read only inside sets named MS_SUPPORT_ATTRIBUTES or
                    // MS_SUBENT. In any other set they are ignored.
                    if (propSet.name == "MS_SUPPORT_ATTRIBUTES" || propSet.name == "MS_SUBENT")
                    {
                        IIfcPropertyListValue listProp = property as IIfcPropertyListValue;
                        if (listProp.ListValues == null)
                            continue;

                        var listValues = listProp.ListValues.ToList();

                        string name = listProp.Name != (IfcIdentifier)(string)null ? (listProp.Name).ToString() : "";

                        // EXCLUDED_REPS is not stored on this entity. Its values go into the
                        // static CommonGetters._excluded_reps collection, which is shared by every
                        // entity read after this one.
                        if (name == "EXCLUDED_REPS")
                        {
                            listValues.ForEach((val) => CommonGetters._excluded_reps.Add((long)val.Value));
                            continue;
                        }

                        string description = listProp.Description.HasValue ? (listProp.Description).ToString() : "";

                        // Other lists keep their raw IFC values in a ManagedPropertyList, not as a
                        // joined string.
                        ManagedPropertyList listPropRecord = new ManagedPropertyList(name, listValues);
                        propSet.AddPropertyRealList(listPropRecord);
                    }

                }

                // Only a complex property named MS_SUBENT is read. Its UsageName labels a new
                // complex set on the collection, and its inner properties are read recursively
                // into that set.
                if (property is IIfcComplexProperty)
                {
                    IIfcComplexProperty pComplexValue = property as IIfcComplexProperty;

                    //Проверяем является ли запись дополнительными параметрами с набором свойств
                    if ((pComplexValue.Name != (IfcIdentifier)(string)null ? (pComplexValue.Name).ToString() : "") ==
    "MS_SUBENT")
                    {
                        ManagedComplexPropertySet complexPropSet = propertySets.AddComplexPropertySet("MS_SUBENT", "", (string)pComplexValue.UsageName);
                        GetSetProperties(complexPropSet, pComplexValue.HasProperties.ToList(), bNeedEmptyParams);
                    }
                }

            }
        }

        /// <summary>
        /// Each quantity becomes one string entry whose value comes from the first matching
        /// quantity interface. A quantity of any other kind keeps an empty value, so it is dropped
        /// when bNeedEmptyParams is false.
        /// </summary>
        internal void GetSetQuantities(ManagedPropertySet propSet, List<IIfcPhysicalQuantity> props, bool bNeedEmptyParams)
        {
            if (propSet == null || props.Count == 0)
                return;

            //Для всех свойств набора
            foreach (IIfcPhysicalQuantity q in props)
            {
                string name = q.Name != (IfcLabel)(string)null ? (q.Name).ToString() : "";
                string description = q.Description.HasValue ? (q.Description).ToString() : "";
                string nominalValue = string.Empty;

                if (q is IIfcQuantityArea)
                    nominalValue = (q as IIfcQuantityArea).AreaValue.ToString();
                else if (q is IIfcQuantityCount)
                    nominalValue = (q as IIfcQuantityCount).CountValue.ToString();
                else if (q is IIfcQuantityLength)
                    nominalValue = (q as IIfcQuantityLength).LengthValue.ToString();
                else if (q is IIfcQuantityTime)
                    nominalValue = (q as IIfcQuantityTime).TimeValue.ToString();
                else if (q is IIfcQuantityVolume)
                    nominalValue = (q as IIfcQuantityVolume).VolumeValue.ToString();
                else if (q is IIfcQuantityWeight)
                    nominalValue = (q as IIfcQuantityWeight).WeightValue.ToString();

                if (string.IsNullOrEmpty(nominalValue) && !bNeedEmptyParams)
                    continue;
                propSet.AddProperty(name, description, nominalValue, "", "");
            }
        }

        /// <summary>
        /// Only simple templates are copied, as name and description with an empty value. The
        /// bNeedEmptyParams argument plays no part here.
        /// </summary>
        internal void GetSetTempProperties(ManagedPropertySet propSet, List<IIfcPropertyTemplate> props, bool bNeedEmptyParams)
        {
            if (propSet == null || props.Count == 0)
                return;

            //Для всех свойств шаблона
            foreach (IIfcPropertyTemplate propTemp in props)
            {
                if (propTemp is IIfcSimplePropertyTemplate)
                {
                    IIfcSimplePropertyTemplate pSimpleTemp = propTemp as IIfcSimplePropertyTemplate;
                    string name = pSimpleTemp.Name.HasValue ? (pSimpleTemp.Name).ToString() : "";
                    string description = pSimpleTemp.Description.HasValue ? (pSimpleTemp.Description).ToString() : "";

                    propSet.AddProperty(name, description, "", "", "");
                }
            }
        }

        /// <summary>
        /// Only complex properties are considered. Each one becomes either a deeper child
        /// collection, when its UsageName is "MS_CHILD", or a named property set carrying its
        /// description. The recursion goes as deep as the complex properties nest.
        /// </summary>
        internal void GetCollectiontProperties(ManagedPropertySetCollection propSetCol, List<IIfcProperty> props, bool bNeedEmptyParams)
        {
            if (propSetCol == null)
                return;

            //Для всех свойств набора
            foreach (IIfcProperty property in props)
            {
                if (property is IIfcComplexProperty)
                {
                    IIfcComplexProperty pComplexValue = property as IIfcComplexProperty;
                    //Проверяем является ли запись дополнительными параметрами с набором свойств
                    string psName = (string)property.Name;
                    string psDescription = (string)(property.Description ?? string.Empty);

                    // A child collection is named after the complex property, and its own complex
                    // properties are read again by this method.
                    if ((string)pComplexValue.UsageName == "MS_CHILD")
                    {
                        GetCollectiontProperties(propSetCol.AddChildPropSet(psName), pComplexValue.HasProperties.ToList(), bNeedEmptyParams);
                    }
                    else
                    {
                        // A complex property that is not a child becomes a plain set named after
                        // it, and its simple properties are read by GetSetProperties.
                        ManagedPropertySet managedPropSet = propSetCol.AddPropertySet2(psName, psDescription);
                        GetSetProperties(managedPropSet, pComplexValue.HasProperties.ToList(), bNeedEmptyParams);
                    }
                }
            }
        }

        /// <summary>
        /// Метод получения материала элемента
        /// </summary>
        public void GetEntMaterial(IIfcProduct entity, bool bIsAsm = false)
        {
            // For a standalone entity, the shared colour is reset to opaque mid-grey before the
            // search, and spaces get 0.8 transparency. For an assembly, whatever shared colour is
            // already set stays in place.
            if (!bIsAsm)
            {
                CommonImporters.curEntColor = new XbimColour("default", 0.5, 0.5, 0.5, 1);
                CommonImporters.curEntTransparency = entity is IIfcSpace ? 0.8 : 0.0;
            }
            
            //Ищем материал элемента
            foreach (IIfcRelAssociates relAssoc in entity.HasAssociations)
            {
                // Only material associations matter. The material comes from a direct material, a
                // single constituent, or the first constituent of a constituent set, checked in
                // that order.
                IIfcRelAssociatesMaterial relAssocMat = relAssoc as IIfcRelAssociatesMaterial;
                if (relAssocMat != null)
                {
                    IIfcMaterial curMaterial = relAssocMat.RelatingMaterial as IIfcMaterial;
                    if (curMaterial == null)
                    {
                        IIfcMaterialConstituent curMaterialConstituent = relAssocMat.RelatingMaterial as IIfcMaterialConstituent;
                        if (curMaterialConstituent != null)
                            curMaterial = curMaterialConstituent.Material;

                        IIfcMaterialConstituentSet curMaterialConstituentSet = relAssocMat.RelatingMaterial as IIfcMaterialConstituentSet;
                        if (curMaterialConstituentSet != null && curMaterialConstituentSet.MaterialConstituents.Count > 0)
                            curMaterial = curMaterialConstituentSet.MaterialConstituents[0].Material;
                    }

                    if (curMaterial != null)
                    {
                        //Добавляем параметр "материал"
                        string nameMaterial = CommonImporters.CheckAndGetString(curMaterial.Name);
                        if (!string.IsNullOrEmpty(nameMaterial))
                        {
                            // The material name goes in as an "IfcMaterial" property of the
                            // "IfcParameters" set. A material with an empty name adds nothing
                            // here, but its colour is still looked up.
                            int set = propertySets.AddPropertySet("IfcParameters", "");
                            propertySets.AddProperty(set, "IfcMaterial", "", nameMaterial, "", "");
                        }

                        // For an assembly, the method stops after the first material it finds,
                        // whether or not that material had a name, and its colour is never read.
                        if (bIsAsm)
                            return;
                        //Читаем цвет материала
                        foreach (IIfcMaterialDefinitionRepresentation materialRepresentation in curMaterial.HasRepresentation)
                        {
                            foreach (IIfcRepresentation rep in materialRepresentation.Representations)
                            {
                                var representation = rep as IIfcStyledRepresentation;
                                if (representation != null && representation.Items.Count > 0)
                                {
                                    var representationItems = representation.Items;
                                    foreach (IIfcRepresentationItem repr in representationItems)
                                    {
                                        if (repr is IIfcStyledItem)
                                        {
                                            // Returns at the first styled item from which
                                            // GetSubEntStyle reports a style. That call writes the
                                            // shared colour and transparency by reference.
                                            if (CommonImporters.GetSubEntStyle(repr as IIfcStyledItem, ref CommonImporters.curEntColor, ref CommonImporters.curEntTransparency))
                                                return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Метод получения размещения элемента
        /// </summary>
        public void GetEntPlacement(IIfcProduct entity, bool bIsAsm = false)
        {
            // A missing placement, or one that is not a local placement, leaves the entity at the
            // origin with the standard X and Z axes.
            IIfcLocalPlacement curLocPlacement = entity.ObjectPlacement as IIfcLocalPlacement;
            if (curLocPlacement == null)
            {
                SetIdentityPlacement();

                return;
            }
            IIfcPlacement pl = curLocPlacement.RelativePlacement as IIfcPlacement;

            // A relative placement whose Dim is 0 is also treated as the identity.
            if (pl != null && pl.Dim == 0)
            {
                SetIdentityPlacement();

                return;
            }

            //Извлекаем координаты происхождения и векторы ориентации системы координат объекта (локальные координаты)
            var placementMatrix = curLocPlacement.ToMatrix3D();
            // OneMilliMeter is the size of one millimetre in model units. Multiplying the offsets
            // by its inverse converts the translation to millimetres. For example, in a metre
            // model the factor is 0.001, so an offset of 2.5 becomes 2500. Rotation terms are not
            // changed.
            var factor = entity.Model.ModelFactors.OneMilliMeter;

            if (factor != 1)
            {
                var factorInverse = 1d / factor;
                placementMatrix.OffsetX *= factorInverse;
                placementMatrix.OffsetY *= factorInverse;
                placementMatrix.OffsetZ *= factorInverse;
            }

            // The origin point and the X and Z unit vectors are pushed through the scaled matrix.
            // No Y axis is stored.
            this.position = placementMatrix.Transform(new XbimPoint3D(0, 0, 0));
            this.vX = placementMatrix.Transform(new XbimVector3D(1, 0, 0));
            this.vZ = placementMatrix.Transform(new XbimVector3D(0, 0, 1));
            // Only a standalone entity updates the shared placement matrix, so reading an
            // assembly's placement does not overwrite it.
            if (!bIsAsm)
                CommonImporters.pMatrix = placementMatrix;

        }

        /// <summary>
        /// Used by GetEntPlacement for missing or zero-dimension placements: origin (0,0,0) with X
        /// along (1,0,0) and Z along (0,0,1).
        /// </summary>
        internal void SetIdentityPlacement()
        {
            this.position = new XbimPoint3D(0, 0, 0);
            this.vX = new XbimVector3D(1, 0, 0);
            this.vZ = new XbimVector3D(0, 0, 1);
        }

        /// <summary>
        /// Метод получения цвета элемента
        /// </summary>
        public void GetEntColor(IIfcProduct entity)
        {
            // Only the first representation, its first item, that item's first styled item and the
            // first style are examined. Styles on later items are ignored.
            IIfcShapeRepresentation shape = entity.Representation?.Representations.FirstOrDefault() as IIfcShapeRepresentation;
            IIfcStyledItem styleItem = shape?.Items.FirstOrDefault()?.StyledByItem.FirstOrDefault();
            if (styleItem != null)
            {
                // The first layout puts a surface style directly in the styled item, and a
                // rendering style supplies the surface colour.
                IIfcSurfaceStyle surfaceStyle = styleItem.Styles.FirstOrDefault() as IIfcSurfaceStyle;

                if (surfaceStyle != null)
                {
                    IIfcSurfaceStyleRendering surfaceStyleRendering = surfaceStyle.Styles.FirstOrDefault() as IIfcSurfaceStyleRendering;
                    if (surfaceStyleRendering != null)
                    {
                        var surfColour = surfaceStyleRendering.SurfaceColour;
                        this.color = new XbimColour(surfColour, 1, 1, 0, 1, 0);
                        return;
                    }
                }

                // The second layout wraps the surface style in a presentation style assignment. It
                // is checked only when the first layout produced no colour.
                IIfcPresentationStyleAssignment styleAssignment = styleItem.Styles.FirstOrDefault() as IIfcPresentationStyleAssignment;
                {
                    if (styleAssignment != null)
                    {
                        IIfcSurfaceStyle surfaceStyle2 = styleAssignment.Styles.FirstOrDefault() as IIfcSurfaceStyle;

                        if (surfaceStyle2 != null)
                        {
                            IIfcSurfaceStyleRendering surfaceStyleRendering = surfaceStyle2.Styles.FirstOrDefault() as IIfcSurfaceStyleRendering;
                            if (surfaceStyleRendering != null)
                            {
                                var surfColour = surfaceStyleRendering.SurfaceColour;
                                this.color = new XbimColour(surfColour, 1, 1, 0, 1, 0);
                                return;
                            }
                        }
                    }
                }
            }
            // Reached when no rendering colour was found by either path: opaque mid-grey, the same
            // value GetEntMaterial uses for its reset.
            this.color = new XbimColour("default", 0.5, 0.5, 0.5, 1);
        }

        /// <summary>
        /// True only when the importer's current entity is a cable segment with exactly two
        /// connections, and both connected elements are flow terminals.
        /// </summary>
        public bool IsTheMsCable()
        {
            var cableSegment = ifcManagedImporter.m_curentEnttity as IIfcCableSegment;

            if (cableSegment != null && cableSegment.ConnectedTo.Count() == 2)
            {
                if (cableSegment.ConnectedTo.ElementAt(0).RelatedElement is IIfcFlowTerminal &&
                    cableSegment.ConnectedTo.ElementAt(1).RelatedElement is IIfcFlowTerminal)
                    return true;
            }
            return false;
        }

        public void GetCableNodesIds(ref long startNodeId, ref long endNodeId)
        {
            var cableSegment = ifcManagedImporter.m_curentEnttity as IIfcCableSegment;
            if (cableSegment != null && cableSegment.ConnectedTo.Count() == 2)
            {
                // The connection index decides the role: the terminal at index 0 gives the start
                // node and the one at index 1 gives the end node.
                for (int k = 0; k < cableSegment.ConnectedTo.Count(); k++)
                {
                    var connect = cableSegment.ConnectedTo.ElementAt(k);
                    if (connect.RelatedElement is IIfcFlowTerminal)
                    {
                        // Every wire node is scanned by GlobalId. If several match, the last one
                        // wins, and a terminal with no match leaves the ref argument as it was
                        // passed in.
                        foreach (var item in ifcManagedImporter.wireNodes)
                        {
                            if (item.Value.GlobalId == connect.RelatedElement.GlobalId)
                            {
                                if (k == 0)
                                {
                                    startNodeId = item.Key;
                                }
                                else
                                {
                                    endNodeId = item.Key;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends without checking names, so duplicates are kept. The lookups below return the
        /// first entry with a given name.
        /// </summary>
        public void AddProperty(string name, string description, string nominalValue)
        {
            properties.Add(new ManagedProperty(name, description, nominalValue, "", ""));
        }

        /// <summary>
        /// Same as AddProperty, but goes to the separate advanced list.
        /// </summary>
        public void AddAdvancedProperty(string name, string description, string nominalValue)
        {
            advProperties.Add(new ManagedProperty(name, description, nominalValue, "", ""));
        }

        /// <summary>
        /// Searches the grouped propertySets, not the flat list. Any exception thrown by the lookup
        /// is swallowed and counts as not found.
        /// </summary>
        public bool HasPropertyByMSName(string name)
        {
            try
            {
                if (propertySets.GetPropertyByName(name) != null)
                    return true;
            }
            catch (System.Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Passes straight through to the collection; what it returns for a missing name is decided
        /// there.
        /// </summary>
        public ManagedPropertySet GetPropertySet(string setName)
        {
            return propertySets.GetPropertySet(setName);
        }

        /// <summary>
        /// Returns null when no entry has that name, so callers can tell a missing property from
        /// one whose value is empty.
        /// </summary>
        public string GetValueByPropertyName(string propertyName)
        {
            var prop = properties.Find(x => x.name == propertyName);
            if (prop == null)
                return null;
            return prop.nominalValue;
        }

        /// <summary>
        /// Same lookup as above, over the advanced list.
        /// </summary>
        public string GetValueByAdvancedPropertyName(string propertyName)
        {
            var prop = advProperties.Find(x => x.name == propertyName);
            if (prop == null)
                return null;
            return prop.nominalValue;
        }

        /// <summary>
        /// Counts only the flat properties list; advProperties and propertySets are not included.
        /// </summary>
        public int GetPropsCount()
        {
            return properties.Count;
        }

        /// <summary>
        /// Indexes the flat list directly. An index outside 0 to GetPropsCount()-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ManagedProperty GetPropertyById(int iter)
        {
            return properties[iter];
        }
    }
}
