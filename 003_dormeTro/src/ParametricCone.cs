/*
 * Describes a cone primitive with two radii, a height and an X/Y offset. These are stored by the
 * constructor, multiplied together in ScaleData and read back through the overridden getters. The
 * base getters return 0 for types without these values.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
	/// <summary>
	/// Представляет примитив конуса.
	/// </summary>
	public class ParametricCone : ParametricSubEnt
	{
		#region Fields

		/// <summary>
		/// Радиус.
		/// </summary>
		internal double Radius { get; set; }

		/// <summary>
		/// Второй радиус.
		/// </summary>
		internal double Radius2 { get; set; }

		/// <summary>
		/// Смещение по X.
		/// </summary>
		internal double XOffset { get; set; }

		/// <summary>
		/// Смещение по Y.
		/// </summary>
		internal double YOffset { get; set; }

		/// <summary>
		/// Высота.
		/// </summary>
		internal double Height { get; set; }
		#endregion


		internal ParametricCone()
		{

		}

		/// <summary>
		/// subtraction and bIsMirrored default to false. The offsets are stored separately from the
		/// radii and height.
		/// </summary>
		internal ParametricCone(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
			XbimColour color, double transparency, double radius, double radius2,
			double height, double xOffset, double yOffset,
			bool subtraction = false, bool bIsMirrored = false)
			: base(origin, normal, reference, color, transparency, subtraction, bIsMirrored)
		{
			Radius = radius;
			Radius2 = radius2;
			Height = height;

			XOffset = xOffset;
			YOffset = yOffset;
		}

		/// <summary>
		/// Every linear value scales, and the base scales Origin. For example, dScale 2 turns
		/// Radius 5, Radius2 3 and XOffset 1.5 into 10, 6 and 3.
		/// </summary>
		public override void ScaleData(double dScale)
		{
			base.ScaleData(dScale);

			Radius *= dScale;
			Radius2 *= dScale;
			XOffset *= dScale;
			YOffset *= dScale;
			Height *= dScale;
		}

		public override double GetRadius()
		{
			return Radius;
		}

		public override double GetRadius2()
		{
			return Radius2;
		}

		public override double GetHeight()
		{
			return Height;
		}

		/// <summary>
		/// Depth returns Height, so both getters agree.
		/// </summary>
		public override double GetDepth()
		{
			return Height;
		}

		/// <summary>
		/// Offsets come only from the constructor or ScaleData, and no setter is exposed.
		/// </summary>
		public override double GetXOffset()
		{
			return XOffset;
		}

		public override double GetYOffset()
		{
			return YOffset;
		}
	}
}
