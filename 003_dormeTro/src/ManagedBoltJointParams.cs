using System.Collections.Generic;
using Xbim.Ifc;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;

namespace dormeTro
{
	/// <summary>
	/// Представляет свойства болтового соединения.
	/// </summary>
	public class ManagedBoltJointParams
	{
		public ManagedBoltJointParams()
		{
			ContourPoints = new List<IIfcCartesianPoint>(7);
		}

		/// <summary>
		/// Применить накладку.
		/// </summary>
		public bool IsShimEnabled
		{
			get
			{
				if (ManagedShimParams == null)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Применить гайку.
		/// </summary>
		public bool IsNutEnabled
		{
			get
			{
				if (ManagedNutParams == null)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Применить массив.
		/// </summary>
		public bool IsArrayEnabled
		{
			get
			{
				if (ManagedArrayParams == null)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Задать параметры болта.
		/// </summary>
		/// <param name="boltDiameter">
		/// Диаметр болта.
		/// </param>
		/// <param name="boltHeight">
		/// Высота болта.
		/// </param>
		/// <param name="boltLength">
		/// Длина болта.
		/// </param>
		/// <param name="boltPacketLength">
		/// Длина пакета.
		/// </param>
		public void SetBoltParams(double boltDiameter, double boltHeight,
			double boltLength, double boltPacketLength)
		{
			BoltDiameter = boltDiameter;
			BoltHeight = boltHeight;
			BoltLength = boltLength;
			BoltPacketLength = boltPacketLength;
		}

		internal double BoltDiameter { get; set; }

		internal double BoltHeight { get; set; }

		internal double BoltLength { get; set; }

		internal double BoltPacketLength { get; set; }

		internal List<IIfcCartesianPoint> ContourPoints { get; set; }

		/// <summary>
		/// Добавить точку контура накладки.
		/// </summary>
		/// <param name="model">
		/// Модель склееного файла IFC
		/// </param>
		/// <param name="x">
		/// Х-координата точки.
		/// </param>
		/// <param name="y">
		/// Y-координата точки.
		/// </param>
		public void AddNutContourPoint(IfcStore model, double x, double y)
		{
			using (ITransaction txn = model.BeginTransaction("Add a contour point"))
			{
				IIfcCartesianPoint contourPoint = CommonGetters.GetIfcCartesianPoint2D(model, x, y);
				ContourPoints.Add(contourPoint);

				txn.Commit();
			}
		}

		/// <summary>
		/// Задать параметры накладки.
		/// </summary>
		/// <param name="shimDiameterInner">
		/// Внутренний диаметр накладки.
		/// </param>
		/// <param name="shimDiameterExtern">
		/// Внешний диаметр накаладки.
		/// </param>
		/// <param name="shimHeight">
		/// Высота накладки.
		/// </param>
		/// <param name="shimHeadEnable">
		/// Флаг наличия наголовка.
		/// </param>
		/// <param name="shimArrayCount">
		/// Кол-во накладок в пакете.
		/// </param>
		public void SetShimParams(double shimDiameterInner, double shimDiameterExtern,
			double shimHeight, bool shimHeadEnable, int shimArrayCount)
		{
			ManagedShimParams = new ManagedBoltJointShimParams();

			ManagedShimParams.ShimDiameterInner = shimDiameterInner;
			ManagedShimParams.ShimDiameterExtern = shimDiameterExtern;
			ManagedShimParams.ShimHeight = shimHeight;
			ManagedShimParams.IsShimHeadEnable = shimHeadEnable;
			ManagedShimParams.ShimArrayCount = shimArrayCount;
		}

		internal ManagedBoltJointShimParams ManagedShimParams { get; set; }

		/// <summary>
		/// Задать параметры гайки.
		/// </summary>
		/// <param name="nutHeight">
		/// Высота гаки.
		/// </param>
		/// <param name="nutDiameter">
		/// Диаметр гайки.
		/// </param>
		/// <param name="firstNutEnable">
		/// Флаг первой гайки.
		/// </param>
		/// <param name="secondNutEnable">
		/// Флаг второй гайки.
		/// </param>
		public void SetNutParams(double nutHeight, double nutDiameter,
			bool firstNutEnable, bool secondNutEnable)
		{
			ManagedNutParams = new ManagedBoltJointNutParams();

			ManagedNutParams.NutHeight = nutHeight;
			ManagedNutParams.NutDiameter = nutDiameter;
			ManagedNutParams.IsFirstNutEnable = firstNutEnable;
			ManagedNutParams.IsSecondNutEnable = secondNutEnable;
		}

		internal ManagedBoltJointNutParams ManagedNutParams { get; set; }

		/// <summary>
		/// Задать параметры массива.
		/// </summary>
		/// <param name="arrayColumnsCount">
		/// Кол-во столбцов.
		/// </param>
		/// <param name="arrayColumnsDistance">
		/// Расстояние между столбцами.
		/// </param>
		/// <param name="arrayRowsCount">
		/// Кол-во строк.
		/// </param>
		/// <param name="arrayRowsDistance">
		/// Растояние между строками.
		/// </param>
		/// <param name="chessOrder">
		/// Режим "шахматного порядка".
		/// </param>
		/// <param name="chessOrderDeleteLast">
		/// Удалить нечетный столбец/строку.
		/// </param>
		public void SetArrayParams(int arrayColumnsCount, double arrayColumnsDistance,
			int arrayRowsCount, double arrayRowsDistance,
			bool chessOrder, bool chessOrderDeleteLast)
		{
			ManagedArrayParams = new ManagedBoltJointArrayParams();

			ManagedArrayParams.ArrayColumnsCount = arrayColumnsCount;
			ManagedArrayParams.ArrayColumnsDistance = arrayColumnsDistance;
			ManagedArrayParams.ArrayRowsCount = arrayRowsCount;
			ManagedArrayParams.ArrayRowsDistance = arrayRowsDistance;
			ManagedArrayParams.ChessOrder = chessOrder;
			ManagedArrayParams.ChessOrderDeleteLast = chessOrderDeleteLast;
		}

		internal ManagedBoltJointArrayParams ManagedArrayParams { get; set; }
	}
}
