/*
 * Declares part of a class with an empty public constructor and an assembly-internal generic
 * delegate for parse attempts that report success through the return value and hand back the
 * parsed value through an out parameter.
 */
using Xbim.Ifc;
using Xbim.Ifc2x3.SharedBldgElements;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.SharedComponentElements;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.ActorResource;
using Xbim.Ifc4.BuildingControlsDomain;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Measure;
using Xbim.Ifc4.MaterialResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.SharedFacilitiesElements;
using Xbim.Ifc4.StructuralAnalysisDomain;
using Xbim.Ifc4.StructuralElementsDomain;
using Xbim.Ifc4.TopologyResource;
using Xbim.Ifc4.QuantityResource;
using Xbim.Ifc4.PropertyResource;

using Microsoft.Extensions.Logging;
using Xbim.Common;
using Xbim.Ifc4.SharedBldgServiceElements;
using Xbim.Ifc4.HvacDomain;
using Xbim.Ifc2x3.SharedComponentElements;
using System.CodeDom.Compiler;
using System.Diagnostics.Contracts;
using Xbim.Ifc2x3.HvacDomain;
using Xbim.Ifc2x3.ElectricalDomain;
using Xbim.Ifc4x3.SharedComponentElements;
using Xbim.Ifc4x3.Kernel;
using Xbim.Ifc4x3.SharedBldgElements;
using Xbim.Ifc4x3.PresentationAppearanceResource;
using Xbim.Ifc4x3.PresentationDefinitionResource;
using Xbim.Ifc4x3.RepresentationResource;

namespace dormeTro
{
    public partial class CommonCreators
    {
        /// <summary>
        /// The body is empty, so an instance is created without arguments or setup.
        /// </summary>
        public CommonCreators() { }

        /// <summary>
        /// Framework methods such as int.TryParse(string, out int) fit this shape and can be passed
        /// as a TryParseHandler&lt;int&gt;; for example, "abc" gives false with result 0.
        /// </summary>
        internal delegate bool TryParseHandler<T>(string value, out T result);

    }



}
