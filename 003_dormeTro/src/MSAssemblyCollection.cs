/*
 * Mirrors the IFC decomposition tree of assemblies so that ids assigned on the MS side can be
 * recorded against each IFC entity. MSAssemblyCollection.CheckEntity climbs from a decomposed
 * entity to its topmost parent and builds one MSAssembly tree per root. In that tree, leaf parts
 * are stored as IFC label keys with MS id 0, and nested assemblies are stored as child nodes.
 * SetMsId later fills in those MS ids by searching the trees, and the Get methods let callers walk
 * the nodes by index.
 */
using Xbim.Ifc4.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc;

namespace dormeTro
{
    public class MSAssembly
    {                
        private long m_nAssemblyMsId;      // id of the assembly on MS side
        private int m_nAssemblyIFCId;            // id of the assembly on IFC side   
        public Dictionary<int,long> m_arrEntities; // map of ms entities ids. IFC entity id -> ms entity id
        private List<MSAssembly> m_arrAssemblies; // -subassemblies  
        public MSAssembly parrentAsm; // - link to parrent assembly
        private ManagedEntityParams m_entParams; // - assembly params

        /// <summary>
        /// A rootAsm that is not an IIfcProduct gives a node with IFC id 0 and default params.
        /// Otherwise the properties, placement and material are read from the product, and the
        /// colour is reset to a default XbimColour.
        /// </summary>
        internal MSAssembly(IIfcObjectDefinition rootAsm)
        {
            m_arrEntities = new Dictionary<int, long>();
            m_arrAssemblies = new List<MSAssembly>();
            m_nAssemblyMsId = 0;
            m_nAssemblyIFCId = 0;
            m_entParams = new ManagedEntityParams();

            var asm = rootAsm as IIfcProduct;
            if (asm == null)
                return;
            m_nAssemblyIFCId = asm.EntityLabel;
            m_entParams.GetEntProperties(asm, true);
            m_entParams.GetEntPlacement(asm, true);            
            m_entParams.GetEntMaterial(asm, true);
            m_entParams.color = new Xbim.Ifc.XbimColour();
            m_entParams.globalId = (string)asm.GlobalId;
            m_entParams.ifcType = asm.GetType().Name;
        }
        /// <summary>
        /// Overwrites only an IFC label already listed as an entity and never adds one. The search
        /// checks this node's own map first, then each subassembly depth-first, and stops at the
        /// first match.
        /// </summary>
        public bool SetEntMsId(long entMsId, int entIfcId)
        {
            long msId;
            if (m_arrEntities.TryGetValue(entIfcId,out msId))
            {
                m_arrEntities[entIfcId] = entMsId;
                return true;
            }

            foreach (var asm in m_arrAssemblies)
            {
                if (asm.SetEntMsId(entMsId, entIfcId))
                    return true;
            }
            return false;
        }
        public void SetAssemblyMsId(long nAssemblyMsId)
        {
            m_nAssemblyMsId = nAssemblyMsId;
        }
        public long GetAssemblyMsId()
        {
            return m_nAssemblyMsId;
        }
        public void SetAssemblyIFCId(int nAssemblyIFCId)
        {
            m_nAssemblyIFCId = nAssemblyIFCId;
        }
        public int GetAssemblyIFCId()
        {
            return m_nAssemblyIFCId;
        }
        public void AddAsm(MSAssembly asm)
        {
            if (asm == null)
                return;
            asm.parrentAsm = this;
            m_arrAssemblies.Add(asm);
        }
        public int GetEntsCount()
        {
            return m_arrEntities.Count;
        }
        public int GetAsmCount()
        {
            return m_arrAssemblies.Count;
        }
        /// <summary>
        /// An index greater than or equal to the count returns null; a negative index is not
        /// checked, so the list indexer throws.
        /// </summary>
        public MSAssembly GetInternalAsm(int n)
        {
            if (n >= m_arrAssemblies.Count)
                return null;
            return m_arrAssemblies[n];
        }
        /// <summary>
        /// Returns only this node's direct entities; subassembly ids are not included.
        /// </summary>
        public List<long> GetMsIdsList()
        {
            return m_arrEntities.Values.ToList();
        }
        public ManagedEntityParams GetParams()
        {
            return m_entParams;
        }       
    }

    internal class MSAssemblyCollection
    {
        private List<MSAssembly> m_arrAssemblies;
        
        internal MSAssemblyCollection()
        {
            m_arrAssemblies = new List<MSAssembly>();
        }
        public void CheckEntity(IIfcProduct entity)
        {
            // Entities that are not part of any decomposition are ignored.
            if (entity.Decomposes.Count() == 0)
                return;
            IIfcObjectDefinition rootAsm = entity;
            // Follows only the first Decomposes relation at each level. Example: part P inside
            // assembly A, which is inside assembly B, gives rootAsm B. A null RelatingObject stops
            // the climb at the current object.
            while (rootAsm.Decomposes.Count() != 0)
            {                
                var rel = rootAsm.Decomposes.First();                
                if (rel.RelatingObject == null)
                    break;
                rootAsm = rel.RelatingObject;
            }
            // Roots already collected are matched by EntityLabel, so an assembly's tree is built
            // once however many of its entities are checked.
            MSAssembly asm = m_arrAssemblies.Find(elm => elm.GetAssemblyIFCId() == rootAsm.EntityLabel);
            if (asm != null)
                return;
            asm = CreateAssembly(rootAsm);
            if(asm != null)
                m_arrAssemblies.Add(asm);
        }
        public bool SetMsId(long entMsId, int entIfcId)
        {
            foreach (var asm in m_arrAssemblies)
            {
                if (asm.SetEntMsId(entMsId, entIfcId))
                    return true;
            }
            return false;
        }
        internal MSAssembly CreateAssembly(IIfcObjectDefinition rootAsm)
        {                        
            if (rootAsm == null)
                return null;
            MSAssembly asm = new MSAssembly(rootAsm);
            var rels = rootAsm.IsDecomposedBy.ToList();
            foreach (var rel in rels)
            {
                if (rel.RelatedObjects.Count == 0)
                    continue;
                foreach (var relatedObject in rel.RelatedObjects)
                {
                    // Objects that are themselves decomposed become child nodes built recursively;
                    // all others become entity keys with MS id 0 until SetMsId fills them.
                    // Dictionary.Add throws if the same label occurs twice under one node.
                    if (relatedObject.IsDecomposedBy.Count() > 0)
                        // subassembly     
                        asm.AddAsm(CreateAssembly(relatedObject));
                    else
                        // entity
                        asm.m_arrEntities.Add(relatedObject.EntityLabel, 0);
                }
            }
            return asm;
        }
        public int GetCount()
        {
            return m_arrAssemblies.Count;
        }
        public MSAssembly GetAsm(int n)
        {
            if (n >= m_arrAssemblies.Count)
                return null;    
            return m_arrAssemblies[n];
        }
    }
}
