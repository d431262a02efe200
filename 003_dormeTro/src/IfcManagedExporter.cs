/*
 * Builds an IFC model in memory with the xBIM toolkit and fills it with building elements,
 * openings, spatial containers and relationships, using parameter objects passed in by a caller.
 * The caller calls CreateModel first, then creates a site, building and storey (or calls
 * CreateDefBuilding), then calls the Create methods for each object, and finally calls SaveFile.
 * Each Create method hands geometry to a helper class. AddEntityToModel then gives the new product
 * a presentation layer, an assembly and a spatial container, chosen by building name, grid id,
 * level name or height. Openings and their host elements are collected in RelVoids and become void
 * relations only when the file is saved, and flow terminals are cached by block reference id so
 * later cable segments can connect to them. The constructor resets static collections in
 * CommonGetters, so a new exporter discards what an earlier one left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc4;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.UtilityResource;
using Xbim.Ifc4x3.RepresentationResource;
using Xbim.IO;

namespace dormeTro
{
    /// <summary>
    /// Holds the xBIM store for one export plus lookup tables that tie the caller's ids to the IFC
    /// objects created from them. Every Create method passes Model on or opens transactions on it,
    /// so CreateModel must have run before any of them.
    /// </summary>
    public class IfcManagedExporter
    {
        /// <summary>
        /// Flow terminals keyed by block reference id. CreateParametricSolid fills this table and
        /// reads it back when a cable segment lists its node ids. Dictionary.Add throws on an id
        /// that is already present; IsWireNodeExist reports whether an id is stored.
        /// </summary>
        internal Dictionary<long, IIfcFlowTerminal> wireNodes;
        /// <summary>
        /// Buildings keyed by the caller's id handle. Key 0 is the fallback that GetBuildingByID
        /// prefers when an id is unknown, and CreateDefBuilding registers its building under 0.
        /// </summary>
        internal Dictionary<long, IIfcBuilding> Buildings { get; set; }
        /// <summary>
        /// Maps each storey made by CreateStorey to its level name from a grid. AddEntityToBuilding
        /// compares entityParams.levelName with these values when the entity has a non-zero gridId.
        /// </summary>
        internal Dictionary<IIfcBuildingStorey, string> StoryNameFromGrid { get; set; }
        /// <summary>
        /// Collects openings and host elements under caller ids until SaveFile asks it to create
        /// the void relations in the model.
        /// </summary>
        internal RelVoidsCollection RelVoids { get; set; }
        /// <summary>
        /// Creates element assemblies and attaches products to them; AddEntityToModel asks it which
        /// assembly, if any, holds each new product.
        /// </summary>
        internal AssemblyCollection Assembly { get; set; }
        /// <summary>
        /// Null until CreateModel runs; the finalizer disposes it.
        /// </summary>
        public IfcStore Model { get; set; }
        public ManagedHeaderAttributes HeaderAttributes { get; set; }

        /// <summary>
        /// Sets up empty lookup tables and resets the static point and exclusion collections in
        /// CommonGetters, because they are static and would otherwise carry data from an earlier
        /// export. Model stays null here.
        /// </summary>
        public IfcManagedExporter()
        {
            // Init file meta data
            this.HeaderAttributes = new ManagedHeaderAttributes();
            this.Buildings = new Dictionary<long, IIfcBuilding>();
            this.RelVoids = new RelVoidsCollection();
            this.Assembly = new AssemblyCollection();
            this.StoryNameFromGrid = new Dictionary<IIfcBuildingStorey, string>();

            // Blocks
            this.wireNodes = new Dictionary<long, IIfcFlowTerminal>();

            // Points collections
            CommonGetters.ClearStaticFields();
            // Fresh dictionaries replace whatever ClearStaticFields left, so both point caches,
            // keyed by int, start empty for this export.
            CommonGetters._pnts3D = new Dictionary<int, XbimPoint3D>();
            CommonGetters._pnts2D = new Dictionary<int, XbimPoint3D>();

            // Exclude block references
            if (CommonGetters._excluded_reps == null)
            {
                // The exclusion list is created only the first time; later exporters clear and
                // reuse the same list object.
                CommonGetters._excluded_reps = new List<long>();
            }
            else
            {
                CommonGetters._excluded_reps.Clear();
            }
        }

        /// <summary>
        /// The class has no Dispose method, so the in-memory store is released only when the
        /// garbage collector runs this finalizer.
        /// </summary>
        ~IfcManagedExporter()
        {
            if (this.Model != null)
            {
                this.Model.Dispose();
            }
        }

        /// <summary>
        /// Создает основной документ IFC
        /// </summary>
        public bool CreateModel(string siteName)
        {
            // CreateandInitModel returns an in-memory store that already contains the project; the
            // result tells the caller whether a store was made.
            this.Model = CreateandInitModel();

            if (Model != null)
            {
                return true;
            }
            return false;
        }

        #region Создание строительных элементов

        /// <summary>
        /// Создание сварочного шва
        /// </summary>
        /// <param name="entityParams">структура параметров взаимодействия с объектом (из кода ObjectARX)</param>
        /// <param name="rightEdge">правый край шва</param>
        /// <param name="leftEdge">левый край шва</param>
        /// <param name="radius">радиус "катета" сварочного шва</param>
        /// <param name="length">длина сварочного шва</param>
        public void CreateWeldSeam(ManagedEntityParams entityParams, XbimVector3D rightEdge, XbimVector3D leftEdge, double radius, double length)
        {
            // WeldSeam builds the product from the two edges, radius and length. A null result
            // means nothing was created, so no layer, assembly or container is assigned.
            IIfcProduct entity = WeldSeam.CreateWeldSeam(Model, entityParams, rightEdge, leftEdge, radius, length);

            if (entity != null)
            {
                this.AddEntityToModel(entityParams, entity);
            }
        }

        /// <summary>
        /// Создание фрагмента принудительной арматуры
        /// </summary>
        /// <param name="entityParams">структура параметров взаимодействия с объектом (из кода ObjectARX)</param>
        /// <param name="segments">контур арматурного стержня</param>
        /// <param name="diameter">диаметр арматурного стержня</param>
        /// <param name="crossSectionArea">площадь поперечного сечения арматурного стержня</param>
        /// <param name="barLength">длина арматурного стержня</param>
        public void CreateReinforcingBar(ManagedEntityParams entityParams, ManagedCurveSegmentArray segments, double diameter, double crossSectionArea, double barLength)
        {
            // The bar follows the segment outline with the given diameter; the same null check as
            // the other Create methods decides whether it is added to the model.
            IIfcProduct entity = ReinforcingBar.CreateReinforcingBar(Model, entityParams, segments, diameter, crossSectionArea, barLength);

            if (entity != null)
            {
                this.AddEntityToModel(entityParams, entity);
            }
        }

        /// <summary>
        /// Создание координатной сетки
        /// </summary>
        /// <param name="entityParams">структура параметров взаимодействия с объектом (из кода ObjectARX)</param>
        /// <param name="xAxis">координаты осей X</param>
        /// <param name="yAxis">координаты осей Y</param>
        /// <param name="zAxis">координаты осей Z</param>
        /// <param name="length">длина осей</param>
        /// <param name="depth">глубина осей</param>
        public void CreateCoordinateGrid(ManagedEntityParams entityParams, List<double> xAxis, List<double> yAxis, List<double> zAxis, double length, double depth)
        {
            // The entity name is added as a property under the key Name with the label Имя (Name)
            // before the loop, so every level created below receives the same entityParams.
            entityParams.AddProperty("Name", "Имя", entityParams.name);
            entityParams.isInner = false;
            // The base Z comes from the entity position and goes to every level, together with
            // that level's own zAxis value.
            double pointZ = entityParams.position.Z;

            // One grid product is made per entry in zAxis, so an empty list creates nothing. For
            // example, three heights give three grids, each filled with attributes and added to
            // the model.
            for (int i = 0; i < zAxis.Count; i++)
            {
                IIfcProduct entity = CoordinateGrid.CreateCoordinateGrid(Model, entityParams, pointZ, xAxis, yAxis, zAxis[i], length, depth, null, null, null);

                if (entity != null)
                {
                    // Grid products get their attributes and properties from entityParams here,
                    // before AddEntityToModel places them.
                    AttributeFilling.FillAttrAndProps(Model, entity, entityParams);

                    this.AddEntityToModel(entityParams, entity);
                }
            }
        }

        /// <summary>
        /// Создание координатной сетки
        /// </summary>
        /// <param name="entityParams">структура параметров взаимодействия с объектом (из кода ObjectARX)</param>
        /// <param name="xAxis">координаты осей X</param>
        /// <param name="yAxis">координаты осей Y</param>
        /// <param name="zAxis">координаты осей Z</param>
        /// <param name="length">длина осей</param>
        /// <param name="depth">глубина осей</param>
        /// <param name="vXTag">горизонтальные обозначения осей X</param>
        /// <param name="vYTag">горизонтальные обозначения осей Y</param>
        public void CreateCoordinateGrid(ManagedEntityParams entityParams, List<double> xAxis, List<double> yAxis, List<double> zAxis, double length, double depth, List<string> vXTag, List<string> vYTag)
        {
            // Same steps as the overload above, but the X and Y axis tags and a vertical tag for
            // each level are also passed to the grid builder.
            entityParams.AddProperty("Name", "Имя", entityParams.name);
            entityParams.isInner = false;
            double pointZ = entityParams.position.Z;

            for (int i = 0; i < zAxis.Count; i++)
            {
                String keyLevel = "DB_GUID_";
                // The vertical tag for level i is read from the advanced property DB_GUID_
                // followed by the index; for example, the third zAxis entry uses DB_GUID_2.
                string strVerticalTag = entityParams.GetValueByAdvancedPropertyName(keyLevel + i.ToString());
                IIfcProduct entity = CoordinateGrid.CreateCoordinateGrid(Model, entityParams, pointZ, xAxis, yAxis, zAxis[i], length, depth, vXTag, vYTag, strVerticalTag);

                if (entity != null)
                {
                    AttributeFilling.FillAttrAndProps(Model, entity, entityParams);

                    this.AddEntityToModel(entityParams, entity);
                }
            }
        }

        /// <summary>
        /// Создание строительного элемента
        /// </summary>
        /// <param name="entityParams">структура параметров взаимодействия с объектом (из кода ObjectARX)</param>
        /// <param name="facesSetArray">коллекция поверхностей объекта</param>
        /// <param name="idLinkSurface">идентификатор поверхности, в которую заключается строительный элемент</param>
        /// <param name="openingLabel">метка проема</param>
        public void CreateBuildingElement(ManagedEntityParams entityParams, ManagedFacesSetArray facesSetArray, long idLinkSurface, int openingLabel)
        {
            IIfcProduct openingEntity = null;
            // Besides the element, BuildingElement can return an opening through openingEntity,
            // and that opening is then filled by the element.
            IIfcProduct entity = BuildingElement.CreateBuildingElement(Model, entityParams, facesSetArray, out openingEntity, idLinkSurface);

            if (entity != null)
            {
                this.AddEntityToModel(entityParams, entity);

                // The opening made with the element gets the element's layer. It is registered in
                // RelVoids under idLinkSurface and the block reference id, so its void relation is
                // written at save time, and it is tied to the element by a fills relation.
                if (openingEntity != null)
                {
                    this.SetCommonOpeningParams(entityParams, openingEntity, false);
                    this.RelVoids.AddRelatedOpeningElement(openingEntity as IIfcFeatureElementSubtraction, idLinkSurface, entityParams.blockReferenceId);

                    this.CreateIfcRelFillsElement(openingEntity, entity);
                }
            }

            // Separately, an opening made earlier by CreateOpening is found by the label that
            // method returned, which lets the caller join this element to an opening created in a
            // separate call.
            IIfcOpeningElement opening = Model.Instances.FirstOrDefault<IIfcOpeningElement>(elm => elm.EntityLabel == openingLabel);
            if (opening != null)
            {
                this.CreateIfcRelFillsElement(opening, entity);
            }
        }

        /// <summary>
        /// Создание металлического профиля
        /// </summary>
        /// <param name="entityParams">структура параметров взаимодействия с объектом (из кода ObjectARX)</param>
        /// <param name="curveGroup">список сечений профиля</param>
        /// <param name="extrDepth">длина профиля</param>
        /// <param name="clippingPlanes">секущие плоскости</param>
        public void CreateMetalProfile(ManagedEntityParams entityParams, List<ManagedCurveGroup> curveGroup, double extrDepth, ManagedPlacementsArray clippingPlanes)
        {
            // The clipping planes are passed through to the profile builder along with the cross
            // sections and the extrusion length.
            IIfcProduct entity = MetalProfile.CreateMetalProfile(this.Model, entityParams, curveGroup, extrDepth, clippingPlanes);

            if (entity != null)
            {
                this.AddEntityToModel(entityParams, entity);
            }
        }
        
        /// <summary>
        /// Создание непрерывного бетона
        /// </summary>
        /// <param name="entityParams">структура параметров взаимодействия с объектом (из кода ObjectARX)</param>
        /// <param name="curveGroup">список сечений профиля</param>
        /// <param name="extrDepth">длина профиля</param>
        public void CreateContinuousConcrete(ManagedEntityParams entityParams, List<ManagedCurveGroup> curveGroup, double extrDepth)
        {
            // Continuous concrete reuses the metal profile builder, with an empty set of clipping
            // planes.
            IIfcProduct entity = MetalProfile.CreateMetalProfile(this.Model, entityParams, curveGroup, extrDepth, new ManagedPlacementsArray());

            if (entity != null)
            {
                this.AddEntityToModel(entityParams, entity);
            }
        }

        /// <summary>
        /// Создание проема
        /// </summary>
        /// <param name="entityParams">структура параметров взаимодействия с объектом (из кода ObjectARX)</param>
        /// <param name="parSolidSubEntCollection">коллекция подобъектов параметрического тела</param>
        /// <param name="recess">признак углубления</param>
        /// <returns>метка проема</returns>
        public int CreateOpening(ManagedEntityParams entityParams, ManagedParametricSolid parSolidSubEntCollection, bool recess)
        {
            // Both type fields are overwritten on the caller's entityParams, so the object still
            // carries the opening types if it is reused afterwards.
            entityParams.classType = CommonCreators.GetTypeByClassIdentifier<IfcOpeningElement>(this.Model);
            entityParams.ifcTypeDefault = IfcSharedEnums.IfcTypeEnum.IfcOpeningElement;

            // Returns 0 when no opening is built. Otherwise it returns the entity label, which
            // CreateBuildingElement takes as openingLabel to link a filling element.
            var entity = Opening.CreateOpening(Model, entityParams, parSolidSubEntCollection, recess);
            if (entity == null)
            {
                return 0;
            }

            // Openings get only a layer, not an assembly or a spatial container. They reach their
            // host through RelVoids, keyed by IdLinkSurface and the block reference id.
            this.SetCommonOpeningParams(entityParams, entity, recess);
            this.RelVoids.AddRelatedOpeningElement(entity as IIfcFeatureElementSubtraction, parSolidSubEntCollection.IdLinkSurface, entityParams.blockReferenceId);
            return entity.EntityLabel;
        }

        /// <summary>
        /// Создание фрагмента металлоконструкции
        /// </summary>
        /// <param name="entityParams">структура параметров взаимодействия с объектом (из кода ObjectARX)</param>
        /// <param name="segments">контур фрагмента</param>
        /// <param name="thickness">толщина фрагмента</param>
        /// <param name="isNegatedExtrudeDir">соответствие нормали поверхности фрагмента направлению выступа</param>
        public void CreateIronPlate(ManagedEntityParams entityParams, ManagedCurveSegmentArray segments, double thickness, bool isNegatedExtrudeDir)
        {
            // isNegatedExtrudeDir tells Plate whether the thickness is extruded against the face
            // normal.
            IIfcProduct entity = Plate.CreatePlate(Model, entityParams, segments, thickness, isNegatedExtrudeDir);

            if (entity != null)
            {
                AddEntityToModel(entityParams, entity);
            }
        }

        /// <summary>
        /// BoltJoint builds the joint from its parameter block; a created product goes through the
        /// usual layer, assembly and container steps.
        /// </summary>
        public void CreateBoltJoint(ManagedEntityParams entityParams, ManagedBoltJointParams boltJointParams)
        {
            IIfcProduct entity = BoltJoint.CreateBoltJoint(Model, entityParams, boltJointParams);

            if (entity != null)
            {
                AddEntityToModel(entityParams, entity);
            }
        }

        /// <summary>
        /// Assemblies that need their own representation are handled like any product. The others
        /// are only put into a spatial container, skipping the layer assignment and assembly lookup
        /// done in AddEntityToModel.
        /// </summary>
        public void CreateElementAssembly(ManagedEntityParams entityParams)
        {
            IIfcProduct entity = Assembly.CreateElementAssembly(Model, entityParams);

            if (entity == null)
            {
                return;
            }

            if (Assembly.IsNeedRepresentation(entity))
            {
                AddEntityToModel(entityParams, entity);
            }
            else
            {
                AddEntityToBuilding(entityParams, entity);
            }
        }

        /// <summary>
        /// Reports whether Assembly already holds an assembly under this caller id.
        /// </summary>
        public bool IsAssemblyExists(long id)
        {
            return Assembly.IsAssemblyExists(id);
        }

        /// <summary>
        /// Builds a curved wall from inner and outer radius, sweep angle and height. A non-zero id
        /// also registers the wall in RelVoids as a host element under that id.
        /// </summary>
        public void CreateArcWall(ManagedEntityParams entityParams, double inRadius, double exRadius, double angle, double height, long id)
        {
            IIfcProduct entity = ArcWall.CreateArcWall(Model, entityParams, inRadius, exRadius, angle, height);

            if (entity != null)
            {
                this.AddEntityToModel(entityParams, entity);

                if (id != 0)
                {
                    RelVoids.AddRelatingBuildingElement(entity as IIfcElement, id, entityParams.blockReferenceId);
                }
            }
        }

        /// <summary>
        /// True once CreateParametricSolid has cached a flow terminal under this block reference
        /// id.
        /// </summary>
        public bool IsWireNodeExist(long id)
        {
            return wireNodes.ContainsKey(id);
        }

        /// <summary>
        /// Создание параметрического тела
        /// </summary>
        /// <param name="entityParams">структура параметров взаимодействия с объектом (из кода ObjectARX)</param>
        /// <param name="parSolidSubEntCollection">коллекция подобъектов параметрического тела</param>
        public void CreateParametricSolid(ManagedEntityParams entityParams, ManagedParametricSolid parSolidSubEntCollection)
        {
            // The default type is saved before anything else because the linked-opening branch
            // below overwrites entityParams.ifcTypeDefault; every later type check uses this saved
            // copy.
            IfcSharedEnums.IfcTypeEnum defaultIfcType = entityParams.ifcTypeDefault;

            // An object linked to a surface that does not need its own surface produces nothing,
            // neither a body nor an opening.
            if ((0 != parSolidSubEntCollection.IdLinkSurface) && (false == parSolidSubEntCollection.IsNeedSurface))
            {
                return;
            }

            IIfcProduct entity = null;
            // A body is built only when the object is not itself an opening. For the opening type,
            // entity stays null and only the linked-opening branch below can run.
            if (defaultIfcType != IfcSharedEnums.IfcTypeEnum.IfcOpeningElement)
            {
                // Exclude block references
                CommonGetters._excluded_reps.Clear();

                entity = ParametricSolid.CreateParametricSolid(this.Model, entityParams, parSolidSubEntCollection);

                if (entity != null)
                {
                    // Each nested opening of the solid is built with CreateOpening2 and voids the
                    // new body right away in its own transaction, unlike the openings that wait in
                    // RelVoids until save.
                    foreach (ParametricSolidEntity open in parSolidSubEntCollection._openings)
                    {
                        IIfcProduct opening = Opening.CreateOpening2(Model, open.Params, open.SubEnts, false);
                        if (opening != null)
                        {
                            using (ITransaction txn = Model.BeginTransaction("Create an IfcRelVoidsElement"))
                            {
                                CommonGetters.GetIfcRelVoidsElement(Model, entity as IIfcElement, opening as IIfcFeatureElementSubtraction);

                                txn.Commit();
                            }
                        }
                    }
                }

                // The body is placed in the model after its nested openings. Walls, roofs, slabs,
                // proxies and plates are also registered in RelVoids as hosts under the solid's
                // Id, so openings linked to that id can void them when the file is saved.
                if (entity != null)
                {
                    AddEntityToModel(entityParams, entity);

                    if (defaultIfcType == IfcSharedEnums.IfcTypeEnum.IfcWall ||
                        defaultIfcType == IfcSharedEnums.IfcTypeEnum.IfcRoof ||
                        defaultIfcType == IfcSharedEnums.IfcTypeEnum.IfcSlab ||
                        defaultIfcType == IfcSharedEnums.IfcTypeEnum.IfcBuildingElementProxy ||
                        defaultIfcType == IfcSharedEnums.IfcTypeEnum.IfcPlate)
                    {
                        this.RelVoids.AddRelatingBuildingElement(entity as IIfcElement, parSolidSubEntCollection.Id, entityParams.blockReferenceId);
                    }
                }
            }

            // A linked sub-entity together with a surface id means this object cuts an opening
            // into another element, such as a door or window in a wall.
            if ((null != parSolidSubEntCollection.LinkedSubEnt) && (0 != parSolidSubEntCollection.IdLinkSurface))
            {
                // Doors, windows and plain openings cut all the way through; any other default
                // type makes a recess instead.
                bool recess = (defaultIfcType != IfcSharedEnums.IfcTypeEnum.IfcDoor) &&
                    (defaultIfcType != IfcSharedEnums.IfcTypeEnum.IfcWindow) &&
                    (defaultIfcType != IfcSharedEnums.IfcTypeEnum.IfcOpeningElement);

                // entityParams is switched to the opening types so Opening.CreateOpening builds an
                // IfcOpeningElement; the caller's object keeps these values afterwards.
                entityParams.classType = CommonCreators.GetTypeByClassIdentifier<IfcOpeningElement>(this.Model);
                entityParams.ifcTypeDefault = IfcSharedEnums.IfcTypeEnum.IfcOpeningElement;

                var entityOpening = Opening.CreateOpening(Model, entityParams, parSolidSubEntCollection, recess);
                // If the opening fails, the method ends here, so the wire-node and cable steps
                // below are skipped for this object.
                if (entityOpening == null)
                {
                    return;
                }

                this.SetCommonOpeningParams(entityParams, entityOpening, recess);
                this.RelVoids.AddRelatedOpeningElement(entityOpening as IIfcFeatureElementSubtraction, parSolidSubEntCollection.IdLinkSurface, entityParams.blockReferenceId);

                // The body, when one was built, fills the opening it sits in.
                if (entity != null)
                {
                    this.CreateIfcRelFillsElement(entityOpening, entity);
                }
            }

            // Flow terminals that come from block references are cached as wire nodes. Add throws
            // ArgumentException if the same block reference id was cached before.
            if (entity != null && entity is IIfcFlowTerminal && entityParams.blockReferenceId != 0)
            {
                wireNodes.Add(entityParams.blockReferenceId, entity as IIfcFlowTerminal);
            }

            // A cable segment lists its nodes in advanced properties: NodesCount gives n, and
            // Node0 to Node(n-1) hold block reference ids. For example, with NodesCount 2 the
            // segment connects to the terminals under Node0 and Node1, but only if they were
            // cached before this call.
            if (entity != null && entity is IIfcCableSegment)
            {
                string strNodesCount = entityParams.GetValueByAdvancedPropertyName("NodesCount");
                if (strNodesCount != null)
                {
                    // Int32.Parse throws FormatException on a count that is not a number; a count
                    // of 0 or less skips the loop.
                    Int32 nodesCount = Int32.Parse(strNodesCount);
                    for (Int32 i = 0; i < nodesCount; i++)
                    {
                        String key = "Node" + i.ToString();
                        string strNode = entityParams.GetValueByAdvancedPropertyName(key);
                        if (strNode != null)
                        {
                            // long.Parse throws on a malformed id. Missing Node keys are skipped,
                            // and ids with no cached terminal are ignored.
                            long id = long.Parse(strNode);

                            IIfcFlowTerminal wireNode = null;
                            if (wireNodes.TryGetValue(id, out wireNode))
                            {
                                using (ITransaction txn = Model.BeginTransaction("Create Cable Connections"))
                                {
                                    CommonGetters.GetRelConnectsElements(Model, entity as IIfcCableSegment, wireNode);
                                    txn.Commit();
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Creates a fills relation in its own transaction, with an empty name and description. The
        /// as casts pass null for an opening that is not an IIfcOpeningElement or a product that is
        /// not an IIfcElement.
        /// </summary>
        internal IIfcRelFillsElement CreateIfcRelFillsElement(IIfcProduct opening, IIfcProduct wall)
        {
            using (ITransaction txn = Model.BeginTransaction("Create an IfcRelFillsElement"))
            {
                var ifcRelFillsElement = CommonGetters.NewIfcRelFillsElement(
                    Model, opening as IIfcOpeningElement, wall as IIfcElement,
                    "", "");

                txn.Commit();

                return ifcRelFillsElement;
            }
        }

        #endregion

        #region Сохранение файла

        /// <summary>
        /// The steps run in this order: empty spatial containers are removed if asked, the void
        /// relations collected in RelVoids are created, the header fields are set, and the store is
        /// written as an IFC file. Any exception is printed to the console and rethrown.
        /// </summary>
        public void SaveFile(string name, bool removeEmptySpatialElements)
        {
            try
            {
                if (removeEmptySpatialElements)
                {
                    RemoveEmptySpatialElements();
                }

                // RelVoids turns the openings and hosts gathered during export into void relations
                // in the model.
                RelVoids.CreateIfcRelVoidsElement(Model);

                // Description, author and organization are added to the header lists; the
                // remaining header fields are overwritten.
                Model.Header.FileDescription.Description.Add(HeaderAttributes.description);
                Model.Header.FileName.Name = HeaderAttributes.name;
                Model.Header.FileName.AuthorName.Add(HeaderAttributes.author);
                Model.Header.FileName.Organization.Add(HeaderAttributes.organization);
                Model.Header.FileName.PreprocessorVersion = HeaderAttributes.preprocessorVersion;
                Model.Header.FileName.OriginatingSystem = HeaderAttributes.originatingSystem;
                Model.Header.FileName.AuthorizationName = HeaderAttributes.authorization;
                Model.SaveAs(name, StorageType.Ifc);
            }
            catch(Exception ex)
            {
                Console.WriteLine("Failed to save IFC file");
                Console.WriteLine(ex.Message);
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }
        }

        #endregion

        #region Подготовка документа

        /// <summary>
        /// Создание экземпляра класса m_xModel и начальная инициализация
        /// </summary>
        /// <returns>экземпляр класса m_xModel</returns>
        private IfcStore CreateandInitModel()
        {
            // The application version is the text after the last space in originatingSystem; for
            // example, "App 2.0" gives "2.0". A string with no space, whose only space is at the
            // start, or that ends in a space gives an empty version.
            string appVersion = "";
            int versionStart = HeaderAttributes.originatingSystem.LastIndexOf(" ");
            if (versionStart > 0)
            {
                ++versionStart;
                if (versionStart < HeaderAttributes.originatingSystem.Length)
                {
                    appVersion = HeaderAttributes.originatingSystem.Substring(versionStart);
                }
            }
            // The editor credentials come from the header attributes; xBIM uses them for the owner
            // history it attaches to new objects.
            XbimEditorCredentials credentials = new XbimEditorCredentials
            {
                ApplicationDevelopersName = "ZenvaLia",
                ApplicationFullName = HeaderAttributes.originatingSystem,
                ApplicationIdentifier = "ncBimStructure",
                ApplicationVersion = appVersion,
                EditorsFamilyName = HeaderAttributes.authorFamilyName,
                EditorsGivenName = HeaderAttributes.authorGivenName,
                EditorsOrganisationName = HeaderAttributes.organization
            };

            // The schema defaults to IFC4. Only the exact strings IFC2x3 and IFC4x3 pick another
            // schema, so any other value, including different casing, stays IFC4.
            Xbim.Common.Step21.XbimSchemaVersion schema = Xbim.Common.Step21.XbimSchemaVersion.Ifc4;
            if(HeaderAttributes.schemaIdentifiers == "IFC2x3")
            {
                schema = Xbim.Common.Step21.XbimSchemaVersion.Ifc2X3;
            }
            if(HeaderAttributes.schemaIdentifiers == "IFC4x3")
            {
                schema = Xbim.Common.Step21.XbimSchemaVersion.Ifc4x3;
            }

            // The store lives in memory; nothing reaches disk until SaveFile.
            var model = IfcStore.Create(credentials, schema, XbimStoreType.InMemoryModel);
            using (var txn = model.BeginTransaction("Initialise Model"))
            {
                // The project class must match the schema, because an xBIM store holds only
                // entities of its own schema.
                IIfcProject project = null;
                if (schema == Xbim.Common.Step21.XbimSchemaVersion.Ifc2X3)
                {
                    project = model.Instances.New<Xbim.Ifc2x3.Kernel.IfcProject>();
                }
                else if (schema == Xbim.Common.Step21.XbimSchemaVersion.Ifc4)
                {
                    project = model.Instances.New<Xbim.Ifc4.Kernel.IfcProject>();
                }
                else if (schema == Xbim.Common.Step21.XbimSchemaVersion.Ifc4x3)
                {
                    project = model.Instances.New<Xbim.Ifc4x3.Kernel.IfcProject>();
                }

                if (project != null)
                {
                    // Initialize sets up the project units using the SIUnitsUK option before the
                    // name and description are written.
                    project.Initialize(ProjectUnits.SIUnitsUK);

                    project.Name = HeaderAttributes.projectName;
                    project.Description = HeaderAttributes.projectDescription;

                    // The creation date is the number of whole seconds since the Unix epoch in
                    // UTC, which is the form IfcTimeStamp uses; for example, one hour after the
                    // epoch gives 3600.
                    project.OwnerHistory.CreationDate = new IfcTimeStamp((long)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
                    project.OwnerHistory.ChangeAction = IfcChangeActionEnum.NOCHANGE;
                    // A non-empty projectGuid must parse as a Guid, or the constructor throws
                    // FormatException. Guid.Empty is skipped, and the project keeps its generated
                    // GlobalId.
                    if (!String.IsNullOrEmpty(HeaderAttributes.projectGuid))
                    {
                        Guid guid = new Guid(HeaderAttributes.projectGuid);
                        if (!guid.Equals(Guid.Empty))
                        {
                            // AsPart21 returns the compressed IFC id wrapped in single quotes for
                            // STEP output; the quotes are trimmed because GlobalId takes the bare
                            // value.
                            project.GlobalId = IfcGloballyUniqueId.AsPart21(guid).Trim(new char[] { '\'' });
                        }
                    }
                }
                txn.Commit();
            }
            return model;
        }

        /// <summary>
        /// Поиск IfcBuilding-объекта по ID-хэндлу сущности Pick Building чертежа
        /// </summary>
        /// <param name="id">ID-хэндл сущности Pick Building</param>
        /// <returns>IfcBuilding-объект, если существует, иначе - null</returns>
        internal IIfcBuilding GetBuildingByID(long id)
        {
            // The lookup falls back in steps: the exact id, then the building under 0, then the
            // first entry of the dictionary. For example, with ids 0 and 7, asking for 5 returns
            // the building at 0. With no buildings at all, the result is null.
            if (this.Buildings == null || this.Buildings.Count == 0)
            {
                return null;
            }

            if (this.Buildings.ContainsKey(id))
            {
                return this.Buildings[id];
            }
            else
            {
                if (!this.Buildings.ContainsKey(0))
                {
                    return this.Buildings.First().Value;
                }
                else
                {
                    return this.Buildings[0];
                }
            }
        }

        /// <summary>
        /// Добавление В Словарь Buildings IfcBuilding-объекта, соответствующего некоторому ID-хэндлу сущности Pick Building
        /// </summary>
        /// <param name="id">ID-хэндл сущности Pick Building</param>
        /// <param name="building">IfcBuilding-объект</param>
        internal void AddBuildingByID(long id, IIfcBuilding building)
        {
            // A repeated id keeps the first building registered under it, so a later building
            // cannot take over that id.
            if (!this.Buildings.ContainsKey(id))
            {
                this.Buildings.Add(id, building);
            }
        }
        #endregion

        #region Создание пространственных элементов

        /// <summary>
        /// Создание базового IfcBuilding-объекта по умолчанию
        /// </summary>
        public void CreateDefBuilding()
        {
            // Builds a default chain of site, building under id 0 and storey at elevation 0. This
            // gives GetBuildingByID a fallback for entities whose grid id matches no building.
            ManagedEntityParams entityParams = new ManagedEntityParams(this);
            IIfcSite site = CreateSite(entityParams, "defSite", "");
            IIfcBuilding building = CreateBuilding(entityParams, "building_name", 0, site, "");
            this.CreateStorey(entityParams,"story_name", "", 0.0, building, "");
        }

        /// <summary>
        /// Создание IfcBuilding-объекта (обертка для передачи идентификатора с уникальностью элемента)
        /// </summary>
        /// <param name="name">Имя IfcBuilding-объекта</param>
        /// <param name="id">ID-хэндл сущности Pick Building</param>
        /// <param name="idCount">Количество ID-хэндлов</param>
        /// <param name="site">IfcSite - объект, содержащий IfcBuilding-объект</param>
        /// <returns>IfcBuilding-объект</returns>
        public unsafe IIfcBuilding CreateBuilding(
            ManagedEntityParams entityParams, string name, long* id, Int32 idCount, IIfcSite site)
        {
            // Registers one building under each of the idCount ids read from the pointer, so the
            // caller must supply at least idCount readable values. The ids are added after the
            // commit.
            using (ITransaction txn = Model.BeginTransaction("Create Building"))
            {
                IIfcBuilding building = CommonGetters.NewIfcBuilding(Model, name, site);
                // Returning inside the using block disposes the transaction without a commit,
                // which rolls back anything it started.
                if (building == null)
                {
                    return null;
                }
                AttributeFilling.FillAttrAndPropsSpatial(Model, building, entityParams);

                // The building is aggregated under the site in the same transaction as its
                // attributes.
                CommonCreators.AddToDecomposedBy(Model, site, building);

                txn.Commit();

                for (Int32 i = 0; i < idCount; ++i)
                {
                    AddBuildingByID(id[i], building);
                }

                return building;
            }
        }

        /// <summary>
        /// Same as the pointer overload but for a single id. A non-empty strDbGUID replaces the
        /// generated GlobalId, following the same parsing rules as projectGuid.
        /// </summary>
        public IIfcBuilding CreateBuilding(
            ManagedEntityParams entityParams, string name, long id, IIfcSite site, string strDbGUID)
        {
            using (ITransaction txn = Model.BeginTransaction("Create Building"))
            {
                IIfcBuilding building = CommonGetters.NewIfcBuilding(Model, name, site);
                if (building == null)
                {
                    return null;
                }

                if (!String.IsNullOrEmpty(strDbGUID))
                {
                    Guid guid = new Guid(strDbGUID);
                    if (!guid.Equals(Guid.Empty))
                    {
                        building.GlobalId = IfcGloballyUniqueId.AsPart21(guid).Trim(new char[] { '\'' });
                    }
                }

                AttributeFilling.FillAttrAndPropsSpatial(Model, building, entityParams);

                CommonCreators.AddToDecomposedBy(Model, site, building);
                txn.Commit();

                AddBuildingByID(id, building);

                return building;
            }
        }

        /// <summary>
        /// Deletes from the last index down. If the collection is a live query that shrinks as
        /// items are deleted, each index stays in range: with three items, deleting index 2 leaves
        /// two, and index 1 is still valid.
        /// </summary>
        private void RemoveElementsFromModel<T>(IEnumerable<T> collection) where T : IPersistEntity
        {
            for (var i = collection.Count() - 1; i >= 0; i--)
            {
                Model.Delete(collection.ElementAt(i));
            }
        }

        /// <summary>
        /// Removal runs from the inside out. Storeys with no contained elements go first, so
        /// buildings left with no storeys and no elements can go next. Then come sites with no
        /// buildings or elements, then aggregation and property relations with no related objects,
        /// and finally placements that place nothing.
        /// </summary>
        private void RemoveEmptySpatialElements()
        {
            using (var txn = Model.BeginTransaction("Remove empty spatial elements"))
            {
                var storeysWithoutElements = Model.Instances.Where<IIfcBuildingStorey>
                    (s => s.ContainsElements.Count() == 0);
                RemoveElementsFromModel(storeysWithoutElements);

                var buildingsWithoutElements = Model.Instances.Where<IIfcBuilding>
                    (b => b.BuildingStoreys.Count() == 0 && b.ContainsElements.Count() == 0);
                RemoveElementsFromModel(buildingsWithoutElements);

                var sitesWithoutBuildings = Model.Instances.Where<IIfcSite>
                    (s => s.Buildings.Count() == 0 && s.ContainsElements.Count() == 0);
                RemoveElementsFromModel(sitesWithoutBuildings);

                var emptyRelAggregates = Model.Instances.Where<IIfcRelAggregates>
                    (a => a.RelatedObjects.Count() == 0);
                RemoveElementsFromModel(emptyRelAggregates);

                var emptyRelDefines = Model.Instances.Where<IIfcRelDefinesByProperties>
                    (a => a.RelatedObjects.Count() == 0);
                RemoveElementsFromModel(emptyRelDefines);

                var emptyLocalPlacements = Model.Instances.Where<IIfcLocalPlacement>
                    (a => a.PlacesObject.Count() == 0);
                RemoveElementsFromModel(emptyLocalPlacements);

                txn.Commit();
            }
        }

        /// <summary>
        /// Создание IfcBuildingStorey-объекта
        /// </summary>
        /// <param name="name">Имя IfcBuildingStorey-объекта</param>
        /// <param name="elevation">Высотная отметка IfcBuildingStorey-объекта</param>
        /// <param name="building">IfcBuilding - объект, содержащий IfcBuildingStorey-объект</param>
        /// <returns>IfcBuildingStorey-объект</returns>
        public IIfcBuildingStorey CreateStorey(
            ManagedEntityParams entityParams, string name, string nameFromGrid, double elevation, IIfcBuilding building, string strDbGUID)
        {
            // The storey is created at the given elevation, aggregated under building and filled
            // with attributes in one transaction; a null storey rolls the transaction back and
            // returns null.
            using (ITransaction txn = Model.BeginTransaction("Create Building Storey"))
            {
                IIfcBuildingStorey storey = CommonGetters.NewIfcBuildingStorey(Model, name, elevation, building);
                if (storey == null)
                {
                    return null;
                }

                if (!String.IsNullOrEmpty(strDbGUID))
                {
                    Guid guid = new Guid(strDbGUID);
                    if (!guid.Equals(Guid.Empty))
                    {
                        storey.GlobalId = IfcGloballyUniqueId.AsPart21(guid).Trim(new char[] { '\'' });
                    }
                }

                CommonCreators.AddToDecomposedBy(Model, building, storey);
                AttributeFilling.FillAttrAndPropsSpatial(Model, storey, entityParams);
                txn.Commit();

                // nameFromGrid is the value AddEntityToBuilding compares levelName against when an
                // entity has a grid id; an empty string is recorded as well.
                StoryNameFromGrid.Add(storey, nameFromGrid);

                return storey;
            }
        }

        /// <summary>
        /// Создание IfcSite-объекта
        /// </summary>
        /// <param name="name">Имя IfcSite-объекта</param>
        /// <returns>IfcSite-объект</returns>
        public IIfcSite CreateSite(ManagedEntityParams entityParams, string name, string strDbGUID)
        {
            using (ITransaction txn = Model.BeginTransaction("Create Site"))
            {
                // инициализация IfcSite-объекта, установка связи "родитель-потомок" IfcSite-объекта с Project-контейнером
                var site = CommonGetters.GetIfcSite(Model, name);

                // A non-empty strDbGUID replaces the site's generated GlobalId, following the same
                // parsing rules as for buildings and storeys.
                if (!String.IsNullOrEmpty(strDbGUID))
                {
                    Guid guid = new Guid(strDbGUID);
                    if (!guid.Equals(Guid.Empty))
                    {
                        site.GlobalId = IfcGloballyUniqueId.AsPart21(guid).Trim(new char[] { '\'' });
                    }
                }

                AttributeFilling.FillAttrAndPropsSpatial(Model, site, entityParams);

                // The site is aggregated under the first project in the model, which is the one
                // CreateandInitModel created.
                var project = Model.Instances.OfType<IIfcProject>().FirstOrDefault();
                CommonCreators.AddToDecomposedBy(Model, project, site);

                txn.Commit();

                return site;
            }
        }

        /// <summary>
        /// Picks a container in the order storey, building, site. A product without an assembly
        /// goes in directly. A product in an assembly places the assembly instead, and only while
        /// the assembly has no container, so the members share the assembly's container.
        /// </summary>
        private void AddEntityToBuilding(ManagedEntityParams entityParams, IIfcProduct entity, IIfcElementAssembly assembly = null)
        {
            using (var txn = Model.BeginTransaction("Add entity to building"))
            {
                IIfcBuilding building = null;
                // A building name is matched first, by IfcLabel equality against each building's
                // Name.
                if (!String.IsNullOrEmpty(entityParams.buildingName))
                {
                    IfcLabel buildingName = entityParams.buildingName;
                    building = CommonGetters.GetEntity<IIfcBuilding>(Model, b => b.Name.Equals(buildingName));
                }

                // The literal name Empty turns off the id fallback, so, unless a building is
                // actually named Empty, such entities skip buildings and storeys and land on a
                // site.
                if (building == null && entityParams.buildingName != "Empty")
                {
                    building = GetBuildingByID(entityParams.gridId);
                }

                IIfcBuildingStorey storey = null;
                if (building != null)
                {
                    if (!String.IsNullOrEmpty(entityParams.levelName))
                    {
                        // With a grid id, the level name is matched against the grid names that
                        // CreateStorey recorded for this building's storeys; without one,
                        // GetIfcBuildingStorey looks the storey up by name.
                        if (entityParams.gridId != 0)
                        {
                            storey = building.BuildingStoreys.Where(s =>
                                StoryNameFromGrid.ContainsKey(s) && StoryNameFromGrid[s] == entityParams.levelName).FirstOrDefault();
                        }
                        else
                        {
                            storey = CommonGetters.GetIfcBuildingStorey(Model, entityParams.levelName);
                        }
                    }

                    // The fallback by height takes the last storey in BuildingStoreys order whose
                    // elevation is above the lowest and at or below the entity's Z; if none
                    // qualifies, the lowest storey is used. For example, storeys at 0, 3 and 6
                    // with Z 4.5 give 3, and Z 2 or -1 gives 0.
                    if (storey == null && building.BuildingStoreys.Count() > 0)
                    {
                        double minStoreyElevation = building.BuildingStoreys.Min(s => (double)s.Elevation.Value);
                        double entityZ = entityParams.position.Z;

                        storey = building.BuildingStoreys.Where(s =>
                            (double)s.Elevation.Value > minStoreyElevation && (double)s.Elevation.Value <= entityZ).LastOrDefault();

                        if (storey == null)
                        {
                            storey = building.BuildingStoreys.Where(s => (double)s.Elevation.Value == minStoreyElevation).First();
                        }
                    }
                }

                if (storey != null)
                {
                    // An assembly that already has a container is left as it is, so only its first
                    // member to arrive decides where the assembly is placed.
                    if (assembly == null)
                    {
                        CommonCreators.AddToSpatialStructure(Model, storey, entity);
                    }
                    else
                    {
                        if (!assembly.ContainedInStructure.Any())
                        {
                            CommonCreators.AddToSpatialStructure(Model, storey, assembly);
                        }
                    }
                }
                else if (building != null)
                {
                    if (assembly == null)
                    {
                        CommonCreators.AddToSpatialStructure(Model, building, entity);
                    }
                    else
                    {
                        if (!assembly.ContainedInStructure.Any())
                        {
                            CommonCreators.AddToSpatialStructure(Model, building, assembly);
                        }
                    }
                }
                else
                {
                    // With no building, the site is found by siteName, falling back to the first
                    // site; if the model has no site, the entity stays without a container.
                    IIfcSite site = null;
                    if (entityParams.siteName != null && entityParams.siteName.Length > 0)
                    {
                        site = Model.Instances.Where<IIfcSite>(s => s.Name == (IfcLabel)entityParams.siteName).FirstOrDefault();
                    }

                    if (site == null)
                    {
                        site = Model.Instances.OfType<IIfcSite>().FirstOrDefault();
                    }

                    if (site != null)
                    {
                        if (assembly == null)
                        {
                            CommonCreators.AddToSpatialStructure(Model, site, entity);
                        }
                        else
                        {
                            if (!assembly.ContainedInStructure.Any())
                            {
                                CommonCreators.AddToSpatialStructure(Model, site, assembly);
                            }
                        }
                    }
                }
                txn.Commit();
            }
        }

        /// <summary>
        /// Добавление IfcProduct-объекта в модель
        /// </summary>
        /// <param name="entityParams">структура параметров взаимодействия с объектом (из кода ObjectARX)</param>
        /// <param name="entity">IfcProduct-объект</param>
        internal void AddEntityToModel(ManagedEntityParams entityParams, IIfcProduct entity)
        {
            // The layer and assembly are set in one committed transaction before
            // AddEntityToBuilding opens its own, because the container step uses the assembly
            // returned here.
            if (entity != null)
            {
                IIfcElementAssembly assembly = null;
                using (var txn = Model.BeginTransaction("Add entity"))
                {
                    SetLayerAssignment(entity, entityParams.layerName);
                    // The as cast gives null when Assembly returns no assembly, and the product is
                    // then placed on its own.
                    assembly = Assembly.AddEntityToAssembly(Model, entity, entityParams) as IIfcElementAssembly;
                    txn.Commit();
                }

                AddEntityToBuilding(entityParams, entity, assembly);
            }
        }

        /// <summary>
        /// Установка общих параметров проема
        /// </summary>
        /// <param name="entityParams">структура параметров взаимодействия с объектом (из кода ObjectARX)</param>
        /// <param name="entity">проем</param>
        /// <param name="recess">признак углубления</param>
        private void SetCommonOpeningParams(ManagedEntityParams entityParams, IIfcProduct entity, bool recess)
        {
            // Openings get only the layer assignment, wrapped in its own transaction because they
            // skip the assembly and container steps.
            using (var txn = Model.BeginTransaction("Set opening params"))
            {
                SetLayerAssignment(entity, entityParams.layerName);

                txn.Commit();
            }
        }

        /// <summary>
        /// Must run inside an open transaction. Each representation of the product is added to the
        /// layer returned for layerName, and ones already in the layer are skipped so repeated
        /// calls add no duplicates. A product without a representation gets no link to the layer.
        /// </summary>
        private void SetLayerAssignment(IIfcProduct entity, string layerName)
        {
            var ifcPresentationLayerAssignment =
                CommonGetters.GetIfcPresentationLayerAssignment(Model, layerName, "");

            if (entity.Representation != null)
            {
                foreach (var representation in entity.Representation.Representations)
                {
                    if (!ifcPresentationLayerAssignment.AssignedItems.Contains(representation))
                    {
                        ifcPresentationLayerAssignment.AssignedItems.Add(representation);
                    }
                }
            }
        }


        /// <summary>
        /// Метод задания цвета поверхности Shape
        /// </summary>
        /// <param name="representationItem">Представление IfcRepresentationItem, для которого задается цвет поверхности</param>
        /// <param name="entityParams">entityParams - структура параметров взаимодействия с объектом</param>
        internal static void SetSurfaceShading(IfcStore model, ref IIfcRepresentationItem representationItem, ManagedEntityParams entityParams)
        {
            // Converts the entity colour to an IfcColourRgb and applies it with transparency 0,
            // meaning fully opaque.
            var color = CommonGetters.GetIfcColourRgb(model,
                entityParams.color.Red, entityParams.color.Green, entityParams.color.Blue);

            SetSurfaceShading(model, ref representationItem, color, 0);
        }

        internal static void SetSurfaceShading(IfcStore model, ref IIfcRepresentationItem representationItem, 
            XbimColour xBimColor, double transperency = 0)
        {
            // Same as above, but for an XbimColour with an optional transparency that defaults to
            // 0.
            var color = CommonGetters.GetIfcColourRgb(model,
                xBimColor.Red, xBimColor.Green, xBimColor.Blue);

            SetSurfaceShading(model, ref representationItem, color, transperency);
        }

        internal static void SetSurfaceShading(IfcStore model, ref IIfcRepresentationItem representationItem, 
            IIfcColourRgb color, double transperency)
        {
            // A null item is left alone. ref passes the caller's variable through to the style
            // helpers, which can reassign it.
            if (representationItem == null)
            {
                return;
            }

            // The rendering and the surface style built from it apply to both sides of the
            // surface.
            var ifcRendering = CommonGetters.GetIfcSurfaceStyleRendering(model, color, transperency);
            var surfaceStyle = CommonGetters.GetIfcSurfaceStyle(model, ifcRendering, "", IfcSurfaceSide.BOTH);

            // IFC2x3 needs the surface style wrapped in a presentation style assignment before it
            // can be styled; IFC4 and later attach the surface style to the styled item directly.
            if (model.SchemaVersion == Xbim.Common.Step21.XbimSchemaVersion.Ifc2X3)
            {
                var styleAssignment = CommonGetters.GetIfcPresentationStyleAssignment(model, surfaceStyle);

                CommonGetters.GetIfcStyledItemVersion2x3(model, ref representationItem, styleAssignment);
            }
            else
            {
                CommonGetters.GetIfcStyledItem(model, ref representationItem, surfaceStyle);
            }
        }

        #endregion
    }
}
