/*
 * Describes an array pattern that owns its own branch of child sub-entities in subEnts, along with
 * layout values. One constructor fills rows, columns and levels with their steps. The other fills
 * levels, a level step, an element count and an angle. SetStyle and ScaleData pass through to the
 * children. GetBranch returns the child branch, and GetParent returns the parent link.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
	/// <summary>
	/// Представляет образец массива.
	/// </summary>
	public class ParametricArray : ParametricSubEnt
	{
		/// <summary>
		/// Both constructors create this container empty. GetBranch returns it, and SetStyle and
		/// ScaleData walk it.
		/// </summary>
		public ManagedParametricSolid subEnts;
		/// <summary>
		/// No constructor sets this, so it stays null until assigned from outside, and GetParent
		/// returns null until then.
		/// </summary>
		public ManagedParametricSolid parentBranch;

		#region Fields

		internal int LevelsCount;
		internal double LevelStep;
		internal int RowsCount;
		internal int ColumnsCount;
		internal double RowStep;
		internal double ColumnStep;
		internal double Angle;
		internal int ElementsCount;
		internal string ArrayType;
		#endregion


		/// <summary>
		/// Grid form: ElementsCount and Angle keep their default 0, and the colour passed to the
		/// base is null.
		/// </summary>
		internal ParametricArray(XbimPoint3D origin, XbimVector3D normal,
			XbimVector3D reference, bool subtraction, string arrayType,
			int rowsCount, int columnsCount, int levelsCount,
			double rowStep, double columnStep, double levelStep)
			: base(origin, normal, reference, null, subtraction)
		{
			subEnts = new ManagedParametricSolid();

			ArrayType = arrayType;
			RowsCount = rowsCount;
			ColumnsCount = columnsCount;
			LevelsCount = levelsCount;
			RowStep = rowStep;
			ColumnStep = columnStep;
			LevelStep = levelStep;
		}

		/// <summary>
		/// Angle form: RowsCount, ColumnsCount, RowStep and ColumnStep keep their default 0.
		/// </summary>
		internal ParametricArray(XbimPoint3D origin, XbimVector3D normal,
			XbimVector3D reference, bool subtraction, string arrayType,
			int levelsCount, double levelStep, int elementsCount, double angle)
			: base(origin, normal, reference, null, subtraction)
		{
			subEnts = new ManagedParametricSolid();

			ArrayType = arrayType;
			LevelsCount = levelsCount;
			LevelStep = levelStep;
			ElementsCount = elementsCount;
			Angle = angle;
		}

		/// <summary>
		/// The base is not called, so only the children get the new colour and transparency.
		/// </summary>
		public override void SetStyle(XbimColour color, double transparency)
		{
			foreach (ParametricSubEnt subEnt in subEnts)
			{
				subEnt.SetStyle(color, transparency);
			}
		}

		public override void ScaleData(double dScale)
		{
			// Scales Origin first, then the children. For example, dScale 0.001 moves an origin at
			// (2000, 0, 0) to (2, 0, 0).
			base.ScaleData(dScale);

			if (subEnts == null)
				return;

			subEnts.ScaleAllSubEntsData(dScale);
		}

		public override ManagedParametricSolid GetBranch()
		{
			return subEnts;
		}

		public override ManagedParametricSolid GetParent()
		{
			return parentBranch;
		}
	}
}
