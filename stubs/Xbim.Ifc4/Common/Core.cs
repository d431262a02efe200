// Stand-in for the xBIM toolkit (Xbim.Common core: entities, collections, transactions): written from the calls in 003_dormeTro, not the toolkit's source.
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common.Step21;

namespace Xbim.Common
{
    public interface IPersistEntity
    {
        int EntityLabel { get; }
        IModel Model { get; }
    }

    public interface IInstantiableEntity : IPersistEntity
    {
    }

    public interface IExpressValueType
    {
        object Value { get; }
    }

    public interface IItemSet<T> : IList<T>
    {
        void AddRange(IEnumerable<T> items);
        IEnumerable<TF> Where<TF>(Func<TF, bool> condition);
    }

    public class ItemSet<T> : List<T>, IItemSet<T>
    {
        public IEnumerable<TF> Where<TF>(Func<TF, bool> condition) => this.OfType<TF>().Where(condition);
    }

    public interface IModelFactors
    {
        double Precision { get; }
        double OneMetre { get; }
        double OneMilliMeter { get; }
        double DeflectionAngle { get; }
        double AngleToRadiansConversionFactor { get; }
    }

    public interface IModel
    {
        IEntityCollection Instances { get; }
        IModelFactors ModelFactors { get; }
        XbimSchemaVersion SchemaVersion { get; }
    }

    public interface ITransaction : IDisposable
    {
        void Commit();
    }

    /// <summary>Base of every entity: the store sets its label and model.</summary>
    public abstract class PersistEntity : IPersistEntity, IInstantiableEntity
    {
        public int EntityLabel { get; internal set; }
        public IModel Model { get; internal set; }

        /// <summary>Instances of T in the same model that match: the inverse attributes rest on it.</summary>
        protected IEnumerable<T> Inverse<T>(Func<T, bool> match)
        {
            return Model == null ? Enumerable.Empty<T>() : Model.Instances.OfType<T>().Where(match).ToList();
        }

        public override string ToString()
        {
            return "#" + EntityLabel + "=" + GetType().Name.ToUpperInvariant();
        }
    }

    /// <summary>The entities of a model, by label.</summary>
    public interface IEntityCollection : IEnumerable<IPersistEntity>
    {
        T New<T>() where T : IInstantiableEntity;
        T New<T>(Action<T> init) where T : IInstantiableEntity;
        IEnumerable<T> Where<T>(Func<T, bool> condition) where T : IPersistEntity;
        IEnumerable<T> OfType<T>();
        T FirstOrDefault<T>(Func<T, bool> condition) where T : IPersistEntity;
        T FirstOrDefault<T>() where T : IPersistEntity;
        IPersistEntity this[int label] { get; }
        long Count { get; }
    }

    public class EntityCollection : IEntityCollection
    {
        private readonly SortedDictionary<int, IPersistEntity> m_entities = new SortedDictionary<int, IPersistEntity>();
        private readonly IModel m_model;
        internal Action<IPersistEntity> Created;

        internal EntityCollection(IModel model)
        {
            m_model = model;
        }

        internal int NextLabel => m_entities.Count == 0 ? 1 : m_entities.Keys.Last() + 1;

        internal void Add(PersistEntity entity, int label)
        {
            entity.EntityLabel = label;
            entity.Model = m_model;
            m_entities[label] = entity;
        }

        internal bool Remove(IPersistEntity entity) => m_entities.Remove(entity.EntityLabel);

        /// <summary>
        /// Entities are created here with no transaction open, unlike the xBIM store, which throws
        /// an XbimException when an entity is created outside a transaction.
        /// </summary>
        public T New<T>() where T : IInstantiableEntity => New<T>(null);

        public T New<T>(Action<T> init) where T : IInstantiableEntity => New(typeof(T), init);

        /// <summary>A new entity of the given class, handed on as T (a class of another schema assembly that implements T).</summary>
        internal T New<T>(Type type, Action<T> init)
        {
            var entity = (PersistEntity)Activator.CreateInstance(type);
            Add(entity, NextLabel);
            Created?.Invoke(entity);
            init?.Invoke((T)(object)entity);
            return (T)(object)entity;
        }

        public IEnumerable<T> Where<T>(Func<T, bool> condition) where T : IPersistEntity => OfType<T>().Where(condition);

        public IEnumerable<T> OfType<T>() => m_entities.Values.OfType<T>();

        public T FirstOrDefault<T>(Func<T, bool> condition) where T : IPersistEntity => OfType<T>().FirstOrDefault(condition);

        public T FirstOrDefault<T>() where T : IPersistEntity => OfType<T>().FirstOrDefault();

        public IPersistEntity this[int label] => m_entities.TryGetValue(label, out var e) ? e : null;

        public long Count => m_entities.Count;

        public IEnumerator<IPersistEntity> GetEnumerator() => m_entities.Values.ToList().GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Xbim.Common.Step21
{
    public enum XbimSchemaVersion
    {
        Ifc4,
        Ifc2X3,
        Ifc4x3,
        Unsupported
    }
}

namespace Xbim.Common.Exceptions
{
    public class XbimException : Exception
    {
        public XbimException(string message) : base(message)
        {
        }
    }
}

namespace Xbim.IO
{
    public enum XbimDBAccess
    {
        Read,
        ReadWrite,
        Exclusive
    }

    public enum StorageType
    {
        Ifc,
        IfcXml,
        IfcZip
    }
}
