/*
 * Describes a hatch entity that combines a boundary curve array, internal curves and a hatch
 * pattern. These are given through the constructors, or later replaced by AddBoundary and
 * AddHatchPattern.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
	/// <summary>
	/// Представляет штриховку.
	/// </summary>
	public class ParametricHatch : ParametricSubEnt
	{
		#region Fields

		/// <summary>
		/// Граница области.
		/// </summary>
		internal ManagedCurveSegmentArray Boundary;

		/// <summary>
		/// Внутренние кривые.
		/// </summary>
		internal ManagedCurveSegmentArray InternalCurves;

		/// <summary>
		/// Штриховка.
		/// </summary>
		internal HatchPattern HatchPattern;
		#endregion


		/// <summary>
		/// Leaves Boundary, InternalCurves and HatchPattern null.
		/// </summary>
		internal ParametricHatch()
		{

		}

		/// <summary>
		/// Uses the base parameterless constructor, so Origin, Normal, Reference and Color keep
		/// their default values.
		/// </summary>
		internal ParametricHatch(ManagedCurveSegmentArray boundary,
			ManagedCurveSegmentArray internalCurves,
			HatchPattern hatchPattern)
		{
			Boundary = boundary;
			InternalCurves = internalCurves;
			HatchPattern = hatchPattern;
		}

		/// <summary>
		/// Places the hatch at the world origin with a +Z normal and a +X reference, transparency
		/// 0, no subtraction and an empty name.
		/// </summary>
		internal ParametricHatch(ManagedCurveSegmentArray boundary,
			ManagedCurveSegmentArray internalCurves,
			HatchPattern hatchPattern, XbimColour color)
			: base(new XbimPoint3D(0, 0, 0), new XbimVector3D(0, 0, 1), new XbimVector3D(1, 0, 0), color, 0, false, "")
		{
			Boundary = boundary;
			InternalCurves = internalCurves;
			HatchPattern = hatchPattern;
		}

		/// <summary>
		/// Добавить штриховку.
		/// </summary>
		/// <param name="hatchPattern">
		/// Штриховка.
		/// </param>
		public void AddHatchPattern(HatchPattern hatchPattern)
		{
			// Overwrites any pattern set earlier, including one from a constructor.
			HatchPattern = hatchPattern;
		}

		public void AddBoundary(ManagedCurveSegmentArray boundary)
		{
			// Replaces the boundary. InternalCurves can only be set through the constructors.
			Boundary = boundary;
		}
	}
}
