/*
 * Describes a sphere primitive with a single radius. ScaleData multiplies it by the same factor as
 * Origin, and GetRadius reports it.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
	/// <summary>
	/// Представляет примитив сферы.
	/// </summary>
	public class ParametricSphere : ParametricSubEnt
	{
		#region Fields

		/// <summary>
		/// Радиус.
		/// </summary>
		internal double Radius { get; set; }
		#endregion


		internal ParametricSphere()
		{
			
		}

		internal ParametricSphere(
			XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
			XbimColour color, double transperency, double radius,
			bool subtraction = false)
			: base(origin, normal, reference, color, transperency, subtraction)
		{
			Radius = radius;
		}

		/// <summary>
		/// With dScale 0.001, a radius of 250 becomes 0.25, and the base scales Origin the same
		/// way.
		/// </summary>
		public override void ScaleData(double dScale)
		{
			base.ScaleData(dScale);

			Radius *= dScale;
		}

		public override double GetRadius()
		{
			return Radius;
		}
	}
}
