using System;
using System.Collections.Generic;
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
	/// <summary>
	/// Представляет элемент серии BIM9.
	/// </summary>
	public class ParametricSubEnt : ICloneable
	{
		#region Fields

		/// <summary>
		/// Флаг вычитаемого элемента из элементов.
		/// </summary>
		public bool IsIronMainSubEnt;

		/// <summary>
		/// Флаг выдавливаемой поверхности.
		/// </summary>
		public bool IsSurfProfile;

		/// <summary>
		/// Флаг зеркального отражения.
		/// </summary>
		public bool IsMirrored;

		/// <summary>
		/// Флаг исключения элемента из полного БИМа.
		/// </summary>
		internal bool bIsExcluded;
		#endregion


		internal ParametricSubEnt()
		{
			IsSubtraction = false;
			IsIronMainSubEnt = false;
			IsSurfProfile = false;
			IsMirrored = false;
			Name = "";
			bIsExcluded = false;
			Params = new ManagedPropertySet();
		}
		internal ParametricSubEnt(XbimPoint3D origin, XbimVector3D normal,
			XbimVector3D reference, XbimColour color, bool subtraction = false)
		{
			this.Origin = origin;
			this.Normal = normal;
			this.Reference = reference;

			this.Color = color;

			this.IsSubtraction = subtraction;
			IsMirrored = false;
			Name = "";
			bIsExcluded = false;
			Params = new ManagedPropertySet();
		}
		internal ParametricSubEnt(XbimPoint3D origin, XbimVector3D normal,
			XbimVector3D reference, XbimColour color,
			double transparency, bool subtraction = false, string name = "")
		{
			Origin = origin;
			Normal = normal;
			Reference = reference;

			Color = color;
			Transparency = transparency;

			IsSubtraction = subtraction;
			IsMirrored = false;
			Name = name;
			bIsExcluded = false;
			Params = new ManagedPropertySet();
		}
		internal ParametricSubEnt(XbimPoint3D origin, XbimVector3D normal,
			XbimVector3D reference, XbimColour color, string name)
		{
			Origin = origin;
			Normal = normal;
			Reference = reference;
			Color = color;

			Transparency = 0;

			IsSubtraction = false;
			IsMirrored = false;

			Name = name;
			bIsExcluded = false;
			Params = new ManagedPropertySet();
		}
		internal ParametricSubEnt(XbimPoint3D origin, XbimVector3D normal,
			XbimVector3D reference, XbimColour color, double transparency,
			bool subtraction, bool mirrored)
		{
			Origin = origin;
			Normal = normal;
			Reference = reference;

			Color = color;
			Transparency = transparency;

			IsSubtraction = subtraction;
			IsMirrored = mirrored;
			Name = "";
			bIsExcluded = false;
			Params = new ManagedPropertySet();
		}

		/// <summary>
		/// Получить имя типа <see cref="ParametricSubEnt"/>.
		/// </summary>
		/// <returns>
		/// Имя типа.
		/// </returns>
		public string GetTypeName()
		{
			return GetType().Name;
		}

		/// <summary>
		/// Полчить имя экземпляра <see cref="ParametricSubEnt"/>.
		/// </summary>
		/// <returns>
		/// Имя экземпляра.
		/// </returns>
		public string GetName()
		{
			return Name;
		}

		/// <summary>
		/// Получить редактируемое свойство по её Id.
		/// </summary>
		/// <param name="nId">
		/// Id свойства.
		/// </param>
		/// <returns>
		/// Полученное свойство.
		/// </returns>
		public ManagedProperty GetPropertyById(int nId)
		{
			return Params.GetPropertyById(nId);
		}

		/// <summary>
		/// Клонировать <see cref="ParametricSubEnt"/>.
		/// </summary>
		/// <returns>
		/// Клонированный экземпляр.
		/// </returns>
		public Object Clone()
		{
			ParametricSubEnt clone = MemberwiseClone() as ParametricSubEnt;
			clone.Params = new ManagedPropertySet(Params.name, Params.description);
			foreach (ManagedProperty param in Params)
			{
				clone.Params.AddProperty(param.name, param.description, param.nominalValue, param.type, param.unit);
			}
			if (this is ParametricGroup)
			{
				ParametricGroup pcClone = clone as ParametricGroup;
				ManagedParametricSolid pmsClone = new ManagedParametricSolid();

				foreach (ParametricSubEnt subEnt in pcClone.subEnts)
				{
					pmsClone.AddSubEnt(subEnt.Clone() as ParametricSubEnt);
				}

				pcClone.subEnts = pmsClone;
				return pcClone;
			}
			else
			{
				return clone;
			}
		}

		/// <summary>
		/// Получить матрицу с описанием позиции.
		/// </summary>
		/// <returns>
		/// Матрица.
		/// </returns>
		internal XbimMatrix3D GetMatrix3D()
		{
			XbimVector3D vecRef = Reference.Normalized();
			XbimVector3D vecNorm = Normal.Normalized();

			XbimVector3D vecY = vecNorm.CrossProduct(vecRef).Normalized();

			return new XbimMatrix3D(
				vecRef.X, vecRef.Y, vecRef.Z, 0,
				vecY.X, vecY.Y, vecY.Z, 0,
				vecNorm.X, vecNorm.Y, vecNorm.Z, 0,
				Origin.X, Origin.Y, Origin.Z, 1);
		}

		/// <summary>
		/// Преобразовать <see cref="ParametricSubEnt"/> сточно переданной матрице участвующие в позиции свойства.
		/// </summary>
		/// <param name="matr">
		/// Матрица преобразований.
		/// </param>
		internal void Transform(XbimMatrix3D matr)
		{
			Origin = matr.Transform(Origin);
			msCoordMatr = matr * msCoordMatr;
			Reference = matr.Transform(Reference);
			Normal = matr.Transform(Normal);
		}

		/// <summary>
		/// Масштабировать данные.
		/// </summary>
		/// <param name="dScale">
		/// Масштаб.
		/// </param>
		public virtual void ScaleData(double dScale)
		{
			Origin = new XbimPoint3D(Origin.X * dScale, Origin.Y * dScale, Origin.Z * dScale);
		}

		/// <summary>
		/// Задать цвет и прозрачность.
		/// </summary>
		/// <param name="color">
		/// Цвет.
		/// </param>
		/// <param name="transparency">
		/// Прозрачность.
		/// </param>
		public virtual void SetStyle(XbimColour color, double transparency)
		{
			Color = color;
			Transparency = transparency;
		}
		public virtual double GetWidth()
		{
			return 0;
		}
		public virtual double GetLength()
		{
			return 0;
		}
		public virtual double GetHeight()
		{
			return 0;
		}
		public virtual double GetRadius()
		{
			return 0;
		}
		public virtual double GetRadius2()
		{
			return 0;
		}
		public virtual double GetXOffset()
		{
			return 0;
		}
		public virtual double GetYOffset()
		{
			return 0;
		}
		public virtual double GetWidth2()
		{
			return 0;
		}

		public virtual double GetLength2()
		{
			return 0;
		}

		public virtual ManagedCurveSegmentArray GetCurvesArray()
		{
			return null;
		}

		public virtual double GetDepth()
		{
			return 0;
		}

		public virtual double GetAngle()
		{
			return 0;
		}

		public virtual int GetFacetsCount()
		{
			return 0;
		}

		public virtual Facet GetFacet(int iter)
		{
			return null;
		}

		public virtual List<XbimPoint3D> GetVerts()
		{
			return new List<XbimPoint3D>();
		}

		public virtual List<int> GetIndicies()
		{
			return new List<int>();
		}

		public virtual ParametricSubEnt GetFirstOperand()
		{
			return null;
		}

		public virtual ParametricSubEnt GetSecondOperand()
		{
			return null;
		}

		public virtual ManagedParametricSolid GetBranch()
		{
			return null;
		}

		public virtual ManagedParametricSolid GetParent()
		{
			return null;
		}

		public virtual ManagedCurveSegmentArray GetPathCurvesArray()
		{
			return null;
		}

		public virtual ManagedCurveSegmentArray GetAreaCurvesArray()
		{
			return null;
		}

		public virtual HatchPattern GetHatchPattern()
		{
			return null;
		}

		public virtual bool HasHatchPattern()
		{
			return false;
		}

		public XbimPoint3D GetOrigin()
		{
			return Origin;
		}

		public void SetMsCoordMatr(XbimPoint3D pnt, XbimVector3D vX, XbimVector3D vZ)
		{
			XbimVector3D vY = vZ.CrossProduct(vX).Normalized();
			msCoordMatr = new XbimMatrix3D(
				vX.X, vX.Y, vX.Z, 0,
				vY.X, vY.Y, vY.Z, 0,
				vZ.X, vZ.Y, vZ.Z, 0,
				pnt.X, pnt.Y, pnt.Z, 1);
		}

		public XbimVector3D GetNormal()
		{
			return Normal;
		}

		public XbimVector3D GetReference()
		{
			return Reference;
		}

		public void SetColor(XbimColour color)
		{
			Color = color;
		}

		public void SetPosition(XbimPoint3D origin, XbimVector3D vX, XbimVector3D vZ)
		{
			Origin = origin;
			Reference = vX;
			Normal = vZ;
		}

		public XbimColour GetXbimColor()
		{
			return Color;
		}

		public XbimPoint3D GetColor()
		{
			return new XbimPoint3D(Color.Red, Color.Green, Color.Blue);
		}

		public XbimColour GetRealColor()
		{
			return Color;
		}

		public bool GetSubtraction()
		{
			return IsSubtraction;
		}

		public double GetTransperency()
		{
			return Transparency;
		}

		#region Properties

		/// <summary>
		/// Флаг использования сущности для вырезания из основного тела.
		/// </summary>
		internal bool IsSubtraction { get; set; }

		/// <summary>
		/// Значение вектора, задающего позицию элемента.
		/// </summary>
		internal XbimPoint3D Origin { get; set; }

		/// <summary>
		/// Матрица, описывающая позицию.
		/// </summary>
		internal XbimMatrix3D msCoordMatr { get; set; }

		/// <summary>
		/// Значение вектора, задающего нормаль элемента.
		/// </summary>
		internal XbimVector3D Normal { get; set; }

		/// <summary>
		/// Значение вектора, задающего направление указания на исходный контур.
		/// </summary>
		internal XbimVector3D Reference { get; set; }

		/// <summary>
		/// Цвет сущности.
		/// </summary>
		internal XbimColour Color { get; set; }

		/// <summary>
		/// Прозрачность сущности.
		/// </summary>
		internal double Transparency { get; set; }

		internal string Name { get; set; }

		public ManagedPropertySet Params { get; set; }
		#endregion
	}
}
