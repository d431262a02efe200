/*
 * Describes a group that owns a branch of child sub-entities and carries a reflection flag.
 * SetStyle and ScaleData forward to every child. ParametricSubEnt.Clone special-cases this type
 * and rebuilds subEnts from cloned children, so a copied group does not share its children with
 * the source.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
	/// <summary>
	/// Представляет элементы группы.
	/// </summary>
	public class ParametricGroup : ParametricSubEnt
	{
		/// <summary>
		/// Clone replaces this container in the copy with a new one filled with per-child clones.
		/// </summary>
		public ManagedParametricSolid subEnts;
		/// <summary>
		/// No constructor assigns this. Clone's member-wise copy carries the same reference over to
		/// the copy.
		/// </summary>
		public ManagedParametricSolid parentBranch;

		public bool isReflection;

		/// <summary>
		/// Places the group at the world origin with a +Z normal and a +X reference, a null colour
		/// and no subtraction.
		/// </summary>
		internal ParametricGroup()
			: base(XbimPoint3D.Zero,
				new XbimVector3D(0, 0, 1),
				new XbimVector3D(1, 0, 0), null)
		{
			subEnts = new ManagedParametricSolid();
			isReflection = false;
		}

		internal ParametricGroup(bool subtraction)
			: base(XbimPoint3D.Zero,
				new XbimVector3D(0, 0, 1),
				new XbimVector3D(1, 0, 0), null, subtraction)
		{
			subEnts = new ManagedParametricSolid();
			isReflection = false;
		}

		/// <summary>
		/// The only constructor that takes a placement and sets isReflection from the caller.
		/// </summary>
		internal ParametricGroup(XbimPoint3D origin, XbimVector3D normal,
			XbimVector3D reference, bool subtraction, bool reflection)
			: base(origin, normal, reference, null, subtraction)
		{
			subEnts = new ManagedParametricSolid();
			isReflection = reflection;
		}

		/// <summary>
		/// The base is not called, so the group's own Color and Transparency stay unchanged.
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
