// Stand-in for the xBIM toolkit (IFC4 defined types with their own encoding: GUID, LOGICAL, segment indices): written from the calls in 003_dormeTro, not the toolkit's source.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc4.UtilityResource
{
    /// <summary>IfcGloballyUniqueId: a GUID written as 22 characters of the IFC base-64 alphabet (the first holds the top 2 bits).</summary>
    public readonly struct IfcGloballyUniqueId : IExpressValueType, IEquatable<IfcGloballyUniqueId>
    {
        private const string Digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";
        private readonly string m_value;
        public IfcGloballyUniqueId(string value) => m_value = value;
        public object Value => m_value;
        public static implicit operator IfcGloballyUniqueId(string value) => new IfcGloballyUniqueId(value);
        public static implicit operator string(IfcGloballyUniqueId value) => value.m_value;
        public static bool operator ==(IfcGloballyUniqueId a, IfcGloballyUniqueId b) => a.Equals(b);
        public static bool operator !=(IfcGloballyUniqueId a, IfcGloballyUniqueId b) => !a.Equals(b);
        public bool Equals(IfcGloballyUniqueId other) => m_value == other.m_value;
        public override bool Equals(object obj) => obj is IfcGloballyUniqueId other && Equals(other);
        public override int GetHashCode() => m_value == null ? 0 : m_value.GetHashCode();
        public override string ToString() => m_value;

        /// <summary>The GUID as a quoted STEP string of its 22-character compressed form.</summary>
        public static string AsPart21(Guid guid)
        {
            UInt128 bits = BinaryPrimitives.ReadUInt128BigEndian(guid.ToByteArray(true));
            var text = new char[22];
            for (int i = 21; i >= 0; i--, bits >>= 6)
            {
                text[i] = Digits[(int)(bits & 63)];
            }
            return "'" + new string(text) + "'";
        }

        /// <summary>The GUID held by a 22-character compressed identifier.</summary>
        public static Guid ConvertFromBase64(string text)
        {
            if (text == null || text.Length != 22 || Digits.IndexOf(text[0]) > 3)
            {
                throw new FormatException("An IFC GlobalId has 22 characters: " + text);
            }
            UInt128 bits = 0;
            foreach (char c in text)
            {
                int digit = Digits.IndexOf(c);
                if (digit < 0)
                {
                    throw new FormatException("Not a character of an IFC GlobalId: " + c);
                }
                bits = (bits << 6) | (uint)digit;
            }
            var bytes = new byte[16];
            BinaryPrimitives.WriteUInt128BigEndian(bytes, bits);
            return new Guid(bytes, true);
        }
    }
}

namespace Xbim.Ifc4.MeasureResource
{
    /// <summary>IfcLogical: true, false or unknown (null).</summary>
    public readonly struct IfcLogical : IfcSimpleValue, IEquatable<IfcLogical>
    {
        private readonly bool? m_value;
        public IfcLogical(bool? value) => m_value = value;
        public object Value => m_value;
        public static implicit operator IfcLogical(bool? value) => new IfcLogical(value);
        public static implicit operator bool?(IfcLogical value) => value.m_value;
        public static bool operator ==(IfcLogical a, IfcLogical b) => a.Equals(b);
        public static bool operator !=(IfcLogical a, IfcLogical b) => !a.Equals(b);
        public bool Equals(IfcLogical other) => m_value == other.m_value;
        public override bool Equals(object obj) => obj is IfcLogical other && Equals(other);
        public override int GetHashCode() => m_value.GetHashCode();
        public override string ToString() => m_value.HasValue ? m_value.Value.ToString() : "Unknown";
    }
}

namespace Xbim.Ifc4.GeometryResource
{
    /// <summary>IfcLineIndex: the 1-based indices of the points of a polyline segment of an indexed poly curve.</summary>
    public readonly struct IfcLineIndex : IExpressValueType, IIfcSegmentIndexSelect
    {
        private readonly List<IfcPositiveInteger> m_value;
        public IfcLineIndex(List<IfcPositiveInteger> value) => m_value = value;
        public object Value => m_value;
        public override string ToString() => "(" + string.Join(",", m_value ?? Enumerable.Empty<IfcPositiveInteger>()) + ")";
    }

    /// <summary>IfcArcIndex: the 1-based indices of the start, middle and end points of an arc segment of an indexed poly curve.</summary>
    public readonly struct IfcArcIndex : IExpressValueType, IIfcSegmentIndexSelect
    {
        private readonly List<IfcPositiveInteger> m_value;
        public IfcArcIndex(List<IfcPositiveInteger> value) => m_value = value;
        public object Value => m_value;
        public override string ToString() => "(" + string.Join(",", m_value ?? Enumerable.Empty<IfcPositiveInteger>()) + ")";
    }
}
