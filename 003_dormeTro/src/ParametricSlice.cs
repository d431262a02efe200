/*
 * Describes a cutting primitive given only by position and orientation, with no colour and
 * subtraction defaulting to true.
 */
using Xbim.Common.Geometry;

namespace dormeTro
{
	/// <summary>
	/// Представляет примитив обрезки.
	/// </summary>
	public class ParametricSlice : ParametricSubEnt
	{
		internal ParametricSlice() { }

		internal ParametricSlice(XbimPoint3D origin, XbimVector3D normal,
			XbimVector3D reference, bool subtraction = true)
			: base(origin, normal, reference, null, subtraction) { }
	}
}
