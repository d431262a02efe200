/*
 * Describes a curve entity made of a segment array with an optional hatch pattern. GetCurvesArray
 * hands the segments out, and ScaleData scales them after the base scales Origin.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
	/// <summary>
	/// Представляет кривую.
	/// </summary>
	public class ParametricCurve : ParametricSubEnt
	{
		#region Fields

		/// <summary>
		/// Коллекция кривых.
		/// </summary>
		internal ManagedCurveSegmentArray Curves;

		/// <summary>
		/// Штриховка.
		/// </summary>
		internal HatchPattern HatchPattern;
		#endregion


		/// <summary>
		/// Starts with an empty segment array so ScaleData has something to scale, while
		/// HatchPattern stays null.
		/// </summary>
		internal ParametricCurve()
		{
			Curves = new ManagedCurveSegmentArray();
		}

		/// <summary>
		/// Transparency is passed as 0 and subtraction as false, and the curves are stored as
		/// given.
		/// </summary>
		internal ParametricCurve(XbimPoint3D origin, XbimVector3D normal,
			XbimVector3D reference, XbimColour color,
			ManagedCurveSegmentArray curves, string name)
			: base(origin, normal, reference, color, 0, false, name)
		{
			Curves = curves;
		}

		public override ManagedCurveSegmentArray GetCurvesArray()
		{
			return Curves;
		}

		public override HatchPattern GetHatchPattern()
		{
			return HatchPattern;
		}

		/// <summary>
		/// No constructor here assigns HatchPattern, so this is false until the field is set from
		/// outside.
		/// </summary>
		public override bool HasHatchPattern()
		{
			if (HatchPattern != null)
				return true;
			else
				return false;
		}

		public override void ScaleData(double dScale)
		{
			base.ScaleData(dScale);

			// A null Curves leaves only Origin scaled.
			if (Curves == null)
				return;

			Curves.ScaleAllSegmentsData(dScale);
		}
	}
}
