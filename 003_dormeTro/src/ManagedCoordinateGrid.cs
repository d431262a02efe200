/*
 * Stores the axis positions and labels of a coordinate grid along X, Y and Z. Each axis is a pair
 * of parallel lists, and the Add methods append to both at once so that a position and its label
 * share an index. The getters read those lists by index or count. The name is set to a fixed
 * default in the constructor.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Xbim.Common;
using Xbim.Common.Exceptions;

using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometryResource;

using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometryResource;

namespace dormeTro
{
	/// <summary>
	/// Набор точек, описывающих координатную сетку IFC файла
	/// </summary>
	public class ManagedCoordinateGrid
	{
		/// <summary>
		/// Position lists are paired index by index with the label lists below. Because these
		/// fields are public, writing to one list directly, instead of through the Add methods,
		/// breaks that pairing.
		/// </summary>
		public List<double> xAxis;  // Сетка осей на плоскости YZ (вдоль X)
		public List<double> yAxis;
		public List<double> zAxis;
		public List<string> xLabels;
		public List<string> yLabels;
		public List<string> zLabels;
		internal string name;
		public ManagedCoordinateGrid()
		{
			xAxis = new List<double>();
			yAxis = new List<double>();
			zAxis = new List<double>();
			xLabels = new List<string>();
			yLabels = new List<string>();
			zLabels = new List<string>();
			name = "Координатная сетка";
		}
		public void AddXAxis( double x, string label )
		{
			xAxis.Add( x );
			xLabels.Add( label );
		}
		public void AddYAxis( double y, string label ) 
		{
			yAxis.Add( y );
			yLabels.Add( label );
		}
		public void AddZAxis( double z, string label ) 
		{
			zAxis.Add( z );
			zLabels.Add( label );
		}
		/// <summary>
		/// These getters use plain List indexing, so an iter outside 0..Count-1 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public double GetXAxis( int iter ) { return xAxis[ iter ]; }
		public double GetYAxis( int iter ) { return yAxis[ iter ]; }
		public double GetZAxis( int iter ) { return zAxis[ iter ]; }
		public string GetXLabel( int iter ) { return xLabels[ iter ]; }
		public string GetYLabel( int iter ) { return yLabels[ iter ]; }
		public string GetZLabel( int iter ) { return zLabels[ iter ]; }

		/// <summary>
		/// Counts come from the position lists; through the Add methods they equal the label
		/// counts.
		/// </summary>
		public int GetXCount() { return xAxis.Count; }
		public int GetYCount() { return yAxis.Count; }
		public int GetZCount() { return zAxis.Count; }
		public string GetName() { return name; } 
	}
}
