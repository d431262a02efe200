/*
 * Describes a half-space cutting primitive that has only a placement, no colour, and subtraction
 * defaulting to true.
 */
using Xbim.Common.Geometry;

namespace dormeTro
{
	/// <summary>
	/// Представляет примитив обрезки (полупространство).
	/// </summary>
	public class ParametricHalfSpaceSolid : ParametricSubEnt
	{
		internal ParametricHalfSpaceSolid(XbimPoint3D origin, XbimVector3D normal,
			XbimVector3D reference, bool subtraction = true)
			: base(origin, normal, reference, null, subtraction) { }
	}
}
