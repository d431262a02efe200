using System.Collections.Generic;
using System.Linq;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;

namespace dormeTro
{
	/// <summary>
	/// Представляем поверхность с привязками.
	/// </summary>
	internal class SurfaceWithLinks
	{
		#region Fields

		/// <summary> GUID. </summary>
		internal string guid;

		/// <summary> Id объекта <see cref="IIfcBuildingElementProxy"/>. </summary>
		internal long id;

		/// <summary> Список айданов привязанных <see cref="IIfcBuildingElementProxy"/>. </summary>
		internal List<long> _links;
		#endregion


		internal SurfaceWithLinks(string guid)
		{
			this.guid = guid;
			_links = new List<long>();
		}

		internal SurfaceWithLinks()
		{
			_links = new List<long>();
		}
	}

	/// <summary>
	/// Представляет коллекцию <see cref="SurfaceWithLinks"/>.
	/// </summary>
	internal class SurfaceLinksCollection
	{
		#region Fields

		/// <summary>
		/// Коллекция <see cref="SurfaceWithLinks"/>.
		/// </summary>
		internal List<SurfaceWithLinks> _surfs;
		#endregion


		internal SurfaceLinksCollection()
		{
			_surfs = new List<SurfaceWithLinks>();
		}

		/// <summary>
		/// Создать поверхность.
		/// </summary>
		/// <param name="guid">
		/// GUID созданного <see cref="IIfcBuildingElementProxy"/>.
		/// </param>
		internal void CreateSurface(string guid)
		{
			foreach (SurfaceWithLinks surf in _surfs)
			{
				if (surf.guid == guid)
					return;
			}
			_surfs.Add(new SurfaceWithLinks(guid));
		}

		/// <summary>
		/// Добавить Id в поверхность с полученным GUID.
		/// </summary>
		/// <param name="surfGuid">
		/// GUID поверхности.
		/// </param>
		/// <param name="surfId">
		/// Id созданного <see cref="IIfcBuildingElementProxy"/>.
		/// </param>
		internal void AddSurfaceId(string surfGuid, long surfId)
		{
			foreach (SurfaceWithLinks surf in _surfs)
			{
				if (surf.guid == surfGuid)
				{
					surf.id = surfId;
					return;
				}
			}
		}

		/// <summary>
		/// Добавить Id вырезающего элемента в привязку к поверхности.
		/// </summary>
		/// <param name="surfGuid">
		/// GUID поверхности/
		/// </param>
		/// <param name="elmId">
		/// Id созданного <see cref="IIfcFeatureElementSubtraction"/>
		/// </param>
		internal void AddOpeningElement(string surfGuid, long elmId)
		{
			foreach (SurfaceWithLinks surf in _surfs)
			{
				if (surf.guid == surfGuid)
				{
					surf._links.Add(elmId);
					return;
				}
			}
			CreateSurface(surfGuid);
			_surfs.Last()._links.Add(elmId);
		}
	}
}
