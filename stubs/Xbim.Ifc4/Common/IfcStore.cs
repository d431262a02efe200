// Stand-in for the xBIM toolkit (Xbim.Ifc store: create, open, save, units, header): written from the calls in 003_dormeTro, not the toolkit's source.
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Step21;
using Xbim.Ifc4.ActorResource;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.UtilityResource;
using Xbim.IO;

namespace Xbim.Common
{
    public delegate void ReportProgressDelegate(int percentProgress, object userState);

    public enum ProjectUnits
    {
        SIUnitsUK
    }
}

namespace Xbim.IO
{
    public enum XbimStoreType
    {
        InMemoryModel,
        EsentDatabase
    }
}

namespace Xbim.Ifc
{
    public class XbimEditorCredentials
    {
        public string ApplicationDevelopersName { get; set; }
        public string ApplicationFullName { get; set; }
        public string ApplicationIdentifier { get; set; }
        public string ApplicationVersion { get; set; }
        public string EditorsFamilyName { get; set; }
        public string EditorsGivenName { get; set; }
        public string EditorsOrganisationName { get; set; }
    }

    public class StepFileDescription
    {
        public List<string> Description { get; } = new List<string>();
        public string ImplementationLevel { get; set; } = "2;1";
    }

    public class StepFileName
    {
        public string Name { get; set; } = "";
        public string TimeStamp { get; set; } = "";
        public List<string> AuthorName { get; } = new List<string>();
        public List<string> Organization { get; } = new List<string>();
        public string PreprocessorVersion { get; set; } = "";
        public string OriginatingSystem { get; set; } = "";
        public string AuthorizationName { get; set; } = "";
    }

    public class StepFileHeader
    {
        public StepFileDescription FileDescription { get; } = new StepFileDescription();
        public StepFileName FileName { get; } = new StepFileName();
        public List<string> FileSchema { get; } = new List<string>();
    }

    /// <summary>Length, angle and precision factors read from the model's units and context.</summary>
    public class ModelFactors : IModelFactors
    {
        private readonly IfcStore m_model;

        internal ModelFactors(IfcStore model)
        {
            m_model = model;
        }

        private IIfcSIUnit Unit(IfcUnitEnum type) => m_model.Instances.OfType<IIfcSIUnit>().FirstOrDefault(u => u.UnitType == type);

        public double OneMetre
        {
            get
            {
                var length = Unit(IfcUnitEnum.LENGTHUNIT);
                return length == null || !length.Prefix.HasValue ? 1.0 : 1.0 / PrefixFactor(length.Prefix.Value);
            }
        }

        public double OneMilliMeter => OneMetre / 1000.0;

        public double AngleToRadiansConversionFactor => Unit(IfcUnitEnum.PLANEANGLEUNIT) != null ? 1.0 : Math.PI / 180.0;

        public double Precision
        {
            get
            {
                var context = m_model.Instances.OfType<IIfcGeometricRepresentationContext>().FirstOrDefault(c => c.Precision.HasValue);
                return context == null ? 1e-5 : (double)context.Precision.Value;
            }
        }

        public double DeflectionAngle => 0.5;

        private static double PrefixFactor(IfcSIPrefix prefix)
        {
            switch (prefix)
            {
                case IfcSIPrefix.KILO: return 1e3;
                case IfcSIPrefix.CENTI: return 1e-2;
                case IfcSIPrefix.MILLI: return 1e-3;
                case IfcSIPrefix.MICRO: return 1e-6;
                default: return 1.0;
            }
        }
    }

    /// <summary>An in-memory model: entities, header and units; reads and writes STEP (ISO 10303-21) files.</summary>
    public class IfcStore : IModel, IDisposable
    {
        private readonly XbimEditorCredentials m_credentials;
        private IIfcOwnerHistory m_ownerHistory;
        private readonly EntityCollection m_instances;

        private IfcStore(XbimEditorCredentials credentials, XbimSchemaVersion schema)
        {
            m_credentials = credentials;
            SchemaVersion = schema;
            m_instances = new EntityCollection(this);
            m_instances.Created = OnCreated;
            ModelFactors = new ModelFactors(this);
        }

        public IEntityCollection Instances => m_instances;
        public XbimSchemaVersion SchemaVersion { get; private set; }
        public IModelFactors ModelFactors { get; }
        public StepFileHeader Header { get; } = new StepFileHeader();
        public string FileName { get; private set; }
        internal EntityCollection Entities => m_instances;

        public static IfcStore Create(XbimEditorCredentials credentials, XbimSchemaVersion schema, XbimStoreType storeType)
        {
            return new IfcStore(credentials, schema);
        }

        /// <summary>
        /// This stub reads only STEP text files and ignores the access mode, the size threshold and
        /// the progress callback, while the xBIM Open also reads ifcXML and ifcZIP files, choosing
        /// the format from the file extension.
        /// </summary>
        public static IfcStore Open(string path, XbimEditorCredentials editorDetails = null, double? ifcDatabaseSizeThreshHold = null,
            ReportProgressDelegate progDelegate = null, XbimDBAccess accessMode = XbimDBAccess.Read)
        {
            var model = new IfcStore(editorDetails, XbimSchemaVersion.Ifc4);
            model.m_instances.Created = null;
            StepReader.Read(model, System.IO.File.ReadAllText(path));
            model.SchemaVersion = StepReader.Schema(model.Header);
            model.FileName = path;
            model.m_instances.Created = model.OnCreated;
            return model;
        }

        /// <summary>
        /// This stub always writes STEP text and ignores the storage type and the progress
        /// callback, while the xBIM SaveAs writes ifcXML or ifcZIP when the storage type or the
        /// extension asks for it.
        /// </summary>
        public void SaveAs(string fileName, StorageType? storageType = null, ReportProgressDelegate progDelegate = null)
        {
            System.IO.File.WriteAllText(fileName, StepWriter.Write(this));
            FileName = fileName;
        }

        /// <summary>
        /// The transaction does nothing in this stub: Commit and Dispose are empty, so changes made
        /// in a transaction that is disposed without Commit stay in the model, whereas the xBIM
        /// store rolls them back.
        /// </summary>
        public ITransaction BeginTransaction(string name) => new Transaction();

        /// <summary>Removes the entity and every reference to it.</summary>
        public void Delete(IPersistEntity entity)
        {
            if (!m_instances.Remove(entity))
            {
                return;
            }
            foreach (var other in m_instances)
            {
                foreach (var prop in StepSchema.Attributes(other.GetType()))
                {
                    var value = prop.GetValue(other);
                    if (ReferenceEquals(value, entity) && prop.SetMethod != null)
                    {
                        prop.SetValue(other, null);
                    }
                    else if (value is System.Collections.IList list && !(value is string))
                    {
                        while (list.Contains(entity))
                        {
                            list.Remove(entity);
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
        }

        /// <summary>New rooted entities get a GlobalId and the owner history, as an editing application's store gives them.</summary>
        private void OnCreated(IPersistEntity entity)
        {
            if (!(entity is IIfcRoot root))
            {
                return;
            }
            root.GlobalId = new IfcGloballyUniqueId(IfcGloballyUniqueId.AsPart21(Guid.NewGuid()).Trim('\''));
            if (m_ownerHistory == null)
            {
                m_ownerHistory = New<IfcOwnerHistory>(root, h =>
                {
                    h.ChangeAction = IfcChangeActionEnum.ADDED;
                    h.CreationDate = new IfcTimeStamp((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
                    if (m_credentials != null)
                    {
                        // the editor and the application of the credentials own the new entities
                        var c = m_credentials;
                        h.OwningUser = Instances.New<IfcPersonAndOrganization>(u =>
                        {
                            u.ThePerson = Instances.New<IfcPerson>(p => { p.FamilyName = c.EditorsFamilyName; p.GivenName = c.EditorsGivenName; });
                            u.TheOrganization = Instances.New<IfcOrganization>(o => o.Name = c.EditorsOrganisationName ?? "");
                        });
                        h.OwningApplication = Instances.New<IfcApplication>(a =>
                        {
                            a.ApplicationDeveloper = Instances.New<IfcOrganization>(o => o.Name = c.ApplicationDevelopersName ?? "");
                            a.Version = c.ApplicationVersion ?? "";
                            a.ApplicationFullName = c.ApplicationFullName ?? "";
                            a.ApplicationIdentifier = c.ApplicationIdentifier ?? "";
                        });
                    }
                });
            }
            root.OwnerHistory = m_ownerHistory;
        }

        internal void InitializeUnits(IIfcProject project)
        {
            var units = New<IfcUnitAssignment>(project);
            units.Units.Add(SIUnit(project, IfcUnitEnum.LENGTHUNIT, IfcSIPrefix.MILLI, IfcSIUnitName.METRE));
            units.Units.Add(SIUnit(project, IfcUnitEnum.AREAUNIT, null, IfcSIUnitName.SQUARE_METRE));
            units.Units.Add(SIUnit(project, IfcUnitEnum.VOLUMEUNIT, null, IfcSIUnitName.CUBIC_METRE));
            units.Units.Add(SIUnit(project, IfcUnitEnum.PLANEANGLEUNIT, null, IfcSIUnitName.RADIAN));
            units.Units.Add(SIUnit(project, IfcUnitEnum.MASSUNIT, IfcSIPrefix.KILO, IfcSIUnitName.GRAM));
            units.Units.Add(SIUnit(project, IfcUnitEnum.TIMEUNIT, null, IfcSIUnitName.SECOND));
            project.UnitsInContext = units;
            var context = New<IfcGeometricRepresentationContext>(project, c =>
            {
                c.ContextIdentifier = "Body";
                c.ContextType = "Model";
                c.CoordinateSpaceDimension = 3;
                c.Precision = 1e-5;
                c.WorldCoordinateSystem = New<IfcAxis2Placement3D>(project, p => p.Location = New<IfcCartesianPoint>(project, pt => pt.Coordinates.AddRange(new IfcLengthMeasure[] { 0, 0, 0 })));
            });
            project.RepresentationContexts.Add(context);
        }

        private IfcSIUnit SIUnit(IIfcProject project, IfcUnitEnum type, IfcSIPrefix? prefix, IfcSIUnitName name)
        {
            return New<IfcSIUnit>(project, u =>
            {
                u.UnitType = type;
                u.Prefix = prefix;
                u.Name = name;
            });
        }

        /// <summary>A new T, of the class of the same name in the schema assembly of the entity 'like' when that assembly has one (IFC2x3/IFC4x3 models).</summary>
        private T New<T>(IPersistEntity like, Action<T> init = null) where T : IInstantiableEntity
        {
            var type = like.GetType().Assembly.GetTypes().FirstOrDefault(x => x.Name == typeof(T).Name && typeof(T).IsAssignableFrom(x)) ?? typeof(T);
            return m_instances.New(type, init);
        }

        private class Transaction : ITransaction
        {
            public void Commit()
            {
            }

            public void Dispose()
            {
            }
        }
    }
}

namespace Xbim.Ifc4
{
    public static class ProjectExtensions
    {
        /// <summary>Gives the project its unit assignment and its 3D model context.</summary>
        public static void Initialize(this IIfcProject project, ProjectUnits units)
        {
            ((Xbim.Ifc.IfcStore)project.Model).InitializeUnits(project);
        }
    }
}
