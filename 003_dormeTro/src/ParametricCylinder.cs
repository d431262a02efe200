/*
 * Describes a cylinder primitive holding a radius and a height. ScaleData multiplies both by the
 * same factor as Origin, and GetDepth reports the height.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
	/// <summary>
	/// Представляет примитив цилиндра.
	/// </summary>
	public class ParametricCylinder : ParametricSubEnt
	{
		#region Fields

		/// <summary>
		/// Радиус.
		/// </summary>
		internal double Radius { get; set; }

		/// <summary>
		/// Высота.
		/// </summary>
		internal double Height { get; set; }
		#endregion


		internal ParametricCylinder()
		{

		}

		/// <summary>
		/// subtraction and bIsMirrored default to false when omitted.
		/// </summary>
		internal ParametricCylinder(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
			XbimColour color, double transparency, double radius, double height,
			bool subtraction = false, bool bIsMirrored = false)
			: base(origin, normal, reference, color, transparency, subtraction, bIsMirrored)
		{
			Radius = radius;
			Height = height;
		}

		/// <summary>
		/// With dScale 10, a radius of 0.5 and a height of 3 become 5 and 30.
		/// </summary>
		public override void ScaleData(double dScale)
		{
			base.ScaleData(dScale);

			Radius *= dScale;
			Height *= dScale;
		}

		public override double GetRadius()
		{
			return Radius;
		}

		public override double GetHeight()
		{
			return Height;
		}

		/// <summary>
		/// Depth is the height, the same value GetHeight returns.
		/// </summary>
		public override double GetDepth()
		{
			return Height;
		}
	}
}
