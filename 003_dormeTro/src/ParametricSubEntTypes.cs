/*
 * Defines the parametric sub-entity kinds that extend ParametricSubEnt: pyramid, extrusion,
 * revolve, dish, sweep, faceted brep and boolean result. Each kind keeps its own sizes or curve
 * arrays and overrides the base getters, so callers can read any kind through ParametricSubEnt
 * alone. ScaleData always lets the base scale its placement data first, then multiplies the
 * lengths the subclass owns; revolve angles are left alone. ParametricExtrusion can also move a
 * single polyline profile so that its first point is at the origin, and report where that point
 * lies in world space. Facet holds either explicit points or vertex indices, and FacetedBrep
 * builds on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.Kernel;

namespace dormeTro
{
	/// <summary>
	/// Параметры прямоугольной пирамиды
	/// </summary>
	public class ParametricPyramid : ParametricSubEnt
	{
		/// <summary>
		/// Parameterless form: every size stays 0 and no placement is handed to the base.
		/// </summary>
		internal ParametricPyramid( )
		{

		}
		/// <summary>
		/// The base receives placement, colour, transparency and the subtraction and mirror flags;
		/// the seven sizes are stored as given, with no checks.
		/// </summary>
		internal ParametricPyramid( XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference, XbimColour color,
			double transperency, double height, double length, double width, double length2, double width2, double xOffset, double yOffset, bool subtraction = false, bool bIsMirrored = false ) : base( origin, normal, reference, color, transperency, subtraction, bIsMirrored )
		{
			Height = height;
			Length = length;
			Width = width;
			Length2 = length2;
			Width2 = width2;
			XOffset = xOffset;
			YOffset = yOffset;
		}
		public override void ScaleData( double dScale )
		{
			// Every size here is a length, so all seven are multiplied: with dScale 0.001, a
			// Height of 2500 becomes 2.5.
			base.ScaleData( dScale );
			Height *= dScale;
			Length *= dScale;
			Width *= dScale;
			Length2 *= dScale;
			Width2 *= dScale;
			XOffset *= dScale;
			YOffset *= dScale;
		}
		public override double GetHeight( )
		{
			return Height;
		}
		/// <summary>
		/// A pyramid has no separate depth, so GetDepth returns Height as well.
		/// </summary>
		public override double GetDepth( )
		{ return Height; }
		public override double GetLength( )
		{ return Length; }
		public override double GetWidth( )
		{ return Width; }
		public override double GetLength2( )
		{ return Length2; }
		public override double GetWidth2( )
		{ return Width2; }
		public override double GetXOffset( )
		{ return XOffset; }
		public override double GetYOffset( )
		{ return YOffset; }
		// Параметры подэлемента
		internal double Height
		{
			get;
			set;
		}
		internal double Length
		{
			get;
			set;
		}
		internal double Width
		{
			get;
			set;
		}
		internal double Length2
		{
			get;
			set;
		}
		internal double Width2
		{
			get;
			set;
		}
		internal double XOffset
		{
			get;
			set;
		}
		internal double YOffset
		{
			get;
			set;
		}
		
	}
	/// <summary>
	/// Параметры выдавленного профиля
	/// </summary>
	public class ParametricExtrusion : ParametricSubEnt
	{
		internal ParametricExtrusion( )
		{
		}
		internal ParametricExtrusion( XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference, XbimColour color,
			double transperency, ManagedCurveSegmentArray segments, double depth, bool subtraction = false, bool bIsMirrored = false ) : base( origin, normal, reference, color, transperency, subtraction, bIsMirrored )
		{
			Segments = segments;
			Depth = depth;
		}            
		/// <summary>
		/// The extrusion's profile curves; the extrusion distance along the normal comes from
		/// GetDepth.
		/// </summary>
		public override ManagedCurveSegmentArray GetCurvesArray( )
		{return Segments;
		}
		public override double GetDepth( )
		{ return Depth; }
		/// <summary>
		/// Succeeds only for one closed polyline of five points that passes IsRect. On success,
		/// basePoint is the world position of the first point (through GetMatrix3D), the profile is
		/// shifted so that point sits at the origin, and reference becomes the world direction of
		/// the rectangle's length side. On any false return basePoint is the origin; a false from
		/// GetRectData comes after the profile has already been shifted.
		/// </summary>
		public bool TransformWallSurfProfile( ref XbimPoint3D basePoint, ref XbimVector3D reference )
		{
			// Если профиль однонаправленный, не имеет дыр - трансформируем его к нулю и по осям          
			basePoint = new XbimPoint3D( 0, 0, 0 );
			// Five points means four corners plus the first point repeated, the same layout the
			// rebuilt profile below uses.
			if( Segments.Count( ) == 1 && Segments[ 0 ] is ManagedCurveSegmentPolyLine )
			{				
				ManagedCurveSegmentPolyLine pl = Segments[ 0 ] as ManagedCurveSegmentPolyLine;
				if( pl.PointsCount( ) != 5 )
					return false;       // Только прямоугольные профили
				if( !pl.IsRect( ) )
					return false;   // Дыр в профиле быть не должно
				// Трансформируем общим трансформатором 
				XbimMatrix3D matr = GetMatrix3D( );
				basePoint = matr.Transform( pl._points[ 0 ] );
				// A translation by the negated first point, so that point lands at (0,0,0).
				XbimMatrix3D moverigin = new XbimMatrix3D( XbimPoint3D.Zero - pl._points[ 0 ] );
				pl.Transform( moverigin );     
				// Трансформируем 
				double length = 0, width = 0;
				XbimVector3D side = new XbimVector3D( 1, 0, 0 ); // Вдоль длины;
				if( !pl.GetRectData( ref length, ref width, ref side ) )
					return false;   // Дыр в профиле быть не должно
				reference = matr.Transform( side );
				// For a profile whose normal is within 0.01 of the Z axis, the plan rectangle is
				// swapped for an upright one. Example: length 3000, width 200, Depth 2800 gives a
				// 3000 x 2800 profile in XY with Depth 200.
				if(Normal.IsParallel(new XbimVector3D(0,0,1), 0.01))
				{
					List<XbimPoint3D> newpoints = new List<XbimPoint3D>( ); // (0,0), (0,Depth)
					newpoints.Add( new XbimPoint3D( 0, 0, 0 ) );
					newpoints.Add( new XbimPoint3D( 0, Depth, 0 ) );
					newpoints.Add( new XbimPoint3D( length, Depth, 0 ) );
					newpoints.Add( new XbimPoint3D( length, 0, 0 ) );
					newpoints.Add( newpoints[ 0 ] );
					Segments[ 0 ] = new ManagedCurveSegmentPolyLine( newpoints );
					this.Depth = width;
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Same rebasing as TransformWallSurfProfile, but any single polyline is accepted, with no
		/// point-count or rectangle check, and reference is not changed.
		/// </summary>
		public bool TransformPlateSurfProfile( ref XbimPoint3D basePoint, ref XbimVector3D reference )
		{
			// Если профиль однонаправленный, не имеет дыр - трансформируем его к нулю и по осям          
			basePoint = new XbimPoint3D( 0, 0, 0 );
			if( Segments.Count( ) == 1 && Segments[ 0 ] is ManagedCurveSegmentPolyLine )
			{
				ManagedCurveSegmentPolyLine pl = Segments[ 0 ] as ManagedCurveSegmentPolyLine;
				// Трансформируем общим трансформатором 
				XbimMatrix3D matr = GetMatrix3D( );
				basePoint = matr.Transform( pl._points[ 0 ] );
				XbimMatrix3D moverigin = new XbimMatrix3D( XbimPoint3D.Zero - pl._points[ 0 ] );
				pl.Transform( moverigin );
				return true;
			}
			return false;
		}
		/// <summary>
		/// ScaleAllSegmentsData scales the profile geometry itself, so the profile and Depth stay
		/// in the same units.
		/// </summary>
		public override void ScaleData( double dScale )
		{
			base.ScaleData( dScale );
			Depth *= dScale;
			Segments.ScaleAllSegmentsData( dScale );   // Сдвинуть все точки профилей
		}

		internal ManagedCurveSegmentArray Segments
		{
			get;
			set;
		}
		internal double Depth
		{
			get;
			set;
		}

	}
	/// <summary>
	/// Параметры профиля вращения
	/// </summary>
	class ParametricRevolve : ParametricSubEnt
	{
		internal ParametricRevolve( )
		{
		}
		internal ParametricRevolve( XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference, XbimColour color,
			double transparency, ManagedCurveSegmentArray segments, double angle, bool subtraction = false, bool bIsMirrored = false ) : base( origin, normal, reference, color, transparency, subtraction, bIsMirrored )
		{
			Segments = segments;
			Angle = angle;
		}
		/// <summary>
		/// Only the profile is scaled; Angle is not a length and stays as it is.
		/// </summary>
		public override void ScaleData( double dScale )
		{
			base.ScaleData( dScale );
			Segments.ScaleAllSegmentsData( dScale );   // Сдвинуть все точки профилей
		}
		public override double GetAngle( )
		{
			return Angle;
		}
		public override ManagedCurveSegmentArray GetCurvesArray()
		{return Segments;}
		internal ManagedCurveSegmentArray Segments
		{
			get;
			set;
		}
		internal double Angle
		{
			get;
			set;
		}
	}
	/// <summary>
	/// Параметры грани тарелки-сегмента эллипсоида
	/// </summary>
	class ParametricDish : ParametricSubEnt
	{
		internal ParametricDish( )
		{
		}
		/// <summary>
		/// Uses the base overload that takes a string as its last argument, passed empty, so a dish
		/// carries no mirror flag.
		/// </summary>
		internal ParametricDish( XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference, XbimColour color,
			double transparency, double height, double radius, bool subtraction = false ) : base( origin, normal, reference, color, transparency, subtraction, "" )
		{
			Height = height;
			Radius = radius;
		}
		public override void ScaleData( double dScale )
		{
			base.ScaleData( dScale );
			Height *= dScale;
			Radius *= dScale;
		}
		public override double GetHeight( )
		{
			return Height;
		}
		public override double GetRadius( )
		{
			return Radius;
		}
		internal double Height
		{
			get;
			set;
		}
		internal double Radius
		{
			get;
			set;
		}
	}
	/// <summary>
	/// Параметры профиля, протянутого вдоль траектории
	/// </summary>
	public class ParametricSweepArea : ParametricSubEnt
	{
		internal ParametricSweepArea( )
		{
		}
		internal ParametricSweepArea( XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference, XbimColour color, 
			double transparency, ManagedCurveSegmentArray pathSegments, ManagedCurveSegmentArray areaSegments, bool subtraction = false ) : base( origin, normal, reference, color, transparency, subtraction, "" )
		{
			PathSegments = pathSegments;
			AreaSegments = areaSegments;
		}
		/// <summary>
		/// The path and the cross-section are scaled together, so the swept shape keeps its
		/// proportions.
		/// </summary>
		public override void ScaleData( double dScale )
		{
			base.ScaleData( dScale );
			PathSegments.ScaleAllSegmentsData( dScale );   // Сдвинуть все точки профилей
			AreaSegments.ScaleAllSegmentsData( dScale );   // Сдвинуть все точки профилей
		}
		/// <summary>
		/// GetCurvesArray returns the cross-section; the trajectory is available through
		/// GetPathCurvesArray.
		/// </summary>
		public override ManagedCurveSegmentArray GetCurvesArray()
		{ return AreaSegments; }
		public override ManagedCurveSegmentArray GetPathCurvesArray()
		{ return PathSegments; }
		internal ManagedCurveSegmentArray PathSegments
		{
			get;
			set;
		}
		internal ManagedCurveSegmentArray AreaSegments
		{
			get;
			set;
		}
	}
	/// <summary>
	/// A single face, given either as its own point list or as indices into a vertex list held by
	/// its owner.
	/// </summary>
	public class Facet
	{
		internal List<XbimPoint3D> _points;
		internal List<Int32> _indicies;
		internal Facet()
		{
			_points = new List<XbimPoint3D>();
		}
		public Facet(List<XbimPoint3D> points)
		{
			// Copies the caller's list, so later changes on either side do not affect the other.
			_points = new List<XbimPoint3D>( points );
		}
		public Facet( List<Int32> indicies )
		{
			// Keeps the caller's index list as it is and starts with an empty point list.
			_indicies = indicies;
			_points = new List<XbimPoint3D>();
		}
		internal void AddPoint( XbimPoint3D point ) 
		{
			_points.Add( point );
		}
		public XbimPoint3D GetPoint( int iter )
		{
			return _points[ iter ];
		}
		public int GetPointsCount( )
		{
			return _points.Count;
		}
		/// <summary>
		/// Each point is taken out of the CommonGetters.pMatrix frame with the inverse, moved by
		/// matr, then put back with pMatrix, so matr acts in the pMatrix frame. Only _points are
		/// changed; _indicies are untouched.
		/// </summary>
		public void TransformFacet( XbimMatrix3D matr )
		{
			XbimMatrix3D invMatr = CommonGetters.pMatrix;
			invMatr.Invert( );
			for( int i = 0; i < _points.Count; i++ )
			{
				_points[ i ] = invMatr.Transform( _points[ i ] );
				_points[ i ] = matr.Transform( _points[ i ] );
				_points[ i ] = CommonGetters.pMatrix.Transform( _points[ i ] );
			}
		}
		/// <summary>
		/// Multiplies coordinates only; index-based facets have no points, so nothing changes for
		/// them.
		/// </summary>
		public void ScaleData( double dScale )
		{                        
			for( int i = 0; i < _points.Count; i++ )
			{
				_points[ i ] = new XbimPoint3D( _points[ i ].X * dScale, _points[ i ].Y * dScale, _points[ i ].Z * dScale );
			}
		}
	}
	/// <summary>
	/// Faceted solid in one of three forms: a facet list, a vertex list with a flat index list, or
	/// a vertex list with facets that may index into it. IsNeedTransform and TransformMatr are set
	/// to false and identity only by the constructors that take a placement.
	/// </summary>
	public class FacetedBrep : ParametricSubEnt
	{
		internal bool IsNeedTransform;
		internal XbimMatrix3D TransformMatr;
		internal XbimShapeGeometry shapeGeom = null;
		internal List<Facet> _facets;
		internal List<XbimPoint3D> _verts;
		internal List<int> _indicies;

		internal FacetedBrep()
		{
			_facets = new List<Facet>();
		}
		internal FacetedBrep(List<Facet> facets)
		{
			// Copies the list of facets but not the Facet objects themselves.
			_facets = new List<Facet>( facets );
		}
		internal FacetedBrep( XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
			XbimColour color, double transperency, List<Facet> facets, bool subtraction = false ) : base( origin, normal, reference, color, transperency, subtraction, "" )
		{
			_facets = new List<Facet>( facets );
			IsNeedTransform = false;
			TransformMatr = XbimMatrix3D.Identity;
		}
		internal FacetedBrep( XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
			XbimColour color, double transperency, List<XbimPoint3D> verts, List<int> indicies, bool subtraction= false ) : base( origin, normal, reference, color, transperency, subtraction, "" )
		{
			_facets = new List<Facet>();
			_verts = verts;
			_indicies = indicies;
			IsNeedTransform = false;
			TransformMatr = XbimMatrix3D.Identity;
		}

		internal FacetedBrep(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
			XbimColour color, double transperency, List<XbimPoint3D> verts, List<Facet> facets, bool subtraction = false) : base(origin, normal, reference, color, transperency, subtraction, "")
		{
			// Unlike the other constructors, this one stores the caller's facet list as passed,
			// without copying it.
			_facets = facets;
			_verts = verts;
			IsNeedTransform = false;
			TransformMatr = XbimMatrix3D.Identity;
		}
		/// <summary>
		/// The vertices are wrapped in a temporary Facet so they get the same pMatrix-framed
		/// transform; because that constructor copies, _verts ends up as a new list. _indicies stay
		/// valid, since the vertex order is kept.
		/// </summary>
		public void TransformBrep( XbimMatrix3D matr )
		{
			foreach( Facet f in _facets )
			{
				f.TransformFacet( matr );
			}
			if( _verts != null )
			{
				Facet vertsFacet = new Facet( _verts );
				vertsFacet.TransformFacet( matr );
				_verts = vertsFacet._points;
			}
		}
		/// <summary>
		/// Both null checks are needed: _verts stays null for the facet-list constructors, and the
		/// last constructor stores whatever facet list it was given.
		/// </summary>
		public override void ScaleData( double dScale )
		{
			base.ScaleData( dScale );
			if( _verts != null )
			{
				for( int i = 0; i < _verts.Count; i++ )
				{
					_verts[ i ] = new XbimPoint3D( _verts[ i ].X * dScale, _verts[ i ].Y * dScale, _verts[ i ].Z * dScale );
				}
			}
			if( _facets != null )
			{
				foreach( Facet f in _facets )
				{
					f.ScaleData( dScale );
				}
			}
		}
		internal void AddFacet( Facet facet )
		{
			_facets.Add( facet );
		}
		public override Facet GetFacet(int iter)
		{
			return _facets[iter];
		}
		public override int GetFacetsCount()
		{
			return _facets.Count;
		}
		/// <summary>
		/// Holds a geometry object for the caller; nothing else in this class reads it.
		/// </summary>
		public void SetShapeGeom(XbimShapeGeometry geom)
		{
			shapeGeom = geom;
		}
		public XbimShapeGeometry GetShapeGeom()
		{
			return shapeGeom;
		}
		public override List<XbimPoint3D> GetVerts()
		{
			return _verts;
		}
		public override List<int> GetIndicies()
		{
			return _indicies;
		}
	}
	
	/// <summary>
	/// Pairs two sub-entities as operands; the base is built with no placement, and readers reach
	/// the operands through GetFirstOperand and GetSecondOperand.
	/// </summary>
	public class BooleanResult : ParametricSubEnt
	{
		public ParametricSubEnt firstOperand;
		public ParametricSubEnt secondOperand;

		internal BooleanResult()
		{}
		internal BooleanResult(ParametricSubEnt first, ParametricSubEnt second) : base()
		{
			 firstOperand = first;
			 secondOperand = second;
		}
		public override ParametricSubEnt GetFirstOperand()
		{
			return firstOperand;
		}
		public override ParametricSubEnt GetSecondOperand()
		{
			return secondOperand;
		}
	}
}
