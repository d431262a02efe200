using System.Collections.Generic;

namespace dormeTro
{
	/// <summary>
	/// Представляет элемент подстановки штриховки.
	/// </summary>
	internal class HatchPatternItem
	{
		#region Fields

		/// <summary>
		/// Угол в (°).
		/// </summary>
		internal double Angle;

		/// <summary>
		/// Х-координата начала.
		/// </summary>
		internal double BaseX;

		/// <summary>
		/// Y-координата начала.
		/// </summary>
		internal double BaseY;

		/// <summary>
		/// Х-координата смещения.
		/// </summary>
		internal double OffsetX;

		/// <summary>
		/// Y-координата смещения.
		/// </summary>
		internal double OffsetY;

		/// <summary>
		/// Список штрихов.
		/// </summary>
		internal List<double> Dashes;
		#endregion

		internal HatchPatternItem(double angle,
			double baseX, double baseY, double offsetX, double offsetY,
			List<double> dashes)
		{
			Angle = angle;
			BaseX = baseX;
			BaseY = baseY;
			OffsetX = offsetX;
			OffsetY = offsetY;
			Dashes = dashes;
		}
	}

	/// <summary>
	/// Представляет штриховки.
	/// </summary>
	public class HatchPattern
	{
		#region Fields

		/// <summary>
		/// Имя.
		/// </summary>
		internal string PatternName;

		/// <summary>
		/// Угол.
		/// </summary>
		internal double PatternAngle;

		/// <summary>
		/// Масштаб.
		/// </summary>
		internal double PatternScale;

		/// <summary>
		/// Список элементов подстановки.
		/// </summary>
		internal List<HatchPatternItem> _items;
		#endregion


		public HatchPattern()
		{
			_items = new List<HatchPatternItem>();
			PatternName = "ANSI31";
		}

		internal HatchPattern(List<HatchPatternItem> items)
		{
			_items = items;
		}

		public void AddPatternItem(double angle,
			double baseX, double baseY, double offsetX, double offsetY,
			List<double> dashes)
		{
			_items.Add(new HatchPatternItem(angle, baseX, baseY, offsetX, offsetY, dashes));
		}

		public void SetPatternName(string name)
		{
			PatternName = name;
		}

		public string GetPatternName()
		{
			return PatternName;
		}

		public void SetPatternAngle(double angle)
		{
			PatternAngle = angle;
		}

		public double GetPatternAngle()
		{
			return PatternAngle;
		}

		public void SetPatternScale(double scale)
		{
			PatternScale = scale;
		}

		public double GetPatternScale()
		{
			return PatternScale;
		}

		public int GetPatternCount()
		{
			return _items.Count;
		}
	}
}
