/*
 * Describes a text callout with no data of its own. The named constructor passes the name to the
 * base, which sets transparency 0 and no subtraction.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
	/// <summary>
	/// Представляет выноску для текста.
	/// </summary>
	public class ParametricTextBox : ParametricSubEnt
	{
		internal ParametricTextBox()
		{

		}

		internal ParametricTextBox(XbimPoint3D origin, XbimVector3D normal,
			XbimVector3D reference, XbimColour color, string name)
			: base(origin, normal, reference, color, name)
		{

		}
	}
}
