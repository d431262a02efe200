using System;
using System.Collections;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;

namespace dormeTro
{
	/// <summary>
	/// Представляет список вырезающих элементов, которые задаются для вырезаемого элемента.
	/// </summary>
	internal class RelVoidsElements : IEnumerable
	{
		#region Fields

		/// <summary>
		/// Список вырезающих элементов.
		/// </summary>
		private List<IIfcFeatureElementSubtraction> _relatedOpeningElements;
		#endregion

		#region Properties
		/// <summary>
		/// Вырезаемый элемент.
		/// </summary>
		internal IIfcElement RelatingBuildingElement { get; set; }
		#endregion


		internal RelVoidsElements()
		{
			_relatedOpeningElements = new List<IIfcFeatureElementSubtraction>();
		}

		internal RelVoidsElements(IIfcElement relatingBuildingElement)
		{
			_relatedOpeningElements = new List<IIfcFeatureElementSubtraction>();
			RelatingBuildingElement = relatingBuildingElement;
		}

		internal RelVoidsElements(IIfcFeatureElementSubtraction relatedOpeningElement)
		{
			_relatedOpeningElements = new List<IIfcFeatureElementSubtraction>
			{
				relatedOpeningElement
			};
		}

		/// <summary>
		/// Добавить вырезающий элемент в список.
		/// </summary>
		/// <param name="relatedOpeningElement">
		/// Вырезающий элемент.
		/// </param>
		internal void AddRelatedOpeningElement(IIfcFeatureElementSubtraction relatedOpeningElement)
		{
			_relatedOpeningElements.Add(relatedOpeningElement);
		}

		public IEnumerator GetEnumerator()
		{
			foreach (IIfcFeatureElementSubtraction item in _relatedOpeningElements)
			{
				yield return item;
			}
		}
	}

	/// <summary>
	/// Представляет коллекцию <see cref="RelVoidsElements"/>.
	/// </summary>
	internal class RelVoidsCollection : IEnumerable
	{
		#region Fields

		/// <summary>
		/// Коллекция <see cref="RelVoidsElements"/>.
		/// </summary>
		private Dictionary<Tuple<long, long>, RelVoidsElements> _relVoids;
		#endregion


		internal RelVoidsCollection()
		{
			_relVoids = new Dictionary<Tuple<long, long>, RelVoidsElements>();
		}

		/// <summary>
		/// Создать и добавить новый <see cref="RelVoidsElements"/> в коллекцию (при его отсутствии).
		/// Инициализировать вырезаемый элемент.
		/// </summary>
		internal void AddRelatingBuildingElement(IIfcElement relatingBuildingElement,
			long id, long blockReferenceId)
		{
			Tuple<long, long> key = Tuple.Create(id, blockReferenceId);
			if (_relVoids.ContainsKey(key))
				_relVoids[key].RelatingBuildingElement = relatingBuildingElement;
			else
				_relVoids[key] = new RelVoidsElements(relatingBuildingElement);
		}

		/// <summary>
		/// Создать и добавить новый <see cref="RelVoidsElements"/> в коллекцию (при его отсутствии).
		/// Инициализировать вырезающий элемент.
		/// </summary>
		internal void AddRelatedOpeningElement(IIfcFeatureElementSubtraction relatedOpeningElement,
			long id, long blockReferenceId)
		{
			Tuple<long, long> key = Tuple.Create(id, blockReferenceId);
			if (_relVoids.ContainsKey(key))
				_relVoids[key].AddRelatedOpeningElement(relatedOpeningElement);
			else
				_relVoids[key] = new RelVoidsElements(relatedOpeningElement);
		}

		/// <summary>
		/// Создать IfcRelVoidsElement.
		/// </summary>
		/// <param name="model">
		/// Модель склееного файла IFC
		/// </param>
		internal void CreateIfcRelVoidsElement(IfcStore model)
		{
			using (ITransaction txn = model.BeginTransaction("Create IfcRelVoidsElement"))
			{
				foreach (KeyValuePair<Tuple<long, long>, RelVoidsElements> item in _relVoids)
				{
					RelVoidsElements ent = item.Value;

					if (ent != null)
					{
						IIfcElement relatingElement = ent.RelatingBuildingElement;

						foreach (IIfcFeatureElementSubtraction openingElement in ent)
						{
							CommonGetters.GetIfcRelVoidsElement(model, relatingElement, openingElement);
						}
					}
				}

				txn.Commit();
			}
		}

		/// <summary>
		/// Получить размер коллекции.
		/// </summary>
		internal int Count
		{
			get
			{
				return _relVoids.Count;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			foreach (KeyValuePair<Tuple<long, long>, RelVoidsElements> item in _relVoids)
			{
				yield return item.Value;
			}
		}
	}
}
