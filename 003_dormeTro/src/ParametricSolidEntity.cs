/*
 * Pairs a nested parametric solid with its parameters, both created empty, for openings and
 * modifiers.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
	public class ParametricSolidEntity
	{
		internal ManagedParametricSolid SubEnts;
		internal ManagedEntityParams Params;
		public ParametricSolidEntity( )
		{
			SubEnts = new ManagedParametricSolid( );
			Params = new ManagedEntityParams( );
		}
	}
}
