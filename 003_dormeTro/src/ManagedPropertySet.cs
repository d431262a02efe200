/*
 * Models property data as named property sets, each an ordered list of name, description, value,
 * type and unit entries or of list-valued entries that pack a placement or integers.
 * ManagedPropertySetCollection owns its sets and a tree of child collections: the root holds plain
 * sets, while sets added to a child through the name-and-description overload are complex sets.
 * The path-based AddPropertySet walks a list of names down the tree, creating child collections as
 * needed. Lookups on a collection search only its own sets in order, never its children, and
 * CheckSupportSet keeps the "MS_SUPPORT_ATTRIBUTES" set last in the root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.Ifc2x3.ExternalReferenceResource;
using Xbim.Ifc2x3.ActorResource;
using Xbim.Ifc2x3.QuantityResource;
using Xbim.Ifc2x3.MaterialResource;
using Xbim.Ifc2x3.ProfilePropertyResource;
using Xbim.Ifc;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.TopologyResource;
using Xbim.Ifc4.SharedComponentElements;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.QuantityResource;
using Xbim.Common;
using Xbim.Common.Step21;
using Xbim.Ifc4x3.PresentationAppearanceResource;
using Xbim.Common.Geometry;

namespace dormeTro
{

    /// <summary>
    /// A property whose value is a list of IFC values instead of a single nominal value; the
    /// description, nominal value, type and unit passed to the base are empty strings.
    /// </summary>
    public class ManagedPropertyList : ManagedProperty
    {
        /// <summary>
        /// The order of entries carries meaning: a nine-entry list is read by GetPosition as origin
        /// XYZ, reference XYZ, normal XYZ.
        /// </summary>
        public List<IIfcValue> m_values;

        public ManagedPropertyList()
        {
            m_values = new List<IIfcValue>();
        }

        /// <summary>
        /// Packs a placement into nine IfcReal values in a fixed order, e.g. origin (1,2,3) becomes
        /// entries 0..2 = 1, 2, 3, followed by the reference and normal components; GetPosition
        /// reads them back in the same order.
        /// </summary>
        public ManagedPropertyList(string name, XbimPoint3D orig, XbimVector3D reference, XbimVector3D normal) 
            : base(name, "", "", "", "")
        {

            m_values = new List<IIfcValue>();
            m_values.Add((IfcReal) orig.X);
            m_values.Add((IfcReal) orig.Y);
            m_values.Add((IfcReal) orig.Z);
            m_values.Add((IfcReal) reference.X);
            m_values.Add((IfcReal) reference.Y);
            m_values.Add((IfcReal) reference.Z);
            m_values.Add((IfcReal) normal.X);
            m_values.Add((IfcReal) normal.Y);
            m_values.Add((IfcReal) normal.Z);
        }

        /// <summary>
        /// Converts each long to an IfcInteger, keeping the list order.
        /// </summary>
        public ManagedPropertyList(string name, List<long> arrInt)
            : base(name, "", "", "", "")
        {

            m_values = new List<IIfcValue>();
            arrInt.ForEach((elm) =>
            {
                m_values.Add((IfcInteger)elm);
            });
        }

        /// <summary>
        /// All three outputs stay zero unless the list has exactly nine entries; the casts expect
        /// each entry's Value to be a double, as stored by the placement constructor.
        /// </summary>
        public void GetPosition(out XbimPoint3D origin, out XbimVector3D reference, out XbimVector3D normal)
        {
            origin = XbimPoint3D.Zero;
            reference = XbimVector3D.Zero;
            normal = XbimVector3D.Zero;
            if (m_values.Count == 9)
            {
                origin = new XbimPoint3D((double)m_values[0].Value,
                                         (double)m_values[1].Value,
                                         (double)m_values[2].Value);
                reference = new XbimVector3D((double)m_values[3].Value,
                                             (double)m_values[4].Value,
                                             (double)m_values[5].Value);
                normal = new XbimVector3D((double)m_values[6].Value,
                                          (double)m_values[7].Value,
                                          (double)m_values[8].Value);
            }
        }

        /// <summary>
        /// Keeps the caller's list object itself, so later changes the caller makes to that list
        /// show up in this property.
        /// </summary>
        public ManagedPropertyList(string name, List<IIfcValue> values)
            : base(name, "", "", "", "")
        {
            m_values = values;
        }
    }

    /// <summary>
    /// An ordered set of properties that enumerates in insertion order; AddProperty merges entries
    /// by name and description, while list properties are appended as given.
    /// </summary>
    public class ManagedPropertySet : ManagedBase, IEnumerable
    {
        private List<ManagedProperty> _properties { get; set; }

        public ManagedPropertySet() { _properties = new List<ManagedProperty>(); }

        public ManagedPropertySet(string name, string description) : base(name, description)
        {
            this.name = name;
            this.description = description;
            _properties = new List<ManagedProperty>();
        }

        /// <summary>
        /// A property with the same name and description (case-sensitive) is updated in place and
        /// keeps its position; otherwise a new one is appended. E.g. adding ("Width","W","10") and
        /// then ("Width","W","12") leaves one entry with value "12".
        /// </summary>
        public void AddProperty(string name, string description, string nominalValue, string type = "", string unit = "")
        {
            ManagedProperty found = _properties.Find(p => (p.name == name && p.description == description));
            if (found != null)
            {
		        found.nominalValue = nominalValue;
		        found.type = type;
                found.unit = unit;
                return;
            }
            _properties.Add(new ManagedProperty(name, description, nominalValue, type, unit));
        }

        /// <summary>
        /// Appends without a duplicate check, so a name can occur twice; name lookups then return
        /// the earlier entry.
        /// </summary>
        public void AddPropertyRealList(ManagedPropertyList prop)
        {
            _properties.Add(prop);
        }

        public ManagedProperty GetPropertyById(int iter)
        {
            return _properties[iter];
        }

        public ManagedProperty GetPropertyByName(string name)
        {
            // Compares names case-insensitively through ToUpper, returning the first match in
            // insertion order or null.
            return _properties.Find(p => p.name.ToUpper() == name.ToUpper());
        }

        public ManagedProperty GetPropertyByDescription(string description)
        {
            return _properties.Find(p => p.description == description);
        }

        public void Clear() { _properties.Clear(); }

        public bool IsEmpty()
        {
            return (_properties.Count == 0);
        }

        public int Count
        {
            get
            {
                return _properties.Count;
            }
        }

        /// <summary>
        /// The new modifier hides a same-signature member inherited from the base class.
        /// </summary>
        public new ManagedProperty this[int i]
        {
            get { return _properties[i]; }
        }

        /// <summary>
        /// Yields properties in insertion order; changing the set while enumerating makes the List
        /// enumerator throw.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            foreach (ManagedProperty p in _properties)
                yield return p;
        }

        /// <summary>
        /// Unlike GetPropertyByName, this match is case-sensitive; returns null when no property
        /// has that name.
        /// </summary>
        public string GetValueByPropertyName(string propertyName)
        {
            return _properties.Find(x => x.name == propertyName)?.nominalValue;
        }
    }

    /// <summary>
    /// A property set that also carries a usage name; child collections create these from
    /// AddPropertySet(name, description).
    /// </summary>
    public class ManagedComplexPropertySet : ManagedPropertySet
    {
        internal string m_strUsageName;

        public ManagedComplexPropertySet(string name, string description, string usageName) : base(name, description)
        {
            m_strUsageName = usageName;
        }
    }

    /// <summary>
    /// A node in a tree of property set collections; each node owns its sets and its child nodes,
    /// and the root is the node with no parent.
    /// </summary>
    public class ManagedPropertySetCollection : IEnumerable
    {
        private List<ManagedPropertySet> _propertySets { get; set; }
        /// <summary>
        /// Created lazily on the first child, so it is null until then and every reader checks for
        /// null.
        /// </summary>
        internal List<ManagedPropertySetCollection> _children { get; set; }
        /// <summary>
        /// Null marks the root; it decides which set type AddPropertySet creates and whether
        /// CheckSupportSet acts.
        /// </summary>
        internal ManagedPropertySetCollection m_parent { get; set; }
        internal string m_strName;

        public ManagedPropertySetCollection(string strName = "")
        { 
            _propertySets = new List<ManagedPropertySet>();
            m_strName = strName;
        }

        /// <summary>
        /// Returns the index of the first set with this name, ignoring the description; otherwise
        /// it appends a plain set at the root or a complex set with an empty usage name below it.
        /// The index is what AddProperty and AddPropertyList take.
        /// </summary>
        public int AddPropertySet(string name, string description)
        {

            for (int i = 0; i < _propertySets.Count; ++i)
            {
                if (_propertySets[i].name  == name)
                {
                    return i;
                }
            }
            if(m_parent == null)
            {
                _propertySets.Add(new ManagedPropertySet(name, description));
            }
            else
            {
                _propertySets.Add(new ManagedComplexPropertySet(name, description, ""));
            }
            return _propertySets.Count - 1;
        }

        /// <summary>
        /// Always appends, even when a set of that name exists; GetAllPropertySets can return such
        /// duplicates.
        /// </summary>
        public ManagedComplexPropertySet AddComplexPropertySet(string name, string description, string usageName)
        {
            _propertySets.Add(new ManagedComplexPropertySet(name, description, usageName));
            return _propertySets.Last() as ManagedComplexPropertySet;
        }

        /// <summary>
        /// Like AddPropertySet(name, description), but returns the set itself and always creates a
        /// plain set, even in a child collection.
        /// </summary>
        public ManagedPropertySet AddPropertySet2(string name, string description)
        {

            for (int i = 0; i < _propertySets.Count; ++i)
            {
                if (_propertySets[i].name == name)
                {
                    return _propertySets[i];
                }
            }
            _propertySets.Add(new ManagedPropertySet(name, description));
            return _propertySets.Last();
        }

        /// <summary>
        /// Element 0 names this level and element 1 the child; the caller's list is consumed as the
        /// walk goes down. E.g. ["Root","A","B","Pset"] finds or creates child A, leaves
        /// ["A","B","Pset"] and recurses; A finds or creates B, leaves ["B","Pset"], and B returns
        /// its set "Pset" via AddPropertySet2. Fewer than two elements gives null.
        /// </summary>
        public ManagedPropertySet AddPropertySet(List<string> arrRootElements)
        {
            if (arrRootElements.Count < 2)
            {
                return null;
            }
            if (_children == null)
            {
                _children = new List<ManagedPropertySetCollection>();
            }

            string strChildName = arrRootElements[1];
            ManagedPropertySetCollection child = _children.Find(x => (x.m_strName == strChildName));
            if (child == null)
            {
                _children.Add(new ManagedPropertySetCollection(strChildName));
                _children.Last().m_parent = this;
                child = _children.Last();
            }

            // Dropping the first name before recursing makes the list start with the child's own
            // name, as the next level expects.
            arrRootElements.RemoveAt(0);
            if (arrRootElements.Count == 2)
            {
                return child.AddPropertySet2(arrRootElements[1], "");
            }
            else
            {
                return child.AddPropertySet(arrRootElements);
            }
        }

        /// <summary>
        /// Always adds a new child, even if one with this name exists, unlike the path-based
        /// AddPropertySet, which reuses children by name.
        /// </summary>
        public ManagedPropertySetCollection AddChildPropSet(string strChildName)
        {
            if (_children == null)
            {
                _children = new List<ManagedPropertySetCollection>();
            }
            _children.Add(new ManagedPropertySetCollection(strChildName));
            _children.Last().m_parent = this;
            return _children.Last();
        }

        public int GetChildCount()
        {
            if(_children == null)
            {
                return 0;
            }
            return _children.Count;
        }

        public ManagedPropertySetCollection GetParent()
        {
            return m_parent;
        }

        /// <summary>
        /// Acts only on the root: it creates the support set if it is missing, or moves it to the
        /// end, e.g. [X, MS_SUPPORT_ATTRIBUTES, Y] becomes [X, Y, MS_SUPPORT_ATTRIBUTES].
        /// </summary>
        public void CheckSupportSet()
        {
            if (m_parent != null)
            {
                return;
            }
            int index = _propertySets.FindIndex(set => set.name == "MS_SUPPORT_ATTRIBUTES");
            if (index == -1)
            {
                index = AddPropertySet("MS_SUPPORT_ATTRIBUTES", "");
            }
            else if(index != _propertySets.Count - 1)
            {
                ManagedPropertySet temp = _propertySets[index];
                _propertySets.RemoveAt(index);
                _propertySets.Add(temp);
            }
        }

        public string GetName()
        {
            return m_strName;
        }

        /// <summary>
        /// With no children or with n at or past the end it returns null instead of throwing.
        /// </summary>
        public ManagedPropertySetCollection GetChild(int n)
        {
            if(_children == null || _children.Count <= n)
            {
                return null;
            }
            return _children[n];
        }

        /// <summary>
        /// Returns the same parent reference as GetParent.
        /// </summary>
        public ManagedPropertySetCollection GetParentBrunch()
        {
            return m_parent;
        }

        public ManagedPropertySet GetPropertySet(int iter)
        {
            return _propertySets[iter];
        }

        public ManagedPropertySet GetPropertySet(string setName)
        {
            // Returns the first set with exactly this name, or null.
            return _propertySets.Find(set => set.name == setName);
        }

        public List<ManagedPropertySet> GetAllPropertySets(string setName)
        {
            return _propertySets.FindAll(set => set.name == setName);
        }

        /// <summary>
        /// Checks each own set in order and returns the first hit, matched case-insensitively by
        /// the set; child collections are not searched.
        /// </summary>
        public ManagedProperty GetPropertyByName(string name)
        {
            ManagedProperty outProp = null;
            for (var i = 0; i < _propertySets.Count; ++i)
            {
                outProp = _propertySets[i].GetPropertyByName(name);
                if (outProp != null)
                {
                    return outProp;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search order as GetPropertyByName, but with an exact description match.
        /// </summary>
        public ManagedProperty GetPropertyByDescription(string description)
        {
            ManagedProperty outProp = null;
            for (var i = 0; i < _propertySets.Count; ++i)
            {
                outProp = _propertySets[i].GetPropertyByDescription(description);
                if (outProp != null)
                {
                    return outProp;
                }
            }
            return null;
        }

        /// <summary>
        /// setIndex is usually the value returned by AddPropertySet(name, description); the set
        /// merges the property by name and description.
        /// </summary>
        public void AddProperty(int setIndex, string name, string description, string nominalValue, string type, string unit = "")
        {
            _propertySets[setIndex].AddProperty(name, description, nominalValue, type, unit);
        }

        public void AddPropertyList(int setIndex, ManagedPropertyList prop)
        {
            _propertySets[setIndex].AddPropertyRealList(prop);
        }

        /// <summary>
        /// Empties this node's lists only; the removed children keep their own sets and their
        /// parent link but can no longer be reached from here.
        /// </summary>
        public void Clear()
        {
            _propertySets.Clear();
            if(_children != null)
            {
                _children.Clear();
            }
            
        }

        public bool IsEmpty()
        {
            return (_propertySets.Count == 0);
        }

        public int Count
        {
            get
            {
                return _propertySets.Count;
            }
        }

        /// <summary>
        /// Yields only this node's sets, in order, without descending into children.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            foreach (ManagedPropertySet s in _propertySets)
                yield return s;
        }
    }
}
