/*
 * Opens an IFC model read-only and hands it to a host application one product at a time, by index
 * into a product list built by one of the count methods. A typical pass calls a count method, then
 * for each index GetEntityParams, IsEnabledEntity and GetEntitySolids, then SetNodeId,
 * SetEntIdToAssembly or CreateOpeningStructure with the ids the host assigned. GetEntityParams
 * caches the current entity's parameters and GetEntitySolids caches the current entity; the later
 * calls read those caches, so this order matters. Per-type filters, opening/filling links,
 * assemblies and a tab-separated import report are gathered along the way, and the report is
 * written to disk once the last index is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc;
using Xbim.Ifc4;
using Xbim.IO;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.GeometricModelResource;
using System.Linq.Expressions;
using Xbim.Common.Geometry;
using Xbim.Common;
using Xbim.Ifc4.SharedComponentElements;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.Kernel;
using System.IO;
using System.Runtime.CompilerServices;
using Xbim.Ifc4.SharedBldgElements;


namespace dormeTro
{
    public class IfcManagedImporter : IDisposable
    {
        /// <summary>
        /// The model must be assigned before createReport runs, because the report header reads the
        /// file name, the schema version and every product with a representation. The shared static
        /// list of excluded representations is reset so that state left by an earlier importer does
        /// not carry over.
        /// </summary>
        public IfcManagedImporter(string fPath)
        {
            //Загружаем модель из указанного пути.
            Model = Xbim.Ifc.IfcStore.Open(fPath, null, null, null, Xbim.IO.XbimDBAccess.Read);

            filePath = fPath;
            // передача выбранной модели в модуль с экспортным функциями
            CommonImporters.model = Model;
            ifcTypesToImport = new List<string>();
            wireNodes = new Dictionary<long, IIfcFlowTerminal>();
            m_impFilters = new Dictionary<string, CIfcImpFilter>();
            m_msAssemblyCol = new MSAssemblyCollection();
            m_bNeedEmptyParams = true;
            m_bCreateAssemblies = true;
            createReport();
            surfaceLinks = new SurfaceLinksCollection();
            // The list is created on first use and cleared on later constructions, so one list
            // instance is kept for the whole process.
            if (CommonGetters._excluded_reps == null)
                CommonGetters._excluded_reps = new List<long>();
            else
                CommonGetters._excluded_reps.Clear();
        }

        public void SetDataToLoadDll(string moduleDir, string appVersion)
        {
            CommonImporters.moduleDir = moduleDir;
            CommonImporters.appVersion = appVersion;
        }

        public void SetNeedEmptyParams(bool bNeedEmptyParams)
        {
            m_bNeedEmptyParams = bNeedEmptyParams;
        }

        public void SetNeedToCreateAsm(bool bNeedToCreateAsm)
        {
            m_bCreateAssemblies = bNeedToCreateAsm;
        }

        /// <summary>
        /// Reports whether a model is held; it does not reopen or check the file.
        /// </summary>
        public bool isIFC()
        {
            return Model != null ? true : false;
        }

        public void SetType(string type)
        {
            ifcTypesToImport.Add(type);
        }

        /// <summary>
        /// The finalizer and Dispose both release the store; Dispose suppresses finalization so the
        /// store is not released a second time.
        /// </summary>
        ~IfcManagedImporter()
        {
            if (Model != null)
                Model.Dispose();
        }

        public void Dispose()
        {
            if (Model != null)
                Model.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Rebuilds the shared product list that every index-based method reads. Flow terminals
        /// come first and are kept even without a representation; all other products follow only
        /// when they have a representation and are neither openings, flow terminals nor feature
        /// elements. For example, a model with 2 terminals and 5 shaped walls gives indexes 0–1 for
        /// the terminals and 2–6 for the walls.
        /// </summary>
        public int GetEntitiesCount()
        {
            _entities = new List<IIfcProduct>(Model.Instances.Where<IIfcProduct>(el => el is IIfcFlowTerminal).ToList());
            var list = Model.Instances.Where<IIfcProduct>(el => el.Representation != null && !(el is IIfcOpeningElement) && !(el is IIfcFlowTerminal) && !(el is IfcFeatureElement)).ToList();

            _entities.AddRange(list);
            return _entities.Count;
        }

        /// <summary>
        /// Replaces the product list with walls only, matching the exact class name, so subclasses
        /// under other names are not counted.
        /// </summary>
        public int GetWallsCount()
        {
            List<string> walls = new List<string> { "IfcWall", "IfcWallStandardCase", "IfcWallElementedCase" };
            var list = Model.Instances.Where<IIfcProduct>(el => el.Representation != null && walls.Contains(el.GetType().Name)).ToList();
            _entities = new List<IIfcProduct>();
            _entities.AddRange(list);
            return _entities.Count;
        }

        /// <summary>
        /// Only counts grids by class name; the product list is left as it is.
        /// </summary>
        public long GetGridsCount()
        {
            return Model.Instances.Where<IIfcProduct>(elm => elm.GetType().Name == "IfcGrid").Count();
        }

        /// <summary>
        /// The grid is converted twice: once to decide the report entry (imported when non-null)
        /// and once for the value returned.
        /// </summary>
        public ManagedCoordinateGrid GetGrid(int iter)
        {
            ManagedCoordinateGrid result = new ManagedCoordinateGrid();
            IIfcProduct ent = _entities[iter];
            if (CommonImporters.GetGrid(ent as IIfcGrid) != null)
            {
                addEntToReport(ent, iter, true);
            }
            else
            {
                addEntToReport(ent, iter, false);
            }
            // Reaching the last index is the signal that the pass is complete, so the report is
            // flushed here.
            if (iter == (_entities.Count - 1))
            {
                saveReport();
            }
            return CommonImporters.GetGrid(ent as IIfcGrid);
        }

        /// <summary>
        /// openingRole follows the values set in GetEntitySolids: 1 registers the current product
        /// as a host whose surface the host id belongs to, 2 registers the host id as a filling of
        /// the wall or slab it sits in. Other values do nothing.
        /// </summary>
        public void CreateOpeningStructure(int iter, long entId, int openingRole)
        {
            string glavGlobalID = (string)_entities[iter].GlobalId;
            if (openingRole == 1) //элемент с проемом
            {
                surfaceLinks.AddSurfaceId(glavGlobalID, entId);
            }
            if (openingRole == 2) //элемент-заполнитель
            {
                // The host is found by walking filling → first voids-filling relation → opening
                // element → voids relation → building element; only the first relation is
                // followed.
                var mainEnt = _entities[iter] as IIfcElement;           //назначение получаем без ошибок, затем получаем IIfcOpeningElement, от которого уже 
                if (mainEnt == null) return;                             //смотрим на IIfcRelVoidsElement -> IIfcFeatureElementSubtraction -> IIfcElement (m.b.IIfcWall)
                var relBtwWithOpenElm = mainEnt.FillsVoids.FirstOrDefault();    //к которой можно обратиться IGlobalId; далее искомое обнаружение связанного конечного элемента с проемом.
                if (relBtwWithOpenElm != null)
                {
                    var secondaryElm = relBtwWithOpenElm.RelatingOpeningElement as IIfcFeatureElementSubtraction;
                    var entWithProem = secondaryElm.VoidsElements.RelatingBuildingElement;
                    if (entWithProem == null) return;
                    string glavGlobalID2 = (string)entWithProem.GlobalId;
                    surfaceLinks.AddOpeningElement(glavGlobalID2, entId);
                }
            }
        }

        /// <summary>
        /// These accessors expose the links gathered by CreateOpeningStructure as nested indexes:
        /// surface index, then link index within that surface.
        /// </summary>
        public int GetSurfWithLinksCount()
        {
            return surfaceLinks._surfs.Count();
        }

        public int GetLinkedElmCount(int iter)
        {
            return surfaceLinks._surfs[iter]._links.Count();
        }

        public long GetSurfaceId(int iter)
        {
            return surfaceLinks._surfs[iter].id;
        }

        public long GetLinkedElmId(int iter1, int iter2)
        {
            return surfaceLinks._surfs[iter1]._links[iter2];
        }

        /// <summary>
        /// Decides whether the product at an index passes the filters, using the parameters cached
        /// by the last GetEntityParams call. Out-of-range indexes or no cached parameters give
        /// false. If the cached parameters belong to another product the answer is true, so a call
        /// out of order never drops a product. A type without its own filter is judged by the
        /// IfcRoot filter alone (true if none exists); a disabled type is rejected; otherwise both
        /// the type filter and then the IfcRoot filter must pass.
        /// </summary>
        public bool IsEnabledEntity(int iter)
        {
            //Защита от проваливания в метод
            if (iter >= _entities.Count || m_curEntParams == null || m_impFilters == null)
                return false;
            //I. Секция проверки активности загружаемых типов:
            //Получаем тип по номеру
            IIfcProduct currEnt = _entities[iter];
            //Защита от нарушения очередности приема данных:
            if (currEnt.GlobalId != m_curEntParams.globalId)
                return true;
            //Получаем имя типа
            string strTypeName = currEnt.GetType().Name;
            // Применение фильтра к типу
            CIfcImpFilter impFilter = null;
            if (!m_impFilters.TryGetValue(strTypeName, out impFilter))
                return m_rootFilter == null || IsEnabledEntityByParam(m_rootFilter);
            //Проверка доступности типа, затем если доступен, фильтруем по содержимому
            if (!impFilter.m_bEnabled)
                return false;
            bool isEnabled = IsEnabledEntityByParam(impFilter);
            //Применение глобального фильтра:
            if (isEnabled && m_rootFilter != null)
                return IsEnabledEntityByParam(m_rootFilter);
            return isEnabled;
        }

        /// <summary>
        /// A condition that matches means rejection: the first condition whose CheckFilter returns
        /// true gives false, and a filter with no conditions always passes.
        /// </summary>
        internal bool IsEnabledEntityByParam(CIfcImpFilter impFilter)
        {
            //Если заполнены параметры фильтра - пропускаем:
            foreach (CParamCondition pCond in impFilter.m_arrPConds)
            {
                if (pCond.CheckFilter(m_curEntParams))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the parameter block for the product at an index and caches it as the current
        /// parameters for IsEnabledEntity and ReadSupportAttributes. The report is saved here as
        /// well as in GetEntitySolids, so it is still written when the last product's solids are
        /// filtered out or never requested.
        /// </summary>
        public ManagedEntityParams GetEntityParams(int iter)
        {
            ManagedEntityParams entityParams = new ManagedEntityParams(this);
            IIfcProduct ent = _entities[iter];
            if (iter == (_entities.Count - 1)) //отчет пишется и тогда, когда тела последнего объекта не запрашиваются (фильтр) или не получены
            {
                saveReport();
            }
            entityParams.ifcManagedImporter = this;
            entityParams.GetEntProperties(ent, m_bNeedEmptyParams);
            entityParams.GetEntPlacement(ent, false);
            entityParams.GetEntMaterial(ent, false);
            entityParams.color = new Xbim.Ifc.XbimColour();
            entityParams.parSolidType = GetParSolidType(ent);
            entityParams.globalId = (string)ent.GlobalId;
            entityParams.ifcType = ent.GetType().Name;
            ManagedProperty materialProp = null;
            // Beams, columns and members whose "Материал" property reads "ЖБ" or "Железобетон" are
            // switched from the metal category back to "default".
            if (entityParams.parSolidType == "metalProduct")
            {
                if ((materialProp = entityParams.propertySets.GetPropertyByName("Материал")) != null)
                {
                    if (materialProp.nominalValue == "ЖБ" || materialProp.nominalValue == "Железобетон")
                        entityParams.parSolidType = "default";
                }
            }
            m_curEntParams = entityParams;
            // Assembly membership is checked for every product read while assembly creation is on
            // (the default set in the constructor).
            if (m_bCreateAssemblies)
                m_msAssemblyCol.CheckEntity(ent);
            return entityParams;
        }

        /// <summary>
        /// Binds a host node id to the product last passed to GetEntitySolids; a zero id is
        /// ignored. The stored value is null when that product is not a flow terminal, and
        /// Dictionary.Add throws if the same node id arrives twice.
        /// </summary>
        public void SetNodeId(long nodeId)
        {
            if (nodeId != 0)
                wireNodes.Add(nodeId, m_curentEnttity as IIfcFlowTerminal);
        }

        public string GetEntityType(int iter)
        {
            return _entities[iter].GetType().Name;
        }

        /// <summary>
        /// Maps the runtime class name to a host solid category, defaulting to "default". The name
        /// lists do not overlap, so at most one of them matches; the IfcCovering check runs last
        /// and can override. For example, a covering with FLOORING gives "aecPlate", with CLADDING
        /// gives "aecWall", and with any other or null type stays "default".
        /// </summary>
        public static string GetParSolidType(IIfcProduct entity)
        {
            string parSolidType = "default";
            List<string> metalTypes = new List<string> { "IfcMember", "IfcMemberStandardCase",
                    "IfcBeam", "IfcBeamStandardCase", "IfcColumn", "IfcColumnStandardCase" };
            List<string> slabTypes = new List<string> { "IfcSlab", "IfcSlabStandardCase",
                    "IfcSlabElementedCase" };
            List<string> wallTypes = new List<string> { "IfcWall", "IfcWallStandardCase",
                "IfcWallElementedCase" };
            List<string> roofTypes = new List<string> { "IfcRoof" };
            List<string> plateTypes = new List<string> { "IfcPlate", "IfcPlateStandardCase" };
            List<string> spcTypes = new List<string> { "IfcSpace" };
            List<string> doorTypes = new List<string> { "IfcDoor" };
            List<string> winTypes = new List<string> { "IfcWindow" };

            if (metalTypes.Contains(entity.GetType().Name))
                parSolidType = "metalProduct";
            if (slabTypes.Contains(entity.GetType().Name))
                parSolidType = "aecPlate";
            if (wallTypes.Contains(entity.GetType().Name))
                parSolidType = "aecWall";
            if (roofTypes.Contains(entity.GetType().Name))
                parSolidType = "aecRoof";
            if (doorTypes.Contains(entity.GetType().Name))
                parSolidType = "aecDoor";
            if (winTypes.Contains(entity.GetType().Name))
                parSolidType = "aecWindow";
            if (spcTypes.Contains(entity.GetType().Name))
                parSolidType = "aecRoom";
            //Дополнительная проверка для объектов IfcCovering:
            if (entity is IIfcCovering)        //возможные варианты typeEnum:
            {
                IfcCoveringTypeEnum? typeEnum = (entity as IIfcCovering).PredefinedType;
                if (typeEnum != null &&
                    (typeEnum == IfcCoveringTypeEnum.CEILING ||               //потолок
                    typeEnum == IfcCoveringTypeEnum.FLOORING))                //пол
                {
                    parSolidType = "aecPlate";
                }
                if (typeEnum != null &&
                    (typeEnum == IfcCoveringTypeEnum.CLADDING ||            //облицовка
                    typeEnum == IfcCoveringTypeEnum.INSULATION))            //изоляция
                {
                    parSolidType = "aecWall";
                }
            }

            return parSolidType;
        }

        /// <summary>
        /// Builds the geometry for the product at an index and caches it as the current entity for
        /// SetNodeId and SetEntIdToAssembly. An element that has openings and for which shells
        /// exist is taken as one pre-cut shell; otherwise its own representations are used and
        /// openings are handled one by one below.
        /// </summary>
        public ManagedParametricSolid GetEntitySolids(int iter)
        {
            ManagedParametricSolid pSolid = new ManagedParametricSolid();
            IIfcProduct ent = _entities[iter];
            m_curentEnttity = ent;
            pSolid.entMatrix = CommonImporters.GetEntPlacementMatrix(ent);

            bool bCutByEngine = (ent is IIfcElement) && CommonImporters.EntityHasOpeningElements(ent as IIfcElement) && CommonImporters.EntityHasShells(ent as IIfcElement);
            if (bCutByEngine)
            {
                pSolid.AddSubEnts(CommonImporters.GetEntityWithOpeningsShell(ent as IIfcElement));
            }
            IIfcProductRepresentation repr = ent.Representation;
            if (!bCutByEngine && repr != null)
                pSolid.AddSubEnts(CommonImporters.GetRepresentations(repr));

            if (ent is IIfcElement && !bCutByEngine)
            {
                // A filling such as a window or door whose fillings have no shells gets role 2 and
                // its filling representations.
                if ((ent as IIfcElement).FillsVoids.Count() > 0 && !CommonImporters.FillingsElementsHasShells(ent as IIfcElement)) //если это окно, дверь или др. заполнитель проема
                {
                    pSolid.openingRole = 2;
                    CommonImporters.GetFillingReps((ent as IIfcElement), pSolid);
                }

                var openingRels = (ent as IIfcElement).HasOpenings.ToList();

                foreach (var openingRel in openingRels)
                {
                    IIfcOpeningElement opEl = openingRel.RelatedOpeningElement as IIfcOpeningElement;
                    if (opEl != null)
                    {
                        // An opening with a filling registers the host surface and sets role 1
                        // unless role 2 is already set; an opening without a filling is added as
                        // its own sub-entity.
                        if (opEl.HasFillings.Count() > 0)
                        {
                            //Если это не единственный тип элемента с проемом:
                            if (pSolid.openingRole == 0)
                                pSolid.openingRole = 1;
                            surfaceLinks.CreateSurface((string)ent.GlobalId);
                        }
                        else
                        {
                            pSolid.AddSubEnts(CommonImporters.GetOpeningElement(opEl, ent as IIfcElement));
                        }
                    }
                }
            }
            // Needs the parameters cached by GetEntityParams for this same product; without them
            // support attributes are skipped.
            ReadSupportAttributes(pSolid, ent);
            if (pSolid != null && pSolid.Count != 0)
                addEntToReport(ent, iter, true);
            else
                addEntToReport(ent, iter, false);
            if (iter == (_entities.Count - 1))
            {
                saveReport();
            }
            // OneMilliMeter is the number of model units in a millimetre, so dividing by it
            // converts to millimetres: a model in metres has 0.001, giving a factor of 1000. A
            // model already in millimetres is left unscaled.
            double curScale = ent.Model.ModelFactors.OneMilliMeter;
            if (curScale != 1)
                pSolid.ScaleAllSubEntsData(1 / curScale);
            return pSolid;
        }
        /// <summary>
        /// Reads the support attributes stored in the entity's property sets
        /// </summary>
        internal void ReadSupportAttributes(ManagedParametricSolid paramSolid, IIfcProduct entity)
        {
            if (paramSolid == null || m_curEntParams == null)
                return;
            ManagedPropertySet supportProps = m_curEntParams.propertySets.GetPropertySet("MS_SUPPORT_ATTRIBUTES");
            // Чтение параметров пространства:
            if (supportProps != null && entity is IIfcSpace)
            {
                CommonImporters.ReadMsRoomSupportData(paramSolid, supportProps, (entity as IIfcSpace));
            }

            // Чтение параметров AttribOpening'ов:
            var subEntPropSets = m_curEntParams.propertySets.GetAllPropertySets("MS_SUBENT");
            if (subEntPropSets.Count > 0 && !(entity is IIfcSpace))
            {
                CommonImporters.ReadMsSupportData(paramSolid, subEntPropSets, entity);
            }

        }

        /// <summary>
        /// Uses the entity label of the product last passed to GetEntitySolids; an id of zero is
        /// ignored.
        /// </summary>
        public void SetEntIdToAssembly(long entMsId)
        {
            if (entMsId == 0)
                return;
            m_msAssemblyCol.SetMsId(entMsId, m_curentEnttity.EntityLabel);
        }

        /// <summary>
        /// Starts the report with the file name, schema version, and a count of products with a
        /// representation per class in first-seen order, followed by the column header row for
        /// per-product lines.
        /// </summary>
        internal void createReport()
        {
            report = new List<string>();
            report.Add("Имя импортируемого файла: " + Model.FileName);
            report.Add("Версия схемы: " + Model.SchemaVersion);
            report.Add("");
            List<String> entTypes = new List<string>();
            List<int> count = new List<int>();
            List<IIfcProduct> entsWithMesh = Model.Instances.Where<IIfcProduct>(el => el.Representation != null).ToList();
            foreach (var ens in entsWithMesh)
            {
                string type = ens.GetType().Name;
                int entInd = entTypes.IndexOf(type);
                if (entInd != -1)
                    count[entInd]++;
                else
                {
                    entTypes.Add(type);
                    count.Add(1);
                }
            }
            report.Add("Всего объектов с визуальным представлением: " + entsWithMesh.Count);
            for (int i = 0; i < entTypes.Count; i++)
            {
                report.Add("" + entTypes[i] + ": " + Convert.ToString(count[i]));
            }
            report.Add("");
            report.Add("№" + "\t|\t" + "Имя" + "\t|\t" + "Класс IFC" + "\t|\t" + "GlobalId" + "\t|\t" + "Результат импорта");
        }

        /// <summary>
        /// Numbers rows from 1, so index 0 appears as "1".
        /// </summary>
        internal void addEntToReport(IIfcProduct ent, int iter, bool isImported)
        {
            var importResult = isImported == true ? "импортирован" : "не импортирован";
            report.Add(Convert.ToString(iter + 1) + "\t|\t" + ent.Name + "\t|\t" + ent.GetType().Name + "\t|\t" + ent.GlobalId + "\t|\t" + importResult);
        }

        /// <summary>
        /// Writes another header row and marks every listed product as imported, without checking
        /// any result.
        /// </summary>
        internal void addEntsToReport()
        {
            report.Add("№" + "\t|\t" + "Имя" + "\t|\t" + "Класс IFC" + "\t|\t" + "GlobalId" + "\t|\t" + "Результат импорта");
            for (int i = 0; i < _entities.Count; i++)
            {
                IIfcProduct ent = _entities[i];
                report.Add(Convert.ToString(i + 1) + "\t|\t" + ent.Name + "\t|\t" + ent.GetType().Name + "\t|\t" + ent.GlobalId + "\t|\t" + "импортирован");
            }
        }

        /// <summary>
        /// Replaces the last ".ifc" (any letter case) and everything after it with the report
        /// suffix: "house.IFC" becomes "house. Отчет об импорте.txt". With no ".ifc" in the path
        /// the name "Отчет.ifc" is used, relative to the working directory. Each call overwrites
        /// the file with the whole report so far.
        /// </summary>
        internal void saveReport()
        {
            int n = filePath.ToLower().LastIndexOf(".ifc");
            string reportName = "Отчет.ifc";
            if (filePath != "" && n != -1)
            {
                reportName = filePath.Substring(0, n) + ". Отчет об импорте.txt";
            }
            System.IO.File.WriteAllLines(reportName, report);
        }

        /// <summary>
        /// Gathers every property set and quantity set in the model, plus property set templates
        /// when requested, into one parameter block not tied to any product. Sets described as
        /// "MS_CHILD" are skipped and unnamed ones are filed under "Общие".
        /// </summary>
        public ManagedEntityParams GetIFCParams(bool bTemplate)
        {
            ManagedEntityParams entityParams = new ManagedEntityParams(this);
            List<IIfcPropertySet> Psets = Model.Instances.OfType<IIfcPropertySet>().ToList();
            for (int i = 0; i < Psets.Count; i++)
            {
                IIfcPropertySet typePsets = Psets[i];
                if (typePsets != null)
                {
                    string strPSetName = (string)(typePsets.Name != null ? typePsets.Name : "Общие");
                    if ((string)(typePsets.Description ?? string.Empty) != "MS_CHILD")
                    {
                        ManagedPropertySet prSet = entityParams.propertySets.AddPropertySet2(strPSetName, "");
                        entityParams.GetSetProperties(prSet, typePsets.HasProperties.ToList(), true);
                    }
                }
            }
            List<IIfcElementQuantity> eltProps = Model.Instances.OfType<IIfcElementQuantity>().ToList();
            for (int i = 0; i < eltProps.Count; i++)
            {
                IIfcElementQuantity eltProp = eltProps[i];
                if (eltProp != null)
                {
                    string strPSetName = (string)(eltProp.Name != null ? eltProp.Name : "Общие");
                    if ((string)(eltProp.Description ?? string.Empty) != "MS_CHILD")
                    {
                        ManagedPropertySet quantitySet = entityParams.propertySets.AddPropertySet2(strPSetName, "");
                        entityParams.GetSetQuantities(quantitySet, eltProp.Quantities.ToList(), true);
                    }
                }
            }
            if (bTemplate)
            {
                List<IIfcPropertySetTemplate> PsetsTemplate = Model.Instances.OfType<IIfcPropertySetTemplate>().ToList();
                for (int i = 0; i < PsetsTemplate.Count; i++)
                {
                    IIfcPropertySetTemplate typePsetsTemplate = PsetsTemplate[i];
                    if (typePsetsTemplate != null)
                    {
                        string strPSetName = (string)(typePsetsTemplate.Name != null ? typePsetsTemplate.Name : "Общие");
                        if ((string)(typePsetsTemplate.Description ?? string.Empty) != "MS_CHILD")
                        {
                            ManagedPropertySet templateSet = entityParams.propertySets.AddPropertySet2(strPSetName, "");
                            entityParams.GetSetTempProperties(templateSet, typePsetsTemplate.HasPropertyTemplates.ToList(), true);
                        }
                    }
                }
            }
            return entityParams;
        }

        // Установка фильтра по имени, параметра в фильтр
        public void SetFilter(string strTypeName)
        {
            CIfcImpFilter newFilter;
            if (!m_impFilters.ContainsKey(strTypeName))
            {
                newFilter = new CIfcImpFilter();
                m_impFilters.Add(strTypeName, newFilter);
            }
            m_impFilters.TryGetValue(strTypeName, out m_currFilter);
            if (strTypeName == "IfcRoot")
                m_impFilters.TryGetValue(strTypeName, out m_rootFilter);
        }


        /// <summary>
        /// The guard reads as (group item with no current condition) or no current filter. A
        /// non-group call opens a new condition and makes it current; group items are then appended
        /// to that condition, so SetFilter, a non-group call and its group items must come in that
        /// order.
        /// </summary>
        public void AddFilterParam(string strParamName, string strParamValue, string strParamCond, bool bGroupItem)
        {
            if (bGroupItem && m_currParamCond == null || m_currFilter == null)
                return;
            if (!bGroupItem)
            {
                m_currParamCond = m_currFilter.AddParamCondition(strParamName, strParamValue, strParamCond);
            }
            else
            {
                m_currParamCond.AddGoupItem(strParamName, strParamValue, strParamCond);
            }
        }


        public int GetAsmCount()
        {
            return m_msAssemblyCol.GetCount();
        }

        /// <summary>
        /// Selects an assembly by index for the host to read through m_curAsm.
        /// </summary>
        public void SetAsm(int n)
        {
            m_curAsm = m_msAssemblyCol.GetAsm(n);
        }


        public IfcStore Model { get; set; }
        public MSAssembly m_curAsm;

        /// <summary>
        /// Shared by every index-based method; rebuilt by GetEntitiesCount and GetWallsCount.
        /// </summary>
        internal List<IIfcProduct> _entities;
        /// <summary>
        /// Set only by GetEntitySolids and read by SetNodeId and SetEntIdToAssembly.
        /// </summary>
        internal IIfcProduct m_curentEnttity;
        internal List<string> ifcTypesToImport;
        internal SurfaceLinksCollection surfaceLinks { get; set; }
        internal Dictionary<long, IIfcFlowTerminal> wireNodes;   // связка ID отрис. узла кабеля системы и эл. устройства
        private string filePath;                    //< path to IFC model
        private List<string> report;                //< all data for output
        /// <summary>
        /// Set only by GetEntityParams; read by IsEnabledEntity and ReadSupportAttributes.
        /// </summary>
        private ManagedEntityParams m_curEntParams;
        protected bool m_bNeedEmptyParams, m_bCreateAssemblies;
        MSAssemblyCollection m_msAssemblyCol;
        internal Dictionary<string, CIfcImpFilter> m_impFilters;
        /// <summary>
        /// m_rootFilter is the "IfcRoot" entry of m_impFilters; m_currFilter is the one last
        /// selected by SetFilter.
        /// </summary>
        private CIfcImpFilter m_rootFilter, m_currFilter;
        private CParamCondition m_currParamCond;
    }
}
