/*
 * Describes a text entity storing its string in m_strText. The positioned constructor leaves
 * transparency at 0 and subtraction false through the base.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
	/// <summary>
	/// Представляет текст.
	/// </summary>
	public class ParametricText : ParametricSubEnt
	{
		#region Fields

		/// <summary>
		/// Строка текста.
		/// </summary>
		internal string m_strText;
		#endregion


		internal ParametricText()
		{
			
		}

		internal ParametricText(XbimPoint3D origin, XbimVector3D normal,
			XbimVector3D reference, XbimColour color, string strText)
			: base(origin, normal, reference, color)
		{
			m_strText = strText;
		}
	}
}
