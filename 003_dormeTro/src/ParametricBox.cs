/*
 * Describes a box primitive that stores length, width and height and reports them through the
 * overridden getters. ScaleData multiplies all three dimensions, together with Origin, by one
 * factor.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
	/// <summary>
	/// Представляет примитив коробки.
	/// </summary>
	public class ParametricBox : ParametricSubEnt
	{
		#region Fields

		/// <summary>
		/// Длина.
		/// </summary>
		internal double Length { get; set; }

		/// <summary>
		/// Ширина.
		/// </summary>
		internal double Width { get; set; }

		/// <summary>
		/// Высота.
		/// </summary>
		internal double Height { get; set; }
		#endregion


		/// <summary>
		/// The base parameterless constructor leaves the box non-subtractive, not mirrored and with
		/// an empty name, and all three dimensions stay 0.
		/// </summary>
		internal ParametricBox()
		{
			
		}

		internal ParametricBox(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
			XbimColour color, double transperency, double length, double width, double height,
			bool subtraction, bool isMirrored)
			: base(origin, normal, reference, color, transperency, subtraction, isMirrored)
		{
			Length = length;
			Width = width;
			Height = height;
		}

		/// <summary>
		/// All three dimensions scale by the same factor: with dScale 2, a 100×50×30 box becomes
		/// 200×100×60.
		/// </summary>
		public override void ScaleData(double dScale)
		{
			base.ScaleData(dScale);

			Length *= dScale;
			Width *= dScale;
			Height *= dScale;
		}

		public override double GetWidth()
		{
			return Width;
		}

		public override double GetLength()
		{
			return Length;
		}

		public override double GetHeight()
		{
			return Height;
		}

		/// <summary>
		/// Depth reports the same value as Height.
		/// </summary>
		public override double GetDepth()
		{
			return Height;
		}
	}
}
