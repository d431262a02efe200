/*
 * Keeps one assembly product per block reference id, so every entity from the same block goes into
 * one shared container. CreateElementAssembly makes the container the first time an id is seen and
 * repositions it on every call. When the container is a real element assembly, AddEntityToAssembly
 * nests entities under it. When it is a plain element, addRepresentationPart instead merges each
 * entity's shapes as mapped items into the container's own body. IsNeedRepresentation decides
 * which of these two routes applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;   
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.UtilityResource;

namespace dormeTro
{
    internal class AssemblyCollection
    {
        /// <summary>
        /// Cache keyed by blockReferenceId; CreateElementAssembly is the only method that adds
        /// entries, and nothing removes them.
        /// </summary>
        private Dictionary<long, IIfcProduct> _assemblyCollection;
        internal AssemblyCollection() { _assemblyCollection = new Dictionary<long, IIfcProduct>();}
        internal IIfcProduct CreateElementAssembly(IfcStore model, ManagedEntityParams entityParams)
        {            
            using (var txn = model.BeginTransaction("Create assembly"))
            {
                IIfcProduct assm = null;
                // If isAssembly is false or the id is 0, assm stays null, so the call commits an
                // empty transaction and returns null. A cached id sets assm through TryGetValue,
                // so creation is skipped but the placement and id updates below still run.
                if (entityParams.isAssembly && entityParams.blockReferenceId != 0 && !_assemblyCollection.TryGetValue(entityParams.blockReferenceId, out assm))
                {

                    var interfaceArr = entityParams.classType.GetInterfaces();
                    // Class types that implement IIfcElementAssembly get a real assembly with its
                    // attributes filled in. Any other type becomes a plain element whose body
                    // starts as an empty mapped representation, which addRepresentationPart fills
                    // later.
                    if (interfaceArr.Contains(typeof(IIfcElementAssembly)))
                    {
                        assm = CommonGetters.NewIfcElementAssembly(model, entityParams.name, entityParams.description);
                        AttributeFilling.FillAttrAndProps(model, assm, entityParams);
                    }
                    else
                    {
                        // Example: name "Beam", id 42 and reflection true give "Beam 42Refl".
                        var entName = string.Format("{0} {1}{2}", entityParams.name, entityParams.blockReferenceId, entityParams.reflection ? "Refl" : "");
                        var shape = CommonGetters.NewIfcShapeRepresentation(model, new IIfcMappedItem[] { }, "Body", "MappedRepresentation");
                        var ps = CommonGetters.GetIfcProductDefinitionShape(model, shape);
                        assm = CommonCreators.CreateElement(model, entityParams, entName, ps);
                    }
                    _assemblyCollection.Add(entityParams.blockReferenceId, assm);                    
                }
                if (assm != null)
                {
                    // This also runs for cached assemblies, so the placement from the latest call
                    // replaces any earlier one.
                    var localPlacement = CommonGetters.NewIfcLocalPlacement(model, entityParams.position, entityParams.vZ,entityParams.vX);
                    assm.ObjectPlacement = localPlacement;
                    var globalIdAttr = entityParams.GetValueByAdvancedPropertyName("DB_GUID");

                    if (globalIdAttr != null)
                    {
                        // A DB_GUID value that does not parse gives Guid.Empty and leaves GlobalId
                        // unchanged; the quotes of the Part 21 form are trimmed off before it is
                        // assigned.
                        Guid globalId = Guid.TryParse(globalIdAttr, out Guid parsedId) ? parsedId : Guid.Empty;
                        if (globalId != Guid.Empty)
                            assm.GlobalId = Xbim.Ifc4.UtilityResource.IfcGloballyUniqueId.AsPart21(globalId).Trim('\'');
                    }
                    // This is applied after DB_GUID, so a valid IFCGLOBALID wins when both are
                    // present; a conversion failure is swallowed and keeps the earlier id.
                    ManagedProperty globalIdProp = entityParams.propertySets.GetPropertyByName("IFCGLOBALID");
                    if (globalIdProp != null && !string.IsNullOrEmpty(globalIdProp.nominalValue))
                    {
                        try
                        {
                            Guid gId = Xbim.Ifc4.UtilityResource.IfcGloballyUniqueId.ConvertFromBase64(globalIdProp.nominalValue);
                            if (gId != Guid.Empty)
                                assm.GlobalId = Xbim.Ifc4.UtilityResource.IfcGloballyUniqueId.AsPart21(gId).Trim('\'');
                        }
                        catch (Exception ex) { }
                    }
                }
                txn.Commit();
                return assm;
            }
        }
        internal IIfcProduct AddEntityToAssembly(IfcStore model, IIfcProduct entity, ManagedEntityParams entityParams )
        {
            IIfcProduct assm = null;
            // Returns null when the id is not positive or not cached.
            if (entityParams.isAssembly && entityParams.blockReferenceId > 0 && _assemblyCollection.TryGetValue(entityParams.blockReferenceId, out assm))            
            {
                // A plain-element container does not nest the entity and returns null; that kind
                // of container takes its parts' geometry through addRepresentationPart instead.
                if (IsNeedRepresentation(assm))
                {
                    return null;
                }                 
                CommonCreators.AddToDecomposedBy(model, assm, entity);                
            }
            return assm;
        }
        internal bool IsAssemblyExists(long id)
        {
            return _assemblyCollection.ContainsKey(id);
        }
        internal bool IsNeedRepresentation(long id)
        {
            return IsAssemblyExists(id) && (_assemblyCollection[id] as IIfcElementAssembly) == null;
        }
        internal bool IsNeedRepresentation(IIfcProduct assembly)
        {
            return assembly != null && (assembly as IIfcElementAssembly) == null;
        }
        /// <summary>
        /// Wraps representationList in one mapped item and adds it to the first representation of
        /// the cached product. If the product definition shape (named with the id) or the
        /// representation is missing, it is created first. No transaction is opened here, so the
        /// caller must already hold one on model. Returns false and changes nothing for unknown ids
        /// and for real element assemblies.
        /// </summary>
        internal bool addRepresentationPart(IfcStore model, long id, List<IIfcShapeRepresentation> representationList, ManagedEntityParams entityParams)
        {
            if (IsNeedRepresentation(id))
            {              
                var mappedRep = CommonGetters.getMappedItemForAssemblyPart(model, representationList, entityParams);
                IIfcProductRepresentation prodRep = _assemblyCollection[id].Representation;
                IIfcRepresentation IfcRep = null;
                if (prodRep == null)
                {
                    IfcRep = CommonGetters.NewIfcShapeRepresentation(model, new IIfcMappedItem[] { mappedRep }, "Body", "MappedRepresentation");
                    prodRep = CommonCreators.CreateNewElement<IIfcProductDefinitionShape, IfcProductDefinitionShape>(model, ent => {
                        ent.Name = id.ToString();
                        ent.Representations.Add(IfcRep);
                    });  
                    _assemblyCollection[id].Representation = prodRep;
                }
                else
                {
                    IfcRep = prodRep.Representations.FirstOrDefault();
                    if(IfcRep == null)
                    {
                        IfcRep = CommonGetters.NewIfcShapeRepresentation(model, new IIfcMappedItem[] { mappedRep }, "Body", "MappedRepresentation");
                        _assemblyCollection[id].Representation.Representations.Add(IfcRep);
                    }
                    else
                    {
                        IfcRep.Items.Add(mappedRep);
                    }
                }                
                return true;
            }
            return false;
        }     
    }    
}
