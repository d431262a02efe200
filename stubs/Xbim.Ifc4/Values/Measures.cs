// Stand-in for the xBIM toolkit (IFC4 measure and defined types): written from the calls in 003_dormeTro, not the toolkit's source.

using System;
using System.Globalization;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc4.MeasureResource
{
    /// <summary>IfcValue select: a measure or simple value held in a property.</summary>
    public interface IfcValue : IIfcValue
    {
    }

    public interface IfcMeasureValue : IfcValue
    {
    }

    public interface IfcSimpleValue : IfcValue
    {
    }

    public interface IfcDerivedMeasureValue : IfcValue
    {
    }

    /// <summary>Primitive parsing and text shared by the defined types (invariant culture, as in a STEP file).</summary>
    internal static class Primitive
    {
        internal static double D(string value) => double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        internal static long L(string value) => long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        internal static bool B(string value) => bool.Parse(value);
        internal static string Text(double value) => value.ToString(CultureInfo.InvariantCulture);
        internal static string Text(long value) => value.ToString(CultureInfo.InvariantCulture);
    }

    public readonly struct IfcLabel : IfcSimpleValue, IEquatable<IfcLabel>
    {
        private readonly string m_value;
        public IfcLabel(string value) => m_value = value;
        public object Value => m_value;
        public static implicit operator IfcLabel(string value) => new IfcLabel(value);
        public static implicit operator string(IfcLabel value) => value.m_value;
        public static bool operator ==(IfcLabel a, IfcLabel b) => a.Equals(b);
        public static bool operator !=(IfcLabel a, IfcLabel b) => !a.Equals(b);
        public bool Equals(IfcLabel other) => m_value == other.m_value;
        public override int GetHashCode() => m_value == null ? 0 : m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcLabel other && Equals(other);
        public override string ToString() => m_value;
    }

    public readonly struct IfcText : IfcSimpleValue, IEquatable<IfcText>
    {
        private readonly string m_value;
        public IfcText(string value) => m_value = value;
        public object Value => m_value;
        public static implicit operator IfcText(string value) => new IfcText(value);
        public static implicit operator string(IfcText value) => value.m_value;
        public static bool operator ==(IfcText a, IfcText b) => a.Equals(b);
        public static bool operator !=(IfcText a, IfcText b) => !a.Equals(b);
        public bool Equals(IfcText other) => m_value == other.m_value;
        public override int GetHashCode() => m_value == null ? 0 : m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcText other && Equals(other);
        public override string ToString() => m_value;
    }

    public readonly struct IfcIdentifier : IfcSimpleValue, IEquatable<IfcIdentifier>
    {
        private readonly string m_value;
        public IfcIdentifier(string value) => m_value = value;
        public object Value => m_value;
        public static implicit operator IfcIdentifier(string value) => new IfcIdentifier(value);
        public static implicit operator string(IfcIdentifier value) => value.m_value;
        public static bool operator ==(IfcIdentifier a, IfcIdentifier b) => a.Equals(b);
        public static bool operator !=(IfcIdentifier a, IfcIdentifier b) => !a.Equals(b);
        public bool Equals(IfcIdentifier other) => m_value == other.m_value;
        public override int GetHashCode() => m_value == null ? 0 : m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcIdentifier other && Equals(other);
        public override string ToString() => m_value;
    }

    public readonly struct IfcReal : IfcSimpleValue, IEquatable<IfcReal>
    {
        private readonly double m_value;
        public IfcReal(double value) => m_value = value;
        public IfcReal(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcReal(double value) => new IfcReal(value);
        public static implicit operator double(IfcReal value) => value.m_value;
        public static bool operator ==(IfcReal a, IfcReal b) => a.Equals(b);
        public static bool operator !=(IfcReal a, IfcReal b) => !a.Equals(b);
        public bool Equals(IfcReal other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcReal other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcInteger : IfcSimpleValue, IEquatable<IfcInteger>
    {
        private readonly long m_value;
        public IfcInteger(long value) => m_value = value;
        public IfcInteger(string value) => m_value = Primitive.L(value);
        public object Value => m_value;
        public static implicit operator IfcInteger(long value) => new IfcInteger(value);
        public static implicit operator long(IfcInteger value) => value.m_value;
        public static bool operator ==(IfcInteger a, IfcInteger b) => a.Equals(b);
        public static bool operator !=(IfcInteger a, IfcInteger b) => !a.Equals(b);
        public bool Equals(IfcInteger other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcInteger other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcPositiveInteger : IfcSimpleValue, IEquatable<IfcPositiveInteger>
    {
        private readonly long m_value;
        public IfcPositiveInteger(long value) => m_value = value;
        public IfcPositiveInteger(string value) => m_value = Primitive.L(value);
        public object Value => m_value;
        public static implicit operator IfcPositiveInteger(long value) => new IfcPositiveInteger(value);
        public static implicit operator long(IfcPositiveInteger value) => value.m_value;
        public static bool operator ==(IfcPositiveInteger a, IfcPositiveInteger b) => a.Equals(b);
        public static bool operator !=(IfcPositiveInteger a, IfcPositiveInteger b) => !a.Equals(b);
        public bool Equals(IfcPositiveInteger other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcPositiveInteger other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcBoolean : IfcSimpleValue, IEquatable<IfcBoolean>
    {
        private readonly bool m_value;
        public IfcBoolean(bool value) => m_value = value;
        public IfcBoolean(string value) => m_value = Primitive.B(value);
        public object Value => m_value;
        public static implicit operator IfcBoolean(bool value) => new IfcBoolean(value);
        public static implicit operator bool(IfcBoolean value) => value.m_value;
        public static bool operator ==(IfcBoolean a, IfcBoolean b) => a.Equals(b);
        public static bool operator !=(IfcBoolean a, IfcBoolean b) => !a.Equals(b);
        public bool Equals(IfcBoolean other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcBoolean other && Equals(other);
        public override string ToString() => m_value.ToString();
    }

    public readonly struct IfcAmountOfSubstanceMeasure : IfcMeasureValue, IEquatable<IfcAmountOfSubstanceMeasure>
    {
        private readonly double m_value;
        public IfcAmountOfSubstanceMeasure(double value) => m_value = value;
        public IfcAmountOfSubstanceMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcAmountOfSubstanceMeasure(double value) => new IfcAmountOfSubstanceMeasure(value);
        public static implicit operator double(IfcAmountOfSubstanceMeasure value) => value.m_value;
        public static bool operator ==(IfcAmountOfSubstanceMeasure a, IfcAmountOfSubstanceMeasure b) => a.Equals(b);
        public static bool operator !=(IfcAmountOfSubstanceMeasure a, IfcAmountOfSubstanceMeasure b) => !a.Equals(b);
        public bool Equals(IfcAmountOfSubstanceMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcAmountOfSubstanceMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcAreaMeasure : IfcMeasureValue, IEquatable<IfcAreaMeasure>
    {
        private readonly double m_value;
        public IfcAreaMeasure(double value) => m_value = value;
        public IfcAreaMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcAreaMeasure(double value) => new IfcAreaMeasure(value);
        public static implicit operator double(IfcAreaMeasure value) => value.m_value;
        public static bool operator ==(IfcAreaMeasure a, IfcAreaMeasure b) => a.Equals(b);
        public static bool operator !=(IfcAreaMeasure a, IfcAreaMeasure b) => !a.Equals(b);
        public bool Equals(IfcAreaMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcAreaMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcContextDependentMeasure : IfcMeasureValue, IEquatable<IfcContextDependentMeasure>
    {
        private readonly double m_value;
        public IfcContextDependentMeasure(double value) => m_value = value;
        public IfcContextDependentMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcContextDependentMeasure(double value) => new IfcContextDependentMeasure(value);
        public static implicit operator double(IfcContextDependentMeasure value) => value.m_value;
        public static bool operator ==(IfcContextDependentMeasure a, IfcContextDependentMeasure b) => a.Equals(b);
        public static bool operator !=(IfcContextDependentMeasure a, IfcContextDependentMeasure b) => !a.Equals(b);
        public bool Equals(IfcContextDependentMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcContextDependentMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcCountMeasure : IfcMeasureValue, IEquatable<IfcCountMeasure>
    {
        private readonly double m_value;
        public IfcCountMeasure(double value) => m_value = value;
        public IfcCountMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcCountMeasure(double value) => new IfcCountMeasure(value);
        public static implicit operator double(IfcCountMeasure value) => value.m_value;
        public static bool operator ==(IfcCountMeasure a, IfcCountMeasure b) => a.Equals(b);
        public static bool operator !=(IfcCountMeasure a, IfcCountMeasure b) => !a.Equals(b);
        public bool Equals(IfcCountMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcCountMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcDescriptiveMeasure : IfcMeasureValue, IIfcSizeSelect, IEquatable<IfcDescriptiveMeasure>
    {
        private readonly string m_value;
        public IfcDescriptiveMeasure(string value) => m_value = value;
        public object Value => m_value;
        public static implicit operator IfcDescriptiveMeasure(string value) => new IfcDescriptiveMeasure(value);
        public static implicit operator string(IfcDescriptiveMeasure value) => value.m_value;
        public static bool operator ==(IfcDescriptiveMeasure a, IfcDescriptiveMeasure b) => a.Equals(b);
        public static bool operator !=(IfcDescriptiveMeasure a, IfcDescriptiveMeasure b) => !a.Equals(b);
        public bool Equals(IfcDescriptiveMeasure other) => m_value == other.m_value;
        public override int GetHashCode() => m_value == null ? 0 : m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcDescriptiveMeasure other && Equals(other);
        public override string ToString() => m_value;
    }

    public readonly struct IfcElectricCurrentMeasure : IfcMeasureValue, IEquatable<IfcElectricCurrentMeasure>
    {
        private readonly double m_value;
        public IfcElectricCurrentMeasure(double value) => m_value = value;
        public IfcElectricCurrentMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcElectricCurrentMeasure(double value) => new IfcElectricCurrentMeasure(value);
        public static implicit operator double(IfcElectricCurrentMeasure value) => value.m_value;
        public static bool operator ==(IfcElectricCurrentMeasure a, IfcElectricCurrentMeasure b) => a.Equals(b);
        public static bool operator !=(IfcElectricCurrentMeasure a, IfcElectricCurrentMeasure b) => !a.Equals(b);
        public bool Equals(IfcElectricCurrentMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcElectricCurrentMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcLengthMeasure : IfcMeasureValue, IIfcSizeSelect, IEquatable<IfcLengthMeasure>
    {
        private readonly double m_value;
        public IfcLengthMeasure(double value) => m_value = value;
        public IfcLengthMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcLengthMeasure(double value) => new IfcLengthMeasure(value);
        public static implicit operator double(IfcLengthMeasure value) => value.m_value;
        public static bool operator ==(IfcLengthMeasure a, IfcLengthMeasure b) => a.Equals(b);
        public static bool operator !=(IfcLengthMeasure a, IfcLengthMeasure b) => !a.Equals(b);
        public bool Equals(IfcLengthMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcLengthMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcLuminousIntensityMeasure : IfcMeasureValue, IEquatable<IfcLuminousIntensityMeasure>
    {
        private readonly double m_value;
        public IfcLuminousIntensityMeasure(double value) => m_value = value;
        public IfcLuminousIntensityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcLuminousIntensityMeasure(double value) => new IfcLuminousIntensityMeasure(value);
        public static implicit operator double(IfcLuminousIntensityMeasure value) => value.m_value;
        public static bool operator ==(IfcLuminousIntensityMeasure a, IfcLuminousIntensityMeasure b) => a.Equals(b);
        public static bool operator !=(IfcLuminousIntensityMeasure a, IfcLuminousIntensityMeasure b) => !a.Equals(b);
        public bool Equals(IfcLuminousIntensityMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcLuminousIntensityMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcMassMeasure : IfcMeasureValue, IEquatable<IfcMassMeasure>
    {
        private readonly double m_value;
        public IfcMassMeasure(double value) => m_value = value;
        public IfcMassMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcMassMeasure(double value) => new IfcMassMeasure(value);
        public static implicit operator double(IfcMassMeasure value) => value.m_value;
        public static bool operator ==(IfcMassMeasure a, IfcMassMeasure b) => a.Equals(b);
        public static bool operator !=(IfcMassMeasure a, IfcMassMeasure b) => !a.Equals(b);
        public bool Equals(IfcMassMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcMassMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcNonNegativeLengthMeasure : IfcMeasureValue, IEquatable<IfcNonNegativeLengthMeasure>
    {
        private readonly double m_value;
        public IfcNonNegativeLengthMeasure(double value) => m_value = value;
        public IfcNonNegativeLengthMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcNonNegativeLengthMeasure(double value) => new IfcNonNegativeLengthMeasure(value);
        public static implicit operator double(IfcNonNegativeLengthMeasure value) => value.m_value;
        public static bool operator ==(IfcNonNegativeLengthMeasure a, IfcNonNegativeLengthMeasure b) => a.Equals(b);
        public static bool operator !=(IfcNonNegativeLengthMeasure a, IfcNonNegativeLengthMeasure b) => !a.Equals(b);
        public bool Equals(IfcNonNegativeLengthMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcNonNegativeLengthMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcNormalisedRatioMeasure : IfcMeasureValue, IIfcSizeSelect, IIfcColourOrFactor, IEquatable<IfcNormalisedRatioMeasure>
    {
        private readonly double m_value;
        public IfcNormalisedRatioMeasure(double value) => m_value = value;
        public IfcNormalisedRatioMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcNormalisedRatioMeasure(double value) => new IfcNormalisedRatioMeasure(value);
        public static implicit operator double(IfcNormalisedRatioMeasure value) => value.m_value;
        public static bool operator ==(IfcNormalisedRatioMeasure a, IfcNormalisedRatioMeasure b) => a.Equals(b);
        public static bool operator !=(IfcNormalisedRatioMeasure a, IfcNormalisedRatioMeasure b) => !a.Equals(b);
        public bool Equals(IfcNormalisedRatioMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcNormalisedRatioMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcNumericMeasure : IfcMeasureValue, IEquatable<IfcNumericMeasure>
    {
        private readonly double m_value;
        public IfcNumericMeasure(double value) => m_value = value;
        public IfcNumericMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcNumericMeasure(double value) => new IfcNumericMeasure(value);
        public static implicit operator double(IfcNumericMeasure value) => value.m_value;
        public static bool operator ==(IfcNumericMeasure a, IfcNumericMeasure b) => a.Equals(b);
        public static bool operator !=(IfcNumericMeasure a, IfcNumericMeasure b) => !a.Equals(b);
        public bool Equals(IfcNumericMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcNumericMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcParameterValue : IfcMeasureValue, IIfcTrimmingSelect, IEquatable<IfcParameterValue>
    {
        private readonly double m_value;
        public IfcParameterValue(double value) => m_value = value;
        public IfcParameterValue(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcParameterValue(double value) => new IfcParameterValue(value);
        public static implicit operator double(IfcParameterValue value) => value.m_value;
        public static bool operator ==(IfcParameterValue a, IfcParameterValue b) => a.Equals(b);
        public static bool operator !=(IfcParameterValue a, IfcParameterValue b) => !a.Equals(b);
        public bool Equals(IfcParameterValue other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcParameterValue other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcPlaneAngleMeasure : IfcMeasureValue, IEquatable<IfcPlaneAngleMeasure>
    {
        private readonly double m_value;
        public IfcPlaneAngleMeasure(double value) => m_value = value;
        public IfcPlaneAngleMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcPlaneAngleMeasure(double value) => new IfcPlaneAngleMeasure(value);
        public static implicit operator double(IfcPlaneAngleMeasure value) => value.m_value;
        public static bool operator ==(IfcPlaneAngleMeasure a, IfcPlaneAngleMeasure b) => a.Equals(b);
        public static bool operator !=(IfcPlaneAngleMeasure a, IfcPlaneAngleMeasure b) => !a.Equals(b);
        public bool Equals(IfcPlaneAngleMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcPlaneAngleMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcPositiveLengthMeasure : IfcMeasureValue, IIfcHatchLineDistanceSelect, IIfcSizeSelect, IEquatable<IfcPositiveLengthMeasure>
    {
        private readonly double m_value;
        public IfcPositiveLengthMeasure(double value) => m_value = value;
        public IfcPositiveLengthMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcPositiveLengthMeasure(double value) => new IfcPositiveLengthMeasure(value);
        public static implicit operator double(IfcPositiveLengthMeasure value) => value.m_value;
        public static bool operator ==(IfcPositiveLengthMeasure a, IfcPositiveLengthMeasure b) => a.Equals(b);
        public static bool operator !=(IfcPositiveLengthMeasure a, IfcPositiveLengthMeasure b) => !a.Equals(b);
        public bool Equals(IfcPositiveLengthMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcPositiveLengthMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcPositivePlaneAngleMeasure : IfcMeasureValue, IEquatable<IfcPositivePlaneAngleMeasure>
    {
        private readonly double m_value;
        public IfcPositivePlaneAngleMeasure(double value) => m_value = value;
        public IfcPositivePlaneAngleMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcPositivePlaneAngleMeasure(double value) => new IfcPositivePlaneAngleMeasure(value);
        public static implicit operator double(IfcPositivePlaneAngleMeasure value) => value.m_value;
        public static bool operator ==(IfcPositivePlaneAngleMeasure a, IfcPositivePlaneAngleMeasure b) => a.Equals(b);
        public static bool operator !=(IfcPositivePlaneAngleMeasure a, IfcPositivePlaneAngleMeasure b) => !a.Equals(b);
        public bool Equals(IfcPositivePlaneAngleMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcPositivePlaneAngleMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcPositiveRatioMeasure : IfcMeasureValue, IIfcSizeSelect, IEquatable<IfcPositiveRatioMeasure>
    {
        private readonly double m_value;
        public IfcPositiveRatioMeasure(double value) => m_value = value;
        public IfcPositiveRatioMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcPositiveRatioMeasure(double value) => new IfcPositiveRatioMeasure(value);
        public static implicit operator double(IfcPositiveRatioMeasure value) => value.m_value;
        public static bool operator ==(IfcPositiveRatioMeasure a, IfcPositiveRatioMeasure b) => a.Equals(b);
        public static bool operator !=(IfcPositiveRatioMeasure a, IfcPositiveRatioMeasure b) => !a.Equals(b);
        public bool Equals(IfcPositiveRatioMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcPositiveRatioMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcRatioMeasure : IfcMeasureValue, IIfcSizeSelect, IEquatable<IfcRatioMeasure>
    {
        private readonly double m_value;
        public IfcRatioMeasure(double value) => m_value = value;
        public IfcRatioMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcRatioMeasure(double value) => new IfcRatioMeasure(value);
        public static implicit operator double(IfcRatioMeasure value) => value.m_value;
        public static bool operator ==(IfcRatioMeasure a, IfcRatioMeasure b) => a.Equals(b);
        public static bool operator !=(IfcRatioMeasure a, IfcRatioMeasure b) => !a.Equals(b);
        public bool Equals(IfcRatioMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcRatioMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcSolidAngleMeasure : IfcMeasureValue, IEquatable<IfcSolidAngleMeasure>
    {
        private readonly double m_value;
        public IfcSolidAngleMeasure(double value) => m_value = value;
        public IfcSolidAngleMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcSolidAngleMeasure(double value) => new IfcSolidAngleMeasure(value);
        public static implicit operator double(IfcSolidAngleMeasure value) => value.m_value;
        public static bool operator ==(IfcSolidAngleMeasure a, IfcSolidAngleMeasure b) => a.Equals(b);
        public static bool operator !=(IfcSolidAngleMeasure a, IfcSolidAngleMeasure b) => !a.Equals(b);
        public bool Equals(IfcSolidAngleMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcSolidAngleMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcThermodynamicTemperatureMeasure : IfcMeasureValue, IEquatable<IfcThermodynamicTemperatureMeasure>
    {
        private readonly double m_value;
        public IfcThermodynamicTemperatureMeasure(double value) => m_value = value;
        public IfcThermodynamicTemperatureMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcThermodynamicTemperatureMeasure(double value) => new IfcThermodynamicTemperatureMeasure(value);
        public static implicit operator double(IfcThermodynamicTemperatureMeasure value) => value.m_value;
        public static bool operator ==(IfcThermodynamicTemperatureMeasure a, IfcThermodynamicTemperatureMeasure b) => a.Equals(b);
        public static bool operator !=(IfcThermodynamicTemperatureMeasure a, IfcThermodynamicTemperatureMeasure b) => !a.Equals(b);
        public bool Equals(IfcThermodynamicTemperatureMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcThermodynamicTemperatureMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcTimeMeasure : IfcMeasureValue, IEquatable<IfcTimeMeasure>
    {
        private readonly double m_value;
        public IfcTimeMeasure(double value) => m_value = value;
        public IfcTimeMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcTimeMeasure(double value) => new IfcTimeMeasure(value);
        public static implicit operator double(IfcTimeMeasure value) => value.m_value;
        public static bool operator ==(IfcTimeMeasure a, IfcTimeMeasure b) => a.Equals(b);
        public static bool operator !=(IfcTimeMeasure a, IfcTimeMeasure b) => !a.Equals(b);
        public bool Equals(IfcTimeMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcTimeMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcVolumeMeasure : IfcMeasureValue, IEquatable<IfcVolumeMeasure>
    {
        private readonly double m_value;
        public IfcVolumeMeasure(double value) => m_value = value;
        public IfcVolumeMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcVolumeMeasure(double value) => new IfcVolumeMeasure(value);
        public static implicit operator double(IfcVolumeMeasure value) => value.m_value;
        public static bool operator ==(IfcVolumeMeasure a, IfcVolumeMeasure b) => a.Equals(b);
        public static bool operator !=(IfcVolumeMeasure a, IfcVolumeMeasure b) => !a.Equals(b);
        public bool Equals(IfcVolumeMeasure other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcVolumeMeasure other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    // Derived measures: the host may name them as property types; equality is the default one of a struct.

    public readonly struct IfcAbsorbedDoseMeasure : IfcDerivedMeasureValue
    {
        /// <summary>
        /// These derived measures have no == or != operators, unlike the xBIM measure types, which
        /// define both. Comparing two of them with == still compiles, because C# turns each side
        /// into a double through the implicit operator and compares the numbers.
        /// </summary>
        private readonly double m_value;
        public IfcAbsorbedDoseMeasure(double value) => m_value = value;
        public IfcAbsorbedDoseMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcAbsorbedDoseMeasure(double value) => new IfcAbsorbedDoseMeasure(value);
        public static implicit operator double(IfcAbsorbedDoseMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcAccelerationMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcAccelerationMeasure(double value) => m_value = value;
        public IfcAccelerationMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcAccelerationMeasure(double value) => new IfcAccelerationMeasure(value);
        public static implicit operator double(IfcAccelerationMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcAngularVelocityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcAngularVelocityMeasure(double value) => m_value = value;
        public IfcAngularVelocityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcAngularVelocityMeasure(double value) => new IfcAngularVelocityMeasure(value);
        public static implicit operator double(IfcAngularVelocityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcAreaDensityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcAreaDensityMeasure(double value) => m_value = value;
        public IfcAreaDensityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcAreaDensityMeasure(double value) => new IfcAreaDensityMeasure(value);
        public static implicit operator double(IfcAreaDensityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcCurvatureMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcCurvatureMeasure(double value) => m_value = value;
        public IfcCurvatureMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcCurvatureMeasure(double value) => new IfcCurvatureMeasure(value);
        public static implicit operator double(IfcCurvatureMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcDoseEquivalentMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcDoseEquivalentMeasure(double value) => m_value = value;
        public IfcDoseEquivalentMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcDoseEquivalentMeasure(double value) => new IfcDoseEquivalentMeasure(value);
        public static implicit operator double(IfcDoseEquivalentMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcDynamicViscosityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcDynamicViscosityMeasure(double value) => m_value = value;
        public IfcDynamicViscosityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcDynamicViscosityMeasure(double value) => new IfcDynamicViscosityMeasure(value);
        public static implicit operator double(IfcDynamicViscosityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcElectricCapacitanceMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcElectricCapacitanceMeasure(double value) => m_value = value;
        public IfcElectricCapacitanceMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcElectricCapacitanceMeasure(double value) => new IfcElectricCapacitanceMeasure(value);
        public static implicit operator double(IfcElectricCapacitanceMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcElectricChargeMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcElectricChargeMeasure(double value) => m_value = value;
        public IfcElectricChargeMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcElectricChargeMeasure(double value) => new IfcElectricChargeMeasure(value);
        public static implicit operator double(IfcElectricChargeMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcElectricConductanceMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcElectricConductanceMeasure(double value) => m_value = value;
        public IfcElectricConductanceMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcElectricConductanceMeasure(double value) => new IfcElectricConductanceMeasure(value);
        public static implicit operator double(IfcElectricConductanceMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcElectricResistanceMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcElectricResistanceMeasure(double value) => m_value = value;
        public IfcElectricResistanceMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcElectricResistanceMeasure(double value) => new IfcElectricResistanceMeasure(value);
        public static implicit operator double(IfcElectricResistanceMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcElectricVoltageMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcElectricVoltageMeasure(double value) => m_value = value;
        public IfcElectricVoltageMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcElectricVoltageMeasure(double value) => new IfcElectricVoltageMeasure(value);
        public static implicit operator double(IfcElectricVoltageMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcEnergyMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcEnergyMeasure(double value) => m_value = value;
        public IfcEnergyMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcEnergyMeasure(double value) => new IfcEnergyMeasure(value);
        public static implicit operator double(IfcEnergyMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcForceMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcForceMeasure(double value) => m_value = value;
        public IfcForceMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcForceMeasure(double value) => new IfcForceMeasure(value);
        public static implicit operator double(IfcForceMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcFrequencyMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcFrequencyMeasure(double value) => m_value = value;
        public IfcFrequencyMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcFrequencyMeasure(double value) => new IfcFrequencyMeasure(value);
        public static implicit operator double(IfcFrequencyMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcHeatFluxDensityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcHeatFluxDensityMeasure(double value) => m_value = value;
        public IfcHeatFluxDensityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcHeatFluxDensityMeasure(double value) => new IfcHeatFluxDensityMeasure(value);
        public static implicit operator double(IfcHeatFluxDensityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcHeatingValueMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcHeatingValueMeasure(double value) => m_value = value;
        public IfcHeatingValueMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcHeatingValueMeasure(double value) => new IfcHeatingValueMeasure(value);
        public static implicit operator double(IfcHeatingValueMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcIlluminanceMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcIlluminanceMeasure(double value) => m_value = value;
        public IfcIlluminanceMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcIlluminanceMeasure(double value) => new IfcIlluminanceMeasure(value);
        public static implicit operator double(IfcIlluminanceMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcInductanceMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcInductanceMeasure(double value) => m_value = value;
        public IfcInductanceMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcInductanceMeasure(double value) => new IfcInductanceMeasure(value);
        public static implicit operator double(IfcInductanceMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcIonConcentrationMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcIonConcentrationMeasure(double value) => m_value = value;
        public IfcIonConcentrationMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcIonConcentrationMeasure(double value) => new IfcIonConcentrationMeasure(value);
        public static implicit operator double(IfcIonConcentrationMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcIsothermalMoistureCapacityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcIsothermalMoistureCapacityMeasure(double value) => m_value = value;
        public IfcIsothermalMoistureCapacityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcIsothermalMoistureCapacityMeasure(double value) => new IfcIsothermalMoistureCapacityMeasure(value);
        public static implicit operator double(IfcIsothermalMoistureCapacityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcKinematicViscosityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcKinematicViscosityMeasure(double value) => m_value = value;
        public IfcKinematicViscosityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcKinematicViscosityMeasure(double value) => new IfcKinematicViscosityMeasure(value);
        public static implicit operator double(IfcKinematicViscosityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcLinearForceMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcLinearForceMeasure(double value) => m_value = value;
        public IfcLinearForceMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcLinearForceMeasure(double value) => new IfcLinearForceMeasure(value);
        public static implicit operator double(IfcLinearForceMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcLinearMomentMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcLinearMomentMeasure(double value) => m_value = value;
        public IfcLinearMomentMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcLinearMomentMeasure(double value) => new IfcLinearMomentMeasure(value);
        public static implicit operator double(IfcLinearMomentMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcLinearStiffnessMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcLinearStiffnessMeasure(double value) => m_value = value;
        public IfcLinearStiffnessMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcLinearStiffnessMeasure(double value) => new IfcLinearStiffnessMeasure(value);
        public static implicit operator double(IfcLinearStiffnessMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcLinearVelocityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcLinearVelocityMeasure(double value) => m_value = value;
        public IfcLinearVelocityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcLinearVelocityMeasure(double value) => new IfcLinearVelocityMeasure(value);
        public static implicit operator double(IfcLinearVelocityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcLuminousFluxMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcLuminousFluxMeasure(double value) => m_value = value;
        public IfcLuminousFluxMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcLuminousFluxMeasure(double value) => new IfcLuminousFluxMeasure(value);
        public static implicit operator double(IfcLuminousFluxMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcLuminousIntensityDistributionMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcLuminousIntensityDistributionMeasure(double value) => m_value = value;
        public IfcLuminousIntensityDistributionMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcLuminousIntensityDistributionMeasure(double value) => new IfcLuminousIntensityDistributionMeasure(value);
        public static implicit operator double(IfcLuminousIntensityDistributionMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcMagneticFluxDensityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcMagneticFluxDensityMeasure(double value) => m_value = value;
        public IfcMagneticFluxDensityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcMagneticFluxDensityMeasure(double value) => new IfcMagneticFluxDensityMeasure(value);
        public static implicit operator double(IfcMagneticFluxDensityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcMagneticFluxMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcMagneticFluxMeasure(double value) => m_value = value;
        public IfcMagneticFluxMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcMagneticFluxMeasure(double value) => new IfcMagneticFluxMeasure(value);
        public static implicit operator double(IfcMagneticFluxMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcMassDensityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcMassDensityMeasure(double value) => m_value = value;
        public IfcMassDensityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcMassDensityMeasure(double value) => new IfcMassDensityMeasure(value);
        public static implicit operator double(IfcMassDensityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcMassFlowRateMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcMassFlowRateMeasure(double value) => m_value = value;
        public IfcMassFlowRateMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcMassFlowRateMeasure(double value) => new IfcMassFlowRateMeasure(value);
        public static implicit operator double(IfcMassFlowRateMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcMassPerLengthMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcMassPerLengthMeasure(double value) => m_value = value;
        public IfcMassPerLengthMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcMassPerLengthMeasure(double value) => new IfcMassPerLengthMeasure(value);
        public static implicit operator double(IfcMassPerLengthMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcModulusOfElasticityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcModulusOfElasticityMeasure(double value) => m_value = value;
        public IfcModulusOfElasticityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcModulusOfElasticityMeasure(double value) => new IfcModulusOfElasticityMeasure(value);
        public static implicit operator double(IfcModulusOfElasticityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcModulusOfLinearSubgradeReactionMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcModulusOfLinearSubgradeReactionMeasure(double value) => m_value = value;
        public IfcModulusOfLinearSubgradeReactionMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcModulusOfLinearSubgradeReactionMeasure(double value) => new IfcModulusOfLinearSubgradeReactionMeasure(value);
        public static implicit operator double(IfcModulusOfLinearSubgradeReactionMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcModulusOfRotationalSubgradeReactionMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcModulusOfRotationalSubgradeReactionMeasure(double value) => m_value = value;
        public IfcModulusOfRotationalSubgradeReactionMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcModulusOfRotationalSubgradeReactionMeasure(double value) => new IfcModulusOfRotationalSubgradeReactionMeasure(value);
        public static implicit operator double(IfcModulusOfRotationalSubgradeReactionMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcModulusOfSubgradeReactionMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcModulusOfSubgradeReactionMeasure(double value) => m_value = value;
        public IfcModulusOfSubgradeReactionMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcModulusOfSubgradeReactionMeasure(double value) => new IfcModulusOfSubgradeReactionMeasure(value);
        public static implicit operator double(IfcModulusOfSubgradeReactionMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcMoistureDiffusivityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcMoistureDiffusivityMeasure(double value) => m_value = value;
        public IfcMoistureDiffusivityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcMoistureDiffusivityMeasure(double value) => new IfcMoistureDiffusivityMeasure(value);
        public static implicit operator double(IfcMoistureDiffusivityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcMolecularWeightMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcMolecularWeightMeasure(double value) => m_value = value;
        public IfcMolecularWeightMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcMolecularWeightMeasure(double value) => new IfcMolecularWeightMeasure(value);
        public static implicit operator double(IfcMolecularWeightMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcMomentOfInertiaMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcMomentOfInertiaMeasure(double value) => m_value = value;
        public IfcMomentOfInertiaMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcMomentOfInertiaMeasure(double value) => new IfcMomentOfInertiaMeasure(value);
        public static implicit operator double(IfcMomentOfInertiaMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcMonetaryMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcMonetaryMeasure(double value) => m_value = value;
        public IfcMonetaryMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcMonetaryMeasure(double value) => new IfcMonetaryMeasure(value);
        public static implicit operator double(IfcMonetaryMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcPHMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcPHMeasure(double value) => m_value = value;
        public IfcPHMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcPHMeasure(double value) => new IfcPHMeasure(value);
        public static implicit operator double(IfcPHMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcPlanarForceMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcPlanarForceMeasure(double value) => m_value = value;
        public IfcPlanarForceMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcPlanarForceMeasure(double value) => new IfcPlanarForceMeasure(value);
        public static implicit operator double(IfcPlanarForceMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcPowerMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcPowerMeasure(double value) => m_value = value;
        public IfcPowerMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcPowerMeasure(double value) => new IfcPowerMeasure(value);
        public static implicit operator double(IfcPowerMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcPressureMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcPressureMeasure(double value) => m_value = value;
        public IfcPressureMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcPressureMeasure(double value) => new IfcPressureMeasure(value);
        public static implicit operator double(IfcPressureMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcRadioActivityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcRadioActivityMeasure(double value) => m_value = value;
        public IfcRadioActivityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcRadioActivityMeasure(double value) => new IfcRadioActivityMeasure(value);
        public static implicit operator double(IfcRadioActivityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcRotationalFrequencyMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcRotationalFrequencyMeasure(double value) => m_value = value;
        public IfcRotationalFrequencyMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcRotationalFrequencyMeasure(double value) => new IfcRotationalFrequencyMeasure(value);
        public static implicit operator double(IfcRotationalFrequencyMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcRotationalMassMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcRotationalMassMeasure(double value) => m_value = value;
        public IfcRotationalMassMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcRotationalMassMeasure(double value) => new IfcRotationalMassMeasure(value);
        public static implicit operator double(IfcRotationalMassMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcRotationalStiffnessMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcRotationalStiffnessMeasure(double value) => m_value = value;
        public IfcRotationalStiffnessMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcRotationalStiffnessMeasure(double value) => new IfcRotationalStiffnessMeasure(value);
        public static implicit operator double(IfcRotationalStiffnessMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcSectionModulusMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcSectionModulusMeasure(double value) => m_value = value;
        public IfcSectionModulusMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcSectionModulusMeasure(double value) => new IfcSectionModulusMeasure(value);
        public static implicit operator double(IfcSectionModulusMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcSectionalAreaIntegralMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcSectionalAreaIntegralMeasure(double value) => m_value = value;
        public IfcSectionalAreaIntegralMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcSectionalAreaIntegralMeasure(double value) => new IfcSectionalAreaIntegralMeasure(value);
        public static implicit operator double(IfcSectionalAreaIntegralMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcShearModulusMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcShearModulusMeasure(double value) => m_value = value;
        public IfcShearModulusMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcShearModulusMeasure(double value) => new IfcShearModulusMeasure(value);
        public static implicit operator double(IfcShearModulusMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcSoundPowerLevelMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcSoundPowerLevelMeasure(double value) => m_value = value;
        public IfcSoundPowerLevelMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcSoundPowerLevelMeasure(double value) => new IfcSoundPowerLevelMeasure(value);
        public static implicit operator double(IfcSoundPowerLevelMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcSoundPowerMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcSoundPowerMeasure(double value) => m_value = value;
        public IfcSoundPowerMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcSoundPowerMeasure(double value) => new IfcSoundPowerMeasure(value);
        public static implicit operator double(IfcSoundPowerMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcSoundPressureLevelMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcSoundPressureLevelMeasure(double value) => m_value = value;
        public IfcSoundPressureLevelMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcSoundPressureLevelMeasure(double value) => new IfcSoundPressureLevelMeasure(value);
        public static implicit operator double(IfcSoundPressureLevelMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcSoundPressureMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcSoundPressureMeasure(double value) => m_value = value;
        public IfcSoundPressureMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcSoundPressureMeasure(double value) => new IfcSoundPressureMeasure(value);
        public static implicit operator double(IfcSoundPressureMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcSpecificHeatCapacityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcSpecificHeatCapacityMeasure(double value) => m_value = value;
        public IfcSpecificHeatCapacityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcSpecificHeatCapacityMeasure(double value) => new IfcSpecificHeatCapacityMeasure(value);
        public static implicit operator double(IfcSpecificHeatCapacityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcTemperatureGradientMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcTemperatureGradientMeasure(double value) => m_value = value;
        public IfcTemperatureGradientMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcTemperatureGradientMeasure(double value) => new IfcTemperatureGradientMeasure(value);
        public static implicit operator double(IfcTemperatureGradientMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcTemperatureRateOfChangeMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcTemperatureRateOfChangeMeasure(double value) => m_value = value;
        public IfcTemperatureRateOfChangeMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcTemperatureRateOfChangeMeasure(double value) => new IfcTemperatureRateOfChangeMeasure(value);
        public static implicit operator double(IfcTemperatureRateOfChangeMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcThermalAdmittanceMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcThermalAdmittanceMeasure(double value) => m_value = value;
        public IfcThermalAdmittanceMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcThermalAdmittanceMeasure(double value) => new IfcThermalAdmittanceMeasure(value);
        public static implicit operator double(IfcThermalAdmittanceMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcThermalConductivityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcThermalConductivityMeasure(double value) => m_value = value;
        public IfcThermalConductivityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcThermalConductivityMeasure(double value) => new IfcThermalConductivityMeasure(value);
        public static implicit operator double(IfcThermalConductivityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcThermalExpansionCoefficientMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcThermalExpansionCoefficientMeasure(double value) => m_value = value;
        public IfcThermalExpansionCoefficientMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcThermalExpansionCoefficientMeasure(double value) => new IfcThermalExpansionCoefficientMeasure(value);
        public static implicit operator double(IfcThermalExpansionCoefficientMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcThermalResistanceMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcThermalResistanceMeasure(double value) => m_value = value;
        public IfcThermalResistanceMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcThermalResistanceMeasure(double value) => new IfcThermalResistanceMeasure(value);
        public static implicit operator double(IfcThermalResistanceMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcThermalTransmittanceMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcThermalTransmittanceMeasure(double value) => m_value = value;
        public IfcThermalTransmittanceMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcThermalTransmittanceMeasure(double value) => new IfcThermalTransmittanceMeasure(value);
        public static implicit operator double(IfcThermalTransmittanceMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcTorqueMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcTorqueMeasure(double value) => m_value = value;
        public IfcTorqueMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcTorqueMeasure(double value) => new IfcTorqueMeasure(value);
        public static implicit operator double(IfcTorqueMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcVaporPermeabilityMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcVaporPermeabilityMeasure(double value) => m_value = value;
        public IfcVaporPermeabilityMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcVaporPermeabilityMeasure(double value) => new IfcVaporPermeabilityMeasure(value);
        public static implicit operator double(IfcVaporPermeabilityMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcVolumetricFlowRateMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcVolumetricFlowRateMeasure(double value) => m_value = value;
        public IfcVolumetricFlowRateMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcVolumetricFlowRateMeasure(double value) => new IfcVolumetricFlowRateMeasure(value);
        public static implicit operator double(IfcVolumetricFlowRateMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcWarpingConstantMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcWarpingConstantMeasure(double value) => m_value = value;
        public IfcWarpingConstantMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcWarpingConstantMeasure(double value) => new IfcWarpingConstantMeasure(value);
        public static implicit operator double(IfcWarpingConstantMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcWarpingMomentMeasure : IfcDerivedMeasureValue
    {
        private readonly double m_value;
        public IfcWarpingMomentMeasure(double value) => m_value = value;
        public IfcWarpingMomentMeasure(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcWarpingMomentMeasure(double value) => new IfcWarpingMomentMeasure(value);
        public static implicit operator double(IfcWarpingMomentMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcIntegerCountRateMeasure : IfcDerivedMeasureValue
    {
        private readonly long m_value;
        public IfcIntegerCountRateMeasure(long value) => m_value = value;
        public IfcIntegerCountRateMeasure(string value) => m_value = Primitive.L(value);
        public object Value => m_value;
        public static implicit operator IfcIntegerCountRateMeasure(long value) => new IfcIntegerCountRateMeasure(value);
        public static implicit operator long(IfcIntegerCountRateMeasure value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }
}

namespace Xbim.Ifc4.DateTimeResource
{
    public readonly struct IfcTimeStamp : IfcSimpleValue, IEquatable<IfcTimeStamp>
    {
        private readonly long m_value;
        public IfcTimeStamp(long value) => m_value = value;
        public IfcTimeStamp(string value) => m_value = Primitive.L(value);
        public object Value => m_value;
        public static implicit operator IfcTimeStamp(long value) => new IfcTimeStamp(value);
        public static implicit operator long(IfcTimeStamp value) => value.m_value;
        public static bool operator ==(IfcTimeStamp a, IfcTimeStamp b) => a.Equals(b);
        public static bool operator !=(IfcTimeStamp a, IfcTimeStamp b) => !a.Equals(b);
        public bool Equals(IfcTimeStamp other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcTimeStamp other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcDate : IfcSimpleValue, IEquatable<IfcDate>
    {
        private readonly string m_value;
        public IfcDate(string value) => m_value = value;
        public object Value => m_value;
        public static implicit operator IfcDate(string value) => new IfcDate(value);
        public static implicit operator string(IfcDate value) => value.m_value;
        public static bool operator ==(IfcDate a, IfcDate b) => a.Equals(b);
        public static bool operator !=(IfcDate a, IfcDate b) => !a.Equals(b);
        public bool Equals(IfcDate other) => m_value == other.m_value;
        public override int GetHashCode() => m_value == null ? 0 : m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcDate other && Equals(other);
        public override string ToString() => m_value;
    }

    public readonly struct IfcDateTime : IfcSimpleValue, IEquatable<IfcDateTime>
    {
        private readonly string m_value;
        public IfcDateTime(string value) => m_value = value;
        public object Value => m_value;
        public static implicit operator IfcDateTime(string value) => new IfcDateTime(value);
        public static implicit operator string(IfcDateTime value) => value.m_value;
        public static bool operator ==(IfcDateTime a, IfcDateTime b) => a.Equals(b);
        public static bool operator !=(IfcDateTime a, IfcDateTime b) => !a.Equals(b);
        public bool Equals(IfcDateTime other) => m_value == other.m_value;
        public override int GetHashCode() => m_value == null ? 0 : m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcDateTime other && Equals(other);
        public override string ToString() => m_value;
    }

    public readonly struct IfcTime : IfcSimpleValue, IEquatable<IfcTime>
    {
        private readonly string m_value;
        public IfcTime(string value) => m_value = value;
        public object Value => m_value;
        public static implicit operator IfcTime(string value) => new IfcTime(value);
        public static implicit operator string(IfcTime value) => value.m_value;
        public static bool operator ==(IfcTime a, IfcTime b) => a.Equals(b);
        public static bool operator !=(IfcTime a, IfcTime b) => !a.Equals(b);
        public bool Equals(IfcTime other) => m_value == other.m_value;
        public override int GetHashCode() => m_value == null ? 0 : m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcTime other && Equals(other);
        public override string ToString() => m_value;
    }

    public readonly struct IfcDuration : IfcSimpleValue, IEquatable<IfcDuration>
    {
        private readonly string m_value;
        public IfcDuration(string value) => m_value = value;
        public object Value => m_value;
        public static implicit operator IfcDuration(string value) => new IfcDuration(value);
        public static implicit operator string(IfcDuration value) => value.m_value;
        public static bool operator ==(IfcDuration a, IfcDuration b) => a.Equals(b);
        public static bool operator !=(IfcDuration a, IfcDuration b) => !a.Equals(b);
        public bool Equals(IfcDuration other) => m_value == other.m_value;
        public override int GetHashCode() => m_value == null ? 0 : m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcDuration other && Equals(other);
        public override string ToString() => m_value;
    }
}

namespace Xbim.Ifc4.PresentationAppearanceResource
{
    public readonly struct IfcSpecularExponent : IExpressValueType, IIfcSpecularHighlightSelect
    {
        /// <summary>
        /// This struct has no == operator and no typed Equals, unlike the xBIM defined type, which
        /// has both. Here == compiles only through the implicit conversion to double, and
        /// Equals(object) falls back to the default equality of a struct.
        /// </summary>
        private readonly double m_value;
        public IfcSpecularExponent(double value) => m_value = value;
        public IfcSpecularExponent(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcSpecularExponent(double value) => new IfcSpecularExponent(value);
        public static implicit operator double(IfcSpecularExponent value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }

    public readonly struct IfcSpecularRoughness : IExpressValueType, IIfcSpecularHighlightSelect
    {
        private readonly double m_value;
        public IfcSpecularRoughness(double value) => m_value = value;
        public IfcSpecularRoughness(string value) => m_value = Primitive.D(value);
        public object Value => m_value;
        public static implicit operator IfcSpecularRoughness(double value) => new IfcSpecularRoughness(value);
        public static implicit operator double(IfcSpecularRoughness value) => value.m_value;
        public override string ToString() => Primitive.Text(m_value);
    }
}

namespace Xbim.Ifc4.PresentationDefinitionResource
{
    public readonly struct IfcPresentableText : IExpressValueType, IEquatable<IfcPresentableText>
    {
        private readonly string m_value;
        public IfcPresentableText(string value) => m_value = value;
        public object Value => m_value;
        public static implicit operator IfcPresentableText(string value) => new IfcPresentableText(value);
        public static implicit operator string(IfcPresentableText value) => value.m_value;
        public static bool operator ==(IfcPresentableText a, IfcPresentableText b) => a.Equals(b);
        public static bool operator !=(IfcPresentableText a, IfcPresentableText b) => !a.Equals(b);
        public bool Equals(IfcPresentableText other) => m_value == other.m_value;
        public override int GetHashCode() => m_value == null ? 0 : m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcPresentableText other && Equals(other);
        public override string ToString() => m_value;
    }

    public readonly struct IfcBoxAlignment : IExpressValueType, IEquatable<IfcBoxAlignment>
    {
        private readonly string m_value;
        public IfcBoxAlignment(string value) => m_value = value;
        public object Value => m_value;
        public static implicit operator IfcBoxAlignment(string value) => new IfcBoxAlignment(value);
        public static implicit operator string(IfcBoxAlignment value) => value.m_value;
        public static bool operator ==(IfcBoxAlignment a, IfcBoxAlignment b) => a.Equals(b);
        public static bool operator !=(IfcBoxAlignment a, IfcBoxAlignment b) => !a.Equals(b);
        public bool Equals(IfcBoxAlignment other) => m_value == other.m_value;
        public override int GetHashCode() => m_value == null ? 0 : m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcBoxAlignment other && Equals(other);
        public override string ToString() => m_value;
    }
}

namespace Xbim.Ifc4.GeometryResource
{
    public readonly struct IfcDimensionCount : IExpressValueType, IEquatable<IfcDimensionCount>
    {
        private readonly long m_value;
        public IfcDimensionCount(long value) => m_value = value;
        public IfcDimensionCount(string value) => m_value = Primitive.L(value);
        public object Value => m_value;
        public static implicit operator IfcDimensionCount(long value) => new IfcDimensionCount(value);
        public static implicit operator long(IfcDimensionCount value) => value.m_value;
        public static bool operator ==(IfcDimensionCount a, IfcDimensionCount b) => a.Equals(b);
        public static bool operator !=(IfcDimensionCount a, IfcDimensionCount b) => !a.Equals(b);
        public bool Equals(IfcDimensionCount other) => m_value.Equals(other.m_value);
        public override int GetHashCode() => m_value.GetHashCode();
        public override bool Equals(object obj) => obj is IfcDimensionCount other && Equals(other);
        public override string ToString() => Primitive.Text(m_value);
    }
}
